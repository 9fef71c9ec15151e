/*
 * Backs the onboarding gamer handle field. Each edit clears the shared backend error, starts a
 * background validation that may return three suggestions, and recomputes whether saving is
 * allowed, publishing a toggle event only when that changes. Validation replies come back through
 * UnifiedGamerHandleSuggestionsReturned and are applied only when their timestamp matches the
 * latest request. A save is triggered by InitiateOnboardingGamerHandleSave: the handler
 * unsubscribes for the duration of the save and resubscribes only on failure. A failure shows
 * either a field error or a general error modal. GamerHandleUnloaded removes both subscriptions.
 */
using System;
using System.Windows;
using Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK;
using IXVEVO.UnifiedLogin.Events;
using IXVEVO.UnifiedLogin.OAuth;
using IXVEVO.UnifiedLogin.Properties;
using IXVEVO.UnifiedLogin.Utilities;
using Newtonsoft.Json;
using Prism;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Logging;
using Prism.Modularity;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;

namespace IXVEVO.UnifiedLogin.ViewModels
{
	/// <summary>
	/// Pairs three suggestions with the time their request started; the view model compares that
	/// time with its latest request time.
	/// </summary>
	public class GamerHandlerSuggestionsResponse
	{
		public string[] Suggestions { get; set; }
		public DateTime TimeCalled { get; set; }
		internal GamerHandlerSuggestionsResponse(string sugesstion1, string sugesstion2, string sugesstion3,
			DateTime timeCalled)
		{
			// The array always holds exactly three entries, in argument order.
			Suggestions = new string[3]
			{
				sugesstion1,
				sugesstion2,
				sugesstion3,
			};
			TimeCalled = timeCalled;
		}
	}
	internal class GamerHandleFieldViewModel : BindableBase
	{
		/// <summary>
		/// Holds the last save state that was compared, so the toggle event fires only when the
		/// state changes.
		/// </summary>
		private bool IsSaveEnabled { get; set; }
		private IEventAggregator _eventAggregator;
		private IDialogService _dialogService;
		private HPIDClientConfig _clientConfig;

		public string TextBoxTitle_Required { get; }
		public string TextBoxTitle_GamerHandle { get; }
		public string Placeholder_GamerHandle { get; }
		public string GamerHandle_Suggestion_Avaliable { get; }
		

		private string _inputText_GamerHandle;
		/// <summary>
		/// When true, the setter neither clears the backend error nor sends a new validation; it is
		/// set only while the text is re-assigned to refresh bindings.
		/// </summary>
		private bool holdBackendErrorCheck = false;
		/// <summary>
		/// Holds the timestamp of the most recent validation request; a reply with any other
		/// TimeCalled is ignored.
		/// </summary>
		DateTime? lastValidationRequestSent = null;

		private readonly static CommonStore _store = new CommonStore();

		public string InputText_GamerHandle
		{
			get => _inputText_GamerHandle;
			set
			{
				SetProperty(ref _inputText_GamerHandle, value);
				if (!holdBackendErrorCheck)
				{
					UnifiedAccountInfoValidator.Instance.GamerHandlerBackendError = "";
					handleCallGamerHandlerValidation();
				}
				UpdateIsSaveEnabled();
			}
		}

		private bool _isSuggestionEnable;
		public bool IsSuggestionEnable
		{
			get => _isSuggestionEnable;
			set
			{
				SetProperty(ref _isSuggestionEnable, value);
			}
		}
		
		private string _gamerHandleSuggestion0;
		public string GamerHandleSuggestion0
		{
			get => _gamerHandleSuggestion0;
			set
			{
				SetProperty(ref _gamerHandleSuggestion0, value);
			}
		}
		private string _gamerHandleSuggestion1;
		public string GamerHandleSuggestion1
		{
			get => _gamerHandleSuggestion1;
			set
			{
				SetProperty(ref _gamerHandleSuggestion1, value);
			}
		}
		private string _gamerHandleSuggestion2;
		public string GamerHandleSuggestion2
		{
			get => _gamerHandleSuggestion2;
			set
			{
				SetProperty(ref _gamerHandleSuggestion2, value);
			}
		}

		private string _GTBackendErrorText;
		public string GTBackendErrorText
		{
			get => _GTBackendErrorText;
			set
			{
				SetProperty(ref _GTBackendErrorText, value);
			}
		}

