/*
 * Shows the payment web page for the chosen licence period and count, and waits until the
 * account's licence becomes premium. The constructor starts two background tasks: one fetches the
 * page address and then loads it into the WebView on the main thread, and the other polls the
 * licence. Both the polling and each page navigation call CheckIfPremiumAsync. When premium is
 * found, it logs the purchase and replaces the enclosing MasterDetailPage's detail with the
 * premium account page. The shared _stopTimer flag ends the polling.
 */
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.ChronosAnalytics;
using RalleLia.BL;
using Plugin.Settings;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.ExternalPurchase
{
	public partial class ShowSubscriptionPage : ContentPage
	{
		private readonly GlobalVariables _gv;
		/// <summary>
		/// Set to true by the polling loop, by either navigation handler on success and by
		/// OnDisappearing.
		/// </summary>
		private bool _stopTimer;
		private string _subscriptionPageURL;
		private ELicenceInterval _licenceInterval;
		private int _numberOfLicences;

		public ShowSubscriptionPage(ELicenceInterval licenceInterval, int numberOfLicences)
		{
			InitializeComponent();
			_gv = GlobalVariables.Instance;
			_gv.UserBuyPremium = true;
			_stopTimer = false;
			_licenceInterval = licenceInterval;
			_numberOfLicences = numberOfLicences;
			Task.Run(async () => await this.GetSubscriptionPageAsync());
			Task.Run(async () => await this.CheckInBackgroundAsync());
		}

		private async Task CheckInBackgroundAsync()
		{
			while (!_stopTimer)
			{
				_stopTimer = await CheckIfPremiumAsync();
				// The wait is skipped once premium is found, so the loop ends at once. The flag is
				// read again only after a wait, so OnDisappearing stops the loop within ten
				// seconds.
				if (!_stopTimer) await Task.Delay(10000);
			}
		}

		private async Task GetSubscriptionPageAsync()
		{
			_gv.FirebaseAnalytics.LogEvent("premium_payments_details_continue", new FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _gv.Licence).Params, "ShowSubcriptionPage", "externalpurchase");
			_subscriptionPageURL = await _gv.GetPaymentBL().GetSubscriptionPage(this._licenceInterval, this._numberOfLicences);
			Device.BeginInvokeOnMainThread(() => {
				webView.Source = _subscriptionPageURL;
				// The handlers are attached only after the address arrives, so no navigation check
				// runs before the page starts loading.
				webView.Navigated += WebView_Navigated;
				webView.Navigating += WebView_Navigating;
			});
		}


		private async Task<bool> CheckIfPremiumAsync()
		{
			var Result = false;
			if ((await _gv.GetLicenceBL().GetLicenceAsync()).ProductPlan == EProductPlans.CHRONOS_PREMIUM)
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					_gv.FirebaseAnalytics.LogEvent("premium_purchase_completed", new FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _gv.Licence).Params, "ShowSubcritionPage", "externalpurchase");
					MasterDetailPage parent = null;
					Element varParent = this.Parent;
					// Walks up from the page's parent until it finds a MasterDetailPage. An
					// element with no parent is never tested, and if nothing matches, parent stays
					// null and the detail is left unchanged.
					while (varParent.Parent != null && parent == null)
					{
						if (varParent is MasterDetailPage)
						{
							parent = (MasterDetailPage)varParent;
						}
						else
						{
							varParent = varParent.Parent;
						}
					}

					if (parent != null)
					{
						parent.Detail = new NavigationPage(new Pages.InAppPurchase.PremiumAccountPage());
					}
				});
				Result = true;
			}
			return Result;
		}

		private async void WebView_Navigated(object sender, WebNavigatedEventArgs e)
		{
			if (await CheckIfPremiumAsync()) _stopTimer = true;
		}

		private async void WebView_Navigating(object sender, WebNavigatingEventArgs e)
		{
			if (await CheckIfPremiumAsync()) _stopTimer = true;
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			this._stopTimer = true;
		}


		protected override void OnAppearing()
		{
			base.OnAppearing();
			GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("ShowSubscriptionPage", "externalpurchase");
		}
	}
}
