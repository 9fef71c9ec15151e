using System;
using System.Windows;
using System.Windows.Controls;

namespace HP.EulaModule.Views
{
    /// <summary>
    /// The license text with its Accept and Decline buttons; the host decides what each means.
    /// </summary>
    public partial class EulaControl : UserControl
    {
        public EulaControl()
        {
            InitializeComponent();
        }

        public event EventHandler Accepted;

        public event EventHandler Declined;

        private void AcceptButton_Click(object sender, RoutedEventArgs e)
        {
            Accepted?.Invoke(this, EventArgs.Empty);
        }

        private void DeclineButton_Click(object sender, RoutedEventArgs e)
        {
            Declined?.Invoke(this, EventArgs.Empty);
        }
    }
}
