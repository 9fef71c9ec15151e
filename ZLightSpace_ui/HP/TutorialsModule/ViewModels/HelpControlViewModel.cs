using System.Windows;
using HP.TutorialsModule.Views;

namespace HP.TutorialsModule.ViewModels
{
    /// <summary>
    /// Help: opens the tutorial on request.
    /// </summary>
    public class HelpControlViewModel
    {
        /// <summary>
        /// Shows the tutorial as a help call over the main window; returns when it is closed.
        /// </summary>
        public void ShowTutorial()
        {
            var tutorialWindow = new TutorialControl(new TutorialsControlViewModel(this));
            tutorialWindow.Owner = Application.Current.MainWindow;
            tutorialWindow.ShowDialog();
        }
    }
}