		/// <summary>
		/// Each read of this property creates a new command around the same handler.
		/// </summary>
		public DelegateCommand<object> FillingSelectedSuggestion
		{
			get
			{
				return new DelegateCommand<object>(HandleFillingSelectedSuggestion);
			}
		}

		public DelegateCommand GamerHandleUnloaded
		{
			get
			{
				return new DelegateCommand(GamerHandleUnloadHandler);
			}
		}

		public GamerHandleFieldViewModel(IEventAggregator eventAggregator, IDialogService dialogService)
		{
			_dialogService = dialogService;
			_eventAggregator = eventAggregator;
			IsSaveEnabled = false;
			TextBoxTitle_GamerHandle = Resources.Account_Title_GamerHandle.ToUpper();
			TextBoxTitle_Required = Resources.Text_Required.ToUpper();
			// Assigning this runs the setter, which clears the error and starts a validation of
			// "". Because IsSaveEnabled is already false and empty text fails the length check, no
			// save-status event is published.
			InputText_GamerHandle = "";
			Placeholder_GamerHandle = Resources.Account_Placeholder_GamerHandle;
			GamerHandle_Suggestion_Avaliable = Resources.GamerHandle_Suggestion_Avaliable;
			_clientConfig = new HPIDClientConfig(_store.CurrentServerStack, "us", "en", false);
			GamerHandleSuggestion0 = "suggestion0";
			GamerHandleSuggestion1 = "suggestion1";
			GamerHandleSuggestion2 = "suggestion2";
			// Unsubscribing first keeps this instance's handler from being registered twice.
			_eventAggregator.GetEvent<UnifiedGamerHandleSuggestionsReturned>().Unsubscribe(checkValidationReturn);
			// The reply is published from a background task; ThreadOption.UIThread makes the
			// handler run on the UI thread.
			_eventAggregator.GetEvent<UnifiedGamerHandleSuggestionsReturned>().Subscribe(checkValidationReturn, ThreadOption.UIThread);
			_eventAggregator.GetEvent<Events.Internal.InitiateOnboardingGamerHandleSave>().Unsubscribe(SyncHandleUpdateAccount);
			_eventAggregator.GetEvent<Events.Internal.InitiateOnboardingGamerHandleSave>().Subscribe(SyncHandleUpdateAccount);
		}

