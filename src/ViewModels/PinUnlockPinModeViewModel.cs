/*
 * Lets a manager or team leader leave PIN mode by signing in with email and password. LoginCommand
 * validates the fields into inline error labels, authenticates, and loads the requesting user.
 * Only when that user's role and customer match the session does it replace the session user,
 * clear PIN mode and make MenuView the root page. ReturnCommand abandons the attempt and goes back
 * to PinView. Every command here, including the lifecycle ones, is gated by the shared CanExecute
 * flag.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Interfaces;
using RalleLia.MessageService;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class PinUnlockPinModeViewModel : BaseViewModel
    {
        #region Variables
        private readonly MessagingService messagingService;
        private readonly AuthenticationBL authenticationBL;
        private readonly InAppNotificationsBL inAppNotificationsBL;
        private readonly UsersBL usersBL;

        /// <summary>
        /// The single gate for all four commands. It is cleared while a command runs and restored
        /// in each finally block.
        /// </summary>
        private bool canExecute = true;

        private string entryEmailText;
        private string entryPasswordText;

        /// <summary>
        /// Inline validation state. The email label shows LabelEmailErrorText, while the password
        /// label has only a visibility flag with fixed text in the view.
        /// </summary>
        private bool labelEmailErrorIsVisible;
        private bool labelPasswordErrorIsVisible;
        private string labelEmailErrorText;

        #endregion

        #region Properties
        /// <summary>
        /// Raises ChangeCanExecute on all four commands so their bindings refresh. The commands are
        /// assigned in the constructor, so this setter must only be used after construction.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                LoginCommand.ChangeCanExecute();
                ReturnCommand.ChangeCanExecute();
            }
        }

        public INavigation Navigation { get; set; }

        public string EntryEmailText
        {
            get { return entryEmailText; }
            set { SetProperty(ref entryEmailText, value); }
        }

        public string EntryPasswordText
        {
            get { return entryPasswordText; }
            set { SetProperty(ref entryPasswordText, value); }
        }

        public bool LabelEmailErrorIsVisible
        {
            get { return labelEmailErrorIsVisible; }
            set { SetProperty(ref labelEmailErrorIsVisible, value); }
        }

        public bool LabelPasswordErrorIsVisible
        {
            get { return labelPasswordErrorIsVisible; }
            set { SetProperty(ref labelPasswordErrorIsVisible, value); }
        }

        public string LabelEmailErrorText
        {
            get { return labelEmailErrorText; }
            set { SetProperty(ref labelEmailErrorText, value); }
        }
        #endregion

        #region Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command LoginCommand { get; }
        public Command ReturnCommand { get; }
        #endregion

        public PinUnlockPinModeViewModel(MessagingService _messagingService = null, AuthenticationBL _authenticationBL = null, UsersBL _usersBL = null, InAppNotificationsBL _inAppNotificationsBL = null)
        {
            messagingService = _messagingService;
            authenticationBL = _authenticationBL;
            usersBL = _usersBL;
            inAppNotificationsBL = _inAppNotificationsBL;

            Title = AppResources.PauseOptions_Title;

            OnAppearingCommand = new Command(
                () => ExecuteOnAppearingCommand(),
                () => { return CanExecute; }
            );

            OnDisappearingCommand = new Command(
                () => ExecuteOnDisappearingCommand(),
                () => { return CanExecute; }
            );

            LoginCommand = new Command(
                async () => await ExecuteLoginCommand(),
                () => { return CanExecute; }
            );

            ReturnCommand = new Command(
                async () => await ExecuteReturnCommand(),
                () => { return CanExecute; }
            );
        }

        /// <summary>
        /// The flow is: reset the error labels, validate, authenticate, fetch the user, check
        /// permission, then switch the session and root page. Each negative outcome shows one label
        /// or message and leaves the session untouched.
        /// </summary>
        async Task ExecuteLoginCommand()
        {
            try
            {
                CanExecute = false;
                
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    bool fieldsOk = true;
                    LabelEmailErrorIsVisible = false;
                    LabelPasswordErrorIsVisible = false;

                    // The checks form an else-if chain, so at most one label becomes visible. An
                    // empty or malformed email hides any password problem until the email is
                    // fixed.
                    if (string.IsNullOrEmpty(EntryEmailText))
                    {
                        LabelEmailErrorText = AppResources.Login_EmailRequired;
                        LabelEmailErrorIsVisible = true;
                        fieldsOk = false;
                    }
                    else if (!EmailUtils.IsEmail(EntryEmailText))
                    {
                        LabelEmailErrorText = AppResources.Login_EmailIncorrect;
                        LabelEmailErrorIsVisible = true;
                        fieldsOk = false;
                    }
                    else if (string.IsNullOrEmpty(EntryPasswordText))
                    {
                        LabelPasswordErrorIsVisible = true;
                        fieldsOk = false;
                    }

                    if (fieldsOk)
                    {
                        // A false authentication result and a null user both produce the same
                        // invalid-credentials warning.
                        if (await authenticationBL.AuthenticateAsync(EntryEmailText, EntryPasswordText))
                        {
                            var user = await usersBL.GetRequestUserAsync();

                            if (user != null)
                            {                                
                                // Unlocking requires a Manager or TeamLeader role and the same
                                // CustomerId as the user already in the session. For example, a
                                // TeamLeader of a different customer can authenticate but still
                                // gets the not-allowed warning.
                                if ((user.Role == ERole.Manager || user.Role == ERole.TeamLeader) && SessionData.LoggedUser.CustomerId == user.CustomerId)
                                {                                    
                                    // The session user is replaced and PIN mode is cleared before
                                    // the notification token is reassigned.
                                    SessionData.LoggedUser = user;
                                    SessionData.InPinMode = false;
                                    await inAppNotificationsBL.AssignUserToNotificationTokenAsync();

                                    // The root page is replaced on the main thread. MenuView
                                    // becomes the new root, so the PIN-mode pages no longer sit
                                    // below it.
                                    Device.BeginInvokeOnMainThread(() => Application.Current.MainPage = new MenuView());
                                }
                                else
                                {
                                    await messagingService.ShowWarningAsync(AppResources.PinUnlock_OperationNotAllowed);
                                }
                            }
                            else
                            {
                                await messagingService.ShowWarningAsync(AppResources.Login_InvalidUserNameOrPassword);
                            }
                        }
                        else
                        {
                            await messagingService.ShowWarningAsync(AppResources.Login_InvalidUserNameOrPassword);
                        }
                    }
                }
            }
            catch (RentariaException bex)
            {
                // Business exceptions go to ShowMessageAsync and all others to ShowWarningAsync.
                // The finally block still re-enables the commands after this return.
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
        /// Returns to the PIN pad by making a new PinView the root page. Nothing in the session is
        /// changed.
        /// </summary>
        async Task ExecuteReturnCommand()
        {
            try
            {
                CanExecute = false;
                Application.Current.MainPage = new PinView();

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
        /// <summary>
        /// Prefills the email with the session user's address, or null when no user is in the
        /// session. Like every command here, it runs only while CanExecute is true.
        /// </summary>
        void ExecuteOnAppearingCommand()
        {
            EntryEmailText = SessionData.LoggedUser?.Email;
        }
        #endregion

        #region Disappearing
        void ExecuteOnDisappearingCommand()
        {
            
        }
        #endregion
        
    }
}
