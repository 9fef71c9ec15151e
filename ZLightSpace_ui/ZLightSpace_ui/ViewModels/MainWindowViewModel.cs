/*
 * Main window view model; the constructor receives a dialog service and an event aggregator but
 * keeps neither.
 */
using Prism.Events;
using Prism.Services.Dialogs;

namespace ZLightSpace_ui.ViewModels
{
    public class MainWindowViewModel
    {
        public MainWindowViewModel(IDialogService dialogService, IEventAggregator eventAggregator)
        {
        }
    }
}
