using System.Windows;
using HP.TutorialsModule.ViewModels;

namespace HP.TutorialsModule.Views
{
    /// <summary>
    /// The tutorial, shown as a dialog.
    /// </summary>
    public partial class TutorialControl : Window
    {
        /// <summary>
        /// The tutorial as shown at launch.
        /// </summary>
        public TutorialControl() : this(new TutorialsControlViewModel(null))
        {
        }

        public TutorialControl(TutorialsControlViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
