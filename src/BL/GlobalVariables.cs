/*
 * Holds one shared session object that keeps the logged-in user, customer, licence and access
 * token, plus one API client and one business-logic service per area. Initialize picks mock or
 * real client classes from the mocked flag, wraps each client in its BL object, and then pushes
 * the current token into every client through SetToken. Setting MockedApiClient runs Initialize
 * again and replaces every client and service. Setting AccessToken sends the token again to the
 * existing clients, and setting LoggedUser rebuilds the users client for that user's id. LoadAsync
 * restores the session from Settings, and several setters write their value straight back to
 * Settings.
 */
using System;
using System.Threading.Tasks;
using RalleLia.ChronosAnalytics;
using RalleLia.Models;
using RalleLia.ChronosApi.Client;
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Mock;
using RalleLia.ChronosApi.Models;
using RalleLia.Helpers;
using Xamarin.Forms;

namespace RalleLia.BL
{
    public class GlobalVariables
    {
        /// <summary>
        /// Created on the first read of Instance; nothing in this class ever sets it back to null.
        /// </summary>
        private static GlobalVariables _instance;

        private User _loggedUser;
        private Customer _loggedCustomer;

        //Clientes del API

        private IProvisioningApiClient _provisioningApiClient = null;
        private ProvisioningBL _provisioningBL = null;

        /// <summary>
        /// Read by Initialize and by the LoggedUser setter to choose mock or real clients; it
        /// changes only through MockedApiClient, which rebuilds everything.
        /// </summary>
        private bool _mockedApiClient = false;

        private ITimeRecordApiClient _iTimeRecordApiClient;
        private TimeRecordBL _timeRecordBL;

        private ILegalConditionsClient _legalConditionsClient;
        private LegalConditionsBL _legalConditionsBL;

        private LicenceBL _licencesBL;

        private PeriodicGeoLocation _periodicGeoLocation;

        private Licence _licence;

        private IAuthentication _authenticationApiClient;
        private AuthenticationBL _authenticationBL;

        private IInAppNotificationsClient _inAppNotificationsClient;
        private InAppNotificationsBL _inAppNotificationsBL;

        private IUsersSchedulesApiClient _usersSchedulesApiClient;
        private UserSchedulesBL _userSchedulesBL;

        private IUsersApiClient _userApiClient;
        private UsersBL _usersBL;

        /// <summary>
        /// Every assignment through AccessToken copies this to each non-null client;
        /// IsUserAuthenticated treats null or empty as logged out.
        /// </summary>
        private string _accessToken;

        private ITimeZoneApiClient _timeZoneApiClient;
        private TimeZoneBL _timeZoneBL;

        /// <summary>
        /// Only stored and returned; no code in this class compares it with the current time.
        /// </summary>
        private DateTime _tokenExpirationDate;

        private ISupportClient _supportClient;
        private SupportBL _supportBL;

        private IMarketingClient _marketingClient;
        private MarketingBL _marketingBL;

        private bool _sentInstallationMessage;
        private bool _inPinMode;
        private string _pinDescription;
        private string _notificationToken;
        /// <summary>
        /// Kept in memory only, unlike the PIN and notification fields, so it is false again after
        /// a restart.
        /// </summary>
        private bool _userBuyPremium = false;

        private IReportsApiClient _reportsApiClient;
        private ReportsBL _reportsBL;

        private IFirebaseAnalyticsService _firebaseAnalytics;

        private ILicencesApiClient _licencesApiClient;

        private ICustomersApiClient _customersApiClient;
        private CustomersBL _customersBL;

        private IPaymentApiClient _paymentApiClient;
        private PaymentBL _paymentBL;

        private IMyCustomersApiClient _myCustomersApiClient;
        private IMyProjectsApiCient _myProjectsApiClient;
        private MyCustomersBL _myCustomersBL;
        private MyProjectsBL _myProjectsBL;

        private IAssistedTimeRecordsApiClient _assistedTimeRecordsApiClient;
        private AssistedTimeRecordsBL _assistedTimeRecordsBL;

