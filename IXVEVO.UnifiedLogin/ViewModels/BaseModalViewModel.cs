/*
 * Hosts the app's common modals in one dialog. Opening reads the "ViewEnum" parameter, sets the
 * close icon's visibility and the dialog size, and navigates "BaseModalRegion" to the matching
 * view, passing the error message on for the error and network views. Closing goes through
 * CloseCommand or a published ModalCloseEvent, and both raise RequestClose with ButtonResult.None.
 */
using IXVEVO.UnifiedLogin.Constants;
using IXVEVO.UnifiedLogin.DialogAware;
using IXVEVO.UnifiedLogin.Events.Internal;
using IXVEVO.UnifiedLogin.Utilities;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Windows;

namespace IXVEVO.UnifiedLogin.ViewModels
{
    /// <summary>
    /// ViewModel for the modal region that controls all common modals in the app
    /// </summary>
    internal class BaseModalViewModel : DialogAwareBindableBase
    {
        private IRegionManager _regionManager;
        private IDialogService _dialogService;
        private IEventAggregator _eventAggregator;

        #region Field_CloseVisibility

        private Visibility _closeVisibility;

        public Visibility CloseVisibility
        {
            get
            {
                return _closeVisibility;
            }
            set
            {
                SetProperty(ref _closeVisibility, value);
            }
        }
        #endregion

        #region Field_DefaultHeight
        private int _defaultHeight;

        public int DefaultHeight
        {
            get
            {
                return _defaultHeight;
            }
            set
            {
                SetProperty(ref _defaultHeight, value);
            }
        }
        #endregion

        #region Field_DefaultWidth

        private int _defaultWidth;

        public int DefaultWidth
        {
            get
            {
                return _defaultWidth;
            }
            set
            {
                SetProperty(ref _defaultWidth, value);
            }
        }
        #endregion

        #region Field_BaseModalViewHeight
        private int _baseModalViewHeight;

        public int BaseModalViewHeight
        {
            get
            {
                return _baseModalViewHeight;
            }
            set
            {
                SetProperty(ref _baseModalViewHeight, value);
            }
        }
        #endregion

        public override event Action<IDialogResult> RequestClose;

        public DelegateCommand CloseCommand { get; set; }

        public int CloseIconRowHeight = 32;

        public BaseModalViewModel(IRegionManager regionManager, IDialogService dialogService, IEventAggregator eventAggregator)
        {
            _regionManager = regionManager;
            _dialogService = dialogService;
            _eventAggregator = eventAggregator;

            // Subscribing in the constructor means every live instance reacts to a published
            // ModalCloseEvent.
            ManageSubscriptions();

            CloseCommand = new DelegateCommand(CloseCommonModalEventHandler);
        }

        void ManageSubscriptions()
        {
            // Unsubscribing first keeps this handler from being registered twice if the method
            // runs again for the same instance. PublisherThread runs the handler synchronously on
            // whichever thread publishes, so RequestClose is raised on that thread.
            _eventAggregator.GetEvent<ModalCloseEvent>().Unsubscribe(CloseCommonModalEventHandler);
            _eventAggregator.GetEvent<ModalCloseEvent>().Subscribe(CloseCommonModalEventHandler, ThreadOption.PublisherThread);
        }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            switch (parameters.GetValue<CommonModalViewEnum>("ViewEnum"))
            {
                case CommonModalViewEnum.ErrorModal:
                    // Hidden keeps the close icon's layout space in WPF without drawing it; only
                    // the friends widget case shows the icon.
                    CloseVisibility = Visibility.Hidden;
                    DefaultHeight = CommonModalConstants.ErrorModalHeight;
                    DefaultWidth = CommonModalConstants.ErrorModalWidth;
                    // CloseIconRowHeight (32): the content area leaves room for the close
                    // icon row. The sign-out modal uses its full height instead.
                    BaseModalViewHeight = DefaultHeight - CloseIconRowHeight;
                    NavigationParameters errorParameters = new NavigationParameters();
                    var message = parameters.GetValue<string>("ErrorMessage");
                    // The target view reads the text under the key "message", not "ErrorMessage".
                    errorParameters.Add("message", message);
                    _regionManager.RequestNavigate("BaseModalRegion", "ErrorModal", errorParameters);
                    break;
                case CommonModalViewEnum.SignOutModal:
                    CloseVisibility = Visibility.Hidden;
                    DefaultHeight = CommonModalConstants.SignOutModalHeight;
                    DefaultWidth = CommonModalConstants.SignOutModalWidth;
                    BaseModalViewHeight = DefaultHeight;
                    NavigationParameters signOutParameters = new NavigationParameters();
                    _regionManager.RequestNavigate("BaseModalRegion", "SignOutModal", signOutParameters);
                    break;
                case CommonModalViewEnum.UnavailableNetworkModal:
                    CloseVisibility = Visibility.Hidden;
                    // Fixed size for this view: 550 - 32 gives a content height of 518.
                    DefaultHeight = 550;
                    DefaultWidth = 448;
                    BaseModalViewHeight = DefaultHeight - CloseIconRowHeight;
                    NavigationParameters unavailableNetworkParameters = new NavigationParameters();
                    var unavailableNetworkMessage = parameters.GetValue<string>("ErrorMessage");
                    unavailableNetworkParameters.Add("message", unavailableNetworkMessage);
                    _regionManager.RequestNavigate("BaseModalRegion", "UnavailableNetworkModal", unavailableNetworkParameters);
                    break;
                case CommonModalViewEnum.FriendsWidgetDevModal:
                    CloseVisibility = Visibility.Visible;
                    // 1000 - 32 gives 968 for the content, and this view is navigated without
                    // parameters.
                    DefaultHeight = 1000;
                    DefaultWidth = 272;
                    BaseModalViewHeight = DefaultHeight - CloseIconRowHeight;
                    _regionManager.RequestNavigate("BaseModalRegion", "FriendsWidgetBase");
                    break;
                // Any other value only writes to the console. The sizes keep their previous
                // values, 0 for a new instance, and the region is not navigated.
                default:
                    Console.WriteLine("Invalid modal option passed in.");
                    break;
            }
        }

        private void CloseCommonModalEventHandler()
        {
            var result = new DialogResult(ButtonResult.None, new DialogParameters());
            // Closes with ButtonResult.None and empty parameters, so the dialog's caller gets no
            // result data. The null check skips the call when nothing subscribes to RequestClose.
            RequestClose?.Invoke(result);
        }
    }
}
