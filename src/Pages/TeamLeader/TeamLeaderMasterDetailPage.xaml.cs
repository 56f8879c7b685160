/*
 * Root navigation shell for team leaders: the flyout holds the menu page, and the detail area
 * starts on a fresh dashboard wrapped in a navigation page. Choosing a menu entry builds the
 * matching page and replaces the detail. The calendar entry is gated by a licence check. Logout
 * instead closes the session and swaps the application's main page. Each time the flyout opens,
 * the licence is refreshed into shared state and the logged user is re-checked; the user is signed
 * out the same way when missing, not found or disabled. The hardware back button only pops within
 * the detail stack.
 */
using System;
using System.Threading.Tasks;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Helpers;
using Xamarin.Forms;

namespace RalleLia.Pages.TeamLeader
{
    public partial class TeamLeaderMasterDetailPage : MasterDetailPage
    {
        /// <summary>
        /// Reassigned from the singleton by the check methods before each use.
        /// </summary>
        private BL.GlobalVariables _gv;
        public TeamLeaderMasterDetailPage()
        {
            InitializeComponent();
            // Hides any outer navigation bar, since each detail page gets its own NavigationPage.
            NavigationPage.SetHasNavigationBar(this, false);
            IsPresentedChanged += OnPresentedChanged;
            TeamLeaderMenuPage.ListView.ItemSelected += OnItemSelected;

            Detail = new NavigationPage(new TeamLeaderDashboard());
        }

        /// <summary>
        /// Maps the selected menu item to a page. success decides whether the page goes into Detail
        /// (true) or becomes the app's main page (false, set only by logout). isPremium marks a
        /// page that needs the premium plan. A null selection is ignored; one is raised when the
        /// list selection is cleared at the end of this method.
        /// </summary>
        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            bool success = true;
            bool isPremium = false;

            if (e.SelectedItem != null)
            {
                BL.GlobalVariables gv = BL.GlobalVariables.Instance;
                MenuItem menuItem = e.SelectedItem as MenuItem;
                if (menuItem != null)
                {
                    Page page = null;
                    switch (menuItem.Type)
                    {
                        case EMenuItemType.ManagerDashboard:
                            page = new TeamLeaderDashboard();
                            success = true;
                            break;
                        case EMenuItemType.TimeRecordPanel:
                            page = new TimeRecordPanelPage();
                            success = true;
                            break;
                        case EMenuItemType.WorkdayList:
                            page = new WorkdayListPage();
                            success = true;
                            break;
                        case EMenuItemType.Calendar:
                            page = new Calendar.MyCalendarPage();
                            success = true;
                            isPremium = true;
                            break;
                        case EMenuItemType.TimeRecordList:
                            page = new FilterTimeRecordPage();
                            success = true;
                            break;
                        case EMenuItemType.Reports:
                            page = new ReportsPage();
                            success = true;
                            break;
                        case EMenuItemType.Procedures:
                            page = new Procedures.ProceduresPage();
                            success = true;
                            break;
                        case EMenuItemType.Help:
                            page = new Help.WebHelp();
                            success = true;
                            break;
                        case EMenuItemType.Profile:
                            page = new ProfilePage();
                            success = true;
                            break;
                        case EMenuItemType.WeHearYou:
                            page = new SendMessageToMarketingPage();
                            success = true;
                            break;
                        case EMenuItemType.Pin:
                            page = new RalleLia.Pages.PinMode.PinPageCarouselPage();
                            success = true;
                            break;
                        case EMenuItemType.Logout:
                            // The session is closed before the initial page is fetched. That page
                            // then replaces the whole app page rather than only the detail.
                            gv.GetAuthenticationBL().CloseSession();
                            page = await BL.InitialPageManager.GetAsync();
                            success = false;
                            break;
                    }

                    if (success)
                    {
                        // A premium page uses the cached licence when present and fetches one
                        // otherwise. On the premium plan the page is shown; on any other plan the
                        // warning dialog opens instead. A null licence shows nothing and leaves
                        // the current detail in place.
                        if (isPremium)
                        {
                            Licence licence;
                            if (gv.Licence == null)
                            {
                                licence = await gv.GetLicenceBL().GetLicenceAsync();
                            }
                            else
                            {
                                licence = gv.Licence;
                            }
                            if (licence != null)
                            {
                                if (licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM)
                                {
                                    Detail = new NavigationPage(page);
                                }
                                else
                                {
                                    await ShowPremiumInfo();
                                }
                            }
                        }
                        else
                        {
                            Detail = new NavigationPage(page);
                        }
                    }
                    else
                    {
                        // The App is found as this page's parent or its grandparent, which covers
                        // the case where this shell is wrapped in another container.
                        App app = null;
                        if (Parent is App)
                        {
                            app = (App)Parent;
                        }
                        else if (Parent.Parent is App)
                        {
                            app = (App)Parent.Parent;
                        }

                        app.MainPage = page;
                    }

                    // Clearing the selection lets the same entry be chosen again. It also raises
                    // ItemSelected with null, which the null check above ignores. Closing the
                    // flyout brings the detail back into view.
                    TeamLeaderMenuPage.ListView.SelectedItem = null;
                    IsPresented = false;
                }
            }
        }