        private IHolidaysApiClient _holidaysApiClient;
        private HolidaysBL _holidaysBL;

        private IWorkCalendarApiClient _workCalendarApiClient;
        private WorkCalendarBL _workCalendarBL;

        private IHolidaysRequestApiClient _holidaysRequestApiClient;
        private HolidaysRequestBL _holidaysRequestBL;

        private IClientConfigurationApiClient _clientConfigurationApiClient;
        private ClientConfigurationBL _clientConfigurationBL;

        #region Properties

        public PeriodicGeoLocation PeriodicGeoLocation
        {
            get { return _periodicGeoLocation; }
            set { _periodicGeoLocation = value; }
        }

        public IFirebaseAnalyticsService FirebaseAnalytics
        {
            get { return _firebaseAnalytics; }
        }

        /// <summary>
        /// The setter raises LicenceChanged on every assignment, even when the value is unchanged
        /// or null.
        /// </summary>
        public Licence Licence
        {
            get
            {
                return _licence;
            }
            set
            {
                _licence = value;
                if (LicenceChanged != null)
                    LicenceChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        public event EventHandler ProfileImageChanged;

        /// <summary>
        /// A non-null value replaces the users client and UsersBL; a null value only clears the
        /// token on the current users client. Both cases raise ProfileImageChanged.
        /// </summary>
        public User LoggedUser
        {
            get { return _loggedUser; }
            set
            {
                _loggedUser = value;

                // The users client is bound to the user's id, so a new one is built per user;
                // without this, GetUsersBL would keep the client built with id 0 in Initialize.
                if (_loggedUser != null)
                {
                    // este código es necesario para que se cree el usersbl    
                    if (_mockedApiClient)
                        _userApiClient = new MockUsersApiClient(_loggedUser.Id);
                    else
                    {
                        _userApiClient = new UsersApiClient(_loggedUser.Id);
                        // SetToken does not run here, so the current token is copied onto the new
                        // client by hand; a token assigned later still reaches it through
                        // SetToken.
                        _userApiClient.SetAccessToken(_accessToken);
                        // Only the real branch passes the email to the in-app notifications
                        // client; the mock branch leaves it untouched.
                        if (_inAppNotificationsClient != null)
                            _inAppNotificationsClient.SetUserEmail(_loggedUser.Email);
                    }

                    // Code that fetched UsersBL before this assignment keeps the old instance and
                    // its old client.
                    _usersBL = new UsersBL(_userApiClient);

                    // Stores the id in Settings so it is available outside this object.
                    Helpers.Settings.UserId = _loggedUser.Id;
                }
                else
                {
                    // Only the users client loses its token; _accessToken and every other client
                    // keep theirs.
                    _userApiClient.SetAccessToken("");
                }

                if (ProfileImageChanged != null)
                    ProfileImageChanged(this, EventArgs.Empty);
            }
        }

        public Customer LoggedCustomer
        {
            get { return _loggedCustomer; }
            set { _loggedCustomer = value; }
        }

        /// <summary>
        /// Copies fields into the existing LoggedUser object instead of assigning LoggedUser, so
        /// holders of that reference see the changes and the setter's client rebuild and
        /// ProfileImageChanged event do not run. It does nothing when no user is logged in; user
        /// and both Replicated objects must be non-null. The users client keeps the id it was built
        /// with, even when Id changes here.
        /// </summary>
        public void RefreshUserData(User user)
        {
            if (LoggedUser != null)
            {
                LoggedUser.CustomerId = user.CustomerId;
                LoggedUser.Email = user.Email;
                LoggedUser.Id = user.Id;
                LoggedUser.LastEndPauseDateLocal = user.LastEndPauseDateLocal;
                LoggedUser.LastEndPauseDateUTC = user.LastEndPauseDateUTC;
                LoggedUser.LastEndWorkdayDateLocal = user.LastEndWorkdayDateLocal;
                LoggedUser.LastEndWorkdayDateUTC = user.LastEndWorkdayDateUTC;
                LoggedUser.LastStartPauseDateLocal = user.LastStartPauseDateLocal;
                LoggedUser.LastStartPauseDateUTC = user.LastStartPauseDateUTC;
                LoggedUser.LastStartWorkdayDateLocal = user.LastStartWorkdayDateLocal;
                LoggedUser.LastStartWorkdayDateUTC = user.LastStartWorkdayDateUTC;
                LoggedUser.Name = user.Name;
                LoggedUser.Replicated.EmailValidated = user.Replicated.EmailValidated;
                LoggedUser.Replicated.PhotoInfo = user.Replicated.PhotoInfo;
                LoggedUser.Replicated.TimeZoneId = user.Replicated.TimeZoneId;
                LoggedUser.RequestLocationOnTimeRecord = user.RequestLocationOnTimeRecord;
                LoggedUser.RequestPhotoOnTimeRecord = user.RequestPhotoOnTimeRecord;
                LoggedUser.Role = user.Role;

                // The analytics user id is the numeric user id as a string, for example 17 becomes
                // "17".
                if (FirebaseAnalytics != null)
                    FirebaseAnalytics.SetUserId(user.Id.ToString());

                if (_inAppNotificationsClient != null)
                    _inAppNotificationsClient.SetUserEmail(user.Email);
            }
        }

        /// <summary>
        /// Raises NameChanged only when a user exists, newName is not null and it differs from the
        /// current name. For example, "Ana" to "Ana" raises nothing, "Ana" to "Eva" raises it, and
        /// null clears the name without raising it. A logged user is required, because the
        /// assignment below runs without a null check.
        /// </summary>
        public void SetName(string newName)
        {
            bool call = false;
            if (_loggedUser != null && newName != null)
            {
                call = newName != _loggedUser.Name;
            }
            _loggedUser.Name = newName;

            if (call && NameChanged != null)
                NameChanged(this, EventArgs.Empty);
        }

        public event EventHandler NameChanged;

        public event EventHandler LicenceChanged;

        #region Métodos

        /// <summary>
        /// Skips everything when the token is null, so assigning null leaves every client holding
        /// its previous token, while "" is pushed through as an empty token. Each null check covers
        /// clients that the mock branch of Initialize never creates. The authentication and time
        /// zone clients are never given the token here.
        /// </summary>
        private void SetToken()
        {
            if (_accessToken != null)
            {
                if (_provisioningApiClient != null)
                    _provisioningApiClient.SetAccessToken(_accessToken);

                if (_legalConditionsClient != null)
                    _legalConditionsClient.SetAccessToken(_accessToken);

                if (_userApiClient != null)
                    _userApiClient.SetAccessToken(_accessToken);

                if (_iTimeRecordApiClient != null)
                    _iTimeRecordApiClient.SetAccessToken(_accessToken);

                if (_supportClient != null)
                    _supportClient.SetAccessToken(_accessToken);

                if (_marketingClient != null)
                    _marketingClient.SetAccessToken(_accessToken);

                if (_reportsApiClient != null)
                    _reportsApiClient.SetAccessToken(_accessToken);

                if (_licencesApiClient != null)
                    _licencesApiClient.SetAccessToken(_accessToken);

                if (_paymentApiClient != null)
                    _paymentApiClient.SetAccessToken(_accessToken);

                if (_customersApiClient != null)
                    _customersApiClient.SetAccessToken(_accessToken);

                if (_inAppNotificationsClient != null)
                    _inAppNotificationsClient.SetAccessToken(_accessToken);

                if (_myCustomersApiClient != null)
                    _myCustomersApiClient.SetAccessToken(_accessToken);

                if (_myProjectsApiClient != null)
                    _myProjectsApiClient.SetAccessToken(_accessToken);

                if (_usersSchedulesApiClient != null)
                    _usersSchedulesApiClient.SetAccessToken(_accessToken);

                if (_assistedTimeRecordsApiClient != null)
                    _assistedTimeRecordsApiClient.SetAccessToken(_accessToken);

                if (_holidaysApiClient != null)
                    _holidaysApiClient.SetAccessToken(_accessToken);

                if (_workCalendarApiClient != null)
                    _workCalendarApiClient.SetAccessToken(_accessToken);

                if (_holidaysRequestApiClient != null)
                    _holidaysRequestApiClient.SetAccessToken(_accessToken);

                if (_clientConfigurationApiClient != null)
                    _clientConfigurationApiClient.SetAccessToken(_accessToken);
            }
        }
        #endregion

        #region Propiedades con acceso al API

        /// <summary>
        /// The setter's side effect is the broadcast in SetToken; assign through this property
        /// rather than the field so the clients stay in step.
        /// </summary>
        public string AccessToken
        {
            get { return _accessToken; }
            set
            {
                _accessToken = value;
                SetToken();
            }
        }

        public DateTime TokenExpirationDate
        {
            get { return _tokenExpirationDate; }
            set { _tokenExpirationDate = value; }
        }

        /// <summary>
        /// Every assignment, even of the same value, rebuilds all clients and BLs. Afterwards the
        /// users client is bound to id 0 again until LoggedUser is reassigned.
        /// </summary>
        public bool MockedApiClient
        {
            get { return _mockedApiClient; }
            set
            {
                _mockedApiClient = value;
                Initialize();
            }
        }

        /// <summary>
        /// The order matters: clients are created first, the BLs wrap those exact instances, and
        /// SetToken runs last so the freshly built clients receive the token already held.
        /// FirebaseAnalytics comes from the Xamarin.Forms DependencyService and is null-checked
        /// where it is used.
        /// </summary>
        private void Initialize()
        {
            _firebaseAnalytics = DependencyService.Get<IFirebaseAnalyticsService>();
            
            // Only ten clients are replaced here; the customers, payment, in-app notifications,
            // projects, schedules, assisted records, holidays, calendar, holiday request and
            // configuration fields keep what they held before. After the constructor's real-mode
            // run, that is the real clients.
            if (_mockedApiClient)
            {
                _iTimeRecordApiClient = new MockTimeRecordApiClient();
                _authenticationApiClient = new MockAuthentication();
                _legalConditionsClient = new MockLegalConditionsApiClient();
                _provisioningApiClient = new MockProvisioningApiClient();
                _userApiClient = new MockUsersApiClient(0);
                _timeZoneApiClient = new MockTimeZoneApiClient();
                _supportClient = new MockSupportApiClient();
                _marketingClient = new MockMarketingApiClient();
                _reportsApiClient = new MockReportsApiClient();
                _licencesApiClient = new MockLicencesApiClient();

            }
            else
            {
                _iTimeRecordApiClient = new TimeRecordApiClient();
                _legalConditionsClient = new LegalConditionsClient();
                _provisioningApiClient = new ProvisioningApiClient();
                // The real authentication client is the only client given this shared instance.
                _authenticationApiClient = new AuthenticationClient(this);
                // Id 0 is a placeholder until LoggedUser is set and rebuilds this client with the
                // real id.
                _userApiClient = new UsersApiClient(0);
                _timeZoneApiClient = new TimeZoneApiClient();
                _supportClient = new SupportClient();
                _marketingClient = new MarketingClient();
                _reportsApiClient = new ReportsApiClient();
                _licencesApiClient = new LicencesApiClient();
                _customersApiClient = new CustomersApiClient();
                _paymentApiClient = new PaymentApiClient();
                _inAppNotificationsClient = new InAppNotificationsClient();
                _myCustomersApiClient = new MyCustomersClient();
                _myProjectsApiClient = new MyProjectsClient();
                _usersSchedulesApiClient = new UsersSchedulesClient();
                _assistedTimeRecordsApiClient = new AssistedTimeRecordsClient();
                _holidaysApiClient = new HolidaysClient();
                _workCalendarApiClient = new WorkCalendarClient();
                _holidaysRequestApiClient = new HolidaysRequestClient();
                _clientConfigurationApiClient = new ClientConfigurationClient();
            }

            // TimeRecordBL is the only service that also receives this shared instance, besides
            // its client.
            _timeRecordBL = new TimeRecordBL(_iTimeRecordApiClient, this);
            _authenticationBL = new AuthenticationBL(_authenticationApiClient);
            _legalConditionsBL = new LegalConditionsBL(_legalConditionsClient);
            _provisioningBL = new ProvisioningBL(_provisioningApiClient);
            _usersBL = new UsersBL(_userApiClient);
            _timeZoneBL = new TimeZoneBL(_timeZoneApiClient);
            _supportBL = new SupportBL(_supportClient);
            _marketingBL = new MarketingBL(_marketingClient);
            _reportsBL = new ReportsBL(_reportsApiClient);
            _licencesBL = new LicenceBL(_licencesApiClient);
            _customersBL = new CustomersBL(_customersApiClient);
            _paymentBL = new PaymentBL(_paymentApiClient);
            _inAppNotificationsBL = new InAppNotificationsBL(_inAppNotificationsClient);
            _myProjectsBL = new MyProjectsBL(_myProjectsApiClient);
            _myCustomersBL = new MyCustomersBL(_myCustomersApiClient);
            _userSchedulesBL = new UserSchedulesBL(_usersSchedulesApiClient);
            _assistedTimeRecordsBL = new AssistedTimeRecordsBL(_assistedTimeRecordsApiClient);
            _holidaysBL = new HolidaysBL(_holidaysApiClient);
            _workCalendarBL = new WorkCalendarBL(_workCalendarApiClient);
            _holidaysRequestBL = new HolidaysRequestBL(_holidaysRequestApiClient);
            _clientConfigurationBL = new ClientConfigurationBL(_clientConfigurationApiClient);

            // Without this call, clients rebuilt by MockedApiClient would start with no token even
            // while a session is active.
            SetToken();
        }

        #endregion

        #region Constructores

        /// <summary>
        /// Always starts in real mode with no user; because it is public, an instance made here has
        /// its own clients, separate from Instance.
        /// </summary>
        public GlobalVariables()
        {
            _loggedUser = null;
            _mockedApiClient = false;
            Initialize();
        }

        #endregion

        #region Singleton

        /// <summary>
        /// Creates the instance on first access, and every later read returns that same object.
        /// </summary>
        public static GlobalVariables Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GlobalVariables();
                    // The expiry starts at DateTime.MinValue until LoadAsync reads the stored
                    // value.
                    _instance._tokenExpirationDate = DateTime.MinValue;
                }
                return _instance;
            }
        }

