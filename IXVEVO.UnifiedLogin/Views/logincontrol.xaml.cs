/*
 * Runs the login modal's sequence of views from storyboard completion events. When the login view
 * has gone, the error view or the transition view follows. When the transition view ends, the
 * error view or the progress view follows. When the progress view ends, the modal closes. All
 * state sits in the view model read from RootGrid's DataContext.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using IXVEVO.UnifiedLogin.OAuth;
using IXVEVO.UnifiedLogin.ViewModels;

namespace IXVEVO.UnifiedLogin.Views
{
    public partial class LoginControl : UserControl
    {
        private LoginControlViewModel _vm;

        /// <summary>
        /// Passes straight through to the view model, so it needs _vm to have been set from
        /// RootGrid.
        /// </summary>
        public BaseOAuthClient ClientConfig
        {
            set { _vm.ClientConfig = value; }
            get { return _vm.ClientConfig; }
        }

        public LoginControl()
        {
            InitializeComponent();
            _vm = RootGrid.DataContext as LoginControlViewModel;
        }

        /// <summary>
        /// Fires when the LoginModal is transitioning.
        /// </summary>
        private void TransitionOutOfLoginModal_Completed(object sender, EventArgs e)
        {
            // Nothing happens while the login view is still flagged as showing.
            if (!_vm.IsLoginModalViewShowing)
            {
                //Check if an error occurred.
                if (_vm.IsErrorThrown)
                {
                    _vm.HideCloseModalIcon();
                    _vm.IsErrorModalViewShowing = true;
                }
                else
                {
                    _vm.IsTransitionModalViewShowing = true;
                }
            }
        }

        /// <summary>
        /// Fires when the TransitionModal is transitioning.
        /// </summary>
        private void TransitionOutOfTransitionModal_Completed(object sender, EventArgs e)
        {
            // The close icon is hidden before either the error view or the progress view appears.
            _vm.HideCloseModalIcon();
            //Check if an error occurred.
            if (_vm.IsErrorThrown)
            {
                _vm.IsErrorModalViewShowing = true;
            }
            else
            {
                _vm.IsProgressModalViewShowing = true;
            }
        }

        /// <summary>
        /// Fires when the ProgressModal is transitioning.
        /// </summary>
        private void TransitionOutOfProgressModal_Completed(object sender, EventArgs e)
        {
            _vm.CloseModal();
        }
    }
}
