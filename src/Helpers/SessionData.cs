/*
 * Keeps the signed-in session as process-wide static state. Credentials and tokens go to the
 * platform SecureStorage, other values go to Preferences, and model objects are stored as JSON
 * text. Every settable property writes its value to storage through WriteSecureData or WriteData
 * and keeps it in a private field for the getters. GetData reads storage back through those same
 * setters at startup and after Reset. RefreshData and RefreshDataInBackground fetch the licence,
 * user, customer and unread notification count in that order, then try to resend a saved purchase
 * receipt and post the menu update message.
 */
using RalleLia.ChronosAnalytics;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Models.Purchase;
using RalleLia.MessageService;
using RalleLia.Resources;
using RalleLia.Purchase;
using RalleLia.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Helpers
{
    public static class SessionData
    {
        /// <summary>
        /// Reassigned on each read of FirebaseAnalytics, so it holds only the last resolved
        /// service.
        /// </summary>
        private static IFirebaseAnalyticsService _firebaseAnalytics = null;
        /// <summary>
        /// Backing fields for the four secure values; their setters assign them right after
        /// starting the SecureStorage write, while the other fields below are assigned inside
        /// WriteData (and authResult also in GetData).
        /// </summary>
        private static String email;
        private static String password;
        private static String accessToken;

        private static String notificationToken;

        private static Boolean isAuthenticated;
        private static EAuthResult authResult;
        /// <summary>
        /// Compared against DateTime.UtcNow in TokenIsExpired; it stays DateTime.MinValue when
        /// nothing is stored.
        /// </summary>
        private static DateTime tokenExpirationDate;

        private static User loggedUser;
        private static Customer loggedCustomer;
        private static Licence licence;

        private static Boolean isPremium;

        private static Boolean userBuyPremium;

        private static Boolean debugMode;

        private static Int32 inAppNotificationsNumber;

        private static PeriodicGeoLocation periodicGeoLocation;

        private static bool rateMustBeDisplay;
        /// <summary>
        /// Rating prompt state; Reset carries these four values and the purchase receipt across
        /// Preferences.Clear.
        /// </summary>
        private static long rateEventsRemaining;
        private static string rateNextDateDisplay;
        private static bool rateStopRequesting;

        private static bool inPinMode;

        private static PurchaseReceipt purchaseReceipt;

        /// <summary>
        /// The setter starts an unawaited SecureStorage write and then updates the field, so the
        /// getter sees the new value at once even if the storage write later fails silently.
        /// </summary>
        public static String Email {
            get {
                return SessionData.email;
            } set {
                WriteSecureData("Email", value);
                SessionData.email = value;
            }
        }

        public static String Password {
            get {
                return SessionData.password;
            } set {
                WriteSecureData("Password", value);
                SessionData.password = value;
            }
        }

        public static String AccessToken {
            get {
                return SessionData.accessToken;
            } set {
                WriteSecureData("AccessToken", value);
                SessionData.accessToken = value;
            }
        }

        /// <summary>
        /// Kept across Reset, since Reset removes only the Email, Password and AccessToken entries
        /// from SecureStorage.
        /// </summary>
        public static String NotificationToken {
            get {
                return SessionData.notificationToken;
            } set {
                WriteSecureData("NotificationToken", value);
                SessionData.notificationToken = value;
            }
        }

        /// <summary>
        /// From here on the setters store nothing themselves: WriteData both persists the value and
        /// assigns the backing field, so the getter changes only through that switch.
        /// </summary>
        public static bool IsAuthenticated
        {
            get {
                return SessionData.isAuthenticated;
            } set {
                WriteData("IsAuthenticated", value);
            }
        }

        /// <summary>
        /// Persisted as its int value and read back in GetData by casting that int, defaulting to
        /// NOTVERIFIED when the key is missing.
        /// </summary>
        public static EAuthResult AuthResult
        {
            get
            {
                return SessionData.authResult;
            }
            set
            {
                WriteData("AuthResult", value);
            }
        }

        /// <summary>
        /// Treated as UTC, since TokenIsExpired subtracts DateTime.UtcNow from it.
        /// </summary>
        public static DateTime TokenExpirationDate
        {
            get {
                return SessionData.tokenExpirationDate;
            } set {
                WriteData("TokenExpirationDate", value);
            }
        }

        /// <summary>
        /// Stored as JSON; assigning null stores the JSON text null, which GetData deserializes
        /// back to null.
        /// </summary>
        public static User LoggedUser {
            get {
                return SessionData.loggedUser;
            } set {
                WriteData("LoggedUser", value);
            }
        }

        public static Customer LoggedCustomer {
            get {
                return SessionData.loggedCustomer;
            } set {
                WriteData("LoggedCustomer", value);
            }
        }

        /// <summary>
        /// Setting the licence also rewrites IsPremium in storage and memory: true only for the
        /// CHRONOS_PREMIUM plan, false for any other plan or a null licence.
        /// </summary>
        public static Licence Licence {
            get {
                return SessionData.licence;
            } set {
                WriteData("Licence", value);
            }
        }

        /// <summary>
        /// Also rewritten whenever Licence is set, so a direct assignment lasts only until the next
        /// licence write.
        /// </summary>
        public static bool IsPremium {
            get {
                return SessionData.isPremium;
            } set {
                WriteData("IsPremium", value);
            }
        }

        public static bool UserBuyPremium
        {
            get
            {
                return SessionData.userBuyPremium;
            }
            set
            {
                WriteData("UserBuyPremium", value);
            }
        }

        public static bool DebugMode
        {
            get
            {
                return SessionData.debugMode;
            }
            set
            {
                WriteData("DebugMode", value);
            }
        }

        public static int InAppNotificationsNumber
        {
            get
            {
                return SessionData.inAppNotificationsNumber;
            }
            set
            {
                WriteData("InAppNotificationsNumber", value);
            }
        }

        public static PeriodicGeoLocation PeriodicGeoLocation
        {
            get
            {
                return SessionData.periodicGeoLocation;
            }
            set
            {
                WriteData("PeriodicGeoLocation", value);
            }
        }

        public static bool RateMustBeDisplay
        {
            get
            {
                return SessionData.rateMustBeDisplay;
            }
            set
            {
                WriteData("RateMustBeDisplay", value);
            }
        }

        public static long RateEventsRemaining
        {
            get
            {
                return SessionData.rateEventsRemaining;
            }
            set
            {
                WriteData("RateEventsRemaining", value);
            }
        }

        public static string RateNextDateDisplay
        {
            get
            {
                return SessionData.rateNextDateDisplay;
            }
            set
            {
                WriteData("RateNextDateDisplay", value);
            }
        }

        public static bool RateStopRequesting
        {
            get
            {
                return SessionData.rateStopRequesting;
            }
            set
            {
                WriteData("RateStopRequesting", value);
            }
        }

        public static bool InPinMode
        {
            get
            {
                return SessionData.inPinMode;
            }
            set
            {
                WriteData("InPinMode", value);
            }
        }

        /// <summary>
        /// Survives Reset, unlike most other values, so a saved receipt can still be sent after a
        /// reset.
        /// </summary>
        public static PurchaseReceipt PurchaseReceipt
        {
            get
            {
                return SessionData.purchaseReceipt;
            }
            set
            {
                WriteData("PurchaseReceipt", value);
            }
        }

        /// <summary>
        /// Resolves the analytics service from DependencyService on every read and copies the
        /// developer mode and the current DebugMode into it, so a DebugMode change is picked up on
        /// the next access.
        /// </summary>
        public static IFirebaseAnalyticsService FirebaseAnalytics
        {
            get
            {
                _firebaseAnalytics = DependencyService.Get<IFirebaseAnalyticsService>();
                _firebaseAnalytics.modeDevelop = Startup.DEVELOPERMODE;
                _firebaseAnalytics.modeDebug = SessionData.DebugMode;
                return _firebaseAnalytics;
            }
        }

        /// <summary>
        /// True when five minutes or less remain before TokenExpirationDate, including when it is
        /// already past: expiring in 4 minutes gives true, in 6 minutes false, and the
        /// DateTime.MinValue default gives a large negative span and true.
        /// </summary>
        public static bool TokenIsExpired {
            get {
                var minutesLeftInCurrentDay = SessionData.TokenExpirationDate.Subtract(System.DateTime.UtcNow);

                // We renew token if this is the last 5 mins
                return minutesLeftInCurrentDay.TotalMinutes <= 5 ? true : false;
            }
        }

        /// <summary>
        /// Because this is async void, the call returns at the first await; fields keep their
        /// defaults until GetData finishes, and a storage failure leaves them at those defaults
        /// without reaching the caller.
        /// </summary>
        public static async void Init() {
            try {
                await GetData();
            } catch (Exception) {
                // Keep the default values when the storage can't be read
            }
        }

        /// <summary>
        /// Awaited refresh that runs each download once, in order. The Download methods absorb most
        /// failures themselves and rethrow only DidntHaveGoodCoverage, which skips the remaining
        /// steps and the menu message and is then absorbed by the catch here.
        /// </summary>
        public static async Task RefreshData() {
            try {
                await SessionData.DownloadLicence();
                await SessionData.DownloadUser();
                await SessionData.DownloadCustomer();
                await SessionData.DownloadInAppNotifications();
                await SessionData.TrySendPurchaseReceipt();

                // Reached only when every step above finished without that rethrown exception.
                MessagingCenter.Send(Xamarin.Forms.Application.Current, "MenuViewFlyout_MenuUpdate");
            } catch (Exception ex) {

            }
        }

        /// <summary>
        /// Returns at once; the work runs on a thread-pool task that nothing keeps or awaits, so
        /// every failure inside ends in the task's own catch.
        /// </summary>
        public static void RefreshDataInBackground()
        {
            try
            {
                Task.Run(async () => {
                    try {
                    // Repeats the check until it settles on AUTH or NOAUTH; each NOTVERIFIED
                    // result has already waited 5 seconds inside CheckAuthenticationInBackground,
                    // so retries are spaced out and unbounded in count.
                    EAuthResult authResult = await SessionData.CheckAuthenticationInBackground();

                    while (authResult == EAuthResult.NOTVERIFIED)
                    {
                        authResult = await SessionData.CheckAuthenticationInBackground();
                    }

                    if (authResult == EAuthResult.AUTH)
                    {
                        // Each download loops until it returns true, with the 5 second pause in
                        // its failure path; a download that keeps failing holds back the later
                        // ones and the menu message indefinitely.
                        while (!await DownloadLicenceInBackground()) { }
                        while (!await SessionData.DownloadUserInBackground()) { }
                        while (!await SessionData.DownloadCustomerInBackground()) { }
                        while (!await SessionData.DownloadInAppNotificationsInBackground()) { }
                        // Runs once, not in a loop; anything it throws ends in the task's catch.
                        await SessionData.TrySendPurchaseReceipt();

                        MessagingCenter.Send(Xamarin.Forms.Application.Current, "MenuViewFlyout_MenuUpdate");
                    }
                    else if (authResult == EAuthResult.NOAUTH)
                    {
                        // The NOAUTH path warns about the changed password, then swaps the root
                        // page for the login view on the main thread, because this code runs off
                        // the UI thread.
                        MessagingService messagingService = Startup.ServiceProvider?.GetService<MessagingService>() ?? new MessagingService();
                        await messagingService.ShowWarningAsync(AppResources.Login_PasswordChange);
                        await Device.InvokeOnMainThreadAsync(() => {
                            Xamarin.Forms.Application.Current.MainPage = new LoginView();
                        });
                    }
                    } catch (Exception) {
                        // Nothing to do
                    }
                });
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns AUTH on success. When authentication fails, it returns NOAUTH only if the stored
        /// AuthResult already reads NOAUTH; otherwise it waits 5 seconds and returns NOTVERIFIED,
        /// as it also does after any exception.
        /// </summary>
        public static async Task<EAuthResult> CheckAuthenticationInBackground()
        {
            try
            {
                // Uses the registered service when Startup.ServiceProvider provides one, and
                // otherwise builds a new instance with a null argument; the service lookups below
                // follow the same pattern.
                AuthenticationBL authBL = Startup.ServiceProvider?.GetService<AuthenticationBL>() ?? new AuthenticationBL(null);

                Boolean isAuth = await authBL.AuthenticateAsync(SessionData.Email, SessionData.Password);
                if (!isAuth)
                {
                    if (SessionData.AuthResult == EAuthResult.NOAUTH)
                    {
                        return EAuthResult.NOAUTH;
                    }

                    // Wait 5 seconds before retry
                    await Task.Delay(5000);
                    return EAuthResult.NOTVERIFIED;
                }
                return EAuthResult.AUTH;
            }
            catch (Exception)
            {
                // Wait 5 seconds before retry
                await Task.Delay(5000);
                return EAuthResult.NOTVERIFIED;
            }
        }

        /// <summary>
        /// Background variant: returns true on success and, after any failure, waits 5 seconds and
        /// returns false so the caller's loop can retry.
        /// </summary>
        public static async Task<bool> DownloadLicenceInBackground()
        {
            try
            {
                LicencesBL licenceBL = Startup.ServiceProvider?.GetService<LicencesBL>() ?? new LicencesBL(null);

                var result = await licenceBL.GetLicenceAsync();

                SessionData.Licence = result;
                // Repeats the premium rule the Licence setter has just applied: a null licence or
                // any plan other than CHRONOS_PREMIUM gives false.
                IsPremium = result == null || result.ProductPlan != EProductPlans.CHRONOS_PREMIUM ? false : true;

                return true;
            } catch {
                // Wait 5 seconds before retry
                await Task.Delay(5000);
                return false;
            }
        }

        /// <summary>
        /// Foreground variant: DidntHaveGoodCoverage is rethrown to the caller, and any other
        /// failure leaves the stored licence and IsPremium as they were.
        /// </summary>
        public static async Task DownloadLicence() {
            try {
                LicencesBL licenceBL = Startup.ServiceProvider?.GetService<LicencesBL>() ?? new LicencesBL(null);

                var result = await licenceBL.GetLicenceAsync();

                SessionData.Licence = result;
                IsPremium = result == null || result.ProductPlan != EProductPlans.CHRONOS_PREMIUM ? false : true;
            } catch (DidntHaveGoodCoverage ex) {
                throw ex;
            } catch {
                // The app haven't license
            }
        }

        /// <summary>
        /// Same retry contract as DownloadLicenceInBackground; unlike DownloadUser, it does not
        /// pass the user id to analytics.
        /// </summary>
        public static async Task<bool> DownloadUserInBackground()
        {
            try
            {
                UsersBL usersBL = Startup.ServiceProvider?.GetService<UsersBL>() ?? new UsersBL(null);

                var user = await usersBL.GetRequestUserAsync();
                SessionData.LoggedUser = user;
                return true;
            }
            catch
            {
                // Wait 5 seconds before retry
                await Task.Delay(5000);
                return false;
            }
        }

        public static async Task DownloadUser() {
            try {
                UsersBL usersBL = Startup.ServiceProvider?.GetService<UsersBL>() ?? new UsersBL(null);

                var user = await usersBL.GetRequestUserAsync();
                SessionData.LoggedUser = user;

                // Ties analytics to the downloaded user id; a null user passes a null id.
                FirebaseAnalytics?.SetUserId(user?.Id.ToString());
            } catch (DidntHaveGoodCoverage ex) {
                throw ex;
            } catch {
                // The app haven't user
            }
        }

        /// <summary>
        /// Same retry contract as the other background downloads.
        /// </summary>
        public static async Task<bool> DownloadCustomerInBackground()
        {
            try
            {
                CustomersBL customerBL = Startup.ServiceProvider?.GetService<CustomersBL>() ?? new CustomersBL(null);

                var customer = await customerBL.GetCustomerAsync();
                SessionData.LoggedCustomer = customer;
                return true;
            }
            catch
            {
                // Wait 5 seconds before retry
                await Task.Delay(5000);
                return false;
            }
        }

        public static async Task DownloadCustomer() {
            try {
                CustomersBL customerBL = Startup.ServiceProvider?.GetService<CustomersBL>() ?? new CustomersBL(null);

                var customer = await customerBL.GetCustomerAsync();
                SessionData.LoggedCustomer = customer;
            } catch (DidntHaveGoodCoverage ex) {
                throw ex;
            } catch {
                // The app haven't customer
            }
        }

        /// <summary>
        /// Stores the unread count returned by the business layer, with the same retry contract as
        /// the other background downloads.
        /// </summary>
        public static async Task<bool> DownloadInAppNotificationsInBackground()
        {
            try
            {
                InAppNotificationsBL inAppNotificationsBL = Startup.ServiceProvider?.GetService<InAppNotificationsBL>() ?? new InAppNotificationsBL(null);

                var resultCount = await inAppNotificationsBL.GetNumberUnreadAsync();
                SessionData.InAppNotificationsNumber = resultCount;
                return true;
            }
            catch
            {
                // Wait 5 seconds before retry
                await Task.Delay(5000);
                return false;
            }
        }

        /// <summary>
        /// Foreground variant; like the other non-background downloads, it rethrows only
        /// DidntHaveGoodCoverage.
        /// </summary>
        public static async Task DownloadInAppNotifications() {
            try {
                InAppNotificationsBL inAppNotificationsBL = Startup.ServiceProvider?.GetService<InAppNotificationsBL>() ?? new InAppNotificationsBL(null);

                var resultCount = await inAppNotificationsBL.GetNumberUnreadAsync();
                SessionData.InAppNotificationsNumber = resultCount;
            } catch (DidntHaveGoodCoverage ex) {
                throw ex;
            } catch {
                // Nothing to do
            }
        }

        /// <summary>
        /// Sends the saved receipt for verification when one exists. This method never clears the
        /// receipt, so each refresh sends it again while it stays stored.
        /// </summary>
        public static async Task TrySendPurchaseReceipt()
        {
            try
            {
                if(PurchaseReceipt != null)
                {
                    InAppVerifyPurchase verifyPurchase = Startup.ServiceProvider?.GetService<InAppVerifyPurchase>() ?? new InAppVerifyPurchase(null);
                    await verifyPurchase.VerifyPurchase(PurchaseReceipt.SignedData, PurchaseReceipt.ProductId, PurchaseReceipt.TransactionId);
                }
            }
            catch(DidntHaveGoodCoverage ex)
            {
                throw ex;
            }
            catch
            {
                // Nothing to do
            }
        }

        /// <summary>
        /// Copies the listed fields of the given user into the existing LoggedUser object in place,
        /// and does nothing when no user is logged in. It bypasses the LoggedUser setter, so the
        /// stored JSON keeps the old values until LoggedUser is assigned again. The given user, its
        /// Replicated part and the logged user's Replicated part must all be non-null.
        /// </summary>
        public static void RefreshUserData(User user)
        {
            if (SessionData.LoggedUser != null) {
                SessionData.LoggedUser.CustomerId = user.CustomerId;
                SessionData.LoggedUser.Email = user.Email;
                SessionData.LoggedUser.Id = user.Id;
                SessionData.LoggedUser.LastEndPauseDateLocal = user.LastEndPauseDateLocal;
                SessionData.LoggedUser.LastEndPauseDateUTC = user.LastEndPauseDateUTC;
                SessionData.LoggedUser.LastEndWorkdayDateLocal = user.LastEndWorkdayDateLocal;
                SessionData.LoggedUser.LastEndWorkdayDateUTC = user.LastEndWorkdayDateUTC;
                SessionData.LoggedUser.LastStartPauseDateLocal = user.LastStartPauseDateLocal;
                SessionData.LoggedUser.LastStartPauseDateUTC = user.LastStartPauseDateUTC;
                SessionData.LoggedUser.LastStartWorkdayDateLocal = user.LastStartWorkdayDateLocal;
                SessionData.LoggedUser.LastStartWorkdayDateUTC = user.LastStartWorkdayDateUTC;
                SessionData.LoggedUser.Name = user.Name;
                SessionData.LoggedUser.Replicated.EmailValidated = user.Replicated.EmailValidated;
                SessionData.LoggedUser.Replicated.PhotoInfo = user.Replicated.PhotoInfo;
                SessionData.LoggedUser.Replicated.TimeZoneId = user.Replicated.TimeZoneId;
                SessionData.LoggedUser.RequestLocationOnTimeRecord = user.RequestLocationOnTimeRecord;
                SessionData.LoggedUser.RequestPhotoOnTimeRecord = user.RequestPhotoOnTimeRecord;
                SessionData.LoggedUser.Role = user.Role;
            }
        }

        /// <summary>
        /// Clears the local session: it remembers the purchase receipt and rating values, clears
        /// every Preferences key, writes those five values back, removes the stored credentials and
        /// access token, then reloads so the fields return to their defaults.
        /// </summary>
        public static async Task Reset() {
            // Captured from the fields before Preferences.Clear, because the GetData call at the
            // end reloads every field from storage.
            PurchaseReceipt lastPurchaseReceipt = SessionData.PurchaseReceipt;
            bool rateMustBeDisplay = SessionData.RateMustBeDisplay;
            long rateEventsRemaining = SessionData.RateEventsRemaining;
            string rateNextDateDisplay = SessionData.RateNextDateDisplay;
            bool rateStopRequesting = SessionData.RateStopRequesting;

            // Clear preferences
            Preferences.Clear();

            // Write previous saved data
            SessionData.WriteData("PurchaseReceipt", lastPurchaseReceipt);
            SessionData.WriteData("RateMustBeDisplay", rateMustBeDisplay);
            SessionData.WriteData("RateEventsRemaining", rateEventsRemaining);
            SessionData.WriteData("RateNextDateDisplay", rateNextDateDisplay);
            SessionData.WriteData("RateStopRequesting", rateStopRequesting);

            // Clear secure info
            SecureStorage.Remove("Email");
            SecureStorage.Remove("Password");
            SecureStorage.Remove("AccessToken");

            // Load the default data
            await SessionData.GetData();
        }

        /// <summary>
        /// Reads each value from storage and assigns it through its setter, so every loaded value
        /// is also written back to storage; missing JSON entries load as null.
        /// </summary>
        private static async Task GetData() {
            // A missing entry, as after Reset, gives an empty string, which the setter then writes
            // back to SecureStorage.
            SessionData.Email = await SecureStorage.GetAsync("Email") ?? "";
            SessionData.Password = await SecureStorage.GetAsync("Password") ?? "";
            SessionData.AccessToken = await SecureStorage.GetAsync("AccessToken") ?? "";
            SessionData.NotificationToken = await SecureStorage.GetAsync("NotificationToken") ?? "";

            SessionData.IsAuthenticated = Preferences.Get("IsAuthenticated", false);
            SessionData.TokenExpirationDate = (DateTime)Preferences.Get("TokenExpirationDate", DateTime.MinValue);
            SessionData.LoggedUser = Preferences.ContainsKey("LoggedUser") ? JsonConvert.DeserializeObject<User>(Preferences.Get("LoggedUser", null)) : null;
            SessionData.LoggedCustomer = Preferences.ContainsKey("LoggedCustomer") ? JsonConvert.DeserializeObject<Customer>(Preferences.Get("LoggedCustomer", null)) : null;
            // Licence is loaded before IsPremium. Its setter rewrites the IsPremium key from the
            // plan synchronously, so the IsPremium read below returns that derived value rather
            // than an older stored flag.
            SessionData.Licence = Preferences.ContainsKey("Licence") ? JsonConvert.DeserializeObject<Licence>(Preferences.Get("Licence", null)) : null;
            SessionData.InPinMode = Preferences.Get("InPinMode", false);
            SessionData.DebugMode = Preferences.Get("DebugMode", false);
            SessionData.IsPremium = (bool)Preferences.Get("IsPremium", false);
            SessionData.InAppNotificationsNumber = Preferences.Get("InAppNotificationsNumber", 0);
            SessionData.UserBuyPremium = (bool)Preferences.Get("UserBuyPremium", false);
            SessionData.PeriodicGeoLocation = Preferences.ContainsKey("PeriodicGeoLocation") ? JsonConvert.DeserializeObject<PeriodicGeoLocation>(Preferences.Get("PeriodicGeoLocation", null)) : null;
            SessionData.RateMustBeDisplay = Preferences.Get("RateMustBeDisplay", false);
            // A missing key starts the rating countdown at Startup.DEFAULT_EVENT_COUNT.
            SessionData.RateEventsRemaining = Preferences.Get("RateEventsRemaining", Startup.DEFAULT_EVENT_COUNT);
            SessionData.RateNextDateDisplay = Preferences.Get("RateNextDateDisplay", "");
            SessionData.RateStopRequesting = Preferences.Get("RateStopRequesting", false);
            SessionData.PurchaseReceipt = Preferences.ContainsKey("PurchaseReceipt") ? JsonConvert.DeserializeObject<PurchaseReceipt>(Preferences.Get("PurchaseReceipt", null)) : null;
            // Assigned to the field directly, skipping WriteData, so loading does not rewrite the
            // AuthResult key.
            SessionData.authResult = (EAuthResult)Preferences.Get("AuthResult", (int)EAuthResult.NOTVERIFIED);

            // Uses the field filled above; without a user the id passed is null.
            FirebaseAnalytics?.SetUserId(loggedUser?.Id.ToString());
        }

        /// <summary>
        /// Because this is async void, callers cannot await the write, and a failed write is
        /// dropped, leaving only the in-memory value.
        /// </summary>
        public static async void WriteSecureData(String param, String value) {
            try {
                await SecureStorage.SetAsync(param, value);
            } catch (Exception) {
                // Nothing to do
            }
        }

        /// <summary>
        /// Central writer: the key selects the cast, the Preferences entry and the backing field,
        /// and an unknown key does nothing. Assignments complete synchronously, since nothing
        /// inside the try is awaited.
        /// </summary>
        public static async void WriteData(String param, Object value) {
            try{
                switch(param){
                    case "TokenExpirationDate":
                        Preferences.Set(param, (DateTime) value);
                        SessionData.tokenExpirationDate = (DateTime)value;
                        break;
                    case "IsAuthenticated":
                        Preferences.Set(param, (Boolean)value);
                        SessionData.isAuthenticated = (Boolean)value;
                        break;
                    case "AuthResult":
                        // Stored as its int value because Preferences has no enum overload.
                        Preferences.Set(param, (int)value);
                        SessionData.authResult = (EAuthResult)value;
                        break;
                    case "LoggedUser":
                        SessionData.loggedUser = (User)value;
                        Preferences.Set(param, JsonConvert.SerializeObject((User)value));
                        break;
                    case "LoggedCustomer":
                        Preferences.Set(param, JsonConvert.SerializeObject((Customer)value));
                        SessionData.loggedCustomer = (Customer)value;
                        break;
                    case "Licence":
                        Preferences.Set(param, JsonConvert.SerializeObject((Licence)value));
                        SessionData.licence = (Licence)value;

                        // A null licence falls through to the else branch, so clearing the licence
                        // also clears premium.
                        if (SessionData.licence?.ProductPlan == EProductPlans.CHRONOS_PREMIUM)
                        {
                            Preferences.Set("IsPremium", true);
                            SessionData.isPremium = true;
                        }
                        else
                        {
                            Preferences.Set("IsPremium", false);
                            SessionData.isPremium = false;
                        }
                        break;
                    case "IsPremium":
                        Preferences.Set(param, (Boolean)value);
                        SessionData.isPremium = (Boolean)value;
                        break;
                    case "InAppNotificationsNumber":
                        Preferences.Set(param, (Int32)value);
                        SessionData.inAppNotificationsNumber = (Int32)value;
                        break;
                    case "UserBuyPremium":
                        Preferences.Set(param, (Boolean)value);
                        SessionData.userBuyPremium = (Boolean)value;
                        break;
                    case "DebugMode":
                        Preferences.Set(param, (Boolean)value);
                        SessionData.debugMode = (Boolean)value;
                        break;
                    case "PeriodicGeoLocation":
                        Preferences.Set(param, JsonConvert.SerializeObject((PeriodicGeoLocation)value));
                        SessionData.periodicGeoLocation = (PeriodicGeoLocation)value;
                        break;
                    case "RateMustBeDisplay":
                        Preferences.Set(param, (bool)value);
                        SessionData.rateMustBeDisplay = (bool)value;
                        break;
                    case "RateEventsRemaining":
                        Preferences.Set(param, (long)value);
                        SessionData.rateEventsRemaining = (long)value;
                        break;
                    case "RateNextDateDisplay":
                        Preferences.Set(param, (string)value);
                        SessionData.rateNextDateDisplay = (string)value;
                        break;
                    case "RateStopRequesting":
                        Preferences.Set(param, (bool)value);
                        SessionData.rateStopRequesting = (bool)value;
                        break;
                    case "InPinMode":
                        Preferences.Set(param, (bool)value);
                        SessionData.inPinMode = (bool)value;
                        break;
                    case "PurchaseReceipt":
                        Preferences.Set(param, JsonConvert.SerializeObject((PurchaseReceipt)value));
                        SessionData.purchaseReceipt = (PurchaseReceipt)value;
                        break;
                }
            } catch (Exception){
                // Any exception, such as a value of the wrong type for its key, wipes the session
                // through Reset.
                await SessionData.Reset();
            }
        }

        /// <summary>
        /// Registers the token only when it differs from the stored one. The token is stored only
        /// after registration succeeds, so a failed registration is retried on the next call with
        /// the same token.
        /// </summary>
        public static async Task RegisterNotificationToken(String token)
        {
            try
            {
                if (SessionData.NotificationToken != token)
                {
                    InAppNotificationsBL inAppNotificationsBL = Startup.ServiceProvider?.GetService<InAppNotificationsBL>() ?? new InAppNotificationsBL(null);

                    await inAppNotificationsBL.RegisterNotificationToken(token);
                    SessionData.NotificationToken = token;
                    // Checks the field directly, so a user loaded by GetData also gets the token
                    // linked to them.
                    if (SessionData.loggedUser != null)
                        await inAppNotificationsBL.AssignUserToNotificationTokenAsync();

                    Console.WriteLine("TOKEN in SessionData: "+token);
                }
            }
            catch (DidntHaveGoodCoverage ex)
            {

            }
            catch
            {
                // Nothing to do
            }
        }
    }
}
