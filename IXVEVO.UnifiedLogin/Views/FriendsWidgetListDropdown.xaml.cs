/*
 * Shows the friends dropdown and starts its loading spinner animation when the control loads.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using XamlAnimatedGif;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Interaction logic for FriendsWidgetListDropdown.xaml
    /// </summary>
    public partial class FriendsWidgetListDropdown
    {
        public FriendsWidgetListDropdown()
        {
            InitializeComponent();
        }

        private void FriendsWidgetListDropdownName_Loaded(object sender, RoutedEventArgs e)
        {
            // The pack URI resolves the GIF from this assembly's Images resources.
            AnimationBehavior.SetSourceUri(LoadingSpinnerImage, new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/OCCloader.gif"));
            // Forever loops the GIF rather than stopping after its built-in repeat count.
            AnimationBehavior.SetRepeatBehavior(LoadingSpinnerImage, RepeatBehavior.Forever);

        }
    }
}
