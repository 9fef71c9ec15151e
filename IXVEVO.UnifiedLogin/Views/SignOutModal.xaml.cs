/*
 * Code-behind for the sign-out modal view; it only loads the XAML.
 */
using System.Windows.Controls;

namespace IXVEVO.UnifiedLogin.Views
{
    public partial class SignOutModal : UserControl
    {
        public SignOutModal()
        {
            InitializeComponent();
        }
    }
}
