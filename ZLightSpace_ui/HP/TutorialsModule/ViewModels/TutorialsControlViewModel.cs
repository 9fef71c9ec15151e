using Prism.Commands;
using Prism.Mvvm;

namespace HP.TutorialsModule.ViewModels
{
    /// <summary>
    /// Steps through the tutorial's pages.
    /// </summary>
    public class TutorialsControlViewModel : BindableBase
    {
        private static readonly string[] Steps =
        {
            "Welcome to Light Space. This short tour shows where things are.",
            "The main area shows the lighting profile in use and its settings.",
            "The side menu holds Help, which opens this tour again, and About."
        };

        private int _step;

        /// <param name="helpControl">The help that opens the tutorial, or null when it is opened at
        /// launch.</param>
        public TutorialsControlViewModel(HelpControlViewModel helpControl)
        {
            bHelpCall = helpControl != null;
            NextCommand = new DelegateCommand(() => MoveTo(_step + 1), () => _step < Steps.Length - 1);
            BackCommand = new DelegateCommand(() => MoveTo(_step - 1), () => _step > 0);
        }

        /// <summary>
        /// True when the tutorial was opened from Help rather than at launch.
        /// </summary>
        public bool bHelpCall { get; }

        public string Title => bHelpCall ? "Help" : "Welcome";

        public string StepText => Steps[_step];

        public string StepPosition => $"{_step + 1} / {Steps.Length}";

        public DelegateCommand NextCommand { get; }

        public DelegateCommand BackCommand { get; }

        private void MoveTo(int step)
        {
            _step = step;
            RaisePropertyChanged(nameof(StepText));
            RaisePropertyChanged(nameof(StepPosition));
            NextCommand.RaiseCanExecuteChanged();
            BackCommand.RaiseCanExecuteChanged();
        }
    }
}
