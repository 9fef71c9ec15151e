/*
 * Code-behind for the login modal control; it keeps a typed reference to its LoginModalViewModel,
 * taken from the DataContext whenever that changes.
 */
using IXVEVO.UnifiedLogin.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Interaction logic for LoginModal.xaml
    /// </summary>
    public partial class LoginModal : UserControl
    {
        private LoginModalViewModel _vm;

        public LoginModal()
        {
            InitializeComponent();
            this.DataContext = _vm;
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The as cast leaves _vm null when the new DataContext is null or of another type.
            _vm = this.DataContext as LoginModalViewModel;
        }
    }
}