		/// <summary>
		/// Acts only on the reply to the latest request. It sets the in-use error, refreshes the
		/// field, shows the suggestions and copies the first three into the bound properties.
		/// </summary>
		private void checkValidationReturn(GamerHandlerSuggestionsResponse validationObject)
		{
			var incomingCall = validationObject.TimeCalled;
			if (lastValidationRequestSent != null && incomingCall == lastValidationRequestSent)
			{
				UnifiedAccountInfoValidator.Instance.GamerHandlerBackendError = Resources.ErrorMessage_GamerHandle_In_Use + " " +
				                                             Resources.ErrorMessage_Try_Another;
				string inputText_Record = InputText_GamerHandle;
				// Setting the text to "" and back raises two change notifications while the final
				// text stays the same, so bindings re-read the field with the new error in place;
				// the flag keeps the setter from clearing that error or sending another request.
				holdBackendErrorCheck = true;
				InputText_GamerHandle = "";
				InputText_GamerHandle = inputText_Record;
				holdBackendErrorCheck = false;
				IsSuggestionEnable = true;

				GamerHandleSuggestion0 = validationObject.Suggestions[0];
				GamerHandleSuggestion1 = validationObject.Suggestions[1];
				GamerHandleSuggestion2 = validationObject.Suggestions[2];
			}
		}
		/// <summary>
		/// Validates whatever InputText_GamerHandle holds when the call runs, which may be newer
		/// than the text at timeCalled. It publishes only if suggestions exist and the first one
		/// starts with that text or has exactly the validator's maximum length; for example, input
		/// "neo" and first suggestion "neo42" is published. Suggestions 0 to 2 are read.
		/// </summary>
		private async void sendGamerHandleValidation(DateTime timeCalled)
		{
			GamerHandleErrorResponse gamerHandleErrorResponse = null;
			if (_clientConfig != null)
				gamerHandleErrorResponse =
					await _clientConfig.GamerHandleValidation(true, true, false, InputText_GamerHandle);
			if (gamerHandleErrorResponse != null && gamerHandleErrorResponse.AutoSuggestion != null)
			{
				if (gamerHandleErrorResponse.AutoSuggestion[0].StartsWith(InputText_GamerHandle) ||
				    gamerHandleErrorResponse.AutoSuggestion[0].Length == UnifiedAccountInfoValidator.Instance.gamerHandlelengthValidMaxLength)
				{
					_eventAggregator.GetEvent<UnifiedGamerHandleSuggestionsReturned>()
						.Publish(new GamerHandlerSuggestionsResponse(
							gamerHandleErrorResponse.AutoSuggestion[0],
							gamerHandleErrorResponse.AutoSuggestion[1],
							gamerHandleErrorResponse.AutoSuggestion[2], timeCalled));
				}
			}
		}
		private void handleCallGamerHandlerValidation()
		{
			// The current time serves as the request's identity. For example, if edits at t1 and
			// then t2 each send a request, a reply carrying t1 arrives after the field already
			// holds t2 and is dropped.
			var curTime = DateTime.Now;
			lastValidationRequestSent = curTime;
			// Old suggestions are hidden until a matching reply turns them back on.
			IsSuggestionEnable = false;
			System.Threading.Tasks.Task.Run(() =>
			{
				sendGamerHandleValidation(curTime);
			});
		}
		private void HandleFillingSelectedSuggestion(object GHsuggestion)
		{
			UnifiedAccountInfoValidator.Instance.GamerHandlerBackendError = "" ;
			// object type of GHsuggestion is ListViewItem, casting dynamically to avoid dependency
			var field = GHsuggestion.GetType().GetProperty("Text");
			var text = (string)field.GetValue(GHsuggestion, null);
			// This goes through the setter, so the chosen suggestion is validated again and the
			// save state is recomputed.
			InputText_GamerHandle = text;
			IsSuggestionEnable = false;
		}
		/// <summary>
		/// Runs the save on the thread pool when online; otherwise it shows the base modal with the
		/// network-unavailable message and makes no request.
		/// </summary>
		public void SyncHandleUpdateAccount()
		{
			if (Utilities.Networking.IsInternetAvailable)
			{
				System.Threading.Tasks.Task.Run(async () =>
				{
					await HandleUpdateAccount();
				});
			}
			else
			{
				var networkErrorParameters = new DialogParameters();
				networkErrorParameters.Add("ErrorMessage", Resources.Network_Unavailable);
				networkErrorParameters.Add("ViewEnum", CommonModalViewEnum.UnavailableNetworkModal);
				_dialogService.ShowDialog("BaseModal", networkErrorParameters, null);
			}
		}

		public async System.Threading.Tasks.Task HandleUpdateAccount()
		{
			// Unsubscribing before the request means further save events are ignored while it
			// runs; only the failure path subscribes again.
			_eventAggregator.GetEvent<Events.Internal.InitiateOnboardingGamerHandleSave>().Unsubscribe(SyncHandleUpdateAccount);
			SetUserInfoResponse gamerHandleSaveResult = await _clientConfig.SetUserGamerHandle(InputText_GamerHandle);

			if (gamerHandleSaveResult.sessionMgrResult)
			{
				_store.AnalyticsTrackEvent.GamerTagUpdate().ConfigureAwait(false);
				_store.AnalyticsTrackEvent
					.AccountUpdateAnalytics(AnalyticsLibraryEnums.EventLabelNames.Success, "").ConfigureAwait(false);
				_eventAggregator.GetEvent<UserProfileUpdatedEvent>().Publish(gamerHandleSaveResult.AccountData);
				_eventAggregator.GetEvent<UnifiedOnboardingModalClosedWithSave>().Publish(true);
				_eventAggregator.GetEvent<CloseOnboardingModalUnified>().Publish();
			}
			else
			{
				HandleAccountUpdateError(gamerHandleSaveResult);
			}
			// Published after both success and failure, so the spinner is turned off in either
			// case.
			_eventAggregator.GetEvent<Events.Internal.ToggleOnbardingSpinnerOff>().Publish();
				
		}

