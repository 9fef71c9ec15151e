using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using IXVEVO.UnifiedLogin.ViewModels;
using System.Windows.Media.Animation;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Interaction logic for FriendsRequestTabControl.xaml
    /// </summary>
    public partial class FriendsRequestTabControl
    {
        FriendsRequestTabControlViewModel _vm;

        public FriendsRequestTabControl()
        {
            InitializeComponent();
            // DataContext is assigned while _vm is still null; _vm is only filled later when
            // DataContextChanged fires.
            this.DataContext = _vm;
            // The region creates this view; its view model is found by name and built by the
            // container.
            Prism.Mvvm.ViewModelLocator.SetAutoWireViewModel(this, true);
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _vm = this.DataContext as FriendsRequestTabControlViewModel;
        }

        /// <summary>
        /// Scrolls RequestScroll directly by the wheel delta, so one notch of 120 moves the view
        /// 120 units; wheel up gives a positive delta and scrolls up.
        /// </summary>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scroll = RequestScroll;
            scroll.ScrollToVerticalOffset(scroll.VerticalOffset - (e.Delta));
        }
    }
}
