using System.Windows.Controls;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Search results content of the FriendsTabListContent region: the result dropdowns, or the no-results text.
    /// </summary>
    public partial class FriendsSearchResults : UserControl
    {
        public FriendsSearchResults()
        {
            InitializeComponent();
        }
    }
}
