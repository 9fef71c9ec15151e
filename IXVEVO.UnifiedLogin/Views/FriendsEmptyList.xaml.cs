using System.Windows.Controls;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Content of the FriendsTabListContent region when the friends list has no entries.
    /// </summary>
    public partial class FriendsEmptyList : UserControl
    {
        public FriendsEmptyList()
        {
            InitializeComponent();
        }
    }
}
