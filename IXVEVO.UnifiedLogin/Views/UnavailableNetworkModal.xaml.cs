/*
 * Code-behind for the unavailable-network modal view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace IXVEVO.UnifiedLogin.Views
{
    public partial class UnavailableNetworkModal : UserControl
    {
        public UnavailableNetworkModal()
        {
            InitializeComponent();
        }
    }
}
