/*
 * Shows a page for accounts without a premium plan. The constructor starts a background load of
 * the number of enabled users and writes it to a label. A button opens the premium information
 * carousel with its return buttons shown, and each appearance logs a screen view.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Resources;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.InAppPurchase {
	public partial class FreeAccountPage : ContentPage {

		private GlobalVariables _gv;

		public FreeAccountPage() {
			InitializeComponent();

			NavigationPage.SetBackButtonTitle(this, " ");

			_gv = GlobalVariables.Instance;

			Task.Run(async () => {
				await LoadNumberOfUsersAsync();
			});
		}

		private async Task LoadNumberOfUsersAsync() {
			int numberUsers = await _gv.GetUsersBL().GetNumberEnabledAsync();
			// The count arrives on a background task, so the label update is sent to the main
			// thread.
			Device.BeginInvokeOnMainThread(() => {
				LblNumberUsers.Text = numberUsers.ToString();
			});
		}

		private void Handle_Clicked(object sender, EventArgs e) {
			Navigation.PushAsync(new PremiumInfoPage(true));
		}

		private void HandleDeleteAccount_Clicked(object sender, EventArgs e) {

		}

		protected override void OnAppearing() {
			base.OnAppearing();
			GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("FreeAccountPage", "inapppurchase");
		}
	}
}
