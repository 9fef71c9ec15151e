/*
 * Scaled dialog that attaches its content host to the shared Prism region manager as
 * PrivacySettingsContentRegion and, once loaded, navigates that region to the tab content view.
 * The manager is shared, so any region already registered under that name is removed first,
 * letting this dialog's host take the name.
 */
using System.Windows;
using IXVEVO.UnifiedLogin.ViewModels;
using IXVEVO.UnifiedLogin.Views;
using IXVEVO.UnifiedLogin.DPI;
using Prism.Regions;
using CommonServiceLocator;
using System.Linq;

namespace IXVEVO.UnifiedLogin.Views
{
    public partial class PrivacySettingsModal : ScaledDialog
    {
        public PrivacySettingsModal()
        {
            InitializeComponent();
            //Initialize Region Manager & Assign Regions Here
            IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            // Test if region exists in Region Manager.
            var hasRegion = regionManager.Regions.Any(r => r.Name == "PrivacySettingsContentRegion");
            // Both branches attach the same host; the else branch first drops the region already
            // registered under the name.
            if (!hasRegion)
            {
                RegionManager.SetRegionName(PrivacySettingsContentRegion, "PrivacySettingsContentRegion");
                RegionManager.SetRegionManager(PrivacySettingsContentRegion, regionManager);
            }
            else
            {
                regionManager.Regions.Remove("PrivacySettingsContentRegion");
                RegionManager.SetRegionName(PrivacySettingsContentRegion, "PrivacySettingsContentRegion");
                RegionManager.SetRegionManager(PrivacySettingsContentRegion, regionManager);
            }
        }

        //Loads tab content once the dialog is loaded.
        private void PrivacySettingsModal_Loaded(object sender, RoutedEventArgs e)
        {
            // Navigation waits for Loaded, when the constructor has already attached the region.
            IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            regionManager.RequestNavigate("PrivacySettingsContentRegion", "PrivacySettingsTabContentView");
        }
    }
}
