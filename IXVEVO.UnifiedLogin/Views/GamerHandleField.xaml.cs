using CommonServiceLocator;

using System.Windows;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Interaction logic for GamerHandleField.xaml
    /// </summary>
    public partial class GamerHandleField
    {
        /// <summary>
        /// The layout has the handle text box and three suggestion slots, with no code-behind
        /// logic.
        /// </summary>
        public GamerHandleField()
        {
            InitializeComponent();
            // No behaviours library binds the unload command in XAML.
            Unloaded += (sender, e) => (DataContext as ViewModels.GamerHandleFieldViewModel)?.GamerHandleUnloaded.Execute();
        }


    }
}
