/*
 * Keeps the current login error code and message in a single process-wide instance, set to a
 * default when it is built. After SetUpEventAggregator gets a Prism event aggregator, a
 * SetErrorMessageEvent payload overwrites the pair and a SetErrorToDefualtEvent restores the
 * default. Either change then publishes ErrorMessageChangedEvent so listeners can read Code and
 * Message again. Before setup no events reach the handlers, and nothing is published.
 */
using IXVEVO.UnifiedLogin.Events.Internal;
using IXVEVO.UnifiedLogin.Properties;
using Prism.Events;

namespace IXVEVO.UnifiedLogin.Utilities
{
    public sealed class HPLoginDataCache
    {
        private static readonly HPLoginDataCache instance = new HPLoginDataCache();

        private IEventAggregator _eventAggregator;

        private string _code;

        private string _message;

        public string Code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }

        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
            }
        }

        private HPLoginDataCache()
        {
            // Runs before any aggregator is set, so the handler's null check skips publishing; the
            // string argument is not used.
            SetCodeAndMessageDefaultHandler("");
        }

        public void SetUpEventAggregator(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // Unsubscribing first means a second setup call does not register each handler twice.
            _eventAggregator.GetEvent<SetErrorToDefualtEvent>().Unsubscribe(SetCodeAndMessageDefaultHandler);
            _eventAggregator.GetEvent<SetErrorToDefualtEvent>().Subscribe(SetCodeAndMessageDefaultHandler);
            _eventAggregator.GetEvent<SetErrorMessageEvent>().Unsubscribe(SetCodeAndMessageHandler);
            _eventAggregator.GetEvent<SetErrorMessageEvent>().Subscribe(SetCodeAndMessageHandler);
        }

        public static HPLoginDataCache Instance
        {
            get { return instance; }
        }
        /// <summary>
        /// Takes the Events.Internal type, not the Utilities class with the same name. For an
        /// ErrorCode of "500" the Code becomes "&lt;", then the LoginError text, a space, "500" and
        /// "&gt;".
        /// </summary>
        private void SetCodeAndMessageHandler(Events.Internal.ErrorMessageEventParameters messageCode)
        {
            Code = "<" + Resources.LoginError + " " + messageCode.ErrorCode + ">";
            Message = messageCode.ErrorMessage;

            if (_eventAggregator != null)
            {
                // publish code and message changed event
                _eventAggregator.GetEvent<ErrorMessageChangedEvent>().Publish();
            }
        }

        private void SetCodeAndMessageDefaultHandler(string error)
        {
            Code = "<" + Resources.LoginError + " 404>";
            Message = Resources.LoginDefaultErrorDesc;

            if (_eventAggregator != null)
            {
                // publish code and message changed event
                _eventAggregator.GetEvent<ErrorMessageChangedEvent>().Publish();
            }
        }
    }
}
