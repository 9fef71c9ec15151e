/*
 * Creates the friends widget shell, registers its FriendsWidgetMainContent control as a Prism
 * region with the shared region manager, and runs the view model's load command once the control
 * is loaded. Any region already registered under that name is removed first, so the newest widget
 * instance takes it.
 */
using System.Windows;
using System.Windows.Controls;
using CommonServiceLocator;
using Prism.Regions;
using System.Linq;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Interaction logic for FriendsWidgetBase.xaml
    /// </summary>
    public partial class FriendsWidgetBase
    {
        public FriendsWidgetBase()
        {
            InitializeComponent();
            IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            bool already = regionManager.Regions.Any(r => r.Name == "FriendsWidgetMainContent");
            if (!already)
            {
                RegionManager.SetRegionName(FriendsWidgetMainContent, "FriendsWidgetMainContent");
                RegionManager.SetRegionManager(FriendsWidgetMainContent, regionManager);
            }
            else
            {
                // Without this removal the name would still point at the region of an earlier
                // widget instance.
                regionManager.Regions.Remove("FriendsWidgetMainContent");
                RegionManager.SetRegionName(FriendsWidgetMainContent, "FriendsWidgetMainContent");
                RegionManager.SetRegionManager(FriendsWidgetMainContent, regionManager);
            }
            // No behaviours library binds the load command in XAML.
            Loaded += (sender, e) => (DataContext as ViewModels.FriendsWidgetBaseViewModel)?.LoadedCommand.Execute();
        }
    }
}
