/*
 * Shows a premium warning modal whose wording and actions depend on the logged user's role.
 * Managers get the manager texts and an upgrade button, and every other role gets the employee
 * texts with no upgrade button. Either button logs an analytics event with the customer, user and
 * licence from the GlobalVariables singleton, then dismisses the modal. Only the upgrade path then
 * raises GotoPremiumEvent for the page that opened it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;

namespace RalleLia.Pages.InAppPurchase
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PremiumWarningDialogPage : ContentPage
    {
        private GlobalVariables _gv;
        public event EventHandler GotoPremiumEvent;

        public PremiumWarningDialogPage()
        {
            InitializeComponent();

            _gv = GlobalVariables.Instance;

            // Only the Manager role sees GoToPremium, so HandleGoToPremium_Clicked can only be
            // reached by managers.
            if (_gv.LoggedUser.Role == ERole.Manager)
            {
                this.Description2.Text = Resources.AppResources.PremiumWarningDialogPage_Description2;
                this.GoToPremium.IsVisible = true;
                this.NotNow.Text = Resources.AppResources.PremiumWarningDialogPage_NotNow;
            }
            else
            {
                this.Description2.Text = Resources.AppResources.PremiumWarningDialogPage_Description2_Employee;
                this.GoToPremium.IsVisible = false;
                this.NotNow.Text = Resources.AppResources.PremiumWarningDialogPage_NotNow_Employee;
            }
        }

        private void HandleGoToPremium_Clicked(object sender, EventArgs e)
        {
            _gv.FirebaseAnalytics.LogEvent("premium_learnmore_button", new RalleLia.Analytics.FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _gv.Licence).Params, "PremiumWarningDialogPage", "inapppurchase");
            Navigation.PopModalAsync(); 
            // Raised after the pop has been started, and skipped when nobody has subscribed.
            if (GotoPremiumEvent != null)
            {
                GotoPremiumEvent.Invoke(this, EventArgs.Empty);
            }
        }

        private void HandleNotNow_Clicked(object sender, EventArgs e)
        {
            _gv.FirebaseAnalytics.LogEvent("premium_not_now_button", new RalleLia.Analytics.FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _gv.Licence).Params, "PremiumWarningDialogPage", "inapppurchase");
            Navigation.PopModalAsync();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("PremiumWarningDialogPage", "inapppurchase");
        }
    }
}
