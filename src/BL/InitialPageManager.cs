/*
 * Chooses the first page the app shows at startup and, for an authenticated user, loads the
 * session state into the GlobalVariables singleton along the way. GetAsync fills LoggedUser,
 * LoggedCustomer, the notification hub settings and the licence in that order. It then reports the
 * login to Firebase analytics and picks a page by pin mode or role. LicenceBL wraps the licence
 * API client, and its GetLicenceAsync stores the result in GlobalVariables.Licence, which is how
 * the licence step in GetAsync takes effect.
 */
using System;
using System.Threading.Tasks;
using RalleLia.ChronosApi;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.ChronosAnalytics;
using Xamarin.Forms;
using RalleLia.Helpers;
using RalleLia.Pages.Employee;
using RalleLia.Pages.Manager;
using RalleLia.Pages.PinMode;
using RalleLia.Pages.TeamLeader;

namespace RalleLia.BL
{
    public class InitialPageManager
    {
        public InitialPageManager()
        {
        }

        /// <summary>
        /// Falls back to the welcome carousel when the user is not authenticated, the user still
        /// cannot be loaded, or the role is none of the three handled ones. Nothing here catches
        /// exceptions, so a failure in any awaited call reaches the caller instead of producing a
        /// page.
        /// </summary>
        public static async Task<Page> GetAsync()
        {

            Page page = null;
            GlobalVariables gv = GlobalVariables.Instance;

            if(gv.IsUserAuthenticated())
            {
                long userId = Settings.UserId;

				if (gv.LoggedUser == null && userId > 0)
				{
                    // Runs only when a stored user id greater than zero exists; a zero or negative
                    // id goes straight to re-authentication with the stored email and password
                    // below.
                    gv.LoggedUser = await gv.GetUsersBL().GetRequestUserInBackgroundAsync(ENoInternetConnectionResponse.THROW_EXCEPTION);
				}

				//If the user is not logged try to authenticate.
				if (gv.LoggedUser == null)
                {
                    // Reached when the stored-id path was skipped or returned null, and the user
                    // is requested again only after authentication finishes.
                    await gv.GetAuthenticationBL().AuthenticateAsync(Settings.UserEmail, Settings.UserPass);
                    gv.LoggedUser = await gv.GetUsersBL().GetRequestUserAsync(ENoInternetConnectionResponse.THROW_EXCEPTION);
                }

                // The customer is loaded even if LoggedUser is still null at this point.
                if (gv.LoggedCustomer == null)
                {
                    //Customer is not loaded.
                    gv.LoggedCustomer = await gv.GetCustomersBL().GetCustomerAsync();
                }




                //If the login was success show the correct form and register the role.
                if (gv.LoggedUser != null)
                {
                    //Get notification hub name
                    NotificationsHubInfo nhi = await gv.GetClientConfigutarionBL().GetNotificationHubInfoAsync();
					// A null result leaves the previously stored hub name and connection string
					// untouched.
					if (nhi != null)
					{
                        Settings.NotificationHubName = nhi.hubName;
                        Settings.NotificationConnectionString = nhi.connectionString;
                    }
                    //licence
                    if (gv.Licence == null)
                    {
                        // The return value is ignored because GetLicenceAsync writes gv.Licence
                        // itself, which the analytics parameters below read.
                        await gv.GetLicenceBL().GetLicenceAsync();
                    }
                    FirebaseParams p = new FirebaseParams(gv.LoggedCustomer, gv.LoggedUser, gv.Licence);
                    gv.FirebaseAnalytics.SetUserParams(p.Params);
                    gv.FirebaseAnalytics.LogScreenView("InitialPageManager", "login");
                    gv.FirebaseAnalytics.LogEvent("login_auto_ok", new FirebaseParams(gv.LoggedCustomer, gv.LoggedUser, gv.Licence).Params, "InitialPageManager", "login");



                    // Pin mode takes precedence over the user's role.
                    if (gv.InPinMode)
                    {
                        page = new PinPage();
                    }
                    else
                    {
                        // For example, a TeamLeader role yields TeamLeaderMasterDetailPage, while
                        // any other role value falls to the welcome carousel.
                        switch (gv.LoggedUser.Role)
                        {
                            case ERole.Manager:
                                page = new ManagerMasterDetailPage();
                                gv.LoggedUser.Role = ERole.Manager;
                                break;
                            case ERole.Employee:
                                page = new EmployeeMasterDetailPage();
                                gv.LoggedUser.Role = ERole.Employee;
                                break;
                            case ERole.TeamLeader:
                                page = new TeamLeaderMasterDetailPage();
                                gv.LoggedUser.Role = ERole.TeamLeader;
                                break;
                            default:
                                page = new RalleLia.Pages.WelcomeCarouselPage();
                                break;
                        }
                    }

                }
                else
                    page = new RalleLia.Pages.WelcomeCarouselPage();
            }
            else
                page = new RalleLia.Pages.WelcomeCarouselPage();


            return page;

        }
    }

    /// <summary>
    /// Each method makes one call to the licence API client, and only GetLicenceAsync writes to
    /// GlobalVariables.
    /// </summary>
    public class LicenceBL
    {

        private ChronosApi.Interfaces.ILicencesApiClient _licenceApiClient;

        public LicenceBL(ChronosApi.Interfaces.ILicencesApiClient licencesApiClient)
        {
            _licenceApiClient = licencesApiClient;
        }

        public async Task<Licence> GetLicenceAsync()
        {
            Licence lic = await _licenceApiClient.GetLicencesAsync();
            GlobalVariables.Instance.Licence = lic;
            return lic;

        }

        /// <summary>
        /// Same fetch as GetLicenceAsync, but the shared Licence is left unchanged.
        /// </summary>
        public async Task<Licence> GetLicenceNoGVAsync()
        {
            return await _licenceApiClient.GetLicencesAsync();

        }
        public async Task<bool> HasItBeenPremiumAsync()
        {
            return await _licenceApiClient.HasItBeenPremium();
        }
    }
}
