/*
 * Builds a scaled dialog that registers its AvatarBottomRegion element, under that same name, with
 * the application-wide region manager, and starts a looping spinner animation once it loads. If a
 * region with that name is already registered, it is removed first so the new dialog's element can
 * take the name. Each new instance therefore hands the region name to its own element.
 */
using CommonServiceLocator;
using IXVEVO.UnifiedLogin.DPI;
using Prism.Regions;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using XamlAnimatedGif;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Interaction logic for AvatarSelectionModal.xaml
    /// </summary>
    public partial class AvatarSelectionModal : ScaledDialog
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AvatarSelectionModal"/> class
        /// </summary>
        /// <param name="regionManager">Region manager.</param>
        public AvatarSelectionModal(IRegionManager regionManager)
        {
            InitializeComponent();
            // The shared region manager is resolved from the global service locator, not taken
            // from the constructor argument.
            var currentRegionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            if (!currentRegionManager.Regions.Any(r => r.Name == "AvatarBottomRegion"))
            {
                RegionManager.SetRegionName(AvatarBottomRegion, "AvatarBottomRegion");
                RegionManager.SetRegionManager(AvatarBottomRegion, currentRegionManager);
            }
            else
            {
                // Prism's region collection does not take a second region with the same name, so
                // the earlier one is removed before this element registers.
                currentRegionManager.Regions.Remove("AvatarBottomRegion");
                RegionManager.SetRegionName(AvatarBottomRegion, "AvatarBottomRegion");
                RegionManager.SetRegionManager(AvatarBottomRegion, currentRegionManager);
            }
        }

        /// <summary>
        /// Sets the spinner image when the control is loaded
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event.</param>
        private void ScaledDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // The spinner's source is the string form of the Unified_OCCLoaderGif application
            // resource, and FindResource throws if that key is missing.
            AnimationBehavior.SetSourceUri(this.AvatarModalSaveSpinnerImage, new Uri(Application.Current.FindResource("Unified_OCCLoaderGif").ToString()));
            AnimationBehavior.SetRepeatBehavior(this.AvatarModalSaveSpinnerImage, System.Windows.Media.Animation.RepeatBehavior.Forever);

        }
    }
}
