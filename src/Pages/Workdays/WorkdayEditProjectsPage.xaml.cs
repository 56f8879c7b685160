/*
 * Adds or edits one project work interval inside a workday and writes the result into a
 * ProjectItem. The constructors store the caller's project list, pause list and workday bounds,
 * then LoadData fills the customer, project and task pickers and seeds the controls from either
 * the workday bounds (add) or the existing item (edit). Picking a customer reloads that customer's
 * projects. The OK toolbar action builds start and end times from the pickers and checks them in
 * IsOK: selections, order, overlap with other projects and pauses, and containment in the workday.
 * If they pass, it fills the ProjectItem, raises the subscribed events and pops the page, so
 * subscribers read the result from _projectitem. WorkdayItem is a plain data holder for a workday
 * with its pauses and projects.
 */
using RalleLia.BL;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.ChronosApi.Models.MyProjects;
using RalleLia.Helpers;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.Workdays
{
    public partial class WorkdayEditProjectsPage : ContentPage
    {
        /// <summary>
        /// Assigned in LoadData before LoadCustomers and LoadProjects run, because both reach the
        /// business layer through it.
        /// </summary>
        GlobalVariables _gv;
        /// <summary>
        /// Filled by LoadCustomers and used as the customer picker source and to find the edited
        /// item's customer; stays null if the first load fails.
        /// </summary>
        List<GetAllDTO> customers;
        /// <summary>
        /// Projects of the customer currently in effect; LoadProjects replaces this list and the
        /// picker source on each call.
        /// </summary>
        List<ChronosApi.Models.MyProjects.GetByMyCustomerDTO> projects;

        /// <summary>
        /// Intervals already in the workday; IsInWorksList tests against all of them except the one
        /// sharing the edited item's WorkItemId.
        /// </summary>
        List<ProjectItem> _projectList;
        List<PauseItem> _pausesList;
        /// <summary>
        /// The workday bounds seed a new interval, supply exact seconds in SetSecondsToSameWorkday,
        /// and form the range in IsInWorkday.
        /// </summary>
        DateTime _workdayStart;
        DateTime _workdayEnd;

        /// <summary>
        /// Raised with null arguments after a successful save; if both events have subscribers,
        /// both are raised.
        /// </summary>
        public event EventHandler WorkAddedEvent;

        public event EventHandler WorkModifiedEvent;

        /// <summary>
        /// In edit mode this is the caller's own instance, so SelectWorkInformation writes into it
        /// directly; in add mode it is a fresh instance that subscribers read after the event.
        /// </summary>
        public ProjectItem _projectitem { get; set; }

        public WorkdayEditProjectsPage(List<ProjectItem> projectList,
                                        List<PauseItem> pausesList,
                                        DateTime workdayStart, DateTime workdayEnd)
        {
            InitializeComponent();
            InitializeToolBar();
            _projectitem = new ProjectItem();
            _projectList = projectList;
            _pausesList = pausesList;
            _workdayStart = workdayStart;
            _workdayEnd = workdayEnd;
            // LoadData is async void and not awaited, so the constructor returns before the
            // pickers are filled.
            LoadData(true);
        }

        public WorkdayEditProjectsPage(List<ProjectItem> projectList,
                                        List<PauseItem> pausesList,
                                        ProjectItem projectItem,
                                        DateTime workdayStart, DateTime workdayEnd)
        {
            InitializeComponent();
            InitializeToolBar();
            _projectitem = projectItem;
            _projectList = projectList;
            _pausesList = pausesList;
            _workdayStart = workdayStart;
            _workdayEnd = workdayEnd;
            LoadData(false);
        }

        /// <summary>
        /// Order matters: customers load before projects, and in edit mode LoadProjects falls back
        /// to _projectitem.myCustomerId because the customer picker has no selection yet. Handlers
        /// are attached after the initial selections so that seeding the customer does not trigger
        /// a project reload.
        /// </summary>
        private async void LoadData(bool IsNew)
        {
            try
            {
                Waiting(true);
                _gv = GlobalVariables.Instance;

                await LoadCustomers();
                await LoadProjects();
                LoadTasks();

                if (IsNew)
                {
                    TitleAction.Text = AppResources.WorkdayEditProjectsPage_AddAction;
                    PickerStartDate.Date = _workdayStart;
                    // Seconds are dropped here; SetSecondsToSameWorkday restores the exact bound
                    // when the user leaves this minute unchanged.
                    PickerStartTime.Time = new TimeSpan(_workdayStart.TimeOfDay.Hours, _workdayStart.TimeOfDay.Minutes, 0);
                    PickerEndDate.Date = _workdayEnd;
                    PickerEndTime.Time = new TimeSpan(_workdayEnd.TimeOfDay.Hours, _workdayEnd.TimeOfDay.Minutes, 0);
                    PickerCustomer.SelectedIndex = -1;
                    PickerCustomer.SelectedIndexChanged += PickerCustomer_SelectedIndexChanged;
                    PickerProject.SelectedIndex = -1;
                    PickerTask.SelectedIndex = -1;
                    PickerTask.SelectedIndexChanged += PickerTask_SelectedIndexChanged;
                    EntryDescription.Text = "";
                }
                else
                {
                    TitleAction.Text = AppResources.WorkdayEditProjectsPage_EditAction;
                    PickerStartDate.Date = _projectitem.startDate;
                    PickerStartTime.Time = _projectitem.startDate.TimeOfDay;
                    PickerEndDate.Date = _projectitem.endDate;
                    PickerEndTime.Time = _projectitem.endDate.TimeOfDay;

                    // FirstOrDefault yields null when the id is not in the list, which leaves the
                    // picker without a selection.
                    PickerCustomer.SelectedItem = customers.FirstOrDefault(f => f.Id == _projectitem.myCustomerId) ?? null;
                    // Attached after the customer is set, so the project chosen on the next line
                    // is not disturbed by a reload.
                    PickerCustomer.SelectedIndexChanged += PickerCustomer_SelectedIndexChanged;
                    PickerProject.SelectedItem = projects.FirstOrDefault(f => f.Id == _projectitem.projectId) ?? null;

                    // Attached before the task is selected so the handler runs and shows the
                    // description field for Other. It also clears the description for other tasks,
                    // which is why the text is set only afterwards.
                    PickerTask.SelectedIndexChanged += PickerTask_SelectedIndexChanged;
                    // Selection is by display string, so it must match the strings added in
                    // LoadTasks.
                    PickerTask.SelectedItem = _projectitem.taskType.ToFriendlyString();

                    EntryDescription.Text = _projectitem.taskDescription;
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.ErrorException, AppResources.Alert_Ok);
            }
            finally
            {
                Waiting(false);
            }
        }

        /// <summary>
        /// Reloads the project list for the newly chosen customer; the spinner is hidden in finally
        /// even if loading fails.
        /// </summary>
        async void PickerCustomer_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Waiting(true);
                await LoadProjects();
            }
            catch (Exception ex)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.ErrorException, AppResources.Alert_Ok);
            }
            finally
            {
                Waiting(false);
            }
        }

        private void PickerTask_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 3 is Other in the order LoadTasks adds items; only then is the free-text
            // description shown. Any other choice clears the text, so a description is kept only
            // for Other.
            if (PickerTask.SelectedIndex == 3)
            {
                StackOtherDescription.IsVisible = true;
            }
            else
            {
                EntryDescription.Text = "";
                StackOtherDescription.IsVisible = false;
            }
        }

        /// <summary>
        /// Resets the customer and sets both dates to today at midnight; the project, task and
        /// description are left as they are.
        /// </summary>
        public void CleanFields()
        {
            PickerCustomer.SelectedIndex = -1;
            PickerStartDate.Date = DateTime.Today;
            PickerEndDate.Date = DateTime.Today;
            PickerStartTime.Time = new TimeSpan(0, 0, 0);
            PickerEndTime.Time = new TimeSpan(0, 0, 0);
        }

        private async Task LoadCustomers()
        {
            try
            {
                customers = await _gv.GetMyCustomersBL().GetAllAsync();
                PickerCustomer.ItemsSource = customers;
            }
            catch (Exception ex)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.ErrorException, AppResources.Alert_Ok);
            }
        }

        private async Task LoadProjects()
        {
            try
            {
                // Uses the customer picked in the picker if there is one, otherwise the item's
                // stored customer id, which in add mode is whatever a new ProjectItem holds.
                var customerId = _projectitem.myCustomerId;
                var selectedCustomer = PickerCustomer.SelectedItem as GetAllDTO;
                if (selectedCustomer != null)
                    customerId = selectedCustomer.Id;
                projects = await _gv.GetMyProjectsBL().GetByMyCustomerAsync(customerId);
                PickerProject.ItemsSource = projects;
            }
            catch (Exception ex)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.ErrorException, AppResources.Alert_Ok);
            }
        }

        private void LoadTasks()
        {
            // The order here defines the index mapping used by GetTask and
            // PickerTask_SelectedIndexChanged.
            PickerTask.Items.Add((ETaskType.Management).ToFriendlyString());
            PickerTask.Items.Add((ETaskType.Meeting).ToFriendlyString());
            PickerTask.Items.Add((ETaskType.Travel).ToFriendlyString());
            PickerTask.Items.Add((ETaskType.Other).ToFriendlyString());
        }

        private void InitializeToolBar()
        {
            // The single toolbar item runs SelectWorkInformation.
            var closeAction = new ToolbarItem(AppResources.Ok, "", SelectWorkInformation, ToolbarItemOrder.Default, 0);
            ToolbarItems.Add(closeAction);
        }

        /// <summary>
        /// The pickers work to the minute, so when the picked value equals the workday bound at
        /// minute precision, the exact bound with its seconds is returned. Example: workday start
        /// 08:00:37 and picked 08:00 gives 08:00:37, so the interval starts with the workday;
        /// picked 08:01 gives 08:01:00.
        /// </summary>
        private DateTime SetSecondsToSameWorkday(DateTime IntervalDate, DateTime Workday)
        {
            if (IntervalDate.ToString("yyyyMMddHHmm") == Workday.ToString("yyyyMMddHHmm"))
            {
                return Workday;
            }

            return IntervalDate;
        }

        private async void SelectWorkInformation()
        {
            try
            {
                Waiting(true);

                // Date plus TimeOfDay composes the full timestamp from the separate date and time
                // pickers.
                var _workDateStart = SetSecondsToSameWorkday(PickerStartDate.Date + PickerStartTime.Time, _workdayStart);
                var _workDateEnd = SetSecondsToSameWorkday(PickerEndDate.Date + PickerEndTime.Time, _workdayEnd);

                // On a failed check the method returns early, and finally still hides the spinner.
                if (!await IsOK(_workDateStart, _workDateEnd))
                    return;

                _projectitem.startDate = _workDateStart;
                _projectitem.startDateInString = _projectitem.startDate.ToString("g");

                _projectitem.endDate = _workDateEnd;
                _projectitem.endDateInString = _projectitem.endDate.ToString("g");

                // Seconds and milliseconds are stripped from both ends before subtracting, so the
                // duration is whole minutes. Example: 08:00:37 to 09:30:00 becomes 08:00 to 09:30,
                // which is 5400 seconds.
                var d1 = _projectitem.startDate.AddSeconds(_projectitem.startDate.Second * -1);
                d1 = d1.AddMilliseconds(d1.Millisecond * -1);
                var d2 = _projectitem.endDate.AddSeconds(_projectitem.endDate.Second * -1);
                d2 = d2.AddMilliseconds(d2.Millisecond * -1);
                var duration = d2.Subtract(d1);
                _projectitem.Duration = DateUtils.ToReadableString(Convert.ToInt64(duration.TotalSeconds), false);

                _projectitem.durationInSeconds = ((long)duration.TotalSeconds);
                // IsOK has already rejected an empty customer or project selection, so both
                // pickers hold an item here.
                _projectitem.myCustomerId = ((GetAllDTO)PickerCustomer.SelectedItem).Id;
                _projectitem.myCustomerName = ((GetAllDTO)PickerCustomer.SelectedItem).Name;
                _projectitem.projectId = ((GetByMyCustomerDTO)PickerProject.SelectedItem).Id;
                _projectitem.projectName = ((GetByMyCustomerDTO)PickerProject.SelectedItem).Name;
                // GetTask yields null when no task is selected.
                _projectitem.taskType = GetTask();
                _projectitem.taskDescription = EntryDescription.Text;

                _projectitem.taskTypeDescriptor = _projectitem.taskType.ToFriendlyString();
                _projectitem.Image = _projectitem.taskType.GetImageFile();

                if (WorkAddedEvent != null)
                {
                    WorkAddedEvent(this, null);
                }
                if (WorkModifiedEvent != null)
                {
                    WorkModifiedEvent(this, null);
                }

                // Returns to the previous page after the subscribers have read the updated item.
                Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.ErrorException, AppResources.Alert_Ok);
            }
            finally
            {
                Waiting(false);
            }
        }

        /// <summary>
        /// Maps the picker index back to the enum in LoadTasks order; -1 or any other index yields
        /// null.
        /// </summary>
        public ETaskType? GetTask()
        {
            switch (PickerTask.SelectedIndex)
            {
                case 0:
                    return ETaskType.Management;

                case 1:
                    return ETaskType.Meeting;

                case 2:
                    return ETaskType.Travel;

                case 3:
                    return ETaskType.Other;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, which shows its own alert; the user
        /// therefore sees one message per attempt.
        /// </summary>
        private async Task<bool> IsOK(DateTime workDateStart, DateTime workDateEnd)
        {
            if (PickerCustomer.SelectedIndex == -1)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.WorkdayEditProjectsPage_ErrorNoCustomer, AppResources.Alert_Ok);
                return false;
            }

            if (PickerProject.SelectedIndex == -1)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.WorkdayEditProjectsPage_ErrorNoProject, AppResources.Alert_Ok);
                return false;
            }

            // Equal start and end is rejected, so a zero-length interval never passes.
            if (workDateStart >= workDateEnd)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.WorkdayEditProjectsPage_ErrorStartEndDate, AppResources.Alert_Ok);
                return false;
            }

            if (IsInWorksList(workDateStart, workDateEnd))
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.WorkdayEditProjectsPage_ErrorDateInInterval, AppResources.Alert_Ok);
                return false;
            }

            if (IsInPausesList(workDateStart, workDateEnd))
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.WorkdayEditPausesPage_ProjectInPausesInterval, AppResources.Alert_Ok);
                return false;
            }

            if (!IsInWorkday(workDateStart, workDateEnd))
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.WorkdayEditProjectsPage_ErrorDateOutWorkday, AppResources.Alert_Ok);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Milliseconds are stripped so values from the pickers and stored items compare at the
        /// same precision. The first two tests catch an endpoint strictly inside an existing
        /// interval, and the third catches the new interval covering one, including equal bounds.
        /// Touching intervals pass: an existing 09:00–10:00 and a new 10:00–11:00 match none of the
        /// three tests, while 09:30–10:30 matches the first.
        /// </summary>
        private bool IsInWorksList(DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                var _dateTimeStart = dateStart.AddMilliseconds(dateStart.Millisecond * -1);
                var _dateTimeEnd = dateEnd.AddMilliseconds(dateEnd.Millisecond * -1);

                // Excluding the edited item's own WorkItemId stops an edit from colliding with its
                // previous interval.
                var _projects = _projectList.Where(w => w.WorkItemId != _projectitem.WorkItemId).ToList();

                foreach (var p in _projects)
                {
                    var _listDateTimeStart = p.startDate.AddMilliseconds(p.startDate.Millisecond * -1);
                    var _listDateTimeEnd = p.endDate.AddMilliseconds(p.endDate.Millisecond * -1);

                    if ((_dateTimeStart > _listDateTimeStart && _dateTimeStart < _listDateTimeEnd) ||
                        (_dateTimeEnd > _listDateTimeStart && _dateTimeEnd < _listDateTimeEnd) ||
                        (_dateTimeStart <= _listDateTimeStart && _dateTimeEnd >= _listDateTimeEnd))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                // Any exception is reported as an overlap, so the save is refused.
                return true;
            }
        }

        /// <summary>
        /// Uses the same overlap rule as IsInWorksList, but checks every pause, with no item
        /// excluded.
        /// </summary>
        private bool IsInPausesList(DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                var _dateTimeStart = dateStart.AddMilliseconds(dateStart.Millisecond * -1);
                var _dateTimeEnd = dateEnd.AddMilliseconds(dateEnd.Millisecond * -1);

                foreach (var p in _pausesList)
                {
                    var _listDateTimeStart = p.DateStart.AddMilliseconds(p.DateStart.Millisecond * -1);
                    var _listDateTimeEnd = p.DateEnd.AddMilliseconds(p.DateEnd.Millisecond * -1);

                    if ((_dateTimeStart > _listDateTimeStart && _dateTimeStart < _listDateTimeEnd) ||
                        (_dateTimeEnd > _listDateTimeStart && _dateTimeEnd < _listDateTimeEnd) ||
                        (_dateTimeStart <= _listDateTimeStart && _dateTimeEnd >= _listDateTimeEnd))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                return true;
            }
        }

        /// <summary>
        /// Accepts only the four containment results of DateTimeRange.GetIntersectionType, meaning
        /// the interval lies inside the workday or equals it; an exception here returns true and
        /// lets the interval pass.
        /// </summary>
        private bool IsInWorkday(DateTime workStart, DateTime workEnd)
        {
            try
            {
                DateTimeRange workdayRange = new DateTimeRange(_workdayStart, _workdayEnd);
                DateTimeRange rangeToValidate = new DateTimeRange(workStart, workEnd);

                IntersectionType intersectionType = workdayRange.GetIntersectionType(rangeToValidate);

                if (intersectionType == IntersectionType.ContainedInRange ||
                    intersectionType == IntersectionType.ContainedInRangeAndSameStart ||
                    intersectionType == IntersectionType.ContainedInRangeAndSameEnd ||
                    intersectionType == IntersectionType.RangesEqauled)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                return true;
            }
        }

        /// <summary>
        /// Updates the activity indicator through the main thread because it is called from async
        /// continuations and finally blocks.
        /// </summary>
        private void Waiting(bool wait)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                ai.IsRunning = wait;
                aiLayout.IsVisible = wait;
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Logs a screen view each time the page appears, not only on first creation.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("WorkdayEditProjectsPage", "workdays");
        }
    }

    /// <summary>
    /// Data holder for one workday: start and end values each with their own id and flags, a note
    /// to the approver, and the pause and project lists.
    /// </summary>
    public class WorkdayItem
    {
        public long workdayId { get; set; }

        public long startWorkdayId { get; set; }

        public DateTime startWorkday { get; set; }

        public bool startValidate { get; set; }

        public bool startWorkdayKeepPosition { get; set; }

        public long endWorkdayId { get; set; }

        public DateTime endWorkday { get; set; }

        public bool endValidate { get; set; }

        public bool endWorkdayKeepPosition { get; set; }

        public string noteToApprover { get; set; }

        public List<PauseItem> pauses { get; set; }

        public List<ProjectItem> projects { get; set; }
    }
}
