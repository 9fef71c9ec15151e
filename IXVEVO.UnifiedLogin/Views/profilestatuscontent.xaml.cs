using IXVEVO.UnifiedLogin.DPI;
using IXVEVO.UnifiedLogin.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Interaction logic for ProfileStatusContent.xaml
    /// </summary>
    public partial class ProfileStatusContent : UserControl
    {
        private ProfileStatusViewModel _vm;

        public ProfileStatusContent()
        {
            InitializeComponent();
            // No behaviours library binds the load command in XAML.
            Loaded += (sender, e) => _vm?.LoadedCommand.Execute();
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The as-cast keeps _vm null whenever the DataContext is not a ProfileStatusViewModel.
            _vm = this.DataContext as ProfileStatusViewModel;
        }
    }
}
