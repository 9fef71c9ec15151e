/*
 * Builds a scaled dialog that loads localized resources, builds its XAML, and then registers its
 * BaseModalRegion element with the shared region manager under that name, replacing any region
 * already registered under it.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using IXVEVO.UnifiedLogin.DPI;
using Prism.Regions;
using IXVEVO.UnifiedLogin.Utilities;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Interaction logic for BaseModal.xaml
    /// </summary>
    public partial class BaseModal : ScaledDialog
    {
        public BaseModal()
        {
            // Runs before InitializeComponent, so the localized strings are in place when the XAML
            // is parsed.
            LocalizationUtility.LoadLocalizedResourceDictionary();
            InitializeComponent();

            var currentRegionManager = CommonServiceLocator.ServiceLocator.Current.GetInstance<IRegionManager>();
            if (!currentRegionManager.Regions.Any(r => r.Name == "BaseModalRegion"))
            {
                RegionManager.SetRegionName(BaseModalRegion, "BaseModalRegion");
                RegionManager.SetRegionManager(BaseModalRegion, currentRegionManager);
            }
            else
            {
                // A region of the same name from an earlier instance is removed, so this dialog's
                // element can take the name.
                currentRegionManager.Regions.Remove("BaseModalRegion");
                RegionManager.SetRegionName(BaseModalRegion, "BaseModalRegion");
                RegionManager.SetRegionManager(BaseModalRegion, currentRegionManager);
            }
        }
    }
}
