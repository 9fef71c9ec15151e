using System.Windows.Controls;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Friends list content of the FriendsTabListContent region: the online and offline dropdowns.
    /// </summary>
    public partial class FriendsList : UserControl
    {
        public FriendsList()
        {
            InitializeComponent();
        }
    }
}
