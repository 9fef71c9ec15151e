/*
 * Backs an error modal reached by region navigation. OnNavigatedTo shows the "message" parameter
 * or a default description, and OnNavigatedFrom resets to that default. The close command
 * publishes ModalCloseEvent, leaving the actual closing to whichever subscriber handles it.
 */
using IXVEVO.UnifiedLogin.Events;
using IXVEVO.UnifiedLogin.Events.Internal;
using IXVEVO.UnifiedLogin.Properties;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Resources;
using SL = Microsoft.Practices.EnterpriseLibrary.SemanticLogging;

namespace IXVEVO.UnifiedLogin.ViewModels
{
    public class ErrorModalViewModel : BindableBase, INavigationAware
    {
        private IEventAggregator _eventAggregator;
        private string _errorText;
        private string _errorMessage;

        public string ErrorText
        {
            get { return this._errorText; }
            set { this.SetProperty(ref this._errorText, value); }
        }

        public string ErrorMessage
        {
            get { return this._errorMessage; }
            set { this.SetProperty(ref this._errorMessage, value); }
        }

        public bool CustomError { get; set; }
        public string CloseText { get; }

        public DelegateCommand CloseModal { get; set; }

        public ErrorModalViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // The close label is the LoginClose resource uppercased with the current culture.
            CloseText = Resources.LoginClose.ToUpper();
            this.CloseModal = new DelegateCommand(this.CloseModalAction);
        }

        public void CloseModalAction()
        {
            _eventAggregator.GetEvent<ModalCloseEvent>().Publish();
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {

            string Message;
            // A missing "message" and a null one both fall back to LoginDefaultErrorDesc, so every
            // navigation sets ErrorMessage.
            if (navigationContext.Parameters.TryGetValue("message", out Message))
            {
                if (Message != null)
                {
                    ErrorMessage = Message;
                }
                else
                {
                    ErrorMessage = Resources.LoginDefaultErrorDesc;
                }
            }
            else
            {
                ErrorMessage = Resources.LoginDefaultErrorDesc;
            }
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets the region reuse this instance for every navigation to this view
            // instead of creating a new one.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Because the instance is reused, resetting here keeps one navigation's message from
            // showing on the next.
            ErrorMessage = Resources.LoginDefaultErrorDesc;
        }
    }
}
