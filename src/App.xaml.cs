/*
 * Sets up the application and reacts to app links and push notifications. The constructor
 * registers the Syncfusion licence, runs Startup.Init and shows LoadingView with any launch link
 * parameters. On resume, the user is sent back to LoginView when the session has no valid sign-in;
 * otherwise location attempts are refreshed in the background. OnAppLinkReceived checks the link
 * parameters, then sign-in, plan and role through SessionData and the BL helpers, and either
 * pushes a modal page or swaps the Detail of a MenuView. SetNotifications subscribes to Firebase
 * push events, whose data flags update SessionData, reload data and notify screens through
 * MessagingCenter message names.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.ChronosAnalytics;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using Plugin.FirebasePushNotification;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {

        /// <summary>
        /// Assigned at the start of each OnAppLinkReceived call, from Startup.ServiceProvider or a
        /// fallback instance. The private helpers below read these fields, so they must be assigned
        /// before those helpers run.
        /// </summary>
        private AssistedTimeRecordsBL assistedTimeRecordsBL;
        private HolidaysBL holidaysBL;
        private MessagingService messagingService;
        private InAppNotificationsBL inAppNotificationsBL;

        /// <summary>
        /// Parameters of the link that launched the app. They are kept only to hand to LoadingView.
        /// </summary>
        private Dictionary<string, string> _parametersLink;


        /// <summary>
        /// The parametersLink dictionary is passed unchanged to LoadingView, which becomes the
        /// first MainPage.
        /// </summary>
        public App(Dictionary<string, string> parametersLink)
        {
            // Registration runs before InitializeComponent and before any page is created.
            Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");

            InitializeComponent();

            _parametersLink = parametersLink;

            // Startup.Init runs before the first page is built. Later code resolves services from
            // Startup.ServiceProvider and falls back to direct construction when that provider is
            // null.
            Startup.Init();

            MainPage = new LoadingView(_parametersLink);


            // VersionTracking.Track records the current version and build through
            // Xamarin.Essentials, so later version-tracking checks can read them.
            VersionTracking.Track();

        }

        protected override void OnStart()
        {
            // Each call adds another set of Firebase handlers, so this call belongs here and not
            // in OnResume, which can run many times.
            SetNotifications();
        }

        protected override void OnSleep()
        {
            base.OnSleep();

            // Increase the time when the app will receive data in the background
            SessionData.RefreshDataInBackground();
        }

        protected override void OnResume()
        {
            // A resume forces a new login in two cases: the stored auth result is NOAUTH, or an
            // email is stored but no user object is loaded. For example, Email "a@b" with
            // LoggedUser null goes to LoginView. An empty Email with any other auth result goes to
            // the else branch.
            if (SessionData.AuthResult == EAuthResult.NOAUTH || (SessionData.Email != "" && SessionData.LoggedUser == null))
            {
                (Startup.ServiceProvider?.GetService<MessagingService>() ?? new MessagingService()).ShowWarning(AppResources.Login_Retry);
                // MainPage is replaced outright, which drops any navigation stack. The warning is
                // raised first through the messaging service.
                Application.Current.MainPage = new LoginView();
            }
            else
            {
                // Location attempts are fetched on a thread-pool task that is not awaited, so
                // OnResume returns at once. An exception inside the task is not observed here.
                Task.Run(async () =>
                {
                    await LocationUtils.GetLocationsAttemptsAsync(SessionData.LoggedUser);
                });
            }
        }


        /// <summary>
        /// Event to App Links.
        /// </summary>
        /// <param name="parameters"></param>
        public async void OnAppLinkReceived(Dictionary<string, string> parameters)
        {
            // Services are resolved again on every link. The fallbacks construct the BL classes
            // with a null argument.
            assistedTimeRecordsBL = Startup.ServiceProvider?.GetService<AssistedTimeRecordsBL>() ?? new AssistedTimeRecordsBL(null);
            holidaysBL = Startup.ServiceProvider?.GetService<HolidaysBL>() ?? new HolidaysBL(null);
            messagingService = Startup.ServiceProvider?.GetService<MessagingService>() ?? new MessagingService();

            // Failures from the BL calls, alerts and page construction are caught below. Because
            // this method is async void, no caller could observe them otherwise.
            try
            {
                // If the parameters doesn't contain the needed parameters
                if (parameters == null || parameters.Count == 0 || !parameters.ContainsKey("controller")
                                                                || !parameters.ContainsKey("view")
                                                                || !parameters.ContainsKey("token")
                                                                || !parameters.ContainsKey("email")
                                                                || !parameters.ContainsKey("id")
                                                                || !parameters.ContainsKey("url"))
                {
                    // All six keys must be present, even for routes that read only controller,
                    // view and token. A link missing any of them, such as id or url, is ignored
                    // without a message.
                    return;
                }

                // This is a placeholder that each route replaces. A route that finishes without
                // replacing it leaves this empty Page to be shown.
                var page = new Page();

                // The premium info route requires a signed-in user whose role is Manager. Its page
                // is wrapped in a NavigationPage here and wrapped again when it is set as Detail.
                if (parameters["controller"] == "Subscriptions" && parameters["view"] == "MeetPremium")
                {
                    if (SessionData.LoggedUser == null)
                    {
                        await MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.App_LoginBefore, AppResources.Ok);
                        return;
                    }

                    if (SessionData.LoggedUser.Role != ERole.Manager)
                    {
                        await MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.App_NotManagerToPremium, AppResources.Ok);
                        return;
                    }

                    page = new NavigationPage(new PremiumInfoView(false));
                }
                else if (parameters["controller"] == "Holidays" && parameters["view"] == "HolidaysRequesting")
                {
                    if (SessionData.LoggedUser == null)
                    {
                        await MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.App_LoginBefore, AppResources.Ok);
                        return;
                    }

                    // The plan check runs only when a licence is loaded. When Licence is null, no
                    // alert is shown and page stays the empty Page created above.
                    if (SessionData.Licence != null)
                    {
                        if (SessionData.Licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM)
                        {
                            page = new HolidaysRequestListView();
                        }
                        else
                        {
                            await MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.App_OnlyPlanPremium, AppResources.Ok);
                            return;
                        }
                    }
                }
                else if (parameters["controller"] == "TimeRecordsAssistance" && parameters["view"] == "AssistedSigningPending")
                {
                    if (SessionData.LoggedUser == null)
                    {
                        await MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.App_LoginBefore, AppResources.Ok);
                        return;
                    }

                    if (SessionData.Licence != null)
                    {
                        if (SessionData.Licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM)
                        {
                            // Has timerecord assistance from a employee
                            if (await HasPendingAssistanceTimeRecordsAsync())
                            {
                                // This is fetched only after the count check found at least one
                                // pending record. The result goes to the confirmation view
                                // together with the logged user's Id.
                                var assistedReg =
                                    await assistedTimeRecordsBL.GetAssistedTimeRecordsGeneratedFirstWorkdayAsync();

                                var nextPage =
                                    new AssistedTimeRecordConfirmationView(assistedReg, SessionData.LoggedUser.Id, false, true);
                                page = new NavigationPage(nextPage);
                            }
                            else
                            {
                                await MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.App_NoAssistedPending, AppResources.Ok);
                                return;
                            }
                        }
                        else
                        {
                            await MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.App_OnlyPlanPremium, AppResources.Ok);
                            return;
                        }
                    }

                }
                else if (parameters["controller"] == "account" && parameters["view"] == "ValidateEmail")
                {
                    // The account routes need no signed-in user or licence. They take only the
                    // token from the link and are pushed modally below.
                    page = new ValidateEmailView(parameters["token"]);
                }
                else if (parameters["controller"] == "account" && parameters["view"] == "SetNewPassword")
                {
                    page = new SetNewPasswordView(parameters["token"]);
                }
                else if (parameters["controller"] == "Holidays" && parameters["view"] == "ApproveRejectHolidays")
                {
                    if (SessionData.LoggedUser == null)
                    {
                        await MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.App_LoginBefore, AppResources.Ok);
                        return;
                    }

                    // The approver check needs a loaded premium licence. When Licence is null, the
                    // check is skipped and the empty placeholder page remains.
                    if (SessionData.Licence != null)
                    {
                        if (SessionData.Licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM)
                        {
                            // Look if user is an approver
                            if (await IsUserApprover())
                            {
                                page = new HolidaysApprovalsListView();
                            }
                            else
                            {
                                await MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.App_UserIsNotApprover, AppResources.Ok);
                                return;
                            }
                        }
                        else
                        {
                            await MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.App_OnlyPlanPremium, AppResources.Ok);
                            return;
                        }
                    }
                }
                else
                {
                    // Any other controller and view pair is ignored.
                    return;
                }
                // Views that could be on the launch app
                if (parameters["view"] == "SetNewPassword" || parameters["view"] == "ValidateEmail")
                {
                    // Password and email-validation pages are pushed modally on whatever MainPage
                    // is current, because a menu shell may not exist yet.
                    await MainPage.Navigation.PushModalAsync(page);
                }
                else
                {
                    // The other routes replace the menu Detail only when MainPage is exactly
                    // MenuView; the exact type comparison excludes subclasses. On any other
                    // MainPage, the link has no effect once its checks have passed.
                    if (MainPage.GetType() == typeof(MenuView))
                    {
                        ((MenuView)MainPage).Detail = new NavigationPage(page);
                    }
                }
            }
            catch (RentariaException rentariaEx)
            {
                // RentariaException is caught first so that its own message is shown. Any other
                // exception falls through to a generic warning.
                await messagingService.ShowMessageAsync(rentariaEx);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
        }

        /// <summary>
        /// A asynchronous method that checks if there are any pending assistance TimeRecords.
        /// </summary>
        /// <returns>True if there are any pending assistance TimeRecords to sign.</returns>
        private async Task<bool> HasPendingAssistanceTimeRecordsAsync()
        {
            // Returns false without a server call when the user lacks HasTimeRecordAssistance. Any
            // exception, including one from a null LoggedUser, is passed on to the caller, which
            // shows it as an error instead of the no-pending alert.
            try
            {
                var numberAssistedPending = 0;

                if (SessionData.LoggedUser.HasTimeRecordAssistance)
                {
                    numberAssistedPending = await assistedTimeRecordsBL.GetNumberAssistedTimeRecordsGeneratedAsync();
                }

                // A count of 0 gives false, and a count of 1 or more gives true.
                return numberAssistedPending > 0;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true when the logged user is the approver of at least one holiday policy. A null
        /// user gives false; any failure is passed on to the caller.
        /// </summary>
        private async Task<bool> IsUserApprover()
        {
            try
            {
                if (SessionData.LoggedUser == null)
                {
                    return false;
                }

                var holidayPoliciesByApprover = await holidaysBL.GetAllPoliciesByApproverAsync(SessionData.LoggedUser.Id);

                // For example, an empty policy list gives false and a list of two policies gives
                // true.
                return holidayPoliciesByApprover.Count > 0;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private void SetNotifications()
        {
            // ANDROID and iOS
            CrossFirebasePushNotification.Current.OnTokenRefresh += (s, p) =>
            {
                // A refreshed token is sent to the backend only on Android; on other platforms
                // this handler ignores it. Registration runs on a background task that is not
                // awaited.
                if (Device.RuntimePlatform == Device.Android) // Only in android
                {
                    Task.Run(async () =>
                    {
                        await SessionData.RegisterNotificationToken(p.Token);
                    });
                }
            };

            //ANDROID and iOS
            CrossFirebasePushNotification.Current.OnNotificationReceived += (s, p) =>
            {

                // While PIN mode is active, the whole notification is dropped. This includes data
                // flags such as userupdate or licenceupdate, not just the toast.
                if (SessionData.InPinMode)
                {
                    return;
                }

                // If the notification contains title and body
                if (p.Data.ContainsKey("title") && p.Data.ContainsKey("body"))
                {
                    string title = (string)p.Data["title"];
                    string body = (string)p.Data["body"];

                    // When both title and body are blank, the whole handler returns. Any data
                    // flags later in the same payload are then not processed.
                    if (string.IsNullOrWhiteSpace(title) && string.IsNullOrWhiteSpace(body))
                    {
                        return;
                    }
                    else
                    {
                        // An identical title and body collapse to the title alone. For example,
                        // "Leave approved" twice gives that one line followed by an empty line.
                        if (title == body)
                        {
                            body = "";
                        }
                    }

                    //Show toast only if the notification doesn't hide
                    if (p.Data.ContainsKey("silent"))
                    {
                        // A toast appears only when a "silent" key exists and does not parse to
                        // true. A missing key means no toast. An unparsable value leaves silent
                        // false, so the toast is shown.
                        bool.TryParse((string)p.Data["silent"], out var silent);

                        if (!silent)
                        {
                            var toastConfig = new ToastConfig("")
                            {
                                Message = title + Environment.NewLine + body,
                                Icon = "bell_24.png",
                                BackgroundColor = Xamarin.Forms.Color.Gray,
                                Duration = TimeSpan.FromSeconds(5),
                                MessageTextColor = Xamarin.Forms.Color.White,
                                Position = ToastPosition.Top
                            };

                            // The toast shows the title and body on separate lines for five
                            // seconds at the top of the screen.
                            UserDialogs.Instance.Toast(toastConfig);
                        }

                    }
                }

                // If the notification is a DebugMode
                if (p.Data.ContainsKey("debugmode"))
                {
                    // Get data
                    Boolean.TryParse((string)p.Data["debugmode"], out var debugMode);

                    // Set and send messages
                    SessionData.DebugMode = debugMode;
                    // The flag values below are all read with TryParse, so an unparsable value
                    // counts as false. Subscribers of this message read SessionData.DebugMode,
                    // which is set just before the send.
                    MessagingCenter.Send<object>(this, "MenuViewFlyout_DebugModeUpdate");
                }

                // If the notification is a user update
                if (p.Data.ContainsKey("userupdate"))
                {
                    // Get data
                    Boolean.TryParse((string)p.Data["userupdate"], out var userUpdate);

                    // Send messages
                    if (userUpdate)
                    {
                        // The role is captured before DownloadUser so that a change can be
                        // detected. With no user after the download, the app returns to LoginView.
                        // A different role asks the menu to rebuild; otherwise only the user
                        // details are refreshed.
                        Task.Run(async () =>
                        {
                            var rolePre = SessionData.LoggedUser.Role;
                            await SessionData.DownloadUser();

                            if (SessionData.LoggedUser == null)
                            {
                                await (Startup.ServiceProvider?.GetService<MessagingService>() ?? new MessagingService()).ShowWarningAsync(AppResources.Login_Retry);

                                // MainPage is changed on the main thread because this code runs on
                                // a thread-pool task.
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Application.Current.MainPage = new LoginView();
                                });
                            }
                            else if (rolePre != SessionData.LoggedUser.Role)
                            {
                                // This message uses Application as the sender type, unlike the
                                // messages sent as object, so its subscribers must subscribe with
                                // the matching generic type.
                                MessagingCenter.Send<Application>(Current, "MenuViewFlyout_MenuUpdate");
                            }
                            else
                            {
                                MessagingCenter.Send<object>(this, "MenuViewFlyout_UserUpdate");
                            }
                        });

                    }
                }

                // If the notification is inappnotificationsupdate
                if (p.Data.ContainsKey("inappnotificationsupdate"))
                {
                    // Get data
                    Boolean.TryParse((string)p.Data["inappnotificationsupdate"], out var inappnotificationsUpdate);

                    // Send messages
                    if (inappnotificationsUpdate)
                    {
                        Task.Run(async () =>
                        {
                            // The unread count is passed to subscribers as the message argument.
                            var numberNotifications = await (Startup.ServiceProvider?.GetService<InAppNotificationsBL>() ?? new InAppNotificationsBL(null)).GetNumberUnreadAsync();
                            MessagingCenter.Send<object, int>(this, "MenuViewFlyout_NotificationsUpdate", numberNotifications);
                        });
                    }
                }

                //If the notificatino is timeand user update
                if (p.Data.ContainsKey("timerecordupdate"))
                {
                    // Get data
                    Boolean.TryParse((string)p.Data["timerecordupdate"], out var timeRecordUpdate);

                    // Send messages
                    if (timeRecordUpdate)
                    {
                        Task.Run(async () =>
                        {
                            // The user is downloaded again before the time record panel is told to
                            // refresh, so the panel reads current data.
                            await SessionData.DownloadUser();
                            MessagingCenter.Send<object>(this, "TimeRecordPanel_UpdateScreen");
                        });

                    }
                }

                // If the notification is holidayworkleaveupdate
                if (p.Data.ContainsKey("holidayworkleaveupdate"))
                {
                    // Get data
                    Boolean.TryParse((string)p.Data["holidayworkleaveupdate"], out var holidayWorkleaveUpdate);

                    // Send messages
                    if (holidayWorkleaveUpdate)
                    {
                        // This is sent directly from the handler without a background task, since
                        // no data is loaded first.
                        MessagingCenter.Send<object>(this, "TimeRecordPanel_UpdateHolidayWorkleave");
                    }
                }

                // If the notification is a subscription update
                if (p.Data.ContainsKey("licenceupdate"))
                {
                    // Get data
                    Boolean.TryParse((string)p.Data["licenceupdate"], out var licenceUpdate);

                    // Send messages
                    if (licenceUpdate)
                    {
                        Task.Run(async () =>
                        {
                            // The licence is downloaded first, so that the menu rebuild and the
                            // plan check below see the new value.
                            await SessionData.DownloadLicence();

                            MessagingCenter.Send<Application>(Current, "MenuViewFlyout_MenuUpdate");

                            // If the customer left premium
                            if (SessionData.LoggedUser.Role == ERole.Manager)
                            {
                                // The event is logged for managers whose reloaded plan is
                                // CHRONOS_FREE. It fires on every licence update that finds the
                                // free plan, not only on the first.
                                if (SessionData.Licence?.ProductPlan == EProductPlans.CHRONOS_FREE)
                                {
                                    SessionData.FirebaseAnalytics.LogEvent("APP_BajaPremium",
                                                                         new FirebaseParams(SessionData.LoggedCustomer, SessionData.LoggedUser, SessionData.Licence).Params,
                                                                         "AppView", "AppView");
                                }
                            }
                        });
                    }
                }

                // If notification is web
                if (p.Data.ContainsKey("web"))
                {
                    // Get data
                    string urlWeb = (string)p.Data["web"];
                }
            };

            // ANDROID and iOS
            CrossFirebasePushNotification.Current.OnNotificationOpened += (s, p) =>
            {
                foreach (var data in p.Data)
                {
                    // Nothing to do, just here for prepared the code
                }
            };
        }
    }
}
