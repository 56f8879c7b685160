/*
 * Drives the premium account screen. On appearing it loads the current licence and fills the
 * renewal date, user-count and interval labels, then starts two background tasks: one reloads the
 * licence every 10 seconds, up to five times, and the other looks up a scheduled plan change on
 * Android. The licence and the scheduled change live in fields shared by the commands and those
 * tasks. The change-users and change-plan commands both go through UpdatePlanPage, which opens a
 * plan page or raises a RentariaException depending on platform, licence mode and seller source.
 * Leaving the page clears a flag that stops the reload loop, and a licence that is not the premium
 * plan swaps the app's main page for the free account view.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.MessageService;
using RalleLia.Views;
using System;
using System.Threading.Tasks;
using RalleLia.Resources;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class PremiumAccountViewModel: BaseViewModel
    {
        #region Atributtes

        /// <summary>
        /// ShowMessageAsync shows RentariaException messages and ShowWarningAsync shows any other
        /// failure.
        /// </summary>
        private MessagingService messagingService;
        private LicencesBL licencesBL;
        private PaymentsBL paymentsBL;
        /// <summary>
        /// Set on appearing and overwritten by each background reload; UpdateScreen and
        /// UpdatePlanPage read it.
        /// </summary>
        private Licence _licence;
        /// <summary>
        /// Only GetHasScheduledChanges sets this, and only on Android; while it is null the
        /// pending-changes button stays hidden and UpdatePlanPage skips its confirmation.
        /// </summary>
        private ScheduleChange _scheduledChange;
        /// <summary>
        /// Counts completed background reloads; it is reset to 0 on each appearing, and
        /// CheckInBackgroundAsync stops at 5.
        /// </summary>
        private int _numberLoadLicences;
        /// <summary>
        /// True while the page is shown; the reload loop checks it both before and after each wait.
        /// </summary>
        private bool _continueSearchingOnBackground;

        #endregion

        #region Properties

        public INavigation Navigation { get; set; }

        private bool canExecute = true;
        /// <summary>
        /// Every command built in the constructor except OnDisappearingCommand uses this as its
        /// can-execute check. The setter refreshes three of them, so while one command runs, the
        /// buttons bound to them are disabled.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                ChangeUsersCommand.ChangeCanExecute();
                ViewPendingChangesCommand.ChangeCanExecute();
                ChangePlanCommand.ChangeCanExecute();
            }
        }

        private string lblDateRenewText;
        public string LblDateRenewText
        {
            get { return lblDateRenewText; }
            set
            {
                SetProperty(ref lblDateRenewText, value);
            }
        }

        private string lblNumberUsersTotalText;
        public string LblNumberUsersTotalText
        {
            get { return lblNumberUsersTotalText; }
            set
            {
                SetProperty(ref lblNumberUsersTotalText, value);
            }
        }

        private string lblNumberUsersFreeText;
        public string LblNumberUsersFreeText
        {
            get { return lblNumberUsersFreeText; }
            set
            {
                SetProperty(ref lblNumberUsersFreeText, value);
            }
        }

        private string lblNumberUsersInUseText;
        public string LblNumberUsersInUseText
        {
            get { return lblNumberUsersInUseText; }
            set
            {
                SetProperty(ref lblNumberUsersInUseText, value);
            }
        }

        private string lblIntervalText;
        public string LblIntervalText
        {
            get { return lblIntervalText; }
            set
            {
                SetProperty(ref lblIntervalText, value);
            }
        }

        /// <summary>
        /// Nothing in this class sets this back to false; GetHasScheduledChanges sets it to true
        /// once a change is found.
        /// </summary>
        private bool btnPendingChangesIsVisible;
        public bool BtnPendingChangesIsVisible
        {
            get { return btnPendingChangesIsVisible; }
            set
            {
                SetProperty(ref btnPendingChangesIsVisible, value);
            }
        }

        #endregion

        #region Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command ChangeUsersCommand { get; }
        public Command ViewPendingChangesCommand { get; }
        public Command ChangePlanCommand { get; }
        #endregion

        /// <summary>
        /// The dependencies default to null, but the commands call into each of them, so real
        /// instances are needed before any command runs.
        /// </summary>
        public PremiumAccountViewModel(MessagingService _messagingService = default(MessagingService),
            LicencesBL _licencesBL = default(LicencesBL), PaymentsBL _paymentsBL = default(PaymentsBL))
        {
            messagingService = _messagingService;
            licencesBL = _licencesBL;
            paymentsBL = _paymentsBL;

            Title = "";
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            ChangeUsersCommand = new Command(async () => await ExecuteChangeUsersCommand(), () => CanExecute);
            ViewPendingChangesCommand = new Command(async () => await ExecuteViewPendingChangesCommand(), () => CanExecute);
            ChangePlanCommand = new Command(async () => await ExecuteChangePlanCommand(), () => CanExecute);
        }

        #region Methods

        /// <summary>
        /// Fetches the licence once, then starts the reload loop and the scheduled-change lookup
        /// without awaiting them. The loading dialog therefore closes after UpdateScreen rather
        /// than after the background work.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Reset here so that every visit to the page gets a fresh five reloads.
                    _numberLoadLicences = 0;
                    _continueSearchingOnBackground = true;
                    // Awaited before the tasks start so that UpdateScreen below has a licence to
                    // read.
                    _licence = await licencesBL.GetLicenceAsync();
                    // Not awaited: the loop keeps running after this method returns, until the
                    // page disappears or five reloads finish.
                    Task.Run(async () =>
                    {
                        await CheckInBackgroundAsync();
                    });
                    // Also not awaited; _scheduledChange and BtnPendingChangesIsVisible change
                    // whenever the lookup completes.
                    Task.Run(async () =>
                    {
                        await GetHasScheduledChanges();
                    });
                    UpdateScreen();
                }
            }
            catch (RentariaException e)
            {
                // A RentariaException carries a user-facing message; any other exception is shown
                // as a warning, and the finally re-enables the commands in both cases.
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// The loop notices the flag at its next check, so a reload already past the check still
        /// completes.
        /// </summary>
        private void ExecuteOnDisappearingCommand()
        {
            _continueSearchingOnBackground = false;
        }

        /// <summary>
        /// Same flow as ExecuteChangePlanCommand: it disables the commands and lets UpdatePlanPage
        /// decide, then shows whatever that method throws.
        /// </summary>
        private async Task ExecuteChangeUsersCommand()
        {
            try
            {
                CanExecute = false;
                await UpdatePlanPage();
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Reads _scheduledChange, which stays null until the Android lookup finds a change. Unlike
        /// the other actions, this command does not toggle CanExecute.
        /// </summary>
        private async Task ExecuteViewPendingChangesCommand()
        {
            try
            {
                // The message reads roughly as "<scheduled>: 3 <licences> <when> <date>", with the
                // date in the current culture's short pattern "d".
                string message = $"{AppResources.PremiumAccountPage_ChangesScheduled}: {_scheduledChange.NumberOfLicences} {AppResources.PremiumAccountPage_Licences} {AppResources.PremiumAccountPage_When} {_scheduledChange.ScheduleDate.ToString("d")}";
                await messagingService.ShowWarningAsync(message);
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
        }

        /// <summary>
        /// Identical to ExecuteChangeUsersCommand; both buttons lead to the same plan-update
        /// decision.
        /// </summary>
        private async Task ExecuteChangePlanCommand()
        {
            try
            {
                CanExecute = false;
                await UpdatePlanPage();
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Does nothing when no licence is loaded. An online licence is routed by platform and
        /// seller source, while an offline licence throws a message naming its partner. Exceptions
        /// are rethrown so the calling command shows them.
        /// </summary>
        private async Task UpdatePlanPage()
        {
            try
            {
                if (_licence != null)
                {
                    if (_licence.LicenceMode == ELicenceMode.Online)
                    {
                        // Online licences are expected to carry a seller source; Value throws
                        // InvalidOperationException when SellerSource is null, and the caller then
                        // shows a warning.
                        ESellerSource sellerSource = _licence.SellerSource.Value; 
                        // Platforms other than iOS and Android match no case, so nothing happens.
                        switch (Device.RuntimePlatform)
                        {
                            case Device.iOS:
                                // On iOS only a licence sold through the iOS store opens the
                                // in-app UpdatePlanView.
                                if (sellerSource == ESellerSource.APPLE_STORE)
                                {
                                    UpdatePlanView page = new UpdatePlanView(_licence);
                                    await Navigation.PushAsync(page);
                                }
                                else
                                {
                                    // The other three checked sources each throw their own
                                    // message; a source outside these checks leaves without
                                    // navigating or throwing.
                                    if (sellerSource == ESellerSource.ZOHO_SUBSCRIPTIONS)
                                    {
                                        throw new RentariaException(AppResources.PremiumAccountPage_ErrorLicenceBoughtOnZoho);
                                    }
                                    else if (sellerSource == ESellerSource.GOOGLE_PLAY)
                                    {
                                        throw new RentariaException(AppResources.PremiumAccountPage_ErrorLicenceBoughtOnGooglePlay);
                                    }
                                    else if (sellerSource == ESellerSource.ORANGE_API_SPAIN)
                                    {
                                        throw new RentariaException(AppResources.PremiumAccountPage_ErrorLicenceBoughtOnOrange);
                                    }
                                }
                                break;
                            case Device.Android:                          
                                // Starts as true so the confirm dialog appears only when a change
                                // is already scheduled; choosing Cancel skips navigation silently.
                                bool confirm = true;
                                if (_scheduledChange != null)
                                {
                                    confirm = await UserDialogs.Instance.ConfirmAsync(AppResources.PremiumAccountPage_PendingChangesWarning, AppResources.Alert_Warning, AppResources.Proceed, AppResources.Cancel);
                                }
                                if (confirm)
                                {
                                    // On Android the first checked source opens the external
                                    // update page and Google Play opens UpdatePlanView, while the
                                    // iOS store and the last checked source throw.
                                    if (sellerSource == ESellerSource.ZOHO_SUBSCRIPTIONS)
                                    {
                                        UpdatePlanExternalView pageExternal = new UpdatePlanExternalView(_licence);
                                        await Navigation.PushAsync(pageExternal);
                                    }
                                    else if (sellerSource == ESellerSource.GOOGLE_PLAY)
                                    {
                                        UpdatePlanView page = new UpdatePlanView(_licence);
                                        await Navigation.PushAsync(page);
                                    }
                                    else if (sellerSource == ESellerSource.APPLE_STORE)
                                    {
                                        throw new RentariaException(AppResources.PremiumAccountPage_ErrorLicenceBoughtOnIOS);
                                    }
                                    else if (sellerSource == ESellerSource.ORANGE_API_SPAIN)
                                    {
                                        throw new RentariaException(AppResources.PremiumAccountPage_ErrorLicenceBoughtOnOrange);
                                    }
                                }
                                break;
                        }
                    }
                    else
                    {
                        // The resource text holds a %PARTNER% placeholder, filled with the
                        // licence's partner or, if that is null or empty, a generic phrase. For
                        // example, Partner "X" puts X where the placeholder was.
                        string message = AppResources.PremiumAccountPage_ErrorLicenceOffLine;
                        if (!string.IsNullOrEmpty(_licence.Partner))
                        {
                            message = message.Replace("%PARTNER%", _licence.Partner);
                        }
                        else
                        {
                            message = message.Replace("%PARTNER%", AppResources.PremiumAccountPage_AnExternalPartner);
                        }
                        throw new RentariaException(message);
                    }
                }
            }
            catch (RentariaException e)
            {
                // Rethrown so that the calling command's handlers decide how to show it.
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Fills the labels only for the premium plan; any other plan replaces the app's main page
        /// with a MenuView whose detail is FreeAccountView.
        /// </summary>
        private void UpdateScreen()
        {
            try
            {
                if (_licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM)
                {
                    LblDateRenewText = _licence.ExpiresDate.ToString("d");
                    LblNumberUsersTotalText = _licence.NumberLicences.ToString();
                    LblNumberUsersFreeText = _licence.FreeLicences.ToString();
                    LblNumberUsersInUseText = _licence.InUse.ToString();
                    // A null interval, or a value other than Month or Year, leaves LblIntervalText
                    // unchanged.
                    if (_licence.LicenceInterval.HasValue)
                    {
                        switch (_licence.LicenceInterval.Value)
                        {
                            case ELicenceInterval.Month:
                                LblIntervalText = AppResources.MonthSubscription;
                                break;
                            case ELicenceInterval.Year:
                                LblIntervalText = AppResources.YearSubscription;
                                break;
                        }
                    }
                }
                else
                {
                    // Posted to the main thread because UpdateScreen is also called from the
                    // reload loop running under Task.Run.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Application.Current.MainPage = new MenuView {
                            Detail = new NavigationPage(new FreeAccountView())
                        };
                    });
                }

            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        // Recupera las licencias cada cierto tiempo para dar la oportunidad de 
        // actualizar los datos de precio, número de licencias
        // en caso de que existan pendientes de actualización
        private async Task CheckInBackgroundAsync()
        {
            try
            {
                // Each reload waits 10 seconds first, so up to five reloads land roughly 10
                // seconds apart. The flag is checked again after the wait so that leaving the page
                // during the delay prevents the reload.
                while (_continueSearchingOnBackground && _numberLoadLicences < 5)
                {
                    await Task.Delay(10000);
                    if (_continueSearchingOnBackground)
                    {
                        // Comprueba si existen licencias actualizadas
                        _licence = await licencesBL.GetLicenceAsync();
                        UpdateScreen();
                        // Counted only for reloads that actually ran.
                        _numberLoadLicences++;
                    }
                }
            }
            catch (RentariaException e)
            {
                // An exception ends the loop for this visit once its message is shown.
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
        }

        /// <summary>
        /// Runs only on Android; on every other platform _scheduledChange is never set and the
        /// button stays hidden.
        /// </summary>
        private async Task GetHasScheduledChanges()
        {
            try
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    _scheduledChange = await paymentsBL.GetScheduledChangesAsync();
                    if (_scheduledChange != null)
                        BtnPendingChangesIsVisible = true;
                }
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
        }



        #endregion
    }
}
