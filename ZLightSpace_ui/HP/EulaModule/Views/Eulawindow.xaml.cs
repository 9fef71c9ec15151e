using System;
using System.Windows;
using Microsoft.Win32;

namespace HP.EulaModule.Views
{
    /// <summary>
    /// Shown as a dialog: ShowDialog returns true once the agreement is accepted, and false when it
    /// is declined or the window is closed.
    /// </summary>
    public partial class Eulawindow : Window
    {
        private const string SubKey = "Software\\ZLightSpace";
        private const string EulaValueName = "_eulaAccepted";

        public Eulawindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Puts the agreement and its buttons into the window.
        /// </summary>
        public void addEulacontrol()
        {
            var eulaControl = new EulaControl();
            eulaControl.Accepted += EulaControl_Accepted;
            eulaControl.Declined += EulaControl_Declined;
            Content = eulaControl;
        }

        /// <summary>
        /// Records the acceptance where the main window looks for it (stored as 1), so the
        /// agreement is not asked for again.
        /// </summary>
        private void EulaControl_Accepted(object sender, EventArgs e)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SubKey))
            {
                key.SetValue(EulaValueName, Convert.ToInt32(true));
            }
            DialogResult = true;
        }

        private void EulaControl_Declined(object sender, EventArgs e)
        {
            DialogResult = false;
        }
    }
}