        /// <summary>
        /// The warning dialog is pushed modally before its event is subscribed. Its
        /// GotoPremiumEvent then pushes the premium info page onto this page's navigation.
        /// </summary>
        private async Task ShowPremiumInfo()
        {
            InAppPurchase.PremiumWarningDialogPage premiumWarningDialog = new InAppPurchase.PremiumWarningDialogPage();
            await Navigation.PushModalAsync(premiumWarningDialog);
            premiumWarningDialog.GotoPremiumEvent += PremiumWarningDialog_GotoPremiumEvent;
        }
        private void PremiumWarningDialog_GotoPremiumEvent(object sender, EventArgs e)
        {
            InAppPurchase.PremiumInfoPage premiumInfoPage = new InAppPurchase.PremiumInfoPage(true);

            Navigation.PushAsync(premiumInfoPage);
        }


        /// <summary>
        /// Always returns true, so the system back button never leaves this shell; it only pops the
        /// detail stack while more than the root page is on it. For example, with the dashboard
        /// plus one pushed page, back returns to the dashboard; with only the dashboard, back does
        /// nothing.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (Detail.Navigation.NavigationStack.Count > 1)
            {
                Detail.Navigation.PopAsync();
            }

            return true;
        }

        /// <summary>
        /// Refresh work runs only when the flyout opens, not when it closes. The two checks start
        /// as separate background tasks, with no ordering between them.
        /// </summary>
        private void OnPresentedChanged(object sender, EventArgs e)
        {
            var masterDetailPage = (TeamLeaderMasterDetailPage)sender;
            if (masterDetailPage.IsPresented)
            {
                Task.Run(async () =>
                {
                    await CheckLicenceAsync();
                });

                Task.Run(async () =>
                {
                    await CheckLoggedUserAsync();
                });
                BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("TeamLeaderMasterDetailPage", "teamleader");
            }
        }

        /// <summary>
        /// Stores the freshly fetched licence in shared state, where the premium gate in
        /// OnItemSelected reads it.
        /// </summary>
        private async Task CheckLicenceAsync()
        {
            _gv = BL.GlobalVariables.Instance;

            _gv.Licence = await _gv.GetLicenceBL().GetLicenceAsync();
        }

        /// <summary>
        /// Signs the user out when no user is logged in, or when fetching the logged user by id
        /// returns null or a disabled user. Both sign-out paths run on the main thread. They show
        /// the disabled-employee alert and wait for it to be dismissed, then close the session and
        /// replace the app's main page with the initial page.
        /// </summary>
        private async Task CheckLoggedUserAsync()
        {
            _gv = BL.GlobalVariables.Instance;
            if (_gv.LoggedUser == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlert(Resources.AppResources.Alert_EmployeeDisabled, Resources.AppResources.Alert_EmployeeDisabledExplanation, Resources.AppResources.Ok);

                    App app = null;

                    if (Parent is App)
                    {
                        app = (App)Parent;
                    }
                    else if (Parent.Parent is App)
                    {
                        app = (App)Parent.Parent;
                    }

                    _gv.GetAuthenticationBL().CloseSession();
                    app.MainPage = await BL.InitialPageManager.GetAsync();
                });
            }
            else
            {

                User user = await _gv.GetUsersBL().GetByIdAsync(_gv.LoggedUser.Id, false);

                if (user == null || user.Disabled)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await DisplayAlert(Resources.AppResources.Alert_EmployeeDisabled, Resources.AppResources.Alert_EmployeeDisabledExplanation, Resources.AppResources.Ok);

                        App app = null;

                        if (Parent is App)
                        {
                            app = (App)Parent;
                        }
                        else if (Parent.Parent is App)
                        {
                            app = (App)Parent.Parent;
                        }

                        _gv.GetAuthenticationBL().CloseSession();
                        app.MainPage = await BL.InitialPageManager.GetAsync();
                    });
                }
            }
        }

        /// <summary>
        /// Logs a screen view on appearing; OnPresentedChanged logs the same screen view each time
        /// the flyout opens.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("TeamLeaderMasterDetailPage", "teamleader");
        }
    }
}
