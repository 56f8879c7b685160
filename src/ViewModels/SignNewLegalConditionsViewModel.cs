/*
 * Backs the screen that asks a user to accept updated legal conditions, and sends the outcome
 * through MessagingCenter under the key "LoginViewModel_UpdateSignLegalConditions".
 * ContinueCommand shows a prompt instead of proceeding until the switch is on. It then signs the
 * latest personal-data conditions and, for managers, the general conditions too, sending true when
 * signing succeeds. ExitCommand sends false without signing. On failure, session data is
 * reinitialised before the error is displayed.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.MessageService;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class SignNewLegalConditionsViewModel : BaseViewModel
    {
        #region Global Variables
        private MessagingService messagingService;
        private LegalConditionsBL legalConditionsBL;

        /// <summary>
        /// Public field set by the caller. When true, ContinueCommand also signs the general
        /// conditions.
        /// </summary>
        public bool IsManager;

        private bool switchAcceptToggle;
        public bool SwitchAcceptToggle
        {
            get { return switchAcceptToggle; }
            set
            {
                // Turning the switch on hides the please-accept prompt. Turning it off leaves the
                // prompt as it was.
                SetProperty(ref switchAcceptToggle, value);
                if (value)
                {
                    PleaseAcceptIsVisible = false;
                }
            }
        }
        
        private bool pleaseAcceptIsVisible;
        public bool PleaseAcceptIsVisible { get { return pleaseAcceptIsVisible; } set { SetProperty(ref pleaseAcceptIsVisible, value); } }
        #endregion

        #region Navigation
        public INavigation Navigation { get; set; }
        #endregion

        #region Commands
        public Command ViewModelInitCommand { get; }
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command ViewLegalConditionsCommand { get; }
        public Command ContinueCommand { get; }
        public Command ExitCommand { get; }
        #endregion

        #region Constructors
        public SignNewLegalConditionsViewModel(MessagingService _messagingService = null, LegalConditionsBL _legalConditionsBL = null)
        {
            messagingService = _messagingService;
            legalConditionsBL = _legalConditionsBL;

            Title = AppResources.Register_Title;
            // None of these commands has a can-execute predicate, so nothing blocks a second
            // Continue tap while signing is in progress.
            ViewModelInitCommand = new Command(() => ExecuteViewModelInitCommand());
            OnAppearingCommand = new Command(() => ExecuteOnAppearingCommand());
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            ViewLegalConditionsCommand = new Command(() => ExecuteViewLegalConditionsCommand());
            ContinueCommand = new Command(async () => await ExecuteContinueCommand());
            ExitCommand = new Command(async () => await ExecuteExitCommand());
        }
        #endregion

        #region Methods
        private void ExecuteViewModelInitCommand()
        {
            // Resets the switch on initialisation, so the user must accept again each time this
            // runs.
            SwitchAcceptToggle = false;
        }
        private async Task ExecuteContinueCommand()
        {
            try
            {
                if (SwitchAcceptToggle)
                {
                    bool sign;
                    using (UserDialogs.Instance.Loading(AppResources.Loading))
                    {
                        // Personal-data conditions are signed first for every user. The general
                        // conditions are attempted only when IsManager is true and the first
                        // signing returned true.
                        sign = await legalConditionsBL.SignLastVersionAsync(ELegalConditionType.PersonalData);
                        if (IsManager)
                        {
                            if (sign) sign = await legalConditionsBL.SignLastVersionAsync(ELegalConditionType.GeneralConditions);
                        }

                    }

                    // Nothing is sent when sign is false, so the user stays on this screen.
                    if (sign) MessagingCenter.Send(this, "LoginViewModel_UpdateSignLegalConditions", true);
                }
                else
                {
                    PleaseAcceptIsVisible = true;
                }

            }
            catch (RentariaException ex)
            {
                // Session data is reinitialised before the error is shown, on both catch paths.
                Helpers.SessionData.Init();
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                Helpers.SessionData.Init();
                await messagingService.ShowWarningAsync(ex);
            }
        }
        private async Task ExecuteExitCommand()
        {
            try
            {
                // Sends false under the same key that Continue uses, so the subscriber can tell an
                // exit from a successful signing.
                MessagingCenter.Send(this, "LoginViewModel_UpdateSignLegalConditions", false);
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
        }
        private void ExecuteViewLegalConditionsCommand()
        {
            // Opens the full conditions page on the navigation stack. Navigation must be assigned
            // first.
            LegalConditionsView newView = new LegalConditionsView(); Navigation.PushAsync(newView);
        }
        private void ExecuteOnAppearingCommand()
        {

        }
        private void ExecuteOnDisappearingCommand()
        {

        }
        #endregion
    }
}
