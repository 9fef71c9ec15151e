/*
 * Code-behind for the login error control; it keeps a typed reference to its LoginErrorViewModel,
 * taken from the DataContext whenever that changes.
 */
using IXVEVO.UnifiedLogin.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Interaction logic for LoginError.xaml
    /// </summary>
    public partial class LoginError : UserControl
    {
        private LoginErrorViewModel _vm;

        public LoginError()
        {
            InitializeComponent();
            this.DataContext = _vm;
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The as cast leaves _vm null when the new DataContext is null or of another type.
            _vm = this.DataContext as LoginErrorViewModel;
        }
    }
}
