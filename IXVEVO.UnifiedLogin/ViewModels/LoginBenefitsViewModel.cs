/*
 * Chooses the login benefits text once, in the constructor, based on whether rewards are enabled
 * in a store that all instances share.
 */
using IXVEVO.UnifiedLogin.Properties;
using IXVEVO.UnifiedLogin.Utilities;
using Prism.Mvvm;
using Prism.Regions;

namespace IXVEVO.UnifiedLogin.ViewModels
{
	public class LoginBenefitsViewModel : BindableBase
	{
		private static CommonStore store = new CommonStore();
		public string LoginBenefitsText { get; }

		public LoginBenefitsViewModel()
		{
			if (store.IsRewardsEnabled)
			{
				LoginBenefitsText = Resources.LoginBenefitsTextRewards;
			}
			else
			{
				LoginBenefitsText = Resources.LoginBenefitsTextNoRewards;
			}
		}
	}
}
