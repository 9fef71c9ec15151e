/*
 * Shows the login transition view and caches its data context as an HPLoginTransitionViewModel,
 * which stays null whenever the context is of another type.
 */
using System.Windows;
using IXVEVO.UnifiedLogin.ViewModels;
using CommonServiceLocator;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Interaction logic for HPLoginTransition.xaml
    /// </summary>
    public partial class HPLoginTransition
    {
        HPLoginTransitionViewModel _vm;
        public HPLoginTransition()
        {
            InitializeComponent();
            this.DataContext = _vm;
        }
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _vm = this.DataContext as HPLoginTransitionViewModel;
        }
    }
}
