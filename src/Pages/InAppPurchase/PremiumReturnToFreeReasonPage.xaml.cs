/*
 * Asks a user leaving a premium plan to pick a reason. On Continue it logs analytics, dismisses
 * the modal, opens the store's subscription screen on iOS, and asks the provisioning logic to turn
 * the premium licences into free ones using that reason. The logged customer, user and licence for
 * each analytics event come from the GlobalVariables singleton. A subscriber to
 * ConvertedToFreeEvent is told once the conversion call has returned, while Cancel only logs and
 * dismisses.
 */
using System;
using RalleLia.BL;
using RalleLia.Objects;
using RalleLia.Resources;
using RalleLia.Components;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.InAppPurchase
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PremiumReturnToFreeReasonPage : ContentPage
    {
        private GlobalVariables _gv;
        /// <summary>
        /// Raised only after the licence conversion has been awaited, and only when something has
        /// subscribed.
        /// </summary>
        public event EventHandler ConvertedToFreeEvent;

        public PremiumReturnToFreeReasonPage()
        {
            InitializeComponent();
            _gv = GlobalVariables.Instance;

            // Item 0 is a prompt, not a reason, and the Continue handler relies on it staying at
            // index 0.
            PickerReason.Items.Add(AppResources.PremiumReturnToFreeReasonPage_SelectReason);
            PickerReason.Items.Add(AppResources.PremiumReturnToFreeReasonPage_IDontUse);
            PickerReason.Items.Add(AppResources.PremiumReturnToFreeReasonPage_BetterApp);
            PickerReason.Items.Add(AppResources.PremiumReturnToFreeReasonPage_ItIsExpensive);
            PickerReason.Items.Add(AppResources.PremiumReturnToFreeReasonPage_OtherReason);

            // Starting on the prompt makes the user choose a real reason before Continue can
            // succeed.
            PickerReason.SelectedIndex = 0;
        }


        #region "Events"
        private async void HandleContinue_Clicked(object sender, EventArgs e)
        {
            // Rejects both the prompt (0) and no selection (-1), while the third listed reason,
            // "expensive", has index 3 and passes.
            if (PickerReason.SelectedIndex <=0)
            {
                await DisplayAlert(AppResources.Alert_Informative, AppResources.PremiumReturnToFreeReasonPage_ErrorSelectOneOption, AppResources.Alert_Ok);
            }
            else
            {
                _gv.FirebaseAnalytics.LogEvent("free_back_plan_free_continue", new RalleLia.Analytics.FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _gv.Licence).Params, "PremiumReturnToFreeReasonPage", "inapppurchase");
                await DisplayAlert(AppResources.Alert_Informative, AppResources.PremiumReturnToFreeReasonPage_ChangingLicence, AppResources.Alert_Ok);

                // The modal is dismissed before the conversion runs, so the remaining steps go on
                // after the page has left the stack.
                Navigation.PopModalAsync();

                if (Device.RuntimePlatform == "iOS")
                {
                    //abrimos gestionador de subscripciones de la store para gestionar pagos
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Xamarin.Essentials.Launcher.OpenAsync(new Uri("itms-apps://buy.itunes.apple.com/WebObjects/MZFinance.woa/wa/DirectAction/manageSubscriptions"));
                    });                    
                }


                // The reason sent is the displayed, localized item text rather than the index, so
                // the same choice yields different strings in different app languages.
                var reason = PickerReason.Items[PickerReason.SelectedIndex];

                // we update licence status in our database
                await _gv.GetProvisioningBL().ConvertPremiumLicencesToFreeLicencesAsync(reason);

                // The conversion above runs whether or not anyone subscribes, and only the flag,
                // the completed event and the notification depend on a subscriber.
                if (ConvertedToFreeEvent != null)
                {
                    _gv.UserBuyPremium = true; // Forzamos para que oculte awarness premium hasta que se cierre esta pagina o se vuelvan a cargar licencias
                    _gv.FirebaseAnalytics.LogEvent("free_back_plan_free_completed", new RalleLia.Analytics.FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _gv.Licence).Params, "PremiumReturnToFreeReasonPage", "inapppurchase");
                    ConvertedToFreeEvent.Invoke(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Logs the cancel and dismisses without touching the licence.
        /// </summary>
        private void HandleCancel_Clicked(object sender, EventArgs e)
        {
            _gv.FirebaseAnalytics.LogEvent("free_back_plan_free_cancel", new RalleLia.Analytics.FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _gv.Licence).Params, "PremiumReturnToFreeReasonPage", "inapppurchase");
            Navigation.PopModalAsync();
        }
        #endregion

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("PremiumReturnToFreeReasonPage", "inapppurchase");
        }
    }
}
