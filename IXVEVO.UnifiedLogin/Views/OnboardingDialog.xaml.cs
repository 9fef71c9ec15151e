/*
 * Code-behind for a scaled dialog that plays a looping animated GIF spinner when its progress
 * control loads. The GIF's location comes from an application resource.
 */
using IXVEVO.UnifiedLogin.DPI;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Media;
using System.Windows.Media.Animation;
using XamlAnimatedGif;
using IXVEVO.UnifiedLogin.Utilities;
using Prism.Mvvm;

namespace IXVEVO.UnifiedLogin.Views
{
    public partial class OnboardingDialog : ScaledDialog
    {
        public OnboardingDialog()
        {
            InitializeComponent();
        }

        private void ProgressModalUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The resource value is turned into a URI through ToString, and FindResource throws if
            // the key is missing.
            AnimationBehavior.SetSourceUri(this.SaveSpinnerImage, new Uri(Application.Current.FindResource("Unified_OCCLoaderGif").ToString()));
            // Loops the GIF indefinitely instead of playing it once.
            AnimationBehavior.SetRepeatBehavior(this.SaveSpinnerImage, RepeatBehavior.Forever);
        }

        private void ScaledDialog_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