        #endregion

        #region BL

        /// <summary>
        /// Each getter returns the service built by the most recent Initialize, or by the
        /// LoggedUser setter for UsersBL. Fetch them again after those run rather than caching
        /// them, or the cached service keeps its old client.
        /// </summary>
        public ProvisioningBL GetProvisioningBL()
        {
            return _provisioningBL;
        }

        public AuthenticationBL GetAuthenticationBL()
        {
            return _authenticationBL;
        }

        public LegalConditionsBL GetLegalConditionsBL()
        {
            return _legalConditionsBL;
        }

        public UsersBL GetUsersBL()
        {
            return _usersBL;
        }

        public TimeRecordBL GetTimeRecordBL()
        {
            return _timeRecordBL;
        }

        public TimeZoneBL GetTimeZoneBL()
        {
            return _timeZoneBL;
        }

        public SupportBL GetSupportBL()
        {
            return _supportBL;
        }

        public MarketingBL GetMarketingBL()
        {
            return _marketingBL;
        }

        public ReportsBL GetReportsBL()
        {
            return _reportsBL;
        }

        public LicenceBL GetLicenceBL()
        {
            return _licencesBL;
        }

        public CustomersBL GetCustomersBL()
        {
            return _customersBL;
        }

        public PaymentBL GetPaymentBL()
        {
            return _paymentBL;
        }

