/*
 * Decides which root page the app shows each time the loading page appears. It reads stored
 * credentials from SessionData and calls AuthenticationBL only when the saved token has expired,
 * then replaces Application.Current.MainPage with the login, PIN, menu, welcome carousel or
 * no-connection view. If a notification token is stored, linking it to the user is started in the
 * background without waiting for it. Exceptions are caught by type to pick a fallback page, and
 * deep-link parameters are handed on only when a page was chosen without an exception.
 */
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Services;
using RalleLia.Views;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace RalleLia.ViewModels
{
    public class LoadingViewModel : BaseViewModel
    {
        /// <summary>
        /// All four dependencies are optional constructor arguments that default to null, and the
        /// methods below call them without null checks, so any path that reaches a call needs the
        /// matching service supplied.
        /// </summary>
        private MessagingService messagingService = null;
        private AuthenticationBL authenticationBL = null;
        private InAppNotificationsBL inAppNotificationsBL = null;
        private CheckConnectionBL checkConnectionBL = null;

        private string actionExecutingText;
        #region Properties

        public INavigation Navigation { get; set; }

        /// <summary>
        /// Read only at the very end of the appearing command, after MainPage has been replaced, so
        /// it must be assigned before that command runs.
        /// </summary>
        public Dictionary<string, string> DeepLinkingParameters { get; set; }
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }

        public string ActionExecutingText
        {
            get { return actionExecutingText; }
            set { SetProperty(ref actionExecutingText, value); }
        }

        #endregion

        #region Constructors 

        public LoadingViewModel(MessagingService _messagingService = null, AuthenticationBL _authenticationBL = null, InAppNotificationsBL _inAppNotificationsBL = null, CheckConnectionBL _checkConnectionBL = null)
        {
            this.messagingService = _messagingService;
            this.authenticationBL = _authenticationBL;
            this.inAppNotificationsBL = _inAppNotificationsBL;
            this.checkConnectionBL = _checkConnectionBL;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand());
            OnDisappearingCommand = new Command(async () => await ExecuteOnDisappearingCommand());
            // Runs at construction, before the appearing command reads the email, password, token
            // and auth result from SessionData.
            SessionData.Init();
        }

        #endregion

        #region Commands

        #endregion

        #region Methods

        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                // Only the disappearing command sets this back to false; no finally block resets
                // it here.
                IsBusy = true;

                if (!string.IsNullOrEmpty((SessionData.NotificationToken)))
                {
                    try
                    {
                        this.ActionExecutingText = AppResources.Loading;
                        // The task is discarded, not awaited, so the surrounding try/catch sees
                        // only errors raised while starting it and not errors inside
                        // AssignUserToNotificationTokenAsync.
                        _ = Task.Run(async () => await inAppNotificationsBL.AssignUserToNotificationTokenAsync());

                    }
                    catch
                    {
                    }
                }

                // True only when credentials are stored and either the token is still valid or
                // re-authentication succeeded; a true result can still end on the login page if
                // LoggedUser is null.
                if (await AuthenticationMethod())
                {

                    SessionData.RefreshDataInBackground();

                    if (SessionData.LoggedUser == null)
                    {
                        await messagingService.ShowWarningAsync(AppResources.Login_Retry);
                        Application.Current.MainPage = new LoginView();

                    }
                    else if (SessionData.InPinMode)
                    {
                        Application.Current.MainPage = new PinView();
                    }
                    else
                    {
                        Application.Current.MainPage = new MenuView();
                    }

                }
                else
                {
                    // NOTVERIFIED with stored credentials opens the no-connection view so the user
                    // can retry; without stored credentials it falls through to the same
                    // first-launch or login choice as any other failure.
                    if (SessionData.AuthResult == Models.Enums.EAuthResult.NOTVERIFIED)
                    {
                        // Si hemos perdido conexión a internet y no hay datos guardados, por lo que no tenemos email, ni password, mostramos el login de la aplicacion
                        if (string.IsNullOrEmpty(SessionData.Email) || string.IsNullOrEmpty(SessionData.Password))
                        {
                            if (VersionTracking.IsFirstLaunchEver)
                            {
                                Application.Current.MainPage = new WelcomeCarouselView();
                            }
                            else
                            {
                                Application.Current.MainPage = new LoginView();
                            }
                        }
                        else
                        {
                            Application.Current.MainPage = new NoConnectionForAuthenticationView();
                        }
                    }
                    else
                    {
                        // Any other failed result, including having no stored credentials at all,
                        // shows the carousel on the very first launch and the login page after
                        // that.
                        if (VersionTracking.IsFirstLaunchEver)
                        {
                            Application.Current.MainPage = new WelcomeCarouselView();
                        }
                        else
                        {
                            Application.Current.MainPage = new LoginView();
                        }
                    }
                }

                // Skipped when any of the catch blocks below handles an exception.
                DeepLinking.OnAppLinkReceived(DeepLinkingParameters);
            }
            catch (DidntHaveGoodCoverage coverageException)
            {
                await messagingService.ShowWarningAsync(coverageException);
                Application.Current.MainPage = new NoConnectionForAuthenticationView();
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowWarningAsync(ex);
                if (ex is NoAuthenticatedException)
                {
                    Application.Current.MainPage = new LoginView();
                }
                else
                {
                    Application.Current.MainPage = new NoConnectionForAuthenticationView();
                }
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
                Application.Current.MainPage = new LoginView();
            }

        }

        private async Task ExecuteOnDisappearingCommand()
        {
            IsBusy = false;
        }

        /// <summary>
        /// Returns false without any network call when either credential is empty, and true without
        /// a call when the token has not expired. Otherwise it returns the result of
        /// AuthenticateAsync. Exceptions reach the caller's typed catch blocks unchanged.
        /// </summary>
        private async Task<bool> AuthenticationMethod()
        {
            try
            {
                if (string.IsNullOrEmpty(SessionData.Email) || string.IsNullOrEmpty(SessionData.Password))
                {
                    return false;
                }

                if (SessionData.TokenIsExpired)
                {
                    return await authenticationBL.AuthenticateAsync(SessionData.Email, SessionData.Password);
                }

                return true;
            }
            catch (RentariaException) { throw; }
            catch (Exception) { throw; }
        }

        #endregion

    }
}
