/*
 * Shows a timed error banner: a SetFriendsErrorBannerTextAndOpen message supplies the text and
 * makes the banner visible. A three-second timer then collapses it, unless a newer message or a
 * close click cancels that timer first. The close button's image switches between default, hover
 * and pressed bitmaps through the hover, press and leave commands. The cancellation token source
 * field is the state shared by SetErrorText, HandleClosingClick and StartCloseDelay, and
 * SetErrorText replaces it before starting the timer that reads it.
 */
using IXVEVO.UnifiedLogin.Properties;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using SL = Microsoft.Practices.EnterpriseLibrary.SemanticLogging;

namespace IXVEVO.UnifiedLogin.ViewModels
{
    internal class ErrorBannerViewModel : BindableBase
    {
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Starts collapsed, so nothing shows until the first error message arrives.
        /// </summary>
        private Visibility _errorBannerVisibility = Visibility.Collapsed;
        public Visibility ErrorBannerVisibility
        {
            get { return this._errorBannerVisibility; }
            set { this.SetProperty(ref this._errorBannerVisibility, value); }
        }

        private string _errorBannerTextBlock;
        private ImageSource _closeBannerImage = CloseBannerDefaultImageSource;
        private bool _transitionOut = false;
        CancellationTokenSource CloseDelayCancellationToken;
        public ImageSource CloseBannerImage
        {
            get { return this._closeBannerImage; }
            set { this.SetProperty(ref _closeBannerImage, value); }
        }

        public bool TransitionOut
        {
            get { return _transitionOut; }
            set { this.SetProperty(ref _transitionOut, value); }
        }

        public string ErrorBannerTextBlock
        {
            get
            {
                return _errorBannerTextBlock;
            }
            set
            {
                this.SetProperty(ref _errorBannerTextBlock, value);
            }
        }

        public DelegateCommand HandledLoadedCommand { get; set; }
        public DelegateCommand HandledCloseClickCommand { get; set; }
        public DelegateCommand HandleCloseHoverCommand { get; set; }
        public DelegateCommand HandleClosePressedCommand { get; set; }
        public DelegateCommand HandleCloseHoverLeaveCommand { get; set; }


        public ErrorBannerViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            this.HandledCloseClickCommand = new DelegateCommand(this.HandleClosingClick);
            this.HandleCloseHoverCommand = new DelegateCommand(this.HandleCloseHover);
            this.HandleClosePressedCommand = new DelegateCommand(this.HandleClosePress);
            this.HandleCloseHoverLeaveCommand = new DelegateCommand(this.HandleCloseHoverLeave);

            _eventAggregator.GetEvent<Events.SetFriendsErrorBannerTextAndOpen>().Unsubscribe(this.SetErrorText);
            // ThreadOption.UIThread delivers SetErrorText on the UI thread, so the handler can set
            // the bound text and visibility directly.
            _eventAggregator.GetEvent<Events.SetFriendsErrorBannerTextAndOpen>().Subscribe(this.SetErrorText, ThreadOption.UIThread);
        }

        private void HandleCloseHoverLeave()
        {
            this.CloseBannerImage = CloseBannerDefaultImageSource;
        }

        private void HandleClosePress()
        {
            this.CloseBannerImage = CloseBannerPressedImageSource;
        }

        private void HandleCloseHover()
        {
            this.CloseBannerImage = CloseBannerHoverImageSource;
        }
        private void SetErrorText(string ErrorText)
        {
            // Example: the text "Could not load friends" becomes that text, then one space, then
            // the ErrorPleaseTryAgain resource.
            ErrorBannerTextBlock = ErrorText + " " + Resources.ErrorPleaseTryAgain;
            ErrorBannerVisibility = Visibility.Visible;
            // A new token source is made per banner, and the previous banner's timer is cancelled,
            // so only the latest banner's timer closes it.
            CloseDelayCancellationToken?.Cancel();
            CloseDelayCancellationToken = new CancellationTokenSource();
            // The timer is started on a pool thread, so SetErrorText returns at once and the UI
            // thread is not held for the delay.
            Task.Run(() =>
            {
                this.StartCloseDelay();
            });

        }
        private void HandleClosingClick()
        {
            // Cancelling stops the pending three-second timer, so its continuation never runs; the
            // banner is then hidden at once instead of when the delay ends.
            CloseDelayCancellationToken.Cancel();
            this.HandleCloseBanner();
        }

        /// <summary>
        /// The continuation runs only when the delay finished; a cancelled timer closes nothing.
        /// </summary>
        private void StartCloseDelay()
        {
            // Example: with no cancellation, the continuation runs on a pool thread after 3000 ms.
            // It marshals the collapse to the UI thread through Dispatcher.Invoke, because the
            // visibility is a bound property.
            Task.Delay(3000, CloseDelayCancellationToken.Token).ContinueWith((t) =>
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    HandleCloseBanner();
                });
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Only the visibility changes; the text and close image stay as they were, and the next
        /// SetErrorText overwrites the text.
        /// </summary>
        private void HandleCloseBanner()
        {
            ErrorBannerVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// These static bitmaps are loaded once from the assembly's pack resources and shared by
        /// every instance. The default one is also the initial value of CloseBannerImage and the
        /// image restored on hover leave.
        /// </summary>
        private static ImageSource CloseBannerDefaultImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-error-close-default.png"));
        private static ImageSource CloseBannerHoverImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-error-close-hover.png"));
        private static ImageSource CloseBannerPressedImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-error-close-pressed.png"));
    }
}
