/*
 * Shows the login benefits view, a UserControl with no behaviour of its own beyond keeping its
 * view model.
 */
using CommonServiceLocator;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using IXVEVO.UnifiedLogin.ViewModels;
using IXVEVO.UnifiedLogin.Properties;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Interaction logic for LoginBenefits.xaml
    /// </summary>
    public partial class LoginBenefits : UserControl
    {
        LoginBenefitsViewModel _vm;
        public LoginBenefits()
        {
            InitializeComponent();
            this.DataContext = _vm;
          
        }
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The as-cast leaves _vm null when the new data context is not a
            // LoginBenefitsViewModel.
            _vm = this.DataContext as LoginBenefitsViewModel;
        }
    }
}
