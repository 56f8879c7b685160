/*
 * Shows the list of available reports and opens the parameter page for the one the user picks. On
 * appearing, the licence is taken from SessionData or fetched through LicencesBL under a loading
 * overlay. The list of eight entries is built only when a licence is obtained, with premium stars
 * set from its plan. Selecting an entry runs ReportChange. It opens the first report's page
 * directly. For every other entry it first checks the plan held in _licence, and on the free plan
 * it shows the premium dialog modally instead of the report page.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class ReportsViewModel : BaseViewModel
    {
        /// <summary>
        /// Row model for the reports list. Type is what ReportChange switches on, and the other
        /// properties are display data for the row.
        /// </summary>
        public class ListElement
        {
            public EReportTypes Type { get; set; }
            public string ImageSource { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public bool IsPremiumStarVisible { get; set; }
        }

        /// <summary>
        /// Identifies each report type. ReportChange maps each value used in the list to the page
        /// that collects its parameters.
        /// </summary>
        public enum EReportTypes
        {
            EWorkDaysByEmployee,
            EWorkDaysMultipleEmployees,
            EWorkSummary,
            EExtraHoursSummary,
            EExtraHoursPerUser,
            EWorkInProject,
            EWorkAnyProjectUser,
            ENewSoon,
            EWorkMonthUserProject
        }
        
        private bool canExecute = true;

        private MessagingService messagingService;
        private LicencesBL licencesBL;

        /// <summary>
        /// Set by GetLicenceInfoAsync and read by ReportChange. The list is built only after this
        /// field is non-null, so any entry the user can select implies it was set.
        /// </summary>
        private Licence _licence;

        #region Elements to List

        /// <summary>
        /// All eight fields are recreated by every InitializeScreen call. The Add calls there, not
        /// the order of these fields, decide the display order.
        /// </summary>
        private ListElement reportWorkDays;
        private ListElement reportWorkDaysMultiple;
        private ListElement reportWorkSummary;
        private ListElement reportWorkInProject;
        private ListElement reportWorkInAnyProjectUser;
        private ListElement reportWorkingAndExtraHoursSummary;
        private ListElement reportWorkingAndExtraHoursPerUser;
        private ListElement reportWorkingMonthAndEmployeeByProject;

        #endregion

        /// <summary>
        /// Set by the page. ReportChange and ShowPremiumInfo push pages onto it.
        /// </summary>
        public INavigation Navigation { get; set; }

        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                // Only stores the value. OnAppearingCommand reads it through its predicate, but
                // ChangeCanExecute is not called here.
                SetProperty(ref canExecute, value);
            }
        }

        private ObservableCollection<ListElement> reportsListItemsSource;
        public ObservableCollection<ListElement> ReportsListItemsSource
        {
            get { return reportsListItemsSource; }
            set { SetProperty(ref reportsListItemsSource, value); }
        }

        private ListElement reportsListSelectedItem;
        public ListElement ReportsListSelectedItem
        {
            get { return reportsListSelectedItem; }
            set 
            { 
                // ReportChange runs on every assignment, including null, and returns early for
                // null.
                SetProperty(ref reportsListSelectedItem, value);

                ReportChange();
            }
        }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }

        public ReportsViewModel(
            MessagingService _messagingService = null, LicencesBL _licencesBL = null)
        {
            #region Injection of dependencies
            messagingService = _messagingService;
            // Both dependencies default to null. licencesBL is used only when SessionData holds no
            // licence.
            licencesBL = _licencesBL;
            #endregion

            Title = AppResources.Reports_Title;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => { return CanExecute; });
            // OnDisappearingCommand has no predicate, so it can always execute.
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
        }

        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                // CanExecute stays false for the whole load and is set back in finally, even after
                // an error.
                CanExecute = false;

                // Disposing the loading handle hides the overlay when the block exits, including
                // when GetLicenceInfoAsync throws, before the catch blocks show a message.
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await GetLicenceInfoAsync();
                }
            }
            catch (RentariaException rentariaEx)
            {
                await messagingService.ShowMessageAsync(rentariaEx);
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

        private void ExecuteOnDisappearingCommand()
        {
        }

        /// <summary>
        /// Prefers the licence cached in SessionData. A licence fetched here is kept only in
        /// _licence and is not written back to SessionData. Exceptions are rethrown for
        /// ExecuteOnAppearingCommand to report.
        /// </summary>
        private async Task GetLicenceInfoAsync()
        {
            try
            {
                // Check licence type and show or hide premium star in some of the reports
                if(SessionData.Licence == null)
                {
                    _licence = await licencesBL.GetLicenceAsync();
                }
                else
                {
                    _licence = SessionData.Licence;
                }

                // With no licence the list is not rebuilt, so on first appearance it stays empty
                // and nothing can be selected.
                if (_licence != null)
                {
                    // The ternary reduces to the plan comparison: it is true only for the premium
                    // plan value, so every other plan gets stars.
                    InitializeScreen(_licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM ? true : false);
                }
            }
            catch (RentariaException rentariaEx)
            {
                throw rentariaEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region Initialize Screen

        /// <summary>
        /// Builds the eight entries and replaces the whole ItemsSource. The first entry never shows
        /// the premium star. The other seven show it whenever userHasPremiumLicence is false, so a
        /// free licence passes false and stars entries two to eight.
        /// </summary>
        private void InitializeScreen(bool userHasPremiumLicence)
        {
            // Initialize the names of the report types
            reportWorkDays = new ListElement() 
            {
                Type = EReportTypes.EWorkDaysByEmployee,
                ImageSource = "list_menuitem.png",
                Name = AppResources.Reports_WorkDayByEmployeeTitle,
                Description = AppResources.Reports_WorkDayByEmployeeDescription,
                IsPremiumStarVisible = false
            };

            // With a premium licence IsPremiumStarVisible is false here, and with any other plan
            // it is true. The same holds for every entry after this one.
            reportWorkDaysMultiple = new ListElement()
            {
                Type = EReportTypes.EWorkDaysMultipleEmployees,
                ImageSource = "listmultiple_menuitem.png",
                Name = AppResources.Reports_WorkDayMultipleEmployeesTitle,
                Description = AppResources.Reports_WorkDayMultipleEmployeesDescription,
                IsPremiumStarVisible = !userHasPremiumLicence
            };

            reportWorkSummary = new ListElement()              
            {
                 Type = EReportTypes.EWorkSummary,
                 ImageSource = "listmultiple_menuitem.png",
                 Name = AppResources.Reports_WorkSummaryTitle,
                 Description = AppResources.Reports_WorkSummaryDescription,
                 IsPremiumStarVisible = !userHasPremiumLicence
            };

            reportWorkingAndExtraHoursSummary = new ListElement()
            {
                Type = EReportTypes.EExtraHoursSummary,
                ImageSource = "report_extra_hours.png",
                Name = AppResources.Reports_WorkingAndExtraHoursTitle,
                Description = AppResources.Reports_WorkingAndExtraHoursDescription,
                IsPremiumStarVisible = !userHasPremiumLicence
            };

            reportWorkingAndExtraHoursPerUser = new ListElement()
            {
                Type = EReportTypes.EExtraHoursPerUser,
                ImageSource = "report_extra_hours_per_user.png",
                Name = AppResources.Reports_WorkingAndExtraHoursPerUserTitle,
                Description = AppResources.Reports_WorkingAndExtraHoursPerUserDescription,
                IsPremiumStarVisible = !userHasPremiumLicence
            };

            reportWorkInProject = new ListElement()
            {
                Type = EReportTypes.EWorkInProject,
                ImageSource = "projects60.png",
                Name = AppResources.Reports_WorkDoneInProjectTitle,
                Description = AppResources.Reports_WorkDoneInProjectDescription,
                IsPremiumStarVisible = !userHasPremiumLicence
            };

            reportWorkInAnyProjectUser = new ListElement()
            {
                Type = EReportTypes.EWorkAnyProjectUser,
                ImageSource = "userinproject60.png",
                Name = AppResources.Reports_WorkDoneInAnyProjectByUserTitle,
                Description = AppResources.Reports_WorkDoneInAnyProjectByUserDescription,
                IsPremiumStarVisible = !userHasPremiumLicence
            };

            reportWorkingMonthAndEmployeeByProject = new ListElement()
            {
                Type = EReportTypes.EWorkMonthUserProject,
                ImageSource = "listmultiple_menuitem.png",
                Name = AppResources.Reports_WorkingMonthAndEmployeeByProjectTitle,
                Description = AppResources.Reports_WorkingMonthAndEmployeeByProjectDescription,
                IsPremiumStarVisible = !userHasPremiumLicence
            };

            // Initialize ListView with the report tyes
            List<ListElement> reportsList = new List<ListElement>();

            // The list shows entries in the order of these Add calls: by employee, multiple
            // employees, work summary, extra-hours summary, extra hours per user, work in project,
            // any project by user, and month by project.
            reportsList.Add(reportWorkDays);
            reportsList.Add(reportWorkDaysMultiple);
            reportsList.Add(reportWorkSummary);
            reportsList.Add(reportWorkingAndExtraHoursSummary);
            reportsList.Add(reportWorkingAndExtraHoursPerUser);
            reportsList.Add(reportWorkInProject);
            reportsList.Add(reportWorkInAnyProjectUser);
            reportsList.Add(reportWorkingMonthAndEmployeeByProject);

            // A new collection per call replaces the list as a whole, so the bound view gets one
            // property change instead of item-by-item edits.
            ReportsListItemsSource = new ObservableCollection<ListElement>(reportsList);
        }

        /// <summary>
        /// Navigates based on the selected entry's Type. Only the by-employee report opens without
        /// a plan check. Every other case pushes its page unless _licence holds the free plan, in
        /// which case ShowPremiumInfo runs instead.
        /// </summary>
        private async void ReportChange()
        {
            if (ReportsListSelectedItem == null)
            {
                return;
            }

            switch (ReportsListSelectedItem.Type)
            {
                case EReportTypes.EWorkDaysByEmployee:
                    // This report is open to every plan, so there is no licence check here.
                    await Navigation.PushAsync(new WorkDayByEmployeeParametersView());
                    break;
                // This gate tests for the free plan value. The star in InitializeScreen is set for
                // any plan other than premium, so the two match only when the plan is one of those
                // two values.
                case EReportTypes.EWorkDaysMultipleEmployees:
                    
                    // Check licence if its ok

                    if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                    {
                        // The report page is not pushed; the premium dialog takes its place for
                        // free-plan users.
                        await ShowPremiumInfo();
                    }
                    else
                    {
                        await Navigation.PushAsync(new WorkDayMultipleEmployeesParametersView());
                    }

                    break;
                case EReportTypes.EWorkSummary:

                    // Check licence if its ok
                    if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                    {
                        await ShowPremiumInfo();
                    }
                    else
                    {
                        await Navigation.PushAsync(
                            new WorkSummaryParametersView());
                    }

                    break;
                case EReportTypes.EExtraHoursSummary:

                    // Check licence if its ok
                    if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                    {
                        await ShowPremiumInfo();
                    }
                    else
                    {
                        await Navigation.PushAsync(
                            new WorkingAndExtraHoursSummaryView());
                    }

                    break;
                case EReportTypes.EExtraHoursPerUser:

                    // Check licence if its ok
                    if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                    {
                        await ShowPremiumInfo();
                    }
                    else
                    {
                        await Navigation.PushAsync(
                            new WorkingAndExtraHoursPerUserView());
                    }

                    break;
                case EReportTypes.EWorkInProject:
                    
                    // Check licence if its ok
                    if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                    {
                        await ShowPremiumInfo();
                    }
                    else
                    {
                        await Navigation.PushAsync(new WorkInProjectParametersView());
                    }
                    break;

                case EReportTypes.EWorkAnyProjectUser:

                    // Check licence if its ok
                    if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                    {
                        await ShowPremiumInfo();
                    }
                    else
                    {
                        await Navigation.PushAsync(
                            new WorkInAnyProjectByUserParametersView());
                    }

                    break;
                // The last case uses the same free-plan gate as the cases above it.
                case EReportTypes.EWorkMonthUserProject:
                    // Check licence if its ok
                    if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                    {
                        await ShowPremiumInfo();
                    }
                    else
                    {
                        await Navigation.PushAsync(new WorkingMonthAndEmployeeByProjectView());
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows PremiumWarningDialogView as a modal page on the same Navigation. Exceptions are
        /// rethrown to ReportChange.
        /// </summary>
        private async Task ShowPremiumInfo()
        {
            try
            {
                var premiumInfo = new PremiumWarningDialogView();
                await Navigation.PushModalAsync(premiumInfo);
            }
            catch (RentariaException rentariaEx)
            {
                throw rentariaEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion        
    }
}
