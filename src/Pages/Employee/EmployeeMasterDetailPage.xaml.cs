/*
 * Hosts the employee side menu as master and a navigation page as detail, and swaps the detail for
 * a new page when a menu item is chosen. A selection flows from the menu list's ItemSelected event
 * into OnItemSelected. That handler builds the page, checks the licence plan for the calendar
 * entry, and then either replaces Detail or, for logout, replaces the app's main page. Each time
 * the drawer opens, background checks refresh the shared licence in GlobalVariables and end the
 * session when the logged user is missing or disabled. The hardware back button only pops pages
 * within the detail stack.
 */
using System;
using System.Threading.Tasks;
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Pages.Calendar;
using RalleLia.Pages.Help;
using RalleLia.Pages.InAppPurchase;
using RalleLia.Pages.Procedures;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.Employee
{
    public partial class EmployeeMasterDetailPage : MasterDetailPage
    {
        /// <summary>
        /// Reassigned from the singleton by each background check, and read later inside the
        /// main-thread callbacks that close the session.
        /// </summary>
        private GlobalVariables _gv;

        public EmployeeMasterDetailPage ()
        {
            InitializeComponent ();
            // Hides any bar an enclosing NavigationPage would draw over the whole shell; the
            // detail NavigationPage still shows its own bar.
            NavigationPage.SetHasNavigationBar (this, false);

            // Drives the licence and user checks; the handler reacts only to openings, not
            // closings.
            IsPresentedChanged += OnPresentedChanged;

            // Menu selection is the only route into navigation; the handler clears the selection
            // afterwards so the same item can be picked again.
            EmployeeMenuPage.ListView.ItemSelected += OnItemSelected;
            // Replaces the detail built in XAML with a fresh time record panel as the starting
            // page.
            Detail = new NavigationPage (new TimeRecordPanelPage ());

            // Started on a thread-pool thread and not awaited, so the constructor returns at once
            // and this task's result or exceptions are not observed here.
            Task.Run (async () => await LocationUtils.CheckPeriodicLocationAsync ());
        }

        /// <summary>
        /// Clearing the selection at the end raises this event again with a null item, which the
        /// first check ignores. When goBack is true the page goes into Detail; when false it
        /// replaces the whole app main page.
        /// </summary>
        private async void OnItemSelected (object sender, SelectedItemChangedEventArgs e)
        {
            bool goBack = true;
			bool isPremium = false;

            if (e.SelectedItem != null)
            {
                var gv = GlobalVariables.Instance;
                // Selected items that are not a MenuItem are ignored.
                var item = e.SelectedItem as MenuItem;
                if (item != null)
                {
                    Page page = null;
                    switch (item.Type)
                    {
                        case EMenuItemType.TimeRecordPanel:
                            page = new TimeRecordPanelPage ();
                            goBack = true;
                            break;

                        case EMenuItemType.WorkdayList:
                            page = new WorkdayListPage();
                            goBack = true;
                            break;

						case EMenuItemType.Calendar:
							page = new MyCalendarPage();
                            goBack = true;
                            // Makes the licence plan decide whether the calendar opens.
                            isPremium = true;
                            break;

						case EMenuItemType.Validate:
							page = new TimeRecordsValidatePage();
                            goBack = true;
							break;
                            
                        case EMenuItemType.Procedures:
                            page = new ProceduresPage();
                            goBack = true;
                            break;

						case EMenuItemType.Reports:
							page = new ReportsPage ();
                            goBack = true;
							break;

						case EMenuItemType.Help:
							page = new WebHelp ();
                            goBack = true;
							break;

                        case EMenuItemType.Profile:
                            page = new ProfilePage ();
                            goBack = true;
                            break;

                        case EMenuItemType.WeHearYou:
                            page = new SendMessageToMarketingPage ();
                            goBack = true;
                            break;

                        case EMenuItemType.Logout:
                            // Closes the session first, then takes the entry page from
                            // InitialPageManager, which becomes the app root instead of a detail.
                            gv.GetAuthenticationBL ().CloseSession ();
                            page = await InitialPageManager.GetAsync ();
                            goBack = false;
                            break;
                    }

                    if (goBack)
                    {
                        if (!isPremium)
                        {
                            Detail = new NavigationPage(page);
                        }
                        else
                        {
                            Licence licence;
                            // Reuses the licence cached by CheckLicenceAsync when the drawer
                            // opened, and fetches one only if nothing is cached yet.
                            if (gv.Licence == null)
                            {
                                licence = await gv.GetLicenceBL().GetLicenceAsync();
                            }
                            else
                            {
                                licence = gv.Licence;
                            }

                            if(licence != null)
                            {
                                // Only CHRONOS_PREMIUM opens the calendar; any other plan shows
                                // the upgrade dialog instead.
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
                    }
                    else
                    {
                        // The shell may be the app root or sit one wrapper page below it, so the
                        // App is looked for one or two levels up.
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

                    // Deseleciona o item do menu
                    EmployeeMenuPage.ListView.SelectedItem = null;

                    // Closes the drawer so the new detail is visible; the resulting
                    // presented-changed event starts no checks because IsPresented is false.
                    IsPresented = false;
                }
            }
        }

        /// <summary>
        /// Shows the premium warning modally; the go-premium handler is attached once the push has
        /// completed.
        /// </summary>
        private async System.Threading.Tasks.Task ShowPremiumInfo()
        {
            var dialog = new PremiumWarningDialogPage();
            await Navigation.PushModalAsync(dialog);
            dialog.GotoPremiumEvent += PremiumWarningDialog_GotoPremiumEvent;
        }

        private void PremiumWarningDialog_GotoPremiumEvent(object sender, EventArgs e)
        {
            var p = new PremiumInfoPage(true);
            // Pushes onto this page's Navigation rather than the detail stack, without awaiting
            // the push.
            Navigation.PushAsync(p);
        }

        /// <summary>
        /// Returning true always consumes the back press, so it never leaves the shell and only
        /// pops detail pages above the detail root.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (Detail.Navigation.NavigationStack.Count > 1)
            {
                Detail.Navigation.PopAsync();
            }
            return true;
        }

        private void OnPresentedChanged (object sender, EventArgs e)
        {
            if (((EmployeeMasterDetailPage) sender).IsPresented)
            {
                // Both checks run concurrently on background threads and are not awaited, so
                // opening the drawer is never delayed.
                Task.Run (async () => await CheckLicenceAsync ());
                Task.Run (async () => await CheckLoggedUserAsync ());
                GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("EmployeeMasterDetailPage", "employee");
            }
        }

        private async System.Threading.Tasks.Task CheckLicenceAsync ()
        {
            _gv = GlobalVariables.Instance;
            // Refreshes the shared licence that OnItemSelected reuses for the calendar check.
            _gv.Licence = await _gv.GetLicenceBL().GetLicenceAsync();
        }

        private async System.Threading.Tasks.Task CheckLoggedUserAsync ()
        {
            _gv = GlobalVariables.Instance;

            // Having no logged user at all is handled exactly like a disabled employee.
            if (_gv.LoggedUser == null)
            {
                // The alert and the main page swap are marshalled to the main thread because this
                // method runs on a background task.
                Device.BeginInvokeOnMainThread (async () =>
                 {
                     await DisplayAlert (RalleLia.Resources.AppResources.Alert_EmployeeDisabled, RalleLia.Resources.AppResources.Alert_EmployeeDisabledExplanation, RalleLia.Resources.AppResources.Ok);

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

                     app.MainPage = await InitialPageManager.GetAsync ();
                 });
            }
            else
            {
                // Re-reads the user by id so a disablement made elsewhere is picked up; a missing
                // user counts as disabled.
                var user = await _gv.GetUsersBL ().GetByIdAsync (_gv.LoggedUser.Id, false);
                if (user == null || user.Disabled)
                {
                    Device.BeginInvokeOnMainThread (async () =>
                     {
                         await DisplayAlert (RalleLia.Resources.AppResources.Alert_EmployeeDisabled, RalleLia.Resources.AppResources.Alert_EmployeeDisabledExplanation, RalleLia.Resources.AppResources.Ok);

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

                        app.MainPage = await InitialPageManager.GetAsync ();
                     });
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Logs the screen view on every appearance, in addition to each time the drawer opens.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("EmployeeMasterDetailPage", "employee");
        }
	}
}
