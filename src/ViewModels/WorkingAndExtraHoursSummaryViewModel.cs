/*
 * Drives a report page that summarises working and extra hours over a date range for a chosen set
 * of users. On first appearance it loads all users, preselects the enabled ones, and builds a
 * DateFilter that it hands to the page through AddFilter. Focusing the users entry opens
 * ReportsSelectUsersView with the full list and the current selection, and subscribes to
 * "Update_Users". The handler for that message unsubscribes, stores the returned selection and
 * refreshes the comma-separated names. Generating the report collects the selected user ids and
 * the filter's dates, calls ReportsBL, and navigates to ReportGeneratedView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Components;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Resources;
using RalleLia.Views;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class WorkingAndExtraHoursSummaryViewModel : BaseViewModel
    {
        public INavigation Navigation { get; set; }
        public Action<DateFilter> AddFilter { get; set; }
        private MessagingService messagingService;
        private UsersBL usersBL;
        private ReportsBL reportsBL;
        /// <summary>
        /// Set back to true when loading fails, so the next appearance tries again.
        /// </summary>
        private bool firstOnAppearing = true;
        private bool canExecute = true;
        /// <summary>
        /// Full user list from usersBL, passed to the selection page along with the current
        /// selection.
        /// </summary>
        private List<User> users = null;
        /// <summary>
        /// Current selection; UpdateUsers replaces it as a whole.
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
                // All three predicate-based commands re-query CanExecute; OnAppearingCommand has
                // no predicate, so it stays executable.
                UsersFocusedCommand.ChangeCanExecute();
            }
        }

        DateFilter dateFilter;
        string entryUsersText;
        public string EntryUsersText
        {
            get { return entryUsersText; }
            set { SetProperty(ref entryUsersText, value); }
        }

        public Command OnAppearingCommand { get; private set; }
        public Command OnDisappearingCommand { get; private set; }
        public Command GenerateReportCommand { get; private set; }
        public Command UsersFocusedCommand { get; private set; }

        public WorkingAndExtraHoursSummaryViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, ReportsBL _reportsBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            reportsBL = _reportsBL;
            Title = AppResources.WorkingAndExtraHoursSummaryReport_Title;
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
                    Tuple<DateTime, DateTime> dates = dateFilter.GetDates();
                    List<long> idUsers = new List<long>();
                    // Null if users never loaded. Unlike the per-month report, an empty id list is
                    // still sent to ReportsBL.
                    if (selectedusers != null)
                        foreach (User u in selectedusers)
                        {
                            idUsers.Add(u.Id);
                        }
                    await reportsBL.GenerateWorkingAndExtraHoursSummaryReportInExcel(idUsers, dates.Item1, dates.Item2);
                    await Navigation.PushAsync(new ReportGeneratedView());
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
                // Set before the early return, but finally still runs on that return and sets it
                // back to true.
                CanExecute = false;
                if (!firstOnAppearing)
                    return;
                // Cleared before awaiting, so a repeated appearance during loading returns
                // immediately.
                firstOnAppearing = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadUsers();
                    CreateDateFilter();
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
                // The handler accepts this message from any ReportsSelectUsersViewModel and
                // unsubscribes on its first delivery.
                MessagingCenter.Subscribe<ReportsSelectUsersViewModel, List<User>>(this, "Update_Users", async (obj, listUsers) =>
                {
                    await UpdateUsers(listUsers);
                });
                // The finally block re-enables the commands as soon as the page is pushed, not
                // when it closes.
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
                // Example: users A (enabled), B (disabled), C (enabled) give a selection of A and
                // C and the text "A, C".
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

        private void CreateDateFilter()
        {
            dateFilter = new DateFilter(6, 1);
            // AddFilter must already be set by the page.
            AddFilter.Invoke(dateFilter);
        }

        /// <summary>
        /// Joins names with ", ": [A, B, C] gives "A, B, C"; a null or empty list gives "".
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

                // Only the displayed text is sorted by name; selectedusers keeps the order it was
                // received in, and report ids follow that order. Example: received [C, A] shows
                // "A, C" but sends C's id first.
                EntryUsersText = GetUsersNames(selectedUsers.OrderBy(o => o.Name).ToList());
                //Update values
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
    }
}
