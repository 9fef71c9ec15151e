/*
 * Shows the login progress modal, keeps a typed reference to its view model whenever the data
 * context changes, and starts the looping progress GIF when the control loads.
 */
using CommonServiceLocator;
using System;
using System.Windows;
using XamlAnimatedGif;
using System.Windows.Media.Animation;
using IXVEVO.UnifiedLogin.ViewModels;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Interaction logic for HPLoginProgress.xaml
    /// </summary>
    public partial class HPLoginProgress
    {
        HPLoginProgressViewModel _vm;
        public HPLoginProgress()
        {

            InitializeComponent();
            this.DataContext = _vm;
           
        }
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _vm = this.DataContext as HPLoginProgressViewModel;
        }
        private void ProgressModalUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The GIF URI comes from the application resource Unified_OCCLoaderGif turned into a
            // string; FindResource throws if that key is not defined.
            AnimationBehavior.SetSourceUri(ProgressImage, new Uri(Application.Current.FindResource("Unified_OCCLoaderGif").ToString()));
            AnimationBehavior.SetRepeatBehavior(ProgressImage, RepeatBehavior.Forever);
        }
    }
}
