/*
 * Hosts the friends list in a Prism region named FriendsTabListContent and scrolls it by mouse
 * wheel. The constructor registers the content control with the region manager from the service
 * locator, removing any region already held under that name so each new tab claims it.
 */
using System.Windows;
using CommonServiceLocator;
using Prism.Regions;
using System.Linq;
using System.Windows.Input;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Interaction logic for FriendsListTab.xaml
    /// </summary>
    public partial class FriendsListTab
    {
        public FriendsListTab()
        {
            InitializeComponent();
            IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            bool already = regionManager.Regions.Any(r => r.Name == "FriendsTabListContent");
            if (!already)
            {
                RegionManager.SetRegionName(FriendsTabListContent, "FriendsTabListContent");
                RegionManager.SetRegionManager(FriendsTabListContent, regionManager);
            }
            else
            {
                regionManager.Regions.Remove("FriendsTabListContent");
                RegionManager.SetRegionName(FriendsTabListContent, "FriendsTabListContent");
                RegionManager.SetRegionManager(FriendsTabListContent, regionManager);
            }
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            System.Windows.Controls.ScrollViewer scroll = FriendsTabScroll;
            // Subtracting Delta turns wheel-up into scroll-up: offset 300 with Delta 120 becomes
            // 180.
            scroll.ScrollToVerticalOffset(scroll.VerticalOffset - (e.Delta));
        }
    }
}
