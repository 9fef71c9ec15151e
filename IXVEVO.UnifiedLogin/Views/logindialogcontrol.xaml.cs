/*
 * Scaled login dialog. It loads localized resources, runs the view model's load and unload
 * commands with its own events, and colours the prime-login border and grid from application
 * resources.
 */
using IXVEVO.UnifiedLogin.DPI;
using IXVEVO.UnifiedLogin.OAuth;
using IXVEVO.UnifiedLogin.Utilities;
using IXVEVO.UnifiedLogin.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace IXVEVO.UnifiedLogin.Views
{
    public partial class LoginDialogControl : ScaledDialog
    {
        public LoginDialogControl()
        {
            // This comes before InitializeComponent, so the localized dictionary is already loaded
            // when the XAML is parsed.
            LocalizationUtility.LoadLocalizedResourceDictionary();
            InitializeComponent();
            // The view model's load and unload commands follow the dialog's; no behaviours library
            // binds them in XAML.
            Loaded += (sender, e) => (DataContext as LoginDialogControlViewModel)?.LoadedCommand.Execute();
            Unloaded += (sender, e) => (DataContext as LoginDialogControlViewModel)?.UnloadedCommand.Execute();
        }

        private void PrimeLoginBorder_Loaded(object sender, RoutedEventArgs e)
        {
            // A missing key yields null, which the cast lets through. A resource of another type
            // makes the cast throw.
            PrimeBorder.BorderBrush = (SolidColorBrush )Application.Current.Resources["LoginDialogControl_PrimeLogin_Border"];
        }
        private void PrimeLoginGrid_Loaded(object sender, RoutedEventArgs e)
        {
            PrimeGrid.Background = (SolidColorBrush)Application.Current.Resources["LoginDialogControl_PrimeLogin_BG"];
        }

    }

}
