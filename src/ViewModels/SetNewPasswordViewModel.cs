/*
 * Sets a new password from a reset token. ExecuteSetPasswordCommand checks that the password is
 * not blank, that it matches its confirmation and that the legal conditions are ticked, and then
 * sends Token and the password to UsersBL. On success it closes the modal page, resets session
 * data and makes a new LoginView the main page. A false result is reported with the same-password
 * message. CanExecute disables all four guarded commands while one runs, and the legal conditions
 * link opens a web page modally.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.MessageService;
using RalleLia.Resources;
using RalleLia.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class SetNewPasswordViewModel : BaseViewModel
    {
        #region Global Variables
        private MessagingService messagingService;
        private UsersBL usersBL;

        private string newPassword;
        public string NewPassword { get { return newPassword; } set { SetProperty(ref newPassword, value); } }

        private string confirmPassword;
        public string ConfirmPassword { get { return confirmPassword; } set { SetProperty(ref confirmPassword, value); } }

        private bool isLegalConditionsChecked;
        public bool IsLegalConditionsChecked { get { return isLegalConditionsChecked; } set { SetProperty(ref isLegalConditionsChecked, value); } }
        #endregion

        #region Navigation
        public INavigation Navigation { get; set; }
        #endregion

        #region Entry Controls
        /// <summary>
        /// Must be set by whoever opens this page before SetPasswordCommand runs. It is passed
        /// unchanged to SetNewPasswordAsync.
        /// </summary>
        public string Token { get; set; }
        #endregion

        #region Commands
        public Command SetPasswordCommand { get; set; }
        public Command CancelCommand { get; set; }
        public Command LegalConditionsCommand { get; set; }

        private bool canExecute = true;
        /// <summary>
        /// The setter refreshes four commands. OnDisappearingCommand has no predicate and is not
        /// refreshed.
        /// </summary>
        public bool CanExecute { get { return canExecute; } set { SetProperty(ref canExecute, value); OnAppearingCommand.ChangeCanExecute(); SetPasswordCommand.ChangeCanExecute(); CancelCommand.ChangeCanExecute(); LegalConditionsCommand.ChangeCanExecute(); } }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        #endregion

        #region Constructors
        public SetNewPasswordViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;

            Title = AppResources.SetNewPasswordPage_Title;
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());

            SetPasswordCommand = new Command(async () => await ExecuteSetPasswordCommand(), () => CanExecute);
            CancelCommand = new Command(async () => await ExecuteCancelCommand(), () => CanExecute);
            LegalConditionsCommand = new Command(async () => await ExecuteLegalConditionsCommand(), () => CanExecute);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Only switches CanExecute off and back on, with nothing loaded in between.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }
        private void ExecuteOnDisappearingCommand()
        {

        }

        private async Task ExecuteSetPasswordCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Checks stop at the first failure and return early. The using block still
                    // disposes the loading dialog, and finally restores CanExecute. A password of
                    // three spaces counts as empty because it is trimmed before the comparison.
                    if (NewPassword == null || NewPassword.Trim() == "")
                    {
                        await messagingService.ShowWarningAsync(AppResources.SetNewPasswordPage_PasswordEmptyError);
                        return;
                    }
                    else if (NewPassword != ConfirmPassword)
                    {
                        // The match check compares untrimmed values, so "abc " and "abc" do not
                        // match.
                        await messagingService.ShowWarningAsync(AppResources.SetNewPasswordPage_PasswordsNoMatchError);
                        return;
                    }
                    else if (!IsLegalConditionsChecked)
                    {
                        await messagingService.ShowWarningAsync(AppResources.SetNewPasswordPage_LegalConditionsNoCheckError);
                        return;
                    }
                    else
                    {
                        // A true result means the password was changed. A false result leads to
                        // the same-password message, and the user stays on the page.
                        var cInfo = await usersBL.SetNewPasswordAsync(Token, NewPassword);
                        if (cInfo)
                        {
                            await messagingService.ShowWarningAsync(AppResources.SetNewPasswordPage_PasswordUpdate);
                            // The modal is dismissed and session data is reset before the main
                            // page is replaced with the login screen.
                            await Navigation.PopModalAsync();
                            await Helpers.SessionData.Reset();
                            Application.Current.MainPage = new LoginView();
                        }
                        else
                        {
                            await messagingService.ShowWarningAsync(AppResources.SetNewPasswordPage_SamePassword);
                            return;
                        }
                    }

                    
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }
        private async Task ExecuteCancelCommand()
        {
            try
            {
                CanExecute = false;
                // Cancel only dismisses the modal. Token and the typed passwords remain on this
                // view model.
                await Navigation.PopModalAsync();
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }
        private async Task ExecuteLegalConditionsCommand()
        {
            try
            {
                CanExecute = false;

                
                // Wraps the data-processing conditions address in a navigation web page titled
                // from resources and shows it modally.
                var navigationPage = new NavigationWebView(@"https://www.company.example/tratamiento-de-datos-personales-2/") { Title = AppResources.SetNewPasswordPage_LegalConditions };
                await Navigation.PushModalAsync(navigationPage);
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }
        #endregion
    }
}
