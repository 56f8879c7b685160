/*
 * Collects a set of employees and a date range, then has the reports layer build a multi-employee
 * workday report as an Excel file. On first appearance it loads every user, preselects the enabled
 * ones and creates a date filter that reaches the page through AddFilter. Focusing the users entry
 * opens a selection page and subscribes on MessagingCenter for the chosen list, which then
 * replaces the selection and the entry text. Generating reads the filter's dates and the selected
 * ids, calls the reports layer and pushes the confirmation page. CanExecute is cleared around each
 * operation so the guarded commands stay disabled while one runs.
 */
using RalleLia.BL;
using RalleLia.Components;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Acr.UserDialogs;
using RalleLia.Resources;

namespace RalleLia.ViewModels
{
    public class WorkDayMultipleEmployeesParametersViewModel : BaseViewModel
    {
        /// <summary>
        /// The services come from optional constructor arguments and are used without null checks,
        /// so each must be supplied before the command that needs it runs.
        /// </summary>
        private MessagingService messagingService;
        private UsersBL usersBL;
        private ReportsBL reportsBL;

        /// <summary>
        /// users holds every fetched user and is what the selection page lists; selectedusers is
        /// the current choice whose ids go into the report.
        /// </summary>
        private List <User> users;
        private List<User> selectedusers;

        /// <summary>
        /// Created on first appearance and read by GenerateReportCommand, so generating depends on
        /// a completed load.
        /// </summary>
        private DateFilter dateFilter;

        /// <summary>
        /// Limits loading to once per instance; reset to true when loading fails so the next
        /// appearance retries.
        /// </summary>
        private bool firstOnAppearing = true;

        private bool canExecute = true;

        private string entryUsersText;

        public INavigation Navigation { get; set; }

        public Action<DateFilter> AddFilter { get; set; }

        /// <summary>
        /// Setting it re-queries the commands; GenerateReportCommand and UsersFocusedCommand use it
        /// as their predicate, so false disables them.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                GenerateReportCommand.ChangeCanExecute();
                UsersFocusedCommand.ChangeCanExecute();
            }
        }

        public string EntryUsersText
        {
            get { return entryUsersText; }
            set { SetProperty(ref entryUsersText, value); }
        }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command GenerateReportCommand { get; }
        public Command UsersFocusedCommand { get; }

        public WorkDayMultipleEmployeesParametersViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, ReportsBL _reportsBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            reportsBL = _reportsBL;

            Title = AppResources.WorkDayAllEmployeeReport_Title;

            // OnAppearingCommand has no predicate, so it can run while CanExecute is false;
            // firstOnAppearing is what stops repeated loads.
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand());
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            GenerateReportCommand = new Command(async () => await ExecuteGenerateReportCommand(), () => CanExecute);
            UsersFocusedCommand = new Command(async () => await ExecuteUsersFocusedCommand(), () => CanExecute);
        }

        private async Task ExecuteGenerateReportCommand()
        {
            try
            {
                // Cleared first so a second tap cannot start another report while this one awaits;
                // the finally block restores it on every path.
                CanExecute = false;
                // Disposing the loading dialog closes it when the block exits, including through
                // an exception, before a catch block shows a message.
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    (DateTime startDate, DateTime endDate) = dateFilter.GetDates();

                    // When no selection exists the id list stays empty and is still passed to the
                    // reports layer.
                    List<long> usersId = new List<long>();

                    if (selectedusers != null)
                    {
                        foreach (var user in selectedusers)
                        {
                            usersId.Add(user.Id);
                        }
                    }

                    // The confirmation page is pushed only after generation completes; an
                    // exception skips navigation.
                    await reportsBL.GenerateWorkdaysByMultipleEmployeesInDateIntervalInExcelAsync(usersId, startDate, endDate);

                    // Load Reports Generated view.
                    await Navigation.PushAsync(new ReportGeneratedView());
                }
            }
            catch (RentariaException e)
            {
                // RentariaException goes to ShowMessageAsync and any other exception to
                // ShowWarningAsync; the specific catch must stay first.
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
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
                // Cleared even on a repeat appearance that returns early; the finally block still
                // sets it back to true.
                CanExecute = false;
                if (!firstOnAppearing)
                {
                    return;
                }
                firstOnAppearing = false;
                // LoadUsers runs first, so a failed load leaves no date filter and AddFilter is
                // not called.
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadUsers();

                    CreateDateFilter();
                }
            }
            catch (RentariaException e)
            {
                // Restoring the flag lets the next appearance retry the whole load.
                firstOnAppearing = true;
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                firstOnAppearing = true;
                await messagingService.ShowWarningAsync(e);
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
                // The page receives the full list and the current selection.
                var reportsSelectUsersView = new ReportsSelectUsersView(users, selectedusers);
                // Subscribes before pushing so the reply is caught; UpdateUsers removes the
                // subscription, so each focus handles one reply.
                MessagingCenter.Subscribe<ReportsSelectUsersViewModel, List<User>>(this, "Update_Users", async (obj, listUsers) => await UpdateUsers(listUsers));
                await Navigation.PushAsync(reportsSelectUsersView);
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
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
                // Fetches all users, then preselects those not disabled, passing the filtered list
                // through DeepCopy.
                users = await usersBL.GetAllAsync();
                selectedusers = users.Where(w => !w.Disabled).ToList().DeepCopy();
                // Here the entry text keeps the fetched order; UpdateUsers sorts by name instead.
                EntryUsersText = GetUsersNames(selectedusers);
            }
            catch (RentariaException e)
            {
                // Both catches rethrow to ExecuteOnAppearingCommand, which resets firstOnAppearing
                // and reports the error.
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void CreateDateFilter()
        {
            // AddFilter must be assigned by the page before the first appearance, since it is
            // invoked directly.
            dateFilter = new DateFilter(6, 1);
            AddFilter.Invoke(dateFilter);
        }

        /// <summary>
        /// Joins names with a comma and a space, so users named A, B and C give "A, B, C"; a null
        /// or empty list gives an empty string.
        /// </summary>
        private string GetUsersNames(List<User> users)
        {
            if (users == null)
            {
                return "";
            }

            var result = "";

            foreach (var i in users)
            {
                if (result == "")
                {
                    result = i.Name;
                }
                else
                {
                    result = result + ", " + i.Name;
                }
            }

            return result;
        }

        private async Task UpdateUsers(List<User> selectedUsers)
        {
            try
            {
                // Unsubscribing first means later messages on this key are ignored until the users
                // entry is focused again.
                CanExecute = false;
                MessagingCenter.Unsubscribe<ReportsSelectUsersViewModel, List<User>>(this, "Update_Users");

                // The entry shows names sorted alphabetically, while selectedusers keeps the order
                // the selection page sent, which is the order the report ids follow.
                EntryUsersText = GetUsersNames(selectedUsers.OrderBy(o => o.Name).ToList());

                selectedusers = selectedUsers;
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
            finally
            {
                CanExecute = true;
            }
        }
    }
}
