/*
 * Code-behind for a user control whose only work is building its XAML layout on construction.
 */
using System.Windows.Controls;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Interaction logic for AvatarImageWithButton.xaml
    /// </summary>
    public partial class AvatarImageWithButton : UserControl
    {
        public AvatarImageWithButton() 
        {
            InitializeComponent(); 
        }
    }
}
