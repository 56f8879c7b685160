/*
 * Shows the current premium licence's renewal date, user counts and billing interval, and sends
 * plan or user changes to the right purchase flow for the platform. The constructor loads the
 * licence once in the background. Each appearance starts a polling loop that reloads the licence
 * up to five times, ten seconds apart, until the page disappears. On Android each appearance also
 * checks for a scheduled payment change, which reveals the pending-changes button and adds a
 * confirmation before a plan change. Every reload goes through UpdateScreen, which replaces the
 * app's main page with FreeAccountPage when the licence is not premium.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Pages.ExternalPurchase;
using RalleLia.Resources;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.InAppPurchase {
    public partial class PremiumAccountPage : ContentPage {

        private GlobalVariables _globalVariables;
        /// <summary>
        /// Latest licence fetched. It is written by the constructor's load and by the polling loop,
        /// and read by UpdateScreen and GoToUpdatePlanPage.
        /// </summary>
        private Licence _licence;
        /// <summary>
        /// Only assigned on Android. When non-null it makes the pending-changes button visible and
        /// adds a confirmation step before Android plan changes.
        /// </summary>
        private ScheduleChange _scheduledChange;

        /// <summary>
        /// Counts reloads made by the polling loop. OnAppearing resets it to zero, and the loop
        /// stops when it reaches five.
        /// </summary>
        private int _numberLoadLicences = 0;
        /// <summary>
        /// Set true in OnAppearing and false in OnDisappearing. The polling loop reads it to stop
        /// reloading once the page has gone away.
        /// </summary>
        private bool _continueSearchingOnBackground = false;



        public PremiumAccountPage() {
            InitializeComponent();

            NavigationPage.SetBackButtonTitle(this, " ");

            _globalVariables = GlobalVariables.Instance;

            Task.Run(async () => {
                await GetLicenceInfoAsync();
            });
        }

        private async Task CheckInBackgroundAsync() {
            // With a 10 second delay and a cap of 5 reloads, polling ends about 50 seconds after
            // an appearance at the latest.
            while (_continueSearchingOnBackground && _numberLoadLicences < 5) {
                await Task.Delay(10000);
                // Checked again after the wait because the page may have disappeared during the
                // delay.
                if (_continueSearchingOnBackground) {
                    _licence = await _globalVariables.GetLicenceBL().GetLicenceAsync();
                    UpdateScreen();
                    _numberLoadLicences++;
                }
            }
        }

        private async Task GetHasScheduledChanges() {
            // Scheduled changes are only queried on Android. On other platforms _scheduledChange
            // stays null and the button stays hidden.
            if (Device.RuntimePlatform == Device.Android) {
                _scheduledChange = await _globalVariables.GetPaymentBL().GetScheduledChangesAsync();
                if (_scheduledChange != null) {
                    Device.BeginInvokeOnMainThread(() => {
                        BtnPendingChanges.IsVisible = true;
                    });
                }
            }
        }

        private async Task GetLicenceInfoAsync() {
            _licence = await _globalVariables.GetLicenceBL().GetLicenceAsync();
            UpdateScreen();
        }

        private void UpdateScreen() {
            // Called from background tasks, so all label updates and the page swap run on the main
            // thread.
            Device.BeginInvokeOnMainThread(() => {
                if (_licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM) {
                    LblDateRenew.Text = _licence.ExpiresDate.ToString("d");
                    LblNumberUsersTotal.Text = _licence.NumberLicences.ToString();
                    LblNumberUsersFree.Text = _licence.FreeLicences.ToString();
                    LblNumberUsersInUse.Text = _licence.InUse.ToString();
                    // A missing interval, or one other than Month or Year, leaves the interval
                    // label unchanged.
                    if (_licence.LicenceInterval.HasValue) {
                        switch (_licence.LicenceInterval.Value) {
                            case ELicenceInterval.Month:
                                LblInterval.Text = AppResources.MonthSubscription;
                                break;
                            case ELicenceInterval.Year:
                                LblInterval.Text = AppResources.YearSubscription;
                                break;
                        }
                    }
                }
                else {
                    //Desde aquí he de ir a explicarle las ventajas de la versión premium
                    App app = GetParentRecursively(this);
                    // The App is found by walking up the element tree. If none is reached, nothing
                    // happens and the page stays as it is.
                    if (app != null) {
                        FreeAccountPage infoPage = new FreeAccountPage();
                        app.MainPage = new NavigationPage(infoPage);
                    }
                }
            });
        }

        /// <summary>
        /// Follows Parent links until an App is reached, returning null when the chain ends. For
        /// example, page -&gt; NavigationPage -&gt; App returns at the NavigationPage step through
        /// the Parent check.
        /// </summary>
        private App GetParentRecursively(Element element) {
            if (element == null) {
                return null;
            }
            else if (element is App) {
                return (App) element;
            }
            else if (element.Parent is App) {
                return (App)element.Parent;
            }
            else {
                return GetParentRecursively(element.Parent);
            }
        }

        private async Task GoToUpdatePlanPage() {
            if (_licence != null) {
                if (_licence.LicenceMode == ELicenceMode.Normal) {
                    // Normal-mode licences are expected to carry a seller source, because .Value
                    // throws when it is absent.
                    var sellerSource = _licence.SellerSource.Value;
                    // Platforms other than iOS and Android take no action.
                    switch (Device.RuntimePlatform) {
                        case Device.iOS:
                            // On iOS only App Store licences can be changed in the app. Any other
                            // seller source gets an informative alert.
                            if (sellerSource == ESellerSource.APP_STORE) {
                                UpdatePlanPage updatePlanPage = new UpdatePlanPage(_licence);
                                _ = this.Navigation.PushAsync(updatePlanPage);
                            }
                            else {
                                await DisplayAlert(AppResources.Alert_Informative, AppResources.PremiumAccountPage_ErrorLicenceBoughtNotOnIOS, AppResources.Alert_Ok);
                            }
                            break;
                        case Device.Android:
                            bool proceed = true;
                            if (_scheduledChange != null) {
                                // DisplayAlert returns true for Proceed, so choosing Cancel leaves
                                // the page without navigating.
                                proceed = await DisplayAlert(AppResources.Alert_Warning, AppResources.PremiumAccountPage_PendingChangesWarning, AppResources.Proceed, AppResources.Cancel);
                            }
                            if (proceed) {
                                // On Android, changes go through the external update page, and
                                // only for licences from that external seller source. Others are
                                // told the licence was bought on iOS.
                                if (sellerSource == ESellerSource.ZOHO_SUBSCRIPTIONS) {
                                    UpdatePlanExternalPage updatePlanExternalPage = new UpdatePlanExternalPage(_licence);
                                    _ = this.Navigation.PushAsync(updatePlanExternalPage);
                                }
                                else {
                                    await DisplayAlert(AppResources.Alert_Informative, AppResources.PremiumAccountPage_ErrorLicenceBoughtOnIOS, AppResources.Alert_Ok);
                                }
                            }
                            break;
                    }
                }
                else {
                    // Licences not in Normal mode cannot be changed from the app. The %PARTNER%
                    // placeholder is filled with the partner name, or with a generic phrase when
                    // the name is null or empty.
                    string text = AppResources.PremiumAccountPage_ErrorLicenceOffLine;
                    if (!String.IsNullOrEmpty(_licence.Partner)) {
                        text = text.Replace("%PARTNER%", _licence.Partner);
                    }
                    else {
                        text = text.Replace("%PARTNER%", AppResources.PremiumAccountPage_AnExternalPartner);
                    }
                    await DisplayAlert(AppResources.Alert_Informative, text, AppResources.Alert_Ok);
                }
            }
        }


        private void HandleChangePlan_Clicked(object sender, EventArgs e) {
            // Both change buttons share the same flow. The returned task is not awaited, so the
            // handler returns at once.
            GoToUpdatePlanPage();
        }

        private void HandleChangeUsers_Clicked(object sender, EventArgs e) {
            GoToUpdatePlanPage();
        }

        protected override void OnDisappearing() {
            base.OnDisappearing();
            _continueSearchingOnBackground = false;
        }

        protected override void OnAppearing() {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("PremiumAccountPage", "inapppurchase");
            // Resetting the counter gives each appearance a fresh allowance of five reloads.
            _numberLoadLicences = 0;
            _continueSearchingOnBackground = true;
            Task.Run(async () => {
                await CheckInBackgroundAsync();
            });
            //Observamos si hay cambios programados
            Task.Run(async () => {
                await  GetHasScheduledChanges();
            });
        }

        private void HandleViewPendingChanges_Clicked(object sender, EventArgs e) {
            // Reached through BtnPendingChanges, which is shown only after _scheduledChange is
            // set. The schedule date uses the short date format "d".
            string text = String.Format("{0}: {1} {2} {3} {4}", AppResources.PremiumAccountPage_ChangesScheduled, _scheduledChange.NumberOfLicences, AppResources.PremiumAccountPage_Licences, AppResources.PremiumAccountPage_When, _scheduledChange.ScheduleDate.ToString("d"));
            DisplayAlert(AppResources.Alert_Warning, text, AppResources.Ok);
        }
    }
}
