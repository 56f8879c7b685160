/*
 * Shows the list of available reports and opens each report's parameter page. The constructor
 * starts a background task that takes the licence from the GlobalVariables cache, or else fetches
 * it, and then builds the list on the main thread. On a non-premium licence, every row except work
 * days by employee shows a premium star. A tap is routed by the row's report type: on the
 * CHRONOS_BASE plan the gated reports open a modal premium dialog, whose GotoPremiumEvent leads to
 * the premium info page. ViewCell_Tapped keeps only the last tapped cell highlighted.
 */
using RalleLia.ChronosAnalytics;
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Components;
using RalleLia.Pages.InAppPurchase;
using RalleLia.Pages.ReportsPages;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.Pages
{
    /// <summary>
    /// Row data bound to ReportsList. Type drives navigation in HandleItemSelected, and the other
    /// members are for display. Because it is a struct, each row is a copy, and e.Item is unboxed
    /// back into one.
    /// </summary>
    struct ListElement
    {
        public EReportTypes Type { get; set; }
        public string ImageSource { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsPremiumStarVisible { get; set; }
    }

    public partial class ReportsPage : ContentPage
    {
        /// <summary>
        /// Set by GetLicenceInfoAsync. The list and its tap handler only exist once this is
        /// non-null, so HandleItemSelected can read ProductPlan without a null check.
        /// </summary>
        Licence _licence;
        GlobalVariables _gv;
        /// <summary>
        /// The cell that currently carries the selection colour, so that it can be cleared on the
        /// next tap.
        /// </summary>
        ViewCell lastCell;

        /// <summary>
        /// Kept as fields, while the always-free work-days row in InitializeScreen is a local.
        /// </summary>
        ListElement _reportWorkDaysMultiple;
        ListElement _reportWorkSummary;
        ListElement _reportWorkInProject;
        ListElement _reportWorkInAnyProjectUser;
        ListElement _reportWorkingAndExtraHoursSummary;
        ListElement _reportWorkingAndExtraHoursPerUser;
        ListElement _reportWorkingMonthAndEmployeeByProject;


        public ReportsPage ()
        {
            InitializeComponent ();
            _gv = GlobalVariables.Instance;

            // A single space as back title makes pages pushed from here show no text next to their
            // back arrow.
            NavigationPage.SetBackButtonTitle (this, " ");

            // Not awaited, so the constructor returns at once and the list stays empty until the
            // licence arrives.
            Task.Run (async ()=>
            {
                await GetLicenceInfoAsync();
            });
        }

        private async Task GetLicenceInfoAsync()
        {
            // A cached licence is preferred; a fetched one is kept only in _licence and is not
            // written back to GlobalVariables here.
            if (_gv.Licence == null)
            {
                _licence =  await _gv.GetLicenceBL().GetLicenceAsync ();
            } 
            else
            {
                _licence = _gv.Licence;
            }

            // With no licence, InitializeScreen never runs: the list stays empty and no tap
            // handler is attached.
            if (_licence != null)
            {
                // The method runs on a thread-pool thread through Task.Run, so the UI work is
                // marshalled to the main thread.
                Device.BeginInvokeOnMainThread (() => {
                    // The star is shown for any plan other than CHRONOS_PREMIUM, while
                    // HandleItemSelected gates taps by testing for CHRONOS_BASE.
                    InitializeScreen (_licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM);
                });
            }
        }

        private void InitializeScreen (bool userHasPremiumLicence)
        {
            // This row never shows a star and is not gated in HandleItemSelected.
            ListElement reportWorkDays = new ListElement ()
            {
                Type = EReportTypes.EWorkDaysByEmployee,
                ImageSource = "list_menuitem.png",
                Name = AppResources.Reports_WorkDayByEmployeeTitle,
                Description = AppResources.Reports_WorkDayByEmployeeDescription,
                IsPremiumStarVisible = false
            };


            _reportWorkDaysMultiple = new ListElement ()
            {
                Type = EReportTypes.EWorkDaysMultipleEmployees,
                ImageSource = "listmultiple_menuitem.png",
                Name = AppResources.Reports_WorkDayMultipleEmployeesTitle,
                Description = AppResources.Reports_WorkDayMultipleEmployeesDescription,
                IsPremiumStarVisible =  !userHasPremiumLicence
            };


            _reportWorkSummary = new ListElement ()
                {
                Type = EReportTypes.EWorkSummary,
                ImageSource = "listmultiple_menuitem.png",
                Name = AppResources.Reports_WorkSummaryTitle,
                Description = AppResources.Reports_WorkSummaryDescription,
                IsPremiumStarVisible = !userHasPremiumLicence
            };

            _reportWorkingAndExtraHoursSummary = new ListElement ()
            {        
                Type = EReportTypes.EExtraHoursSummary,
                ImageSource = "report_extra_hours.png",
                Name = AppResources.Reports_WorkingAndExtraHoursTitle,
                Description = AppResources.Reports_WorkingAndExtraHoursDescription,
                IsPremiumStarVisible = !userHasPremiumLicence
            };


            _reportWorkingAndExtraHoursPerUser = new ListElement ()
            {
                Type = EReportTypes.EExtraHoursPerUser,
                ImageSource = "report_extra_hours_per_user.png",
                Name = AppResources.Reports_WorkingAndExtraHoursPerUserTitle,
                Description = AppResources.Reports_WorkingAndExtraHoursPerUserDescription,
                IsPremiumStarVisible = !userHasPremiumLicence
            };


            _reportWorkInProject = new ListElement ()
            {
                Type = EReportTypes.EWorkInProject,
                ImageSource = "projects60.png",
                Name = AppResources.Reports_WorkDoneInProjectTitle, 
                Description = AppResources.Reports_WorkDoneInProjectDescription,
                IsPremiumStarVisible = !userHasPremiumLicence
            };


            _reportWorkInAnyProjectUser = new ListElement ()
            {
                Type = EReportTypes.EWorkAnyProjectUser,
                ImageSource = "userinproject60.png",
                Name = AppResources.Reports_WorkDoneInAnyProjectByUserTitle, 
                Description = AppResources.Reports_WorkDoneInAnyProjectByUserDescription,
                IsPremiumStarVisible = !userHasPremiumLicence
            };

            _reportWorkingMonthAndEmployeeByProject = new ListElement ()
            {
                Type = EReportTypes.EWorkMonthUserProject,
                ImageSource = "listmultiple_menuitem.png",
                Name = AppResources.Reports_WorkingMonthAndEmployeeByProjectTitle,
                Description = AppResources.Reports_WorkingMonthAndEmployeeByProjectDescription,
                IsPremiumStarVisible = !userHasPremiumLicence
            };

            // The order of insertion is the order in which the rows are displayed.
            var reports = new List<ListElement>();
            reports.Add (reportWorkDays);
            reports.Add (_reportWorkDaysMultiple);
            reports.Add (_reportWorkSummary);
            reports.Add (_reportWorkingAndExtraHoursSummary);
            reports.Add (_reportWorkingAndExtraHoursPerUser);

            reports.Add (_reportWorkInProject);
            reports.Add (_reportWorkInAnyProjectUser);
            reports.Add (_reportWorkingMonthAndEmployeeByProject);


            this.ReportsList.ItemsSource = reports; 


            // Subscribed after the items exist; the constructor's task calls InitializeScreen once
            // per page, so the handler is attached once.
            this.ReportsList.ItemTapped += HandleItemSelected;
        }

       

        /// <summary>
        /// Logs the premium_reports event with the current customer, user and licence, then opens a
        /// fresh modal dialog and subscribes to that instance's GotoPremiumEvent.
        /// </summary>
        private async Task ShowPremiumInfo()
        {
            _gv.FirebaseAnalytics.LogEvent ("premium_reports", new FirebaseParams (_gv.LoggedCustomer, _gv.LoggedUser, _gv.Licence).Params,
                "ReportsPage", "root");

            var dialogPage = new PremiumWarningDialogPage ();

            this.Navigation.PushModalAsync (dialogPage);

            dialogPage.GotoPremiumEvent += PremiumWarningDialog_GotoPremiumEvent;
        }

        private void PremiumWarningDialog_GotoPremiumEvent (object sender, EventArgs e)
        {
            // The premium info page is pushed onto this page's navigation stack, not the modal
            // stack.
            var premiumInfo = new PremiumInfoPage (true);

            Navigation.PushAsync (premiumInfo);
        }

        private async void HandleItemSelected (object sender, ItemTappedEventArgs e)
        {
            // Unboxes the tapped row; the cast holds because ItemsSource contains only ListElement
            // values.
            var selectedItem = (ListElement)e.Item;

            switch (selectedItem.Type)
            {
                case EReportTypes.EWorkDaysByEmployee:
                    // The free report opens directly, whatever the plan.
                    this.Navigation.PushAsync (new WorkDayByEmployeeParametersPage ());
                    break;

                case EReportTypes.EWorkDaysMultipleEmployees:
                    // This case and each one after it follow the same rule: CHRONOS_BASE shows the
                    // premium dialog, and any other plan opens that report's parameter page.
                    if (_licence.ProductPlan == EProductPlans.CHRONOS_BASE)
                    {
                        ShowPremiumInfo();
                    }
                    else
                    {
                        this.Navigation.PushAsync (new WorkDayMultipleEmployeesParametersPage ());
                    }
                    break;

                case EReportTypes.EWorkSummary:
                    if (_licence.ProductPlan == EProductPlans.CHRONOS_BASE)
                    {
                        ShowPremiumInfo();
                    }
                    else
                    {
                        this.Navigation.PushAsync (new WorkSummaryParametersPage ());
                    }
                    break;

                case EReportTypes.EExtraHoursSummary:
                    if (_licence.ProductPlan == EProductPlans.CHRONOS_BASE)
                    {
                        ShowPremiumInfo();
                    }
                    else
                    {
                        this.Navigation.PushAsync (new WorkingAndExtraHoursSummaryPage ());
                    }
                    break;


                case EReportTypes.EExtraHoursPerUser:
                    if (_licence.ProductPlan == EProductPlans.CHRONOS_BASE)
                    {
                        ShowPremiumInfo();
                    }
                    else
                    {
                        this.Navigation.PushAsync (new WorkingAndExtraHoursPerUserPage ());
                    }
                    break;
                

                case EReportTypes.EWorkInProject:
                    if (_licence.ProductPlan == EProductPlans.CHRONOS_BASE)
                    {
                        ShowPremiumInfo();
                    }
                    else
                    {
                        this.Navigation.PushAsync (new WorkInProjectParametersPage ());
                    }
                    break;

                case EReportTypes.EWorkAnyProjectUser:
                    if (_licence.ProductPlan == EProductPlans.CHRONOS_BASE)
                    {
                        ShowPremiumInfo();
                    }
                    else
                    {
                        this.Navigation.PushAsync (new WorkInAnyProjectByUserParametersPage ());
                    }
                    break;

                case EReportTypes.EWorkMonthUserProject:
                    if (_licence.ProductPlan == EProductPlans.CHRONOS_BASE)
                    {
                        ShowPremiumInfo();
                    }
                    else
                    {
                        this.Navigation.PushAsync (new WorkingMonthAndEmployeeByProjectPage ());
                    }
                    break;
            }
        }

        protected override void OnAppearing ()
        {
            base.OnAppearing ();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView ("ReportsPage", "root");
        }



        void ViewCell_Tapped (object sender, EventArgs e)
        {
            // Clears the previous highlight to transparent before marking the new cell.
            if (lastCell != null)
                lastCell.View.BackgroundColor = Color.Transparent;
            var viewCell = (ViewCell)sender;
            if (viewCell.View != null)
            {
                // A dynamic resource is used so that the highlight follows changes to
                // ListViewSelectedColor.
                viewCell.View.SetDynamicResource (VisualElement.BackgroundColorProperty, "ListViewSelectedColor");
            }
            // Stored even when the cell's View is null; the clear above then dereferences that
            // cell's View.
            lastCell = viewCell;
        }
    }
}
