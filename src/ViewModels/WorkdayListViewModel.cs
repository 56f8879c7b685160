/*
 * Drives a page listing workdays grouped by day. On first appearance it sets a default date range
 * and loads the list, choosing the query from the logged user's role. Each command sets the shared
 * CanExecute flag to false while it runs and restores it in finally, which disables the other
 * commands in the meantime. The edit, filter and assisted-record pages report back through
 * MessagingCenter messages: the subscription is made when that page is opened, and the handler
 * removes it before reloading or closing. Pending assisted time records block adding, editing and
 * deleting, and for the logged user's own records they open a modal confirmation page instead.
 */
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
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    /// <summary>
    /// Holds the filter state (date range and optional user) between loads and rebuilds Workdays
    /// from it after appearing, refresh, filter, delete and edit-save.
    /// </summary>
    public class WorkdayListViewModel : BaseViewModel
    {
        #region External resources

        /// <summary>
        /// Set only by the constructor, which defaults it to null, yet every command's catch block
        /// calls it, so it must be supplied for errors to be reported.
        /// </summary>
        private readonly MessagingService messagingService;
        private readonly TimeRecordsBL timeRecordsBL;
        private readonly AssistedTimeRecordsBL assistedTimeRecordsBL;
        private readonly UsersBL usersBL;

        #endregion


        #region Local variables

        /// <summary>
        /// Date range sent to every workday query; set on first appearance and replaced by values
        /// from the filter page.
        /// </summary>
        private DateTime _filterStartDate;
        private DateTime _filterEndDate;
        /// <summary>
        /// Used only for managers: null or a value of 0 or less means all users.
        /// </summary>
        private long? _userId;

        /// <summary>
        /// Blocks repeat loads on later appearances; failed loads set it back to true so the next
        /// appearance tries again.
        /// </summary>
        private bool firstAppearing = true;
        /// <summary>
        /// Passed to LoadWorkdaysAsync after an edit-save, so an empty result shows a warning
        /// instead of leaving the page once a filter is in use.
        /// </summary>
        private bool filterApplied;

        /// <summary>
        /// Shared busy flag read by the canExecute predicate of every command.
        /// </summary>
        private bool canExecute = true;

        private ObservableCollection<TimeRecordWorkdayGroup> workdays;
        private bool workdaysListIsGroupingEnabled;
        private TimeRecordWorkDay selectedWorkday;

        #endregion

        #region Bindable properties

        public INavigation Navigation { get; set; }
        public Action CloseThisPage { get; set; }

        /// <summary>
        /// The setter re-evaluates six commands; OnAppearingCommand also reads this flag but is not
        /// re-evaluated here.
        /// </summary>
        public bool CanExecute
        {
            get => canExecute;
            set
            {
                SetProperty(ref canExecute, value);
                DeleteCommand.ChangeCanExecute();
                EditCommand.ChangeCanExecute();
                AddCommand.ChangeCanExecute();
                RefreshCommand.ChangeCanExecute();
                TapCommand.ChangeCanExecute();
                FilterCommand.ChangeCanExecute();
            }
        }

        public ObservableCollection<TimeRecordWorkdayGroup> Workdays
        {
            get => workdays;
            set => SetProperty(ref workdays, value);
        }

        public bool WorkdaysListIsGroupingEnabled
        {
            get => workdaysListIsGroupingEnabled;
            set => SetProperty(ref workdaysListIsGroupingEnabled, value);
        }

        /// <summary>
        /// Any non-null value opens the detail page for that workday through OnChangeWorkday;
        /// setting null only raises the change notification.
        /// </summary>
        public TimeRecordWorkDay SelectedWorkday
        {
            get => selectedWorkday;
            set
            {
                SetProperty(ref selectedWorkday, value);
                // OnChangeWorkday is async void, so it returns at its first await and the two
                // ChangeCanExecute calls below run while navigation is still pending.
                OnChangeWorkday();

                AddCommand.ChangeCanExecute();
                FilterCommand.ChangeCanExecute();
            }
        }
        #endregion


        #region Commands

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command DeleteCommand { get; }
        public Command EditCommand { get; }
        public Command AddCommand { get; }
        public Command FilterCommand { get; }
        public Command RefreshCommand { get; }
        public Command TapCommand { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// All dependencies are optional and default to null. Delete, Edit and Tap are typed
        /// Command&lt;TimeRecordWorkDay&gt; and receive the tapped workday as the parameter.
        /// </summary>
        public WorkdayListViewModel(MessagingService _messagingService = null, TimeRecordsBL _timeRecordsBL = null, AssistedTimeRecordsBL _assistedTimeRecordsBL = null, UsersBL _usersBL = null)
        {
            messagingService = _messagingService;
            timeRecordsBL = _timeRecordsBL;
            assistedTimeRecordsBL = _assistedTimeRecordsBL;
            usersBL = _usersBL;

            Title = AppResources.Workdays_Title;


            OnAppearingCommand = new Command(
              async () => await ExecuteOnAppearingCommand(),
              () => { return CanExecute; }
            );
            OnDisappearingCommand = new Command(
              () => ExecuteOnDisappearingCommand()
            );
            DeleteCommand = new Command<TimeRecordWorkDay>(
              async (timeRecord) => await ExecuteDeleteCommand(timeRecord),
              (timeRecord) => { return CanExecute; }
            );
            AddCommand = new Command(
              async () => await ExecuteAddCommand(),
              () => { return CanExecute; }
            );
            FilterCommand = new Command(
              async () => await ExecuteFilterCommand(),
              () => { return CanExecute; }
            );
            RefreshCommand = new Command(
              async () => await ExecuteRefreshCommand(),
              () => { return CanExecute; }
            );
            EditCommand = new Command<TimeRecordWorkDay>(
              async (timeRecord) => await ExecuteEditCommand(timeRecord),
              (timeRecord) => { return CanExecute; }
            );
            TapCommand = new Command<TimeRecordWorkDay>(
              async (timeRecord) => await ExecuteTapCommand(timeRecord),
              (timeRecord) => { return CanExecute; }
            );
        }

        #endregion


        #region Command methods

        /// <summary>
        /// Loads only on the first appearance after construction or after a failed load, because
        /// firstAppearing is cleared before the try block.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            if (!firstAppearing)
                return;

            firstAppearing = false;

            filterApplied = false;

            try
            {
                // Allow user cancels pending command
                CanExecute = false;

                // Init loading overlay
                using (Acr.UserDialogs.UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    DateTime now;

                    // Example: called on day D at 10:30 gives a start of D-60 at 00:00 and an end
                    // of D+1 at 00:00, so all of today falls inside the range.
                    now = DateTime.Now.AddDays(-60);
                    _filterStartDate = new DateTime(now.Year, now.Month, now.Day);

                    now = DateTime.Now.AddDays(1);
                    _filterEndDate = new DateTime(now.Year, now.Month, now.Day);

                    // No user filter, so a manager first sees every user's workdays.
                    _userId = null;

                    // false means an empty result replaces this page with the "no info yet" page
                    // instead of showing a warning.
                    await LoadWorkdaysAsync(false);
                }
            }
            catch (RentariaException ex)
            {
                // Lets the next appearance retry the initial load.
                firstAppearing = true;
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                firstAppearing = true;
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Pending assisted records are checked first; then, after confirmation, it deletes only if
        /// no time record in the workday is validated, and reloads the list.
        /// </summary>
        private async Task ExecuteDeleteCommand(TimeRecordWorkDay timeRecord)
        {
            if (timeRecord == null)
                return;

            try
            {
                // Allow user cancels pending command
                CanExecute = false;

                // Init loading overlay
                using (Acr.UserDialogs.UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {

                    if (await HasPendingAssistanceTimeRecordsAsync(timeRecord))
                    {
                        // Only the owner of the records can resolve them on the assisted-records
                        // screen; anyone else just gets a warning.
                        if (timeRecord.UserId == SessionData.LoggedUser.Id)
                            await ShowPendingAssitanceTimeRecordsScreenAsync();
                        else
                            await messagingService.ShowWarningAsync(AppResources.UserWithPendingAssistanceTimeRecords);
                    }
                    else
                    {
                        // Ask for confirmation
                        if (await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync(AppResources.Workdays_ConfirmMessage, AppResources.Alert_Warning, AppResources.Alert_Ok, AppResources.Alert_Cancel))
                        {
                            // Check if any time record validated
                            if (await CheckIfAnyTimeRecordValidatedAsync(timeRecord.Id))
                            {
                                // The return still leaves the loading overlay's using block and
                                // runs finally, so CanExecute is restored.
                                await messagingService.ShowWarningAsync(AppResources.Workdays_CannotDeleteTimeRecordValidated);
                                return;
                            }

                            // Delete workday
                            await timeRecordsBL.DeleteWorkdayAsync(timeRecord.Id);

                            // Refresh data list
                            await LoadWorkdaysAsync(false);

                            // Check if user is employee
                            if (SessionData.LoggedUser.Role != ERole.Manager)
                            {
                                // Users who are not managers are told the deletion awaits
                                // approval.
                                await messagingService.ShowWarningAsync(AppResources.Workdays_PendingApproval);
                            }
                        }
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

        /// <summary>
        /// Blocks non-managers who have pending assisted records, otherwise opens an empty edit
        /// page and reloads the list when that page reports a save.
        /// </summary>
        private async Task ExecuteAddCommand()
        {
            try
            {
                // Allow user cancels pending command
                CanExecute = false;

                // Init loading overlay
                using (Acr.UserDialogs.UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    //Check if user has pending assistance time records
                    if (await HasPendingAssistanceTimeRecordsAsync() && SessionData.LoggedUser.Role != ERole.Manager)
                    {
                        await ShowPendingAssitanceTimeRecordsScreenAsync();
                        return;
                    }

                    // Subscribe to detect when time record on edit page has been saved, so its workdays will be updated. Suscriber is removed once WorkdayEdit has been closed.
                    MessagingCenter.Subscribe<WorkdayEditViewModel>(this, "WorkdayList_UpdateWorkdays", async obj =>
                    {
                        // UpdateWorkdays removes this subscription before reloading, so one save
                        // message causes one reload.
                        await UpdateWorkdays();
                    });

                    // The subscription is made before the push so a save on the edit page is not
                    // missed.
                    WorkdayEditView teWorkday = new WorkdayEditView();
                    await Navigation.PushAsync(teWorkday);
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

        /// <summary>
        /// Opens the filter page and then listens for the chosen filter. CanExecute comes back to
        /// true as soon as the page is pushed, not when the filter returns.
        /// </summary>
        private async Task ExecuteFilterCommand()
        {
            try
            {
                CanExecute = false;

                await Navigation.PushAsync(new FilterWorkdaysView());

                // Subscribe to detect when a filter has been applied, so workdays will be reloaded. Suscriber is removed once the filter has been received.
                MessagingCenter.Subscribe<FilterWorkdaysViewModel, Dictionary<string, object>>(
                    this,
                    "WorkdayListView_UpdateFilter",
                    async (obj, filter) =>
                    {
                        // FilterApplied removes this subscription when the message arrives.
                        await FilterApplied(filter);
                    }
                );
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
        /// Same pending-records check as delete, then opens the edit page for the workday's user
        /// and id, and reloads when it reports a save.
        /// </summary>
        private async Task ExecuteEditCommand(TimeRecordWorkDay timeRecord)
        {
            try
            {
                CanExecute = false;

                if (await HasPendingAssistanceTimeRecordsAsync(timeRecord))
                {
                    if (timeRecord.UserId == SessionData.LoggedUser.Id)
                        await ShowPendingAssitanceTimeRecordsScreenAsync();
                    else
                        await messagingService.ShowWarningAsync(AppResources.UserWithPendingAssistanceTimeRecords);

                    return;
                }

                // Subscribe to detect when time record on edit page has been saved, so its workdays will be updated. Suscriber is removed once WorkdayEdit has been closed.
                MessagingCenter.Subscribe<WorkdayEditViewModel>(this, "WorkdayList_UpdateWorkdays", async obj =>
                {
                    await UpdateWorkdays();
                });

                WorkdayEditView teWorkday = new WorkdayEditView(timeRecord.UserId, timeRecord.Id);
                await Navigation.PushAsync(teWorkday);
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
        /// Opens the time-record detail page for the workday's user, covering the workday's local
        /// start through its end.
        /// </summary>
        private async Task ExecuteTapCommand(TimeRecordWorkDay timeRecord)
        {
            try
            {
                CanExecute = false;

                DateTime end;
                // A workday with no EndDate is still open, so the detail range ends at the current
                // time.
                if (timeRecord.EndDate.HasValue)
                    end = timeRecord.EndLocalDate.Value;
                else
                    end = DateTime.Now;

                TimeRecordListDetailView timeRecordListDetailView = new TimeRecordListDetailView(timeRecord.UserId, timeRecord.StartLocalDate, end, timeRecord.Id);
                await Navigation.PushAsync(timeRecordListDetailView);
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
        /// Reloads with the current filter state but without a loading overlay; a failure also
        /// re-arms the first-appearance load.
        /// </summary>
        private async Task ExecuteRefreshCommand()
        {
            try
            {
                CanExecute = false;
                await LoadWorkdaysAsync(false);
            }
            catch (RentariaException ex)
            {
                firstAppearing = true;
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                firstAppearing = true;
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        private void ExecuteOnDisappearingCommand()
        {
            //Nothing to do
        }

        #endregion

        #region General methods
        /// <summary>
        /// Runs the role's query, sorts the groups newest first by DateOrder and marks the first
        /// row for the start animation. An empty result shows a warning when filtering, otherwise
        /// leaves for the "no info yet" page. Errors go up to the caller, which reports them.
        /// </summary>
        private async Task LoadWorkdaysAsync(bool isFilteringData)
        {
            try
            {
                long? userId;

                // A role not listed here leaves Workdays as it was.
                switch (SessionData.LoggedUser.Role)
                {
                    case ERole.Manager:
                        userId = null;
                        // Example: _userId 0 or null queries all users; _userId 7 queries only
                        // user 7.
                        if (_userId != null && _userId > 0)
                            userId = _userId;

                        Workdays = await timeRecordsBL.GetTimeRecordWorkdayGroupByDayAsync(userId, _filterStartDate, _filterEndDate);
                        break;
                    case ERole.Employee:
                        Workdays = await timeRecordsBL.GetTimeRecordWorkdayGroupByDayAsync(SessionData.LoggedUser.Id, _filterStartDate, _filterEndDate);
                        break;
                    case ERole.TeamLeader:
                        // Team leaders get the workdays of their assigned users, and _userId is
                        // not used.
                        Workdays = await timeRecordsBL.GetTimeRecordWorkdayByAssignedUsersGroupByDayAsync(_filterStartDate, _filterEndDate);
                        break;
                }

                if (Workdays != null && Workdays.Count > 0)
                {
                    // Replaces the collection instead of sorting it in place, so the view receives
                    // one Workdays change with the ordered list.
                    Workdays = new ObservableCollection<TimeRecordWorkdayGroup>(Workdays.OrderByDescending(o => o.DateOrder));

                    // Index [0][0] is the first row of the newest group.
                    if (Workdays[0][0] != null)
                        Workdays[0][0].AnimationOnStart = true;

                    // Grouping is switched on only after a non-empty load and is never switched
                    // off here.
                    WorkdaysListIsGroupingEnabled = true;
                }
                else
                {
                    if (isFilteringData)
                        await messagingService.ShowWarningAsync(AppResources.Workdays_NoDataForFilterSelected);
                    else
                    {
                        await Navigation.PushAsync(new NoInfoYetView(ENoInfoYetType.WORKDAYS));
                        // Removes this page so the back button cannot return to an empty list;
                        // CloseThisPage must be set by the view.
                        CloseThisPage.Invoke(); //To prevent tap back button to retrieve this page
                    }
                }
            }
            catch (RentariaException ex)
            {
                // Rethrown so that the calling command shows the message and restores CanExecute.
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Handler for the edit page's save message: unsubscribes, then reloads with filterApplied
        /// so the empty-result behaviour matches the last filtering.
        /// </summary>
        private async Task UpdateWorkdays()
        {
            try
            {
                // Allow user cancels pending command
                CanExecute = false;

                // Unsuscribe
                MessagingCenter.Unsubscribe<WorkdayEditViewModel>(this, "WorkdayList_UpdateWorkdays");

                // Init loading overlay
                using (Acr.UserDialogs.UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    await LoadWorkdaysAsync(filterApplied);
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

        /// <summary>
        /// Receives the filter page's dictionary, stores the range (and user, for managers) and
        /// reloads in filtering mode.
        /// </summary>
        private async Task FilterApplied(Dictionary<string, object> filter)
        {
            try
            {
                CanExecute = false;

                // Set even when the filter is null, so later edit-save reloads use the warning
                // path.
                filterApplied = true;

                // Unsuscribe
                MessagingCenter.Unsubscribe<FilterWorkdaysViewModel, Dictionary<string, object>>(this, "WorkdayListView_UpdateFilter");


                // A null filter only removes the subscription and keeps the current list.
                if (filter == null)
                    return;

                // The keys StartDate, EndDate and UserId must be present, and UserId must be a
                // boxed long; a missing key or another type throws and is shown through the
                // generic catch.
                DateTime startDate = (DateTime)filter["StartDate"];
                DateTime endDate = (DateTime)filter["EndDate"];
                long userId = (long)filter["UserId"];


                _filterStartDate = startDate;
                _filterEndDate = endDate;

                // Other roles ignore the user chosen on the filter page.
                if (SessionData.LoggedUser.Role == ERole.Manager)
                    _userId = userId;

                // true makes an empty result show a warning and keep this page open.
                await LoadWorkdaysAsync(true);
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
        /// Returns true as soon as one record of the workday has a ValidationDate, and false for a
        /// null or empty list.
        /// </summary>
        private async Task<bool> CheckIfAnyTimeRecordValidatedAsync(long workDayId)
        {
            try
            {
                bool anyTimeRecordValidated = false;

                List<TimeRecordExtended> timeRecords = await timeRecordsBL.GetByWorkDayAsync(workDayId);

                if (timeRecords != null)
                {
                    // The loop condition stops at the first hit: with three records where the
                    // second is validated, it ends after i = 1.
                    for (int i = 0; !anyTimeRecordValidated && i < timeRecords.Count; i++)

                        anyTimeRecordValidated = timeRecords[i].ValidationDate != null;
                }

                return anyTimeRecordValidated;
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// With no workday it checks the logged user, and managers always get false. With a workday
        /// it checks that workday's user, loading them when it is not the logged user.
        /// </summary>
        private async Task<bool> HasPendingAssistanceTimeRecordsAsync(TimeRecordWorkDay timeRecord = null)
        {
            try
            {
                User user = null;

                if (timeRecord == null)
                {
                    // Not an employee (eg. manager) have always finished day, so it has not pending tasks
                    if (SessionData.LoggedUser.Role == ERole.Manager)
                        return false;

                    user = SessionData.LoggedUser;
                }

                int numberAssistedTimeRecords = 0;

                // Fetches the record's user only when it differs from the logged user; otherwise
                // the session user is used.
                if (timeRecord != null && timeRecord.UserId != SessionData.LoggedUser.Id)
                    user = await usersBL.GetByIdAsync(timeRecord.UserId);
                else
                    user = SessionData.LoggedUser;

                // Only users with HasTimeRecordAssistance are counted; anyone else, or a user that
                // is not found, gives false.
                if (user != null && user.HasTimeRecordAssistance)
                    numberAssistedTimeRecords = await assistedTimeRecordsBL.GetNumberAssistedTimeRecordsGeneratedForUserAsync(user.Id);

                return numberAssistedTimeRecords > 0;

            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads the generated assisted records for the first workday and shows them modally for
        /// the logged user, listening for the page's return message to close it.
        /// </summary>
        private async Task ShowPendingAssitanceTimeRecordsScreenAsync()
        {
            try
            {
                List<AssistedTimeRecordGeneratedDTO> assistedTimeRecords = await assistedTimeRecordsBL.GetAssistedTimeRecordsGeneratedFirstWorkdayAsync();

                AssistedTimeRecordConfirmationView assistedTimeRecordsPage = new AssistedTimeRecordConfirmationView(assistedTimeRecords, SessionData.LoggedUser.Id, false, true);


                // The subscription is made before the modal push so the return message is not
                // missed.
                MessagingCenter.Subscribe<AssistedTimeRecordConfirmationViewModel>(
                    this,
                    "WorkdayList_AssistedTimeRecordsReturnSelected",
                    async (obj) =>
                    {
                        await AssistedTimeRecordsReturnSelected();
                    });

                await Navigation.PushModalAsync(assistedTimeRecordsPage);
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Return-message handler: unsubscribes first so it runs once per opening, then closes the
        /// modal assisted-records page.
        /// </summary>
        private async Task AssistedTimeRecordsReturnSelected()
        {
            try
            {
                //Unsuscribe
                MessagingCenter.Unsubscribe<AssistedTimeRecordConfirmationViewModel>(this, "WorkdayList_AssistedTimeRecordsReturnSelected");

                await Navigation.PopModalAsync();
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs from the SelectedWorkday setter as async void, so every exception must be handled
        /// here. It opens the same detail page as a tap and, after the push, listens for an
        /// edit-save to reload.
        /// </summary>
        private async void OnChangeWorkday()
        {
            if (SelectedWorkday == null)
                return;

            try
            {
                CanExecute = false;

                DateTime end;
                if (SelectedWorkday.EndDate.HasValue)
                    end = SelectedWorkday.EndLocalDate.Value;
                else
                    end = DateTime.Now;

                TimeRecordListDetailView timeRecordListDetailView = new TimeRecordListDetailView(SelectedWorkday.UserId, SelectedWorkday.StartLocalDate, end, SelectedWorkday.Id);
                await Navigation.PushAsync(timeRecordListDetailView);


                // Subscribe to detect when time record on edit page has been saved, so its workdays will be updated. Suscriber is removed once WorkdayEdit has been closed.
                MessagingCenter.Subscribe<WorkdayEditViewModel>(this, "WorkdayList_UpdateWorkdays", async obj =>
                {
                    // UpdateWorkdays removes this subscription when the first save message
                    // arrives.
                    await UpdateWorkdays();
                });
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
        #endregion
    }
}
