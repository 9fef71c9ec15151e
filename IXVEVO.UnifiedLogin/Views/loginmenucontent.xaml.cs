using IXVEVO.UnifiedLogin.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Interaction logic for LoginMenuContent.xaml
    /// </summary>
    public partial class LoginMenuContent : UserControl
    {
        private LoginMenuViewModel _vm;

        public LoginMenuContent()
        {
            InitializeComponent();
            // No behaviours library binds these commands in XAML: the view model's load and unload
            // commands follow the control's, and the menu closes when the pointer leaves it.
            Loaded += (sender, e) => _vm?.LoadedCommand.Execute();
            Unloaded += (sender, e) => _vm?.UnloadedCommand.Execute();
            UserMenu.MouseLeave += (sender, e) => _vm?.DismissMenuCommand.Execute();
        }

        //Hides the welcome animation.
        private void Disable_WelcomeAnimation(object sender, EventArgs e)
        {
            // Relies on _vm having been set by DataContextChanged; if the DataContext is not a
            // LoginMenuViewModel when the storyboard completes, this throws.
            _vm.DisableWelcomeAnimation();
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Cached so the storyboard handler can reach the view model; the cast yields null for
            // any other DataContext type.
            _vm = this.DataContext as LoginMenuViewModel;
        }
    }
}
