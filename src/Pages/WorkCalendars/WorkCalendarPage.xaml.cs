/*
 * A Xamarin.Forms page for creating or editing a work calendar, made up of a name, a year,
 * assigned users and a list of typed days shown in a ChronosCalendar component. The edit
 * constructor loads an existing calendar through the work calendars business layer. The create
 * constructor starts empty on today's month and year. Month, year and day-type pickers rebuild or
 * reconfigure the calendar, which is built from the shared daysOfYear list. Saving checks the name
 * for duplicates against the list passed in, then adds or updates the calendar and raises
 * WorkCalendarModifiedEvent. Save-and-continue raises that event later, when the page disappears.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.Pages.WorkCalendars
{
    public partial class WorkCalendarPage : ContentPage
    {
        /// <summary>
        /// Full user list, used by GetUsersNames to turn ids into names; it stays null until
        /// LoadUsersAsync completes.
        /// </summary>
        public List<User> _users { get; set; }
        private Components.ChronosCalendar Calendar;
        GlobalVariables _gv;
        WorkCalendar _workCalendar;
        /// <summary>
        /// Day entries for the selected year; passed to each ChronosCalendar built by MakeCalendar,
        /// stored on the model when saving, and replaced by an empty list when the year changes.
        /// </summary>
        List<WorkCalendarDay> daysOfYear;
        List<WorkCalendar> _workCalendars;
        private int year;
        private int month;
        /// <summary>
        /// Id given to the edit constructor, zero in create mode; HandleDelete_Clicked deletes by
        /// this value.
        /// </summary>
        private long _workCalendarId = 0;
        /// <summary>
        /// Set by save-and-continue so OnDisappearing raises WorkCalendarModifiedEvent once, since
        /// that path does not raise it directly.
        /// </summary>
        private bool _somethingSaved = false;
        /// <summary>
        /// Pending assigned user ids from the selection page; copied onto the model only when
        /// saving.
        /// </summary>
        private List<long> _assignedUsersTemp;

        public event EventHandler WorkCalendarModifiedEvent;

        #region CommandPage
       
        /// <summary>
        /// Create mode. Initialize runs synchronously up to its first await, so LoadMonths and
        /// LoadYears have already set month and year by the time MakeCalendar builds the calendar
        /// here.
        /// </summary>
        public WorkCalendarPage(List<WorkCalendar> workCalendars)
        {
            
            InitializeComponent();
            Initialize(0);
            MakeCalendar();
            ChangeSaveAndContinueElementsVisibility(true);
            _workCalendars = workCalendars;
        }

        /// <summary>
        /// Edit mode. _workCalendars is set before Initialize starts, and no calendar is built
        /// here; LoadWorkCalendarAsync builds it once the data arrives.
        /// </summary>
        public WorkCalendarPage(long workCalendarId, List<WorkCalendar> workCalendars)
        {
            InitializeComponent();
            _workCalendarId = workCalendarId;
            _workCalendars = workCalendars;
            Initialize(workCalendarId);
            //Verify which elements should appear
            ChangeSaveAndContinueElementsVisibility(false);
        }

        /// <summary>
        /// Fire-and-forget wrapper around the load that shows the busy indicator while it runs; a
        /// load exception becomes an alert showing its message instead of propagating.
        /// </summary>
        private async void LoadWorkCalendar(long workCalendarId)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                IndicatorPanel.IsVisible = true;
                indicator.IsRunning = true;
            });
            try
            {
                await LoadWorkCalendarAsync(workCalendarId);
            }
            catch (Exception ex)
            {
                await DisplayAlert(Resources.AppResources.Alert_Warning, ex.Message, Resources.AppResources.Alert_Ok);
            }
            Device.BeginInvokeOnMainThread(() =>
            {
                IndicatorPanel.IsVisible = false;
                indicator.IsRunning = false;
            });
        }

        private async Task LoadWorkCalendarAsync(long workCalendarId)
        {
            // If no calendar comes back, the form keeps its defaults and no calendar is built.
            _workCalendar = await _gv.GetWorkCalendarsBL().GetWorkCalendarByIdAsync(workCalendarId);
            if (_workCalendar != null)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    //Load the component values
                    //Populate the fields
                    EntryName.Text = _workCalendar.Name;
                    daysOfYear = _workCalendar.CalendarDays;
                    // year is updated before PickerYear.SelectedItem so that
                    // PickerYear_SelectedIndexChanged finds the selected year equal to year and
                    // shows no change prompt.
                    year = _workCalendar.Year;
                    PickerYear.SelectedItem = _workCalendar.Year.ToString();
                    // Names resolve here because Initialize awaits LoadUsers before it starts this
                    // load.
                    EntryAssignedUsers.Text = GetUsersNames(_workCalendar.AssignedUserIds);
                    _assignedUsersTemp = _workCalendar.AssignedUserIds;
                    MakeCalendar();
                });

            }
        }

        /// <summary>
        /// Edit mode shows the delete area and locks the year. Because LoadWorkCalendar is async
        /// void, this runs as soon as the load has started, not after it ends.
        /// </summary>
        private void VerifyAfterLoad()
        {
            StackDelete.IsVisible = true;
            PickerYear.IsEnabled = false;
        }

        private void ChangeSaveAndContinueElementsVisibility(Boolean isVisible)
        {
            BtnSaveAndContinue.IsVisible = isVisible;
            LabelSaveAndContinue.IsVisible = isVisible;
        }

        /// <summary>
        /// Order matters: the pickers are filled first, then users are awaited, then any existing
        /// calendar is loaded. The year handler is attached last, so the SelectedIndex set in
        /// LoadYears does not raise the year-change prompt.
        /// </summary>
        private async void Initialize(long workCalendarId)
        {
            _gv = GlobalVariables.Instance;
            daysOfYear = new List<WorkCalendarDay>();
            _somethingSaved = false;
            //OnFocus for the first entry
            EntryName.Focus();
            LoadMonths();
            LoadYears();
            LoadWorkCalendarDaysType();
            await LoadUsers(true);

            if (workCalendarId > 0)
            {
                LoadWorkCalendar(workCalendarId);
                VerifyAfterLoad();
            }
            PickerYear.SelectedIndexChanged += PickerYear_SelectedIndexChanged;
        }

        private void MakeCalendar()
        {
            CalendarContainer.Children.Clear();
            // A new component replaces the old one on every call, with Monday as the first day of
            // the week. The day type set on the previous instance is not carried over, which is
            // why callers reapply TypeDay afterwards.
            Calendar = new Components.ChronosCalendar(year, month, DayOfWeek.Monday, daysOfYear);
            CalendarContainer.Children.Add(Calendar);
        }

        /// <summary>
        /// Joins the names of the given ids in list order and skips ids not found in _users; for
        /// ids [3, 7, 9] where 7 is unknown and 3 and 9 map to "A" and "C", the result is "A, C".
        /// Returns an empty string while _users is null.
        /// </summary>
        private string GetUsersNames(List<long> users)
        {
            if (_users == null)
                return "";
            string usersNames = "";
            foreach (long user in users)
            {
                User userFound = _users.Where(f => f.Id == user).FirstOrDefault();
                if (userFound != null)
                {
                    if (usersNames == "")
                        usersNames = userFound.Name;
                    else
                        usersNames += ", " + userFound.Name;
                }
            }
            return usersNames;
        }

        private void HandleAssignedUsersFocused(object sender, FocusEventArgs e)
        {
            // The entry is unfocused right away so it works like a button that opens the selection
            // page instead of taking typed input.
            Device.BeginInvokeOnMainThread(() =>
            {
                EntryAssignedUsers.Unfocus();
            });

            WorkCalendarSelectUsers viewPage = new WorkCalendarSelectUsers(_assignedUsersTemp, _workCalendar);

            viewPage.UsersSelectModifiedEvent += ViewPage_AssignedUsersSelectModifiedEvent;
            Navigation.PushAsync(viewPage);
        }

        private void ViewPage_AssignedUsersSelectModifiedEvent(List<long> selectedAssignedUsers)
        {
            EntryAssignedUsers.Text = GetUsersNames(selectedAssignedUsers);
            _assignedUsersTemp = selectedAssignedUsers;
        }

        /// <summary>
        /// Returns false when the name is empty, or when it matches another calendar's name
        /// exactly. When editing, keeping the calendar's own name passes even though the list
        /// contains it. The alerts are not awaited, so the result returns at once.
        /// </summary>
        private bool CheckData()
        {
            bool checkComplete = true;
            if (string.IsNullOrEmpty(EntryName.Text))
            {
                checkComplete = false;
                DisplayAlert(Resources.AppResources.Alert_Warning, Resources.AppResources.WorkCalendarPage_EnterWorkCalendarName, Resources.AppResources.Alert_Ok);
            }
            else
            {
                if (_workCalendar != null)
                {
                    if (_workCalendar.Name != EntryName.Text && _workCalendars.Where(f => f.Name == EntryName.Text).FirstOrDefault() != null)
                    {
                        checkComplete = false;
                        DisplayAlert(Resources.AppResources.Alert_Warning, Resources.AppResources.WorkCalendarPage_EnterWorkCalendarNameDuplicate, Resources.AppResources.Alert_Ok);
                    }
                }
                //New workcalendar
                else if (_workCalendar == null && _workCalendars.Where(f => f.Name == EntryName.Text).FirstOrDefault() != null)
                {
                    checkComplete = false;
                    DisplayAlert(Resources.AppResources.Alert_Warning, Resources.AppResources.WorkCalendarPage_EnterWorkCalendarNameDuplicate, Resources.AppResources.Alert_Ok);
                }
            }
             
            return checkComplete;
        }

        #endregion

        #region Events
        /// <summary>
        /// Only runs on valid data. It copies the form onto the model (new if none is loaded), adds
        /// it when Id is 0 and updates it otherwise, then notifies listeners and closes the page.
        /// </summary>
        private async void HandleSave_Clicked(object sender, EventArgs e)
        {           
            if (!CheckData())
                return;

            if (_workCalendar == null)
                _workCalendar = new WorkCalendar();
            _workCalendar.Name = EntryName.Text;
            // The picker items are the year strings added in LoadYears, so they parse as integers.
            _workCalendar.Year = Int32.Parse(PickerYear.SelectedItem.ToString());
            _workCalendar.CalendarDays = daysOfYear;
            _workCalendar.AssignedUserIds = _assignedUsersTemp;
            // New work calendar
            if (_workCalendar.Id == 0)
            {
                await _gv.GetWorkCalendarsBL().AddWorkCalendarAsync(_workCalendar);
            }
            else
            {
                await _gv.GetWorkCalendarsBL().UpdateWorkCalendarAsync(_workCalendar);
            }

            // Raised before popping so the listener can refresh its list.
            WorkCalendarModifiedEvent?.Invoke(this, null);
            Navigation. PopAsync();
        }

        /// <summary>
        /// Saves like HandleSave_Clicked but stays on the page. Afterwards it resets the name,
        /// users and model so the next save creates a new calendar.
        /// </summary>
        private async void HandleSaveAndContinue_Clicked(object sender, EventArgs e)
        {
            if (!CheckData())
                return;
            GlobalVariables _gv = GlobalVariables.Instance;
            //update work calendar before save and continue
            if (_workCalendar == null)
                _workCalendar = new WorkCalendar();
            _workCalendar.Name = EntryName.Text;
            _workCalendar.Year = Int32.Parse(PickerYear.SelectedItem.ToString());
            _workCalendar.CalendarDays = daysOfYear;
            _workCalendar.AssignedUserIds = _assignedUsersTemp;
            // New work calendar
            if (_workCalendar.Id == 0)
            {
                await _gv.GetWorkCalendarsBL().AddWorkCalendarAsync(_workCalendar);
            }
            else
            {
                await _gv.GetWorkCalendarsBL().UpdateWorkCalendarAsync(_workCalendar);
            }
            //Success, clear the form
            EntryName.Text = "";
            EntryAssignedUsers.Text = "";
            // With _workCalendar null, the next save takes the create path. daysOfYear, year and
            // month are left as they are, so the next calendar starts from them.
            _workCalendar = null;
            _assignedUsersTemp = null;
            EntryName.Focus();
            // Defers the modified event to OnDisappearing.
            _somethingSaved = true;
            await DisplayAlert(Resources.AppResources.Alert_Informative, Resources.AppResources.WorkCalendarPage_SaveSuccessfully, Resources.AppResources.Alert_Ok);
        }

        private async void HandleDelete_Clicked(object sender, EventArgs e)
        {
            // Deletes only after the user confirms. Any exception from the delete is shown with
            // the not-empty message.
            if (await DisplayAlert(Resources.AppResources.Alert_Warning, Resources.AppResources.WorkCalendarPage_AllInformationWillBeDeleted, Resources.AppResources.Proceed, Resources.AppResources.Cancel))
            {
                try
                {                   
                    await _gv.GetWorkCalendarsBL().DeleteWorkCalendarAsync(_workCalendarId);
                    WorkCalendarModifiedEvent?.Invoke(this, null);
                    Navigation.PopAsync();
                }
                catch 
                {
                    await DisplayAlert(Resources.AppResources.Alert_Warning, Resources.AppResources.WorkCalendarPage_IsNotEmpty, Resources.AppResources.Ok);
                }                   
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("WorkCalendarPage", "workcalendars");
        }

        protected override void OnDisappearing()
        {
            // Fires the deferred notification only if save-and-continue stored something, then
            // clears the flag so it fires once.
            if (_somethingSaved)
            {
                WorkCalendarModifiedEvent?.Invoke(this, null);
                _somethingSaved = false;
            }
            base.OnDisappearing();
        }

        /// <summary>
        /// Wraps the user load with the busy indicator when showIndicator is true. Unlike
        /// LoadWorkCalendar, it does not catch exceptions, so they reach the caller.
        /// </summary>
        private async Task LoadUsers(bool showIndicator)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (showIndicator)
                {
                    IndicatorPanel.IsVisible = true;
                    indicator.IsRunning = true;
                }
            });
            await LoadUsersAsync();

            Device.BeginInvokeOnMainThread(() =>
            {
                if (showIndicator)
                {
                    IndicatorPanel.IsVisible = false;
                    indicator.IsRunning = false;
                }
            });
        }

        private async Task LoadUsersAsync()
        {
            _users = await _gv.GetUsersBL().GetAllAsync();
        }

        private void LoadMonths()
        {
            PickerMonth.Items.Add(EMonths.JANUARY.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.FEBRUARY.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.MARCH.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.APRIL.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.MAY.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.JUNE.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.JULY.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.AUGUST.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.SEPTEMBER.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.OCTOBER.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.NOVEMBER.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.DECEMBER.ToFriendlyString());
            // SelectedIndex is zero-based while month is one-based; for March the index is 2 and
            // month is 3.
            PickerMonth.SelectedIndex = DateTime.Today.Month - 1;
            month = DateTime.Today.Month;
        }

        private void LoadYears()
        {
            // Offers three years, the previous, current and next, and selects the current one at
            // index 1.
            year = DateTime.Today.Year;
            PickerYear.Items.Add((year - 1).ToString());
            PickerYear.Items.Add(year.ToString());
            PickerYear.Items.Add((year + 1).ToString());
            PickerYear.SelectedIndex = 1;
        }

        private void LoadWorkCalendarDaysType()
        {
            // The picker shows each item's Value property; items are CalendarDayType objects whose
            // Id is read in PickerDayType_SelectedIndexChanged.
            PickerDayType.ItemsSource = EWorkCalendarDayTypeExtension.ListOfDayTypes();
            PickerDayType.ItemDisplayBinding = new Binding("Value");
            PickerDayType.SelectedIndex = 0;
        }

        private void PickerDayType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Calendar is null until MakeCalendar has run, for example while the edit page is
            // still loading.
            if (Calendar is null)
                return;
            CalendarDayType daytype = (CalendarDayType)((RalleLia.Pages.Components.ChronosPicker)sender).SelectedItem;
            Calendar.TypeDay = (EWorkCalendarDayType)daytype.Id;            
        }

        private void SwitchWeekendAsNoWorkingDay_Toggled(object sender, ToggledEventArgs e)
        {
            // Rewrites weekend entries, then rebuilds the calendar so it shows them; the rebuild
            // drops TypeDay, so it is set again from the picker index.
            PutWeekendsInList(e.Value);
            //call to re-calendar
            MakeCalendar();
            Calendar.TypeDay = (EWorkCalendarDayType)PickerDayType.SelectedIndex;
        }

        private void PutWeekendsInList(Boolean NOworkingweekends)
        {
            //recorre la lista 
            foreach (WorkCalendarDay day in daysOfYear)
            {
                // DayOfYear is one-based: 1 maps to January 1 of the selected year and 32 to
                // February 1. Only entries already in the list change; weekend days with no entry
                // are left alone.
                DateTime weekCalendar = new DateTime(year, 1, 1).AddDays((day.DayOfYear) - 1);
                if (weekCalendar.DayOfWeek == DayOfWeek.Saturday || weekCalendar.DayOfWeek == DayOfWeek.Sunday)
                {
                    if (NOworkingweekends==true)
                        day.TypeOfDay = (int)EWorkCalendarDayType.NOWORKINGTIME;
                    else
                        day.TypeOfDay = (int)EWorkCalendarDayType.WEEKEND;
                }
            }
        }

        private void PickerMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            RalleLia.Pages.Components.ChronosPicker picker = (RalleLia.Pages.Components.ChronosPicker)sender;
            // With no selection the index is -1, so month becomes 0 and the guard below skips the
            // rebuild.
            month = picker.SelectedIndex + 1;

            //has the workcalendar completed?
            if (month == 0 || year == 0 || daysOfYear == null)
                return;
            MakeCalendar();
        }

        /// <summary>
        /// Runs only when the chosen year differs from the current one. Confirming clears the day
        /// list, because its days belong to the old year, and rebuilds the calendar. Cancelling
        /// resets the picker.
        /// </summary>
        private async void PickerYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            RalleLia.Pages.Components.ChronosPicker senderyear = (RalleLia.Pages.Components.ChronosPicker)sender;
            if (Int32.Parse(senderyear.SelectedItem.ToString()) != year)
            {
                if (await DisplayAlert(Resources.AppResources.Alert_Warning, Resources.AppResources.WorkCalendarPage_YearChange, Resources.AppResources.Ok, Resources.AppResources.Cancel))
                {
                    //cambia el año
                    year = Int32.Parse(senderyear.SelectedItem.ToString());
                    //has the workcalendar completed?
                    if (month == 0 || year == 0 || daysOfYear == null)
                        return;
                    ///it makes no sense to be here, como cambia el año, no se pueden tener los días cargados en el mismo workcalendar, 
                    ///el calendario del año anterior está en el anterior workcalendar
                    daysOfYear = new List<WorkCalendarDay>();
                    MakeCalendar();
                    PickerYear.Unfocus();
                }
                else
                {
                    // Setting SelectedItem fires this handler again, but the year now matches, so
                    // no second prompt appears.
                    PickerYear.SelectedItem = year.ToString();
                    PickerYear.Unfocus();
                }                
            }            
        }
        #endregion
    }
}
