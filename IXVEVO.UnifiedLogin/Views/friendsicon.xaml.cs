/*
 * Code-behind for the friends icon control; it keeps a typed reference to its
 * FriendsIconViewModel, taken from the DataContext whenever that changes.
 */
using IXVEVO.UnifiedLogin.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Interaction logic for FriendsIcon.xaml
    /// </summary>
    public partial class FriendsIcon : UserControl
    {
        private FriendsIconViewModel _vm;

        public FriendsIcon()
        {
            InitializeComponent();
            this.DataContext = _vm;
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The as cast leaves _vm null when the new DataContext is null or of another type.
            _vm = this.DataContext as FriendsIconViewModel;
        }
    }
}
