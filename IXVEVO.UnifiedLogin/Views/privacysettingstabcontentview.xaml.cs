using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Interaction logic for PrivacySettingsTabContentView.xaml
    /// </summary>
    public partial class PrivacySettingsTabContentView : UserControl
    {
        /// <summary>
        /// Content view for PrivacySettingsContentRegion, reached by name through RequestNavigate
        /// from PrivacySettingsModal.
        /// </summary>
        public PrivacySettingsTabContentView()
        {
            InitializeComponent();
            // The toggle reports its change as an event; no behaviours library binds it to the
            // command in XAML.
            PrivacyToggle.StateChanged += (sender, e) => (DataContext as ViewModels.PrivacySettingsTabContentViewModel)?.AwarenessCommand.Execute((StateArgs)e);
        }
    }
}
