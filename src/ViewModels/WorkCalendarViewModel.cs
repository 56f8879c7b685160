/*
 * Backs a page that creates, edits or deletes a work calendar made of a name, a year, a list of
 * per-day entries and a list of assigned user ids. On first appearance it fills the month, year
 * and day-type pickers and loads all users. It then either loads an existing calendar by
 * WorkCalendarId (edit mode: year picker locked, delete toolbar shown) or starts an empty day list
 * (new mode: save-and-continue shown). Picker setters call ChangeMonth, ChangeYear and
 * ChangeDayType, which rebuild or retune a ChronosCalendar control built over the shared
 * daysOfYear list and handed to the view through AddCalendarControl. All commands except
 * OnDisappearingCommand are gated by CanExecute, which the handlers clear while they run. Saving
 * and deleting go through the BL classes and then the navigation stack, and user selection comes
 * back through the messaging center.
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
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class WorkCalendarViewModel : BaseViewModel
    {
        #region Private Members

        /// <summary>
        /// Services passed to the constructor; the methods below call them without null checks.
        /// </summary>
        private readonly MessagingService messagingService;
        private readonly UsersBL usersBL;
        private readonly WorkCalendarsBL workCalendarsBL;

        /// <summary>
        /// Full user list loaded once on appearing; GetUsersNames maps assigned ids to display
        /// names through it.
        /// </summary>
        private List<User> users;
        /// <summary>
        /// Calendar being edited; null in new mode until the first save creates it, and reused on
        /// later saves because the save handlers only create one when it is null.
        /// </summary>
        private WorkCalendar workCalendar;
        /// <summary>
        /// Per-day entries shared by reference with the ChronosCalendar and with the saved
        /// calendar, so edits made in the control are what gets saved. Null until appearing sets or
        /// loads it, which lets ChangeMonth and ChangeYear skip rebuilding during setup.
        /// </summary>
        private List<WorkCalendarDay> daysOfYear;
        /// <summary>
        /// User ids picked on the selection page; copied into the calendar only when it is saved.
        /// </summary>
        private List<long> assignedUsersTemp;
        private int year;
        /// <summary>
        /// One-based month (1 to 12), always the month picker index plus one.
        /// </summary>
        private int month;
        /// <summary>
        /// Makes the appearing setup run once per page; the error handlers set it back to true so
        /// the next appearance retries.
        /// </summary>
        private bool firstTime = true;
        /// <summary>
        /// Control currently shown; each MakeCalendar replaces it with a new instance instead of
        /// updating it.
        /// </summary>
        private ChronosCalendar Calendar;
        private bool canExecute = true;
        /// <summary>
        /// Set after a successful save-and-continue.
        /// </summary>
        private bool somethingSaved = false;

        #endregion

        #region Properties

        /// <summary>
        /// Callbacks the view must assign before OnAppearingCommand runs, since they are invoked
        /// directly.
        /// </summary>
        public System.Action NameFocus { get; set; }
        public System.Action YearUnfocus { get; set; }
        public System.Action ShowDeleteToolbar { get; set; }
        public System.Action<ChronosCalendar> AddCalendarControl { get; set; }
        public ObservableCollection<WorkCalendar> WorkCalendars { get; set; }
        public long? WorkCalendarId { get; set; }

        public bool CanExecute
        {
            get => canExecute;
            // Raising ChangeCanExecute on each gated command makes bound buttons re-read
            // CanExecute, so flipping this one flag enables or disables them all together.
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                AssignedUsersCommand.ChangeCanExecute();
                SaveCommand.ChangeCanExecute();
                DeleteCommand.ChangeCanExecute();
                SaveAndContinueCommand.ChangeCanExecute();
                WeekendAsNoWorkingDayCommand.ChangeCanExecute();
            }
        }

        private string entryNameText;
        public string EntryNameText
        {
            get { return entryNameText; }
            set { SetProperty(ref entryNameText, value); }
        }

        private ObservableCollection<String> pickerMonthItemsSource = null;
        public ObservableCollection<String> PickerMonthItemsSource
        {
            get { return pickerMonthItemsSource; }
            set { SetProperty(ref pickerMonthItemsSource, value); }
        }

        private int pickerMonthSelectedIndex = -1;
        public int PickerMonthSelectedIndex
        {
            get { return pickerMonthSelectedIndex; }
            set
            {
                // Runs ChangeMonth without awaiting it. This also fires when LoadMonths sets the
                // index during appearing, where the null daysOfYear makes ChangeMonth return
                // early.
                SetProperty(ref pickerMonthSelectedIndex, value);
                ChangeMonth();
            }
        }

        private ObservableCollection<String> pickerYearItemsSource = null;

        public ObservableCollection<String> PickerYearItemsSource
        {
            get { return pickerYearItemsSource; }
            set { SetProperty(ref pickerYearItemsSource, value); }
        }

        private int pickerYearSelectedIndex = -1;
        public int PickerYearSelectedIndex
        {
            get { return pickerYearSelectedIndex; }
            set { SetProperty(ref pickerYearSelectedIndex, value); }
        }

        private ObservableCollection<CalendarDayType> pickerDayTypeItemsSource = null;
        public ObservableCollection<CalendarDayType> PickerDayTypeItemsSource
        {
            get { return pickerDayTypeItemsSource; }
            set { SetProperty(ref pickerDayTypeItemsSource, value); }
        }

        private int pickerDayTypeSelectedIndex = -1;
        public int PickerDayTypeSelectedIndex
        {
            get { return pickerDayTypeSelectedIndex; }
            set
            {
                // Also fires when LoadWorkCalendarDaysType selects index 0, before any control
                // exists, so ChangeDayType returns early then.
                SetProperty(ref pickerDayTypeSelectedIndex, value);
                ChangeDayType();
            }
        }

        private bool btnSaveAndContinueIsVisible;
        public bool BtnSaveAndContinueIsVisible
        {
            get { return btnSaveAndContinueIsVisible; }
            set { SetProperty(ref btnSaveAndContinueIsVisible, value); }
        }

        private bool labelSaveAndContinueIsVisible;
        public bool LabelSaveAndContinueIsVisible
        {
            get { return labelSaveAndContinueIsVisible; }
            set { SetProperty(ref labelSaveAndContinueIsVisible, value); }
        }

        private bool pickerYearIsEnabled;
        public bool PickerYearIsEnabled
        {
            get { return pickerYearIsEnabled; }
            set { SetProperty(ref pickerYearIsEnabled, value); }
        }

        private String pickerYearSelectedItem;

        public String PickerYearSelectedItem
        {
            get => pickerYearSelectedItem;
            set
            {
                SetProperty(ref pickerYearSelectedItem, value);
                // Null is skipped because a picker can report no selection while its items are
                // replaced or cleared.
                if (value != null)
                {
                    // Programmatic sets in LoadWorkCalendar and ChangeYear reach here as well;
                    // they set year first, so ChangeYear sees no change and returns without
                    // asking.
                    ChangeYear();
                }
            }
        }

        private string entryAssignedUsersText;
        public string EntryAssignedUsersText
        {
            get { return entryAssignedUsersText; }
            set { SetProperty(ref entryAssignedUsersText, value); }
        }

        #endregion

        #region Commands

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command SaveCommand { get; }
        public Command SaveAndContinueCommand { get; }
        public Command DeleteCommand { get; }
        public Command AssignedUsersCommand { get; }
        public Command WeekendAsNoWorkingDayCommand { get; }
        #endregion

        public INavigation Navigation { get; set; }

        #region Constructors
        /// <summary>
        /// All parameters default to null, yet every save, load and message path uses these fields,
        /// so callers must supply all three.
        /// </summary>
        public WorkCalendarViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, WorkCalendarsBL _workCalendarsBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            workCalendarsBL = _workCalendarsBL;

            Title = AppResources.WorkCalendarPage_Title;

            OnAppearingCommand = new Command(
                execute: async () => { await ExecuteOnAppearingCommand(); },
                canExecute: () => { return CanExecute; });

            OnDisappearingCommand = new Command(
                execute: () => { ExecuteOnDisappearingCommand(); });

            AssignedUsersCommand = new Command(
                execute: async () => { await ExecuteAssignedUsersCommand(); },
                canExecute: () => { return CanExecute; });

            SaveCommand = new Command(
                execute: async () => { await ExecuteSaveCommand(); },
                canExecute: () => { return CanExecute; });

            SaveAndContinueCommand = new Command(
                execute: async () => { await ExecuteSaveAndContinueCommand(); },
                canExecute: () => { return CanExecute; });

            // Generic command: the bound control passes the switch state as a bool.
            WeekendAsNoWorkingDayCommand = new Command<bool>(
                execute: async (value) => { await ExecuteWeekendAsNoWorkingDayCommand(value); },
                canExecute: (value) => { return CanExecute; });

            DeleteCommand = new Command(
                execute: async () => { await ExecuteDeleteCommand(); },
                canExecute: () => { return CanExecute; });
        }
        #endregion

        #region Commands Execute

        /// <summary>
        /// Order matters: the year picker must be filled and users loaded before LoadWorkCalendar,
        /// which rewrites the year list and builds the user name text.
        /// </summary>
        async Task ExecuteOnAppearingCommand()
        {

            if (!firstTime)
                return;
            else
                firstTime = false;

            try
            {
                CanExecute = false;

                NameFocus.Invoke();

                if (WorkCalendars == null)
                {
                    WorkCalendars = new ObservableCollection<WorkCalendar>();
                }

                LoadMonths();
                LoadYears();
                LoadWorkCalendarDaysType();

                await LoadUsers();

                // Edit mode returns early, skipping the new-mode setup below; the finally block
                // still re-enables the commands.
                if (WorkCalendarId != null)
                {
                    ChangeSaveAndContinueElementsVisibility(false);
                    await LoadWorkCalendar((long)WorkCalendarId);
                    PickerYearIsEnabled = false;
                    return;
                }
               
                // The empty list must exist before MakeCalendar, and it also lets later month
                // changes rebuild the control.
                daysOfYear = new List<WorkCalendarDay>();
                EntryAssignedUsersText = AppResources.WorkCalendarPage_NoUsersSelected;
                ChangeSaveAndContinueElementsVisibility(true);
                PickerYearIsEnabled = true;
                MakeCalendar();

            }
            catch (RentariaException ex)
            {
                // Lets the next appearance retry a setup that failed part way.
                firstTime = true;
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception e)
            {
                firstTime = true;
                await messagingService.ShowWarningAsync(e);
            }
            finally
            {
                CanExecute = true;
            }
        }

        void ExecuteOnDisappearingCommand()
        {
        }

        /// <summary>
        /// Sets every weekend entry already in daysOfYear to non-working when value is true and to
        /// working when it is false, then rebuilds the control so it shows the change.
        /// </summary>
        async Task ExecuteWeekendAsNoWorkingDayCommand(bool value)
        {
            try
            {
                CanExecute = false; 

                PutWeekendsInList(value);
                MakeCalendar();
                        
                // The rebuilt control is a new instance, so the day type chosen in the picker is
                // set on it again.
                Calendar.TypeDay = (EWorkCalendarDayType)PickerDayTypeSelectedIndex;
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

        /// <summary>
        /// Validates, writes the page state into the calendar, adds or updates it, and closes the
        /// page. The loading overlay is disposed when the using block exits, also on an exception.
        /// </summary>
        async Task ExecuteSaveCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Throws the app's exception type on a bad name; the catch below shows it and
                    // nothing is saved, so the page stays open.
                    CheckData();

                    if (workCalendar == null)
                    {
                        workCalendar = new WorkCalendar();
                    }

                    workCalendar.Name = EntryNameText;
                    // Year comes from the picker's selected string.
                    workCalendar.Year = int.Parse(PickerYearSelectedItem.ToString());
                    workCalendar.CalendarDays = daysOfYear;
                    workCalendar.AssignedUserIds = assignedUsersTemp;

                    // An Id of 0 marks a calendar not yet stored, so it is added; any other Id is
                    // updated.
                    if (workCalendar.Id == 0)
                    {
                        await workCalendarsBL.AddWorkCalendarAsync(workCalendar);
                    }
                    else
                    {
                        await workCalendarsBL.UpdateWorkCalendarAsync(workCalendar);
                    }

                    await Navigation.PopAsync();
                }
                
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

        /// <summary>
        /// Saves the same way as ExecuteSaveCommand but keeps the page open for another entry.
        /// </summary>
        async Task ExecuteSaveAndContinueCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    CheckData();

                    if (workCalendar == null)
                    {
                        workCalendar = new WorkCalendar();
                    }

                    workCalendar.Name = EntryNameText;
                    workCalendar.Year = int.Parse(PickerYearSelectedItem.ToString());
                    workCalendar.CalendarDays = daysOfYear;
                    workCalendar.AssignedUserIds = assignedUsersTemp;

                    if (workCalendar.Id == 0)
                    {
                        await workCalendarsBL.AddWorkCalendarAsync(workCalendar);
                    }
                    else
                    {
                        await workCalendarsBL.UpdateWorkCalendarAsync(workCalendar);
                    }

                    // Only the name and user text are cleared; workCalendar, daysOfYear and
                    // assignedUsersTemp keep their values for the next save.
                    EntryNameText = "";
                    EntryAssignedUsersText = "";

                    NameFocus.Invoke();
                    somethingSaved = true; 

                    await messagingService.ShowInfoAsync(AppResources.WorkCalendarPage_SaveSuccessfully);
                }
                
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

        /// <summary>
        /// Deletes only after the user confirms, then closes the page.
        /// </summary>
        async Task ExecuteDeleteCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    if (await UserDialogs.Instance.ConfirmAsync(AppResources.WorkCalendarPage_AllInformationWillBeDeleted, AppResources.Alert_Warning, AppResources.Proceed, AppResources.Cancel))
                    {
                        // WorkCalendarId is set in edit mode, the only mode whose setup shows the
                        // delete toolbar.
                        await workCalendarsBL.DeleteWorkCalendarAsync((long)WorkCalendarId);

                        await Navigation.PopAsync();
                    }
                }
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

        async Task ExecuteAssignedUsersCommand()
        {
            try
            {
                CanExecute = false;

                // Subscribes before pushing the selection page so its reply is caught;
                // UpdateAssignedUsers unsubscribes on receipt, so each selection round gets one
                // update.
                MessagingCenter.Subscribe<WorkCalendarSelectUsersViewModel, List<long>>(this, "WorkCalendar_UpdateAssignedUsers", async (obj, selectedUsers) =>
                {
                    await UpdateAssignedUsers(selectedUsers);
                });

                // Passes the current ids and calendar so the selection page can start from them.
                WorkCalendarSelectUsersView workCalendarSelectedUsersView = new WorkCalendarSelectUsersView(assignedUsersTemp, workCalendar);
                await Navigation.PushAsync(workCalendarSelectedUsersView);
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
        #endregion
        #region Private Methods

        /// <summary>
        /// Throws the app's exception type with a warning when the name is empty or clashes with
        /// another entry in WorkCalendars. The catch blocks only rethrow, so errors reach the
        /// calling save handler, which shows them.
        /// </summary>
        void CheckData()
        {
            try
            {
                if (string.IsNullOrEmpty(EntryNameText))
                {
                    throw new RentariaException(AppResources.WorkCalendarPage_EnterWorkCalendarName, EMessageType.Warning);
                }

                if (workCalendar != null)
                {
                    // In edit mode the duplicate check runs only if the name changed: keeping
                    // "Office" passes, renaming to an existing "Office" fails. The comparison is
                    // an exact, case-sensitive string match.
                    if (workCalendar.Name != EntryNameText && WorkCalendars.FirstOrDefault(f => f.Name == EntryNameText) != null)
                    {
                        throw new RentariaException(AppResources.WorkCalendarPage_EnterWorkCalendarNameDuplicate, EMessageType.Warning);
                    }
                }
                else
                {
                    // In new mode any entry with the same name is a duplicate.
                    if (WorkCalendars.FirstOrDefault(f => f.Name == EntryNameText) != null)
                    {
                        throw new RentariaException(AppResources.WorkCalendarPage_EnterWorkCalendarNameDuplicate, EMessageType.Warning);
                    }
                }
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
        /// Fills users, which GetUsersNames needs; errors go to the appearing handler.
        /// </summary>
        async Task LoadUsers()
        {
            try
            {
               users = await usersBL.GetAllAsync();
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
        /// Adding the months in order makes picker index i stand for month i + 1.
        /// </summary>
        void LoadMonths()
        {
            try
            {
                PickerMonthItemsSource = new ObservableCollection<String>();

                PickerMonthItemsSource.Add(EMonths.JANUARY.ToFriendlyString());
                PickerMonthItemsSource.Add(EMonths.FEBRUARY.ToFriendlyString());
                PickerMonthItemsSource.Add(EMonths.MARCH.ToFriendlyString());
                PickerMonthItemsSource.Add(EMonths.APRIL.ToFriendlyString());
                PickerMonthItemsSource.Add(EMonths.MAY.ToFriendlyString());
                PickerMonthItemsSource.Add(EMonths.JUNE.ToFriendlyString());
                PickerMonthItemsSource.Add(EMonths.JULY.ToFriendlyString());
                PickerMonthItemsSource.Add(EMonths.AUGUST.ToFriendlyString());
                PickerMonthItemsSource.Add(EMonths.SEPTEMBER.ToFriendlyString());
                PickerMonthItemsSource.Add(EMonths.OCTOBER.ToFriendlyString());
                PickerMonthItemsSource.Add(EMonths.NOVEMBER.ToFriendlyString());
                PickerMonthItemsSource.Add(EMonths.DECEMBER.ToFriendlyString());

                // Setting the index triggers ChangeMonth, which already sets month from it; the
                // next line sets the same value again.
                PickerMonthSelectedIndex = DateTime.Today.Month-1;
                month = DateTime.Today.Month;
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
        /// Offers last, current and next year, with the current year at index 1.
        /// </summary>
        void LoadYears()
        {
            try
            {
                PickerYearItemsSource = new ObservableCollection<string>();

                // year is set before the picker so that a year change coming back from the picker
                // matches it and ChangeYear does nothing.
                year = DateTime.Today.Year;
                PickerYearItemsSource.Add((year - 1).ToString());
                PickerYearItemsSource.Add(year.ToString());
                PickerYearItemsSource.Add((year + 1).ToString());
                PickerYearSelectedIndex = 1;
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

        void LoadWorkCalendarDaysType()
        {
            try
            {
                // Picker items carry their own Id; ChangeDayType uses that Id, not the position,
                // as the day type.
                PickerDayTypeItemsSource = new ObservableCollection<CalendarDayType>(EWorkCalendarDayTypeExtension.ListOfDayTypes());
                PickerDayTypeSelectedIndex = 0;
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
        /// Hides the save-and-continue button and label in edit mode and asks the view to show the
        /// delete toolbar; new mode shows them.
        /// </summary>
        void ChangeSaveAndContinueElementsVisibility(bool isVisible)
        {
            try
            {
                BtnSaveAndContinueIsVisible = isVisible;
                LabelSaveAndContinueIsVisible = isVisible;
                if(!isVisible)
                {
                    ShowDeleteToolbar.Invoke();
                }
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
        /// Loads the calendar by id and copies its name, days, year and users into the page state,
        /// then builds the control. If the service returns null, the page state is left as it is.
        /// </summary>
        async Task LoadWorkCalendar(long workCalendarId)
        {
            try
            {
                workCalendar = await workCalendarsBL.GetWorkCalendarByIdAsync(workCalendarId);

                if(workCalendar != null)
                {
                    EntryNameText = workCalendar.Name;
                    daysOfYear = workCalendar.CalendarDays;
                    // A calendar older than last year is not among the three offered years, so the
                    // list is replaced by its year alone. Example: current year Y and calendar
                    // year Y-3 give a one-item list with Y-3.
                    if((DateTime.Now.Year - 1)> workCalendar.Year)
                    {
                        PickerYearItemsSource.Clear();
                        PickerYearItemsSource.Add(workCalendar.Year.ToString());
                    }
                    // year must be set before PickerYearSelectedItem so ChangeYear sees no change
                    // and skips its confirmation.
                    year = workCalendar.Year;
                    PickerYearSelectedItem = workCalendar.Year.ToString();
                    EntryAssignedUsersText = GetUsersNames(workCalendar.AssignedUserIds);
                    // Shares the calendar's own list; later selections replace the reference
                    // rather than editing it.
                    assignedUsersTemp = workCalendar.AssignedUserIds;
                    MakeCalendar();
                }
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
        /// Joins the names of known users with ", " in the order of the ids, skipping ids with no
        /// match. Example: ids [3, 7, 9] where only 3 (Alpha) and 9 (Beta) exist give "Alpha,
        /// Beta". Returns the no-users text when users is not loaded or nothing matched.
        /// </summary>
        string GetUsersNames(List<long> _users)
        {
            try
            {
                if (users == null)
                {
                    return AppResources.WorkCalendarPage_NoUsersSelected;
                }

                string names = "";
                foreach(long item in _users)
                {
                    User user = users.FirstOrDefault(f => f.Id == item);

                    if(user != null)
                    {
                        if(names == "")
                        {
                            names = user.Name;
                        }
                        else
                        {
                            names = names + ", " + user.Name;
                        }
                    }
                }

                if (names == "")
                {
                    return AppResources.WorkCalendarPage_NoUsersSelected;
                }
                else
                {
                    return names;
                }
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
        /// Builds a new control for the current year and month with weeks starting on Monday, over
        /// the shared daysOfYear list, and hands it to the view to display.
        /// </summary>
        void MakeCalendar()
        {
            try
            {
                Calendar = new ChronosCalendar(year, month, DayOfWeek.Monday, daysOfYear);
                AddCalendarControl.Invoke(Calendar);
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
        /// Handles the selection page's reply: shows the chosen names and keeps the ids for the
        /// next save.
        /// </summary>
        async Task UpdateAssignedUsers(List<long> selectedUsers)
        {
            try
            {
                CanExecute = false;

                // Removed first so later messages with this name no longer reach this page.
                MessagingCenter.Unsubscribe<WorkCalendarSelectUsersViewModel, List<long>>(this, "WorkCalendar_UpdateAssignedUsers");

                EntryAssignedUsersText = GetUsersNames(selectedUsers);
                assignedUsersTemp = selectedUsers;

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

        /// <summary>
        /// Finds each entry's weekday from its day number within year.
        /// </summary>
        private void PutWeekendsInList( bool NOworkingweekends) {
            try
            {
                foreach (WorkCalendarDay item in daysOfYear)
                {
                    // DayOfYear is one-based: entry 1 is 1 January, and entry 32 gives 1 January
                    // plus 31 days, which is 1 February.
                    DateTime dt=new DateTime(year, 1, 1).AddDays(item.DayOfYear - 1);

                    if(dt.DayOfWeek==DayOfWeek.Saturday || dt.DayOfWeek == DayOfWeek.Sunday)
                    {
                        if (NOworkingweekends)
                        {
                            item.TypeOfDay = (int)EWorkCalendarDayType.NonWorkingDay;
                        }
                        else
                        {
                            item.TypeOfDay = (int)EWorkCalendarDayType.WorkingDay;
                        }
                    }
                }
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
        /// Rebuilds the control for the picked month. The previous CanExecute is restored because
        /// this can run during appearing, while commands must stay disabled.
        /// </summary>
        async Task ChangeMonth()
        {
            bool previousCanExecute = CanExecute;
            try
            {
                CanExecute = false;

                month = PickerMonthSelectedIndex+1;

                // Index -1 (no selection) gives month 0; a null daysOfYear means setup has not
                // reached the day list yet.
                if (month == 0 || year == 0 || daysOfYear == null)
                {
                    return;
                }

                MakeCalendar();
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
                CanExecute = previousCanExecute;
            }
        }

        /// <summary>
        /// Asks before switching years, because the day entries are numbered within a single year.
        /// Confirming starts an empty list for the new year; cancelling puts the picker back on the
        /// current year.
        /// </summary>
        async Task ChangeYear()
        {
            try
            {
                CanExecute = false;

                // Equal years mean the change came from code that already set year, so nothing is
                // asked.
                if(PickerYearSelectedItem == null || int.Parse(PickerYearSelectedItem.ToString()) == year)
                {
                    return;
                }

                if(await UserDialogs.Instance.ConfirmAsync(AppResources.WorkCalendarPage_YearChange,AppResources.Alert_Warning, AppResources.Ok, AppResources.Cancel))
                {
                    year = int.Parse(PickerYearSelectedItem.ToString());

                    if(month == 0 || year == 0 || daysOfYear == null)
                    {
                        return;
                    }

                    // Entries are replaced rather than kept, since day numbers fall on different
                    // weekdays in another year.
                    daysOfYear = new List<WorkCalendarDay>();

                    MakeCalendar();

                    YearUnfocus.Invoke();
                }
                else
                {
                    // Re-entering the setter with the old year makes ChangeYear see no change, so
                    // the dialog is not shown again.
                    PickerYearSelectedItem = year.ToString();
                    YearUnfocus.Invoke();
                }
                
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

        /// <summary>
        /// Applies the picked day type to the current control; the picked item's Id becomes the day
        /// type.
        /// </summary>
        async Task ChangeDayType()
        {
            bool previousCanExecute = CanExecute;
            try
            {
                CanExecute = false;

                // Nothing is applied before a control exists or while the picker has no selection.
                if(Calendar == null || PickerDayTypeSelectedIndex == -1)
                {
                    return;
                }

                CalendarDayType calendarDay = PickerDayTypeItemsSource[PickerDayTypeSelectedIndex];

                Calendar.TypeDay = (EWorkCalendarDayType)calendarDay.Id;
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
                // Restores the earlier state for the same reason as ChangeMonth, since this can
                // also run during setup.
                CanExecute = previousCanExecute;
            }
        }
        #endregion
    }
}