        public MyProjectsBL GetMyProjectsBL()
        {
            return _myProjectsBL;
        }

        public InAppNotificationsBL GetInAppNotificationsBL()
        {
            return _inAppNotificationsBL;
        }

        public UserSchedulesBL GetUserSchedulesBL()
        {
            return _userSchedulesBL;
        }

        public MyCustomersBL GetMyCustomersBL()
        {
            return _myCustomersBL;
        }

        public AssistedTimeRecordsBL GetAssistedTimeRecordsBL()
        {
            return _assistedTimeRecordsBL;
        }

        public HolidaysBL GetHolidaysBL()
        {
            return _holidaysBL;
        }

        public WorkCalendarBL GetWorkCalendarsBL()
        {
            return _workCalendarBL;
        }

        public HolidaysRequestBL GetHolidaysRequestBL()
        {
            return _holidaysRequestBL;
        }

        public ClientConfigurationBL GetClientConfigutarionBL()
        {
            return _clientConfigurationBL;
        }

        #endregion

        /// <summary>
        /// Writes through to Settings on every assignment, so LoadAsync's assignment stores the
        /// value it just read back into Settings.
        /// </summary>
        public bool SentInstallationMessage
        {
            get { return _sentInstallationMessage; }
            set
            {
                _sentInstallationMessage = value;
                Settings.SentInstallationMessage = value;
            }
        }

