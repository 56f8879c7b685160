/*
 * Drives a two-step email change screen. SendCodeCommand asks the provisioning layer to generate a
 * code and then reveals the second step. ChangeEmailCommand validates that code and the new
 * address and submits both. The two commands share the CanExecute flag, which each execution
 * clears on entry and restores in finally, so bound buttons stay disabled while a request runs. On
 * success the new address is copied into the session, and the page is popped through Navigation,
 * which the view must set beforehand.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Resources;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class ChangeEmailViewModel : BaseViewModel
    {
        #region Variables

        /// <summary>
        /// The services come from optional constructor parameters and are called without null
        /// checks, so real instances must be supplied before any command runs.
        /// </summary>
        private readonly MessagingService messagingService;
        private readonly UsersBL usersBL;
        private readonly ProvisioningBL provisioningBL;

        /// <summary>
        /// The single gate for both commands. It is cleared while a command runs and set back in
        /// each finally block.
        /// </summary>
        private bool canExecute = true;

        private string newEmailText;
        private string codeText;
        private bool btnChangeEmailIsVisible = true;
        /// <summary>
        /// Bound to the visibility of the code-entry step. It stays false until a code has been
        /// generated without an exception.
        /// </summary>
        private bool stackStep2IsVisible;
        #endregion

        #region Properties
        /// <summary>
        /// Setting this makes both commands re-evaluate their predicates, which just return this
        /// value, so the UI enables or disables them together. The commands are assigned in the
        /// constructor, so this setter must not run before them.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                ChangeEmailCommand.ChangeCanExecute();
                SendCodeCommand.ChangeCanExecute();
            }
        }

        public INavigation Navigation { get; set; }

        public string NewEmailText
        {
            get { return newEmailText; }
            set { SetProperty(ref newEmailText, value); }
        }

        public string CodeText
        {
            get { return codeText; }
            set { SetProperty(ref codeText, value); }
        }

        public bool BtnChangeEmailIsVisible
        {
            get { return btnChangeEmailIsVisible; }
            set { SetProperty(ref btnChangeEmailIsVisible, value); }
        }

        public bool StackStep2IsVisible
        {
            get { return stackStep2IsVisible; }
            set { SetProperty(ref stackStep2IsVisible, value); }
        }
        #endregion

        #region Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command ChangeEmailCommand { get; }
        public Command SendCodeCommand { get; }
        #endregion

        public ChangeEmailViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, ProvisioningBL _provisioningBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            provisioningBL = _provisioningBL;

            Title = AppResources.ChangeEmail_Title;

            OnAppearingCommand = new Command(() => ExecuteOnAppearingCommand());

            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());

            ChangeEmailCommand = new Command(
                async () => await ExecuteChangeEmailCommand(),
                () => { return CanExecute; }
            );

            SendCodeCommand = new Command(
                async () => await ExecuteSendCodeCommand(),
                () => { return CanExecute; }
            );
        }

        /// <summary>
        /// Validation runs in a fixed order and reports only the first failing check: code length,
        /// email presence, the '@' test, then the server-side duplicate check. The duplicate check
        /// is skipped whenever an earlier check fails.
        /// </summary>
        async Task ExecuteChangeEmailCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    string newEmailtrim = "";

                    if (!string.IsNullOrEmpty(NewEmailText))
                    {
                        newEmailtrim = NewEmailText.Trim();
                    }

                    bool resultOk = true;

                    // The code is checked only for length and is not trimmed. For example,
                    // "1234567" (7 characters) is rejected, while any 8 or more characters go on
                    // to the email checks.
                    if (string.IsNullOrEmpty(CodeText) || CodeText.Length < 8)
                    {
                        await messagingService.ShowWarningAsync(AppResources.ChangeEmail_ErrorShortCode);
                        resultOk = false;
                    }
                    else if (string.IsNullOrEmpty(newEmailtrim))
                    {
                        await messagingService.ShowWarningAsync(AppResources.ChangeEmail_ErrorWrongEmail);
                        resultOk = false;
                    }
                    else if (!newEmailtrim.Contains("@"))
                    {
                        await messagingService.ShowWarningAsync(AppResources.ChangeEmail_ErrorWrongEmail);
                        resultOk = false;
                    }
                    else if (await usersBL.IsEmailAlreadyRegisteredAsync(newEmailtrim))
                    {
                        await messagingService.ShowWarningAsync(AppResources.ChangeEmail_EmailAlreadyRegistered);
                        resultOk = false;
                    }
                    
                    if (resultOk)
                    {
                        // Failures from the update, the session writes, the message or the pop all
                        // produce the same generic error and are not rethrown. The outer handlers
                        // therefore only see errors raised during validation.
                        try
                        {
                            await provisioningBL.UpdateEmailAsync(CodeText, newEmailtrim);
                            // Both session copies of the address are written only after
                            // UpdateEmailAsync returns without throwing.
                            SessionData.LoggedUser.Email = newEmailtrim;
                            SessionData.Email = newEmailtrim;
                            
                            await messagingService.ShowWarningAsync(AppResources.ChangeEmail_ChangedSuccesfully);
                            // PopAsync is inside the inner try, so if it throws after the success
                            // message, the user also sees the generic change error.
                            await Navigation.PopAsync(); 
                        }
                        catch (Exception)
                        {
                            await messagingService.ShowWarningAsync(AppResources.ChangeEmail_ErrorChanging);
                        }
                    }
                }
            }
            catch (RentariaException bex)
            {
                // A RentariaException is shown through ShowMessageAsync and any other exception
                // through ShowWarningAsync. This return still runs finally, so CanExecute is
                // restored on every path.
                await messagingService.ShowMessageAsync(bex);
                return;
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

        /// <summary>
        /// Generating the code is the only step before step 2 is shown. If the call throws,
        /// StackStep2IsVisible keeps its previous value.
        /// </summary>
        async Task ExecuteSendCodeCommand()
        {
            try
            {
                CanExecute = false;
                // The loading dialog is disposed when the using block exits, including when the
                // call throws.
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await provisioningBL.GenerateUserCodeForChangingEmailAsync();
                    StackStep2IsVisible = true;
                }
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
                return;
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

        #region Appearing
        void ExecuteOnAppearingCommand()
        {
            
        }
        #endregion

        #region Disappearing
        void ExecuteOnDisappearingCommand()
        {

        }
        #endregion

    }
}
