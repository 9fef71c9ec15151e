using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IXVEVO.UnifiedLogin.ViewModels;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Interaction logic for AvatarSelectUnified.xaml
    /// </summary>
    public partial class AvatarSelectUnified : UserControl
    {
        private AvatarSelectUnifiedViewModel _vm;
        public AvatarSelectUnified()
        {
            InitializeComponent();
            // _vm is still null here, so this clears DataContext until the binding sets it and the
            // change handler stores it.
            this.DataContext = _vm;
            // The region creates this view; its view model is found by name and built by the
            // container.
            Prism.Mvvm.ViewModelLocator.SetAutoWireViewModel(this, true);
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Null when the new DataContext is some other type.
            _vm = this.DataContext as AvatarSelectUnifiedViewModel;
        }

        /// <summary>
        /// Scroling mouse wheel faster
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var ctl = AvatarScroll;
            // Moves by the full wheel delta, one pixel for each delta unit: one notch of 120
            // scrolls 120 pixels.
            ctl.ScrollToVerticalOffset(ctl.VerticalOffset - e.Delta);
        }

        /// <summary>
        /// Interaction when user clicked on the avatar from the gallery
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Routed Event</param>
        private void OnListBoxGotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing an item, by keyboard or by a click inside it, also selects it.
            if (e.OriginalSource is ListBoxItem originItem)
                originItem.IsSelected = true;
        }
    }
}
