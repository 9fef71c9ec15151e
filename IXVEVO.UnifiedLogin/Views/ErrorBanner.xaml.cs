using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.UnifiedLogin.Views
{
    /// <summary>
    /// Interaction logic for ErrorBanner.xaml
    /// </summary>
    public partial class ErrorBanner : UserControl
    {
        /// <summary>
        /// Only loads its XAML; the banner has no code-behind logic.
        /// </summary>
        public ErrorBanner()
        {
            InitializeComponent();
        }
    }
}
