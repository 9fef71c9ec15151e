using System.Windows.Controls;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Error content of the BaseModalRegion, reached by name through RequestNavigate; shows the message and a close button.
    /// </summary>
    public partial class ErrorModal : UserControl
    {
        public ErrorModal()
        {
            InitializeComponent();
        }
    }
}
