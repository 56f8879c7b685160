/*
 * Hosts the manager's side menu and a swappable detail area. It wires the menu page's list and
 * premium button to handlers that replace Detail with a new NavigationPage, building a fresh page
 * for each selection. Logout instead closes the session and replaces the application's MainPage
 * with the page InitialPageManager returns. Each time the drawer opens, a background task fetches
 * the licence and stores it in the shared GlobalVariables instance when its product plan has
 * changed. It then posts back to the main thread to show or hide the premium button and possibly
 * present a licence-change page. The back button only pops inside the detail stack and is always
 * consumed.
 */
using System;
using System.Threading.Tasks;
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Helpers;
using RalleLia.InAppBilling;
using RalleLia.Pages.InAppPurchase;
using RalleLia.Pages.PinMode;
using RalleLia.Pages.Procedures;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.Manager
{
    public partial class ManagerMasterDetailPage : MasterDetailPage
    {
        /// <summary>
        /// Shared singleton holder, set in the constructor and reassigned by CheckLicenceAsync; the
        /// premium click and drawer handlers read it.
        /// </summary>
        private GlobalVariables _gv;

        public ManagerMasterDetailPage()
        {
            InitializeComponent();
            // Every open and close of the drawer reaches OnPresentedChanged, which acts only on
            // the open case.
            IsPresentedChanged += OnPresentedChanged;

            // Hides the bar of any enclosing NavigationPage; each detail page is wrapped in its
            // own NavigationPage instead.
            NavigationPage.SetHasNavigationBar(this, false);

            // ManagerMenuPage is the menu instance declared in XAML; its public ListView and
            // BTN_DiscoverPremium properties expose the controls these handlers need.
            ManagerMenuPage.ListView.ItemSelected += OnItemSelected;
            ManagerMenuPage.BTN_DiscoverPremium.Clicked += OnClickDiscoverPremium;

            // The dashboard is the starting detail, matching the first menu entry.
            Detail = new NavigationPage(new ManagerDashboard());
            _gv = GlobalVariables.Instance;
        }

        private async void OnClickDiscoverPremium(object sender, EventArgs e)
        {
            // The event parameters are built from the current customer, user and licence before
            // navigation happens.
            _gv.FirebaseAnalytics.LogEvent("premium_discover",
            new RalleLia.Analytics.FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _gv.Licence).Params,
            "ManagerMasterDetailPage", "root");

            // Replaces the whole detail stack rather than pushing onto it, so back cannot return
            // to the previous detail page; closing the drawer then reveals it.
            Detail = new NavigationPage(new PremiumInfoPage(false));
            IsPresented = false;
        }

        /// <summary>
        /// Maps the tapped menu entry to a new page. backFlag true puts the page into the detail
        /// area; only Logout sets it false, which makes the page the application's MainPage
        /// instead.
        /// </summary>
        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            bool backFlag = true;
            // Clearing SelectedItem at the end raises ItemSelected again with a null item; this
            // check makes that second event a no-op.
            if (e.SelectedItem != null)
            {
                GlobalVariables gv = GlobalVariables.Instance;
                // Any selected object that is not a MenuItem yields null and is ignored.
                MenuItem item = e.SelectedItem as MenuItem;
                if (item != null)
                {
                    Page dest = null;
                    switch (item.Type)
                    {
                        case EMenuItemType.ManagerDashboard:
                            dest = new ManagerDashboard();
                            backFlag = true;
                            break;
                        case EMenuItemType.EmployeeZone:
                            dest = new EmployeesZonePage();
                            backFlag = true;
                            break;
                        case EMenuItemType.TimeRecordPanel:
                            dest = new TimeRecordPanelPage();
                            backFlag = true;
                            break;
                        case EMenuItemType.WorkdayList:
                            dest = new WorkdayListPage();
                            backFlag = true;
                            break;
                        case EMenuItemType.Calendar:
                            dest = new Pages.Calendar.MyCalendarPage();
                            backFlag = true;
                            break;
                        case EMenuItemType.TimeRecordList:
                            dest = new FilterTimeRecordPage();
                            backFlag = true;
                            break;
                        case EMenuItemType.Validate:
                            dest = new TimeRecordsValidatePage();
                            backFlag = true;
                            break;
                        case EMenuItemType.Procedures:
                            dest = new ProceduresPage();
                            backFlag = true;
                            break;
                        case EMenuItemType.Reports:
                            dest = new ReportsPage();
                            backFlag = true;
                            break;
                        case EMenuItemType.Help:
                            dest = new Help.WebHelp();
                            backFlag = true;
                            break;
                        case EMenuItemType.Profile:
                            dest = new ProfilePage();
                            backFlag = true;
                            break;
                        case EMenuItemType.WeHearYou:
                            dest = new SendMessageToMarketingPage();
                            backFlag = true;
                            break;
                        case EMenuItemType.Pin:
                            dest = new PinPageCarouselPage();
                            backFlag = true;
                            break;
                        case EMenuItemType.Enterprise:
                            dest = new EnterprisePage();
                            backFlag = true;
                            break;

                        // The session is closed first, then the start page is awaited; once
                        // MainPage is replaced, this page and its menu are no longer shown.
                        case EMenuItemType.Logout:
                            gv.GetAuthenticationBL().CloseSession();
                            dest = await InitialPageManager.GetAsync();
                            backFlag = false;
                            break;
                    }
                    if (backFlag)
                    {
                        Detail = new NavigationPage(dest);
                    }
                    else
                    {
                        // This page may be the App's MainPage directly or wrapped in a
                        // NavigationPage, so both parent and grandparent are checked.
                        App myApp = null;
                        if (Parent is App)
                        {
                            myApp = (App)Parent;
                        }
                        else if (Parent.Parent is App)
                        {
                            myApp = (App)Parent.Parent;
                        }
                        myApp.MainPage = dest;
                    }
                    // Resetting the selection lets the same entry be chosen again later; closing
                    // the drawer then shows the new detail.
                    ManagerMenuPage.ListView.SelectedItem = null;
                    IsPresented = false;
                }
            }
        }

       

        /// <summary>
        /// Opens the premium page modally with true, unlike the menu button, which puts it into the
        /// detail area with false.
        /// </summary>
        private void PremiumWarningDialog_GotoPremiumEvent(object sender, EventArgs e)
        {
            PremiumInfoPage page = new PremiumInfoPage(true);
            Navigation.PushModalAsync(page);
        }

        /// <summary>
        /// Returning true stops the platform's own back handling, so back never leaves this page.
        /// With a stack of dashboard plus one pushed page (count 2) it pops to the dashboard; with
        /// only the root (count 1) it does nothing.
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
        /// Only the opening of the drawer triggers the licence check, which runs on the thread
        /// pool; the check posts its UI changes back to the main thread itself.
        /// </summary>
        private void OnPresentedChanged(object sender, EventArgs e)
        {
            if (((MasterDetailPage)sender).IsPresented)
            {

                Task.Run(async () =>
                {
                    await CheckLicenceAsync();
                });


                _gv.FirebaseAnalytics.LogScreenView("ManagerMasterDetailPage", "manager");
            }
        }

      

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        /// <summary>
        /// Compares the freshly fetched plan with the one held in _gv.Licence. On a change it
        /// stores the new licence and syncs the button; if UserBuyPremium is set, it also shows
        /// ChangeLicenceInfoPage for the new plan. Without a change it only syncs the button. The
        /// button is hidden for CHRONOS_PREMIUM and shown for any other plan.
        /// </summary>
        private async Task CheckLicenceAsync()
        {
            _gv = GlobalVariables.Instance;
            // Both the fetched licence and _gv.Licence are dereferenced without checks, so both
            // must be non-null here.
            Licence licence = await _gv.GetLicenceBL().GetLicenceNoGVAsync();
            if (licence.ProductPlan != _gv.Licence.ProductPlan)
            {

                _gv.Licence = licence;

                if (licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM)
                {
                    // Posted to the main thread because this method runs inside Task.Run, and
                    // controls may only be touched from the UI thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ManagerMenuPage.BTN_DiscoverPremium.IsVisible = false;

                        // The flag is consumed here: it is cleared before the page is pushed, so a
                        // later plan change shows the page again only if the flag is set anew.
                        if (_gv.UserBuyPremium)
                        {
                            _gv.UserBuyPremium = false;
                            ChangeLicenceInfoPage changeLicenceInfoPage = new ChangeLicenceInfoPage(licence.ProductPlan);
                            Navigation.PushModalAsync(changeLicenceInfoPage);
                        }
                    });

                }
                else
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ManagerMenuPage.BTN_DiscoverPremium.IsVisible = true;

                        if (_gv.UserBuyPremium)
                        {
                            _gv.UserBuyPremium = false;
                            ChangeLicenceInfoPage changeLicenceInfoPage = new ChangeLicenceInfoPage(licence.ProductPlan);
                            Navigation.PushModalAsync(changeLicenceInfoPage);
                        }
                    });

                }

            }
            else
            {
                // Even with an unchanged plan, visibility is re-applied so the button always
                // matches the stored plan.
                if (_gv.Licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ManagerMenuPage.BTN_DiscoverPremium.IsVisible = false;
                    });
                }
                else
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ManagerMenuPage.BTN_DiscoverPremium.IsVisible = true;
                    });
                }
            }
        }
    }
}
