/*
 * Two login-screen view models. HPLoginProgressViewModel only exposes a progress prompt.
 * HPLoginTransitionViewModel exposes the transition and retry texts, remembers the login option
 * carried by the first CaptureLoginEvent after construction, and re-publishes it as a sign-up or
 * sign-in event when the retry command runs.
 */
using System;
using System.Windows.Forms.VisualStyles;
using IXVEVO.UnifiedLogin.Properties;
using IXVEVO.UnifiedLogin.Utilities;
using Prism.Events;
using Prism.Mvvm;

namespace IXVEVO.UnifiedLogin.ViewModels
{
	public class HPLoginProgressViewModel : BindableBase
	{
		public string ProgressPrompt { get; }

		public HPLoginProgressViewModel()
		{
			ProgressPrompt = Resources.LoginProgressPrompt;
		}
	}
	public class HPLoginTransitionViewModel : BindableBase
	{
		private IEventAggregator _eventAggregator;

		public string TransitionPrompt { get; }
		public string Transition_Secondary { get;  }
		public string Transition_TryAgain { get;  }
		private string _previouslySelectedLoginOption;

		public HPLoginTransitionViewModel(IEventAggregator eventAggregator)
		{
			_eventAggregator = eventAggregator;
			TransitionPrompt = Resources.LoginTransitionPrompt;
			Transition_Secondary = Resources.LoginTransitionSecondary + " ";
			Transition_TryAgain = Resources.LoginTransitionTryAgain;
			eventAggregator.GetEvent<Events.Internal.CaptureLoginEvent>().Subscribe(CaptureLoginEventHandler, ThreadOption.UIThread);
		}

		/// <summary>
		/// Unsubscribes after the first capture, so later CaptureLoginEvent values do not replace
		/// the stored option.
		/// </summary>
		private void CaptureLoginEventHandler(string selectedSignInEvent)
		{
			_previouslySelectedLoginOption = selectedSignInEvent;
			_eventAggregator.GetEvent<Events.Internal.CaptureLoginEvent>().Unsubscribe(CaptureLoginEventHandler);
		}

		/// <summary>
		/// Each read of this property creates a new command around the retry action.
		/// </summary>
		public Prism.Commands.DelegateCommand RetryPreviouslySelectedLoginOption
			{ get => new Prism.Commands.DelegateCommand(RetryPreviouslySelectedLoginOptionAction); }

		/// <summary>
		/// "signUp" publishes SignUpEvent. Any other value, including null if nothing was captured,
		/// is passed to SignInEvent.
		/// </summary>
		private void RetryPreviouslySelectedLoginOptionAction()
		{
			if (_previouslySelectedLoginOption == "signUp")
			{
				_eventAggregator.GetEvent<Events.Internal.SignUpEvent>().Publish();
			}
			else
			{
				_eventAggregator.GetEvent<Events.Internal.SignInEvent>().Publish(_previouslySelectedLoginOption);
			}
		}
	}
}
