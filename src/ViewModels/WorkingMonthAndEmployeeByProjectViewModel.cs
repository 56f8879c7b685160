/*
 * Drives a report page for the work of several employees across projects in one chosen month. On
 * first appearance it loads the users and preselects the enabled ones. It then fills the month
 * picker with twelve names, selecting the current month, and the year picker with the current year
 * and the two before it, selecting the current year. Users are chosen through
 * ReportsSelectUsersView and the "Update_Users" message, as on the hours summary page. Generating
 * the report turns the picker indices into a month number and a year and calls ReportsBL only when
 * at least one user is selected, then navigates to ReportGeneratedView.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Components;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class WorkingMonthAndEmployeeByProjectViewModel : BaseViewModel
    {
        public INavigation Navigation { get; set; }
        public Action<DateFilter> AddFilter { get; set; }
        private MessagingService messagingService;
        private UsersBL usersBL;
        private ReportsBL reportsBL;
        private bool firstOnAppearing = true;
        private bool canExecute = true;
        private List<User> users = null;
        /// <summary>
        /// Current selection, replaced as a whole by UpdateUsers and read when the report is
        /// generated.
        /// </summary>
        private List<User> selectedusers = null;
        public bool CanExecute
        {
            get
            {
                return canExecute;
            }
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                GenerateReportCommand.ChangeCanExecute();
                // Re-queries the predicate of each command that has one; OnAppearingCommand has
                // none and stays executable.
                UsersFocusedCommand.ChangeCanExecute();
            }
        }

        string entryUsersText;
        public string EntryUsersText
        {
            get { return entryUsersText; }
            set { SetProperty(ref entryUsersText, value); }
        }

        ObservableCollection<string> pickerMonthItemsSource;
        public ObservableCollection<string> PickerMonthItemsSource
        {
            get { return pickerMonthItemsSource; }
            set { SetProperty(ref pickerMonthItemsSource, value); }
        }
        int pickerMonthSelectedIndex;
        public int PickerMonthSelectedIndex
        {
            get { return pickerMonthSelectedIndex; }
            set { SetProperty(ref pickerMonthSelectedIndex, value); }
        }
        ObservableCollection<int> pickerYearItemsSource;
        public ObservableCollection<int> PickerYearItemsSource
        {
            get { return pickerYearItemsSource; }
            set { SetProperty(ref pickerYearItemsSource, value); }
        }
        int pickerYearSelectedIndex;
        public int PickerYearSelectedIndex
        {
            get { return pickerYearSelectedIndex; }
            set { SetProperty(ref pickerYearSelectedIndex, value); }
        }

        public Command OnAppearingCommand { get; private set; }
        public Command OnDisappearingCommand { get; private set; }
        public Command GenerateReportCommand { get; private set; }
        public Command UsersFocusedCommand { get; private set; }

        public WorkingMonthAndEmployeeByProjectViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, ReportsBL _reportsBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            reportsBL = _reportsBL;
            Title = AppResources.WorkingMonthAndEmployeeByProject_Title;
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand());
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            GenerateReportCommand = new Command(async () => await ExecuteGenerateReportCommand(), () => { return CanExecute; });
            UsersFocusedCommand = new Command(async () => await ExecuteUsersFocusedCommand(), () => { return CanExecute; });
        }

        private async Task ExecuteGenerateReportCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    List<long> idUsers = new List<long>();
                    if (selectedusers != null)
                        foreach (User u in selectedusers)
                        {
                            idUsers.Add(u.Id);
                        }
                    // With no users selected, nothing happens: no report call, no navigation and
                    // no message.
                    if (idUsers.Count > 0)
                    {
                        // The month list is in calendar order starting at index 0, so index 2
                        // (March) gives month 3.
                        int idMonth = PickerMonthSelectedIndex + 1;
                        int idYear = DateTime.Today.Month;
                        // These cases must stay in step with the order built in LoadYears: index 0
                        // is two years back, 1 is last year and 2 is this year, each read from
                        // DateTime.Today at generation time.
                        switch (PickerYearSelectedIndex)
                        {
                            case 0:
                                idYear = DateTime.Today.Year - 2;
                                break;
                            case 1:
                                idYear = DateTime.Today.Year - 1;
                                break;
                            case 2:
                                idYear = DateTime.Today.Year;
                                break;
                        }
                        await reportsBL.GenerateWorkingByMultiEmployeesProjectsPerMonthInExcelAsync(idUsers, idMonth, idYear);
                        // Reached only after the report call completes; if it throws, the catch
                        // blocks show the error instead.
                        await Navigation.PushAsync(new ReportGeneratedView());
                    }
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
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

        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                // Disabled before the first-time check; finally re-enables the commands even on
                // the early return.
                CanExecute = false;
                if (!firstOnAppearing)
                    return;
                // Cleared before awaiting, so a repeated appearance during loading returns at
                // once; the catch blocks set it back for a retry.
                firstOnAppearing = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadUsers();
                    // Months and years are filled only after the users load succeeds; if LoadUsers
                    // throws, both pickers stay empty until the next appearance.
                    LoadMonths();
                    LoadYears();
                }
            }
            catch (RentariaException ex)
            {
                firstOnAppearing = true;
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                firstOnAppearing = true;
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

        private async Task ExecuteUsersFocusedCommand()
        {
            try
            {
                CanExecute = false;
                //Se envia la lista al nuevo view para luego actualizarla según el criterio seleccionado
                ReportsSelectUsersView selectUsers = new ReportsSelectUsersView(users, selectedusers);
                // Delivered from any ReportsSelectUsersViewModel; the handler unsubscribes on its
                // first delivery.
                MessagingCenter.Subscribe<ReportsSelectUsersViewModel, List<User>>(this, "Update_Users", async (obj, listUsers) =>
                {
                    await UpdateUsers(listUsers);
                });
                // Commands are re-enabled once the page is pushed, while the selection page is
                // still open.
                await Navigation.PushAsync(selectUsers);
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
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
        private async Task LoadUsers()
        {
            try
            {
                users = await usersBL.GetAllAsync();
                // Example: users A (enabled), B (disabled) and C (enabled) give a preselection of
                // A and C, shown as "A, C".
                selectedusers = users.Where(w => w.Disabled == false).ToList().DeepCopy();
                EntryUsersText = GetUsersNames(selectedusers);
            }
            catch (RentariaException ex)
            {
                // Rethrown so ExecuteOnAppearingCommand shows the error and resets
                // firstOnAppearing.
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Joins names with ", ": [A, B] gives "A, B"; a null or empty list gives "".
        /// </summary>
        private string GetUsersNames(List<User> users)
        {
            if (users == null)
                return "";
            string text = "";
            foreach (User u in users)
            {
                if (text == "")
                    text = u.Name;
                else
                    text += ", " + u.Name;
            }
            return text;
        }

        private async Task UpdateUsers(List<User> selectedUsers)
        {
            try
            {
                CanExecute = false;
                //Update entry visualization
                MessagingCenter.Unsubscribe<ReportsSelectUsersViewModel, List<User>>(this, "Update_Users");
                // Unsubscribing just before this makes each opening of the selection page apply at
                // most one update. Only the displayed names are sorted; the stored list keeps the
                // received order.
                EntryUsersText = GetUsersNames(selectedUsers.OrderBy(o => o.Name).ToList());
                selectedusers = selectedUsers;
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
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

        /// <summary>
        /// Twelve entries, added in order from JANUARY to DECEMBER, so index + 1 equals the
        /// calendar month that ExecuteGenerateReportCommand sends.
        /// </summary>
        private void LoadMonths()
        {
            List<string> months = new List<string>();
            months.Add(EMonths.JANUARY.ToFriendlyString());
            months.Add(EMonths.FEBRUARY.ToFriendlyString());
            months.Add(EMonths.MARCH.ToFriendlyString());
            months.Add(EMonths.APRIL.ToFriendlyString());
            months.Add(EMonths.MAY.ToFriendlyString());
            months.Add(EMonths.JUNE.ToFriendlyString());
            months.Add(EMonths.JULY.ToFriendlyString());
            months.Add(EMonths.AUGUST.ToFriendlyString());
            months.Add(EMonths.SEPTEMBER.ToFriendlyString());
            months.Add(EMonths.OCTOBER.ToFriendlyString());
            months.Add(EMonths.NOVEMBER.ToFriendlyString());
            months.Add(EMonths.DECEMBER.ToFriendlyString());

            PickerMonthItemsSource = new ObservableCollection<string>(months);
            // Preselects the current month: in April, Month is 4, so the index is 3.
            PickerMonthSelectedIndex = DateTime.Today.Month - 1;
        }

        private void LoadYears()
        {
            List<int> years = new List<int>();
            years.Add(DateTime.Today.Year - 2);
            years.Add(DateTime.Today.Year - 1);
            years.Add(DateTime.Today.Year);

            PickerYearItemsSource = new ObservableCollection<int>(years);
            // Index 2 is the last entry, the current year, which matches case 2 in
            // ExecuteGenerateReportCommand.
            PickerYearSelectedIndex = 2;
        }
    }
}