		private void HandleAccountUpdateError(SetUserInfoResponse response)
		{
			// Resubscribing lets the user retry the save after a failure.
			_eventAggregator.GetEvent<Events.Internal.InitiateOnboardingGamerHandleSave>()
				.Subscribe(SyncHandleUpdateAccount);
			SessionErrorResponse sessionErrorResponse = null;
			try
			{
				sessionErrorResponse =
					JsonConvert.DeserializeObject<SessionErrorResponse>(response.sessionMgrResponseBody);
			}
			catch (Exception)
			{
				// An empty or unreadable body leaves the response null, so the general modal is shown.
			}
			bool showGTErrorMessage = false;
			string GTErrorMessage = "";
			// Only the three listed error codes produce an inline field message; any other code,
			// or a body that cannot be parsed, leaves showGTErrorMessage false and leads to the
			// general error modal.
			if (sessionErrorResponse != null && sessionErrorResponse.ErrorCode != null)
			{
				switch (sessionErrorResponse.ErrorCode)
				{
					case Constants.Constants.GamerHandleMexLengthErrorCode:
						showGTErrorMessage = true;
						GTErrorMessage = Resources.ErrorMessage_Max_Length;
						_store.AnalyticsTrackEvent.AccountInfoUpdate(sessionErrorResponse.Message).ConfigureAwait(false);
						break;
					case Constants.Constants.GamerHandleInvalidWordsErrorCode:
						showGTErrorMessage = true;
						GTErrorMessage = Resources.ErrorMessage_GamerHandle_Not_Allowed;
						_store.AnalyticsTrackEvent.AccountInfoUpdate(sessionErrorResponse.Message).ConfigureAwait(false);
						break;
					case Constants.Constants.GamerHandleNotUniqueErrorCode:
						showGTErrorMessage = true;
						GTErrorMessage = Resources.ErrorMessage_GamerHandle_In_Use + " " + Resources.ErrorMessage_Try_Another;
						_store.AnalyticsTrackEvent.AccountInfoUpdate(sessionErrorResponse.Message).ConfigureAwait(false);
						break;
					default:
						break;
				}
			}
			// This runs on a background task, so the bound property and the dialog are updated on
			// the UI thread.
			Application.Current.Dispatcher.Invoke(
				() =>
				{
					if (showGTErrorMessage)
					{
						UnifiedAccountInfoValidator.Instance.GamerHandlerBackendError = GTErrorMessage;
						string inputText_Record = InputText_GamerHandle;
						holdBackendErrorCheck = true;
						InputText_GamerHandle = "";
						InputText_GamerHandle = inputText_Record;
						holdBackendErrorCheck = false;
					}
					else
					{
						// Display server error modal
						var errorParameters = new DialogParameters();
						errorParameters.Add("ViewEnum", CommonModalViewEnum.ErrorModal);
						_dialogService.ShowDialog("BaseModal", errorParameters, null);
						_store.AnalyticsTrackEvent
							.AccountUpdateAnalytics(AnalyticsLibraryEnums.EventLabelNames.Error, "").ConfigureAwait(false);
					}
				}
			);
			// Logged for both the field-error path and the modal path.
			UNIFIEDEventSource.Log.Error("HandleAccountUpdateError: Failed to update User Information.");
		}

		private void UpdateIsSaveEnabled()
		{
			// Saving is allowed only when the validator returns no messages and the text is not
			// empty; for example, "" gives false whatever the validator says.
			bool newIsSaveEnabled =
				UnifiedAccountInfoValidator.Instance.CheckFieldsValueIsValid(UnifiedAccountInfoFields.GamerHandle,
					InputText_GamerHandle).Length == 0 && InputText_GamerHandle.Length > 0;

			if (newIsSaveEnabled != IsSaveEnabled)
			{
				_eventAggregator.GetEvent<Events.Internal.ToggleOnboardingGamerHandleSaveStatus>().Publish(newIsSaveEnabled);
			}

			IsSaveEnabled = newIsSaveEnabled;
		}
		/// <summary>
		/// After both subscriptions are removed, this instance no longer reacts to suggestion
		/// replies or save requests.
		/// </summary>
		private void GamerHandleUnloadHandler()
		{
			_eventAggregator.GetEvent<UnifiedGamerHandleSuggestionsReturned>().Unsubscribe(checkValidationReturn);
			_eventAggregator.GetEvent<Events.Internal.InitiateOnboardingGamerHandleSave>().Unsubscribe(SyncHandleUpdateAccount);
		}
	}

}