        /// <summary>
        /// Reads Application.Current.Properties and returns defaultValue when the key is missing or
        /// Convert.ToInt64 throws. For example, 42 or "42" give 42, while "abc" gives defaultValue.
        /// Application.Current must already exist.
        /// </summary>
        private long ReadLongProperty(string id, long defaultValue)
        {
            long returnValue = defaultValue;
            object value;
            if (Application.Current.Properties.TryGetValue(id, out value))
            {
                try
                {
                    returnValue = Convert.ToInt64(value);
                }
                catch
                {
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Writes through to Settings; LoadAsync sets the field directly so startup does not write
        /// the same value back.
        /// </summary>
        public bool InPinMode
        {
            get { return _inPinMode; }
            set
            {
                _inPinMode = value;
                Settings.InPinMode = value;
            }
        }

        /// <summary>
        /// Writes through to Settings in the same way as InPinMode.
        /// </summary>
        public string PinDescription
        {
            get { return _pinDescription; }
            set 
            { 
                _pinDescription = value;
                Settings.PinDescription = value;
            }
        }

        /// <summary>
        /// Unlike the neighbouring properties, nothing is saved to Settings.
        /// </summary>
        public bool UserBuyPremium
        {
            get { return _userBuyPremium; }
            set
            {
                _userBuyPremium = value;
            }
        }

        /// <summary>
        /// Contains no await, so it finishes synchronously. The token goes through AccessToken so
        /// every client receives it. The PIN fields and notification token are assigned to their
        /// fields directly, skipping the Settings write-back their setters would do.
        /// </summary>
        public async Task LoadAsync()
        {
            AccessToken = Settings.SessionGuid;
            TokenExpirationDate = Settings.TokenExpirationDate;
            SentInstallationMessage = Settings.SentInstallationMessage;
            _inPinMode = Settings.InPinMode;
            _pinDescription = Settings.PinDescription;
            _notificationToken = Settings.NotificationToken;
        }

        /// <summary>
        /// True for any non-empty token; TokenExpirationDate is not consulted, so an expired stored
        /// token still counts as authenticated.
        /// </summary>
        public bool IsUserAuthenticated()
        {
            return !String.IsNullOrEmpty(_accessToken);
        }

        /// <summary>
        /// Writes through to Settings so LoadAsync can restore it on the next start.
        /// </summary>
        public string NotificationToken
        {
            get { return _notificationToken; }
            set
            {
                _notificationToken = value;
                Settings.NotificationToken = value;
            }
        }
    }
}
