using System.Windows.Controls;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Notifications tab content of the PrivacySettingsContentRegion; the tab has no content yet.
    /// </summary>
    public partial class TestNotificationView : UserControl
    {
        public TestNotificationView()
        {
            InitializeComponent();
        }
    }
}
