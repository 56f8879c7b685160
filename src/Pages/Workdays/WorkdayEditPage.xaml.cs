/*
 * Lets a user create a new workday or edit an existing one: its start and end times, its pauses
 * and its project work intervals. The constructors choose add or edit mode and start
 * LoadInformation. That method loads the user picker, builds `workdayitem` from either a pending
 * change request or the stored time records plus their work intervals, snapshots it, and then
 * decides edit permission and which panels to show. The pause and project sub-pages receive the
 * shared lists and raise events; the handlers here assign ids, add or replace items and re-bind
 * the lists. Saving compares `workdayitem` with the snapshot as JSON, sends one complete-workday
 * request, and turns each known exception into an alert in the `finally` block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RalleLia.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.ChronosApi.Models.MyProjects;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.ChronosAnalytics;
using RalleLia.Resources;
using System.Globalization;

namespace RalleLia.Pages.Workdays
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkdayEditPage : ContentPage
    {
        /// <summary>
        /// Raised with null event args by SaveWorkdayAsync after a save that had changes. This
        /// event and OnModifiedEvent both fire on every such save, whether the page was opened to
        /// add or to edit.
        /// </summary>
        public event EventHandler OnAddEvent;
        public event EventHandler OnModifiedEvent;
        /// <summary>
        /// Raised by BtnDelete_Clicked once the workday has been deleted, before the page pops
        /// itself.
        /// </summary>
        public event EventHandler OnDeleteEvent;

        /// <summary>
        /// Shared application state: the logged user and their role, the licence, analytics, and
        /// the business-logic accessors used for every server call here.
        /// </summary>
        GlobalVariables _gv;
        /// <summary>
        /// The cell that ViewCell_Tapped last highlighted, kept so that its background can be reset
        /// when another cell is tapped.
        /// </summary>
        ViewCell lastCell;
        /// <summary>
        /// Holds only enabled users. Its order matches PickerUsers.Items, so a picker index and a
        /// list index point to the same user.
        /// </summary>
        private List<ChronosApi.Models.User> _users;
        /// <summary>
        /// Owner of the workday. In add mode it starts at 0 and LoadInformation sets it to the
        /// logged user; permission checks compare it with `_userIdWhoEdit`.
        /// </summary>
        private long _userId;
        /// <summary>
        /// Id of the logged-in user, set in LoadInformation.
        /// </summary>
        private long _userIdWhoEdit;
        private long _workdayId;
        /// <summary>
        /// True in add mode. It skips loading the workday and tasks, enables the user picker, and
        /// turns on the pending-assistance check when the picked user changes.
        /// </summary>
        private bool _isNew;
        /// <summary>
        /// Recomputed near the end of LoadInformation. It decides whether the OK toolbar button is
        /// added.
        /// </summary>
        private bool _CanEdit;
        /// <summary>
        /// Set by LoadWorkdayAsync when either a pending request or stored records were found. If
        /// it stays false, the page warns and pops.
        /// </summary>
        private bool _Exist;
        /// <summary>
        /// True when the workday was built from a change request that is still pending; in that
        /// case only the owner may edit.
        /// </summary>
        private bool _PendingRequest;
        /// <summary>
        /// Running counter that gives loaded pauses local ids. These ids are never sent to the
        /// server; Page_PauseModifiedEvent uses them to find the pause to replace.
        /// </summary>
        private int _pauseItemId = 0;
        /// <summary>
        /// Live model that the pickers, sub-pages and delete handlers change. SaveWorkdayAsync
        /// builds its request from it.
        /// </summary>
        private WorkdayItem workdayitem;
        /// <summary>
        /// Deep copy taken right after loading. HavePendingChanges compares it with `workdayitem`
        /// to decide whether saving needs a server call.
        /// </summary>
        private WorkdayItem workdayitemCopy;
        /// <summary>
        /// Raw stored time records from the last GetByWorkDayAsync call, used only when no pending
        /// request exists.
        /// </summary>
        private List<TimeRecordExtended> records;
        /// <summary>
        /// The most recent pause sub-page is kept in a field so that its event handlers can read
        /// its `_pauseitem` after it raises an event.
        /// </summary>
        WorkdayEditPausesPage workdayeditpausespage;
        /// <summary>
        /// Kept for the same reason as the pause page, so the work handlers can read
        /// `_projectitem`.
        /// </summary>
        WorkdayEditProjectsPage workdayeditprojectspage;

        /// <summary>
        /// Edit-mode constructor. It marks the page as not new and starts loading through
        /// LoadInitialInformation, which returns to the constructor at its first await.
        /// </summary>
        public WorkdayEditPage(long userId, long workdayId)
        {
            InitializeComponent();

            // Chooses the pause and project help texts for each platform. Platforms other than iOS
            // and Android get the iOS texts.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    LabelPauseDescription.Text = AppResources.WorkdayEditPage_PausesDescriptionIOS;
                    LabelProjectDescription.Text = AppResources.WorkdayEditPage_ProjectsDescriptionIOS;
                    break;
                case Device.Android:
                    LabelPauseDescription.Text = AppResources.WorkdayEditPage_PausesDescriptionANDROID;
                    LabelProjectDescription.Text = AppResources.WorkdayEditPage_ProjectsDescriptionANDROID;
                    break;
                default:
                    LabelPauseDescription.Text = AppResources.WorkdayEditPage_PausesDescriptionIOS;
                    LabelProjectDescription.Text = AppResources.WorkdayEditPage_ProjectsDescriptionIOS;
                    break;
            }

            _gv = GlobalVariables.Instance;
            _userId = userId;
            _workdayId = workdayId;
            _isNew = false;

            Title = AppResources.WorkdayEditPage_TitleEdit;

           

            LoadInitialInformation();
        }

        /// <summary>
        /// Add-mode constructor. Ids start at 0 and editing is allowed up front; LoadInformation
        /// later sets the owner to the logged user and recomputes `_CanEdit`.
        /// </summary>
        public WorkdayEditPage()
        {
            InitializeComponent();

            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    LabelPauseDescription.Text = AppResources.WorkdayEditPage_PausesDescriptionIOS;
                    LabelProjectDescription.Text = AppResources.WorkdayEditPage_ProjectsDescriptionIOS;
                    break;
                case Device.Android:
                    LabelPauseDescription.Text = AppResources.WorkdayEditPage_PausesDescriptionANDROID;
                    LabelProjectDescription.Text = AppResources.WorkdayEditPage_ProjectsDescriptionANDROID;
                    break;
                default:
                    LabelPauseDescription.Text = AppResources.WorkdayEditPage_PausesDescriptionIOS;
                    LabelProjectDescription.Text = AppResources.WorkdayEditPage_ProjectsDescriptionIOS;
                    break;
            }
            _gv = GlobalVariables.Instance;
            _userId = 0;
            _workdayId = 0;
            _isNew = true;
            _CanEdit = true;

            Title = AppResources.WorkdayEditPage_TitleAdd;
   
            // Loading continues after the constructor returns, and LoadInformation catches and
            // reports its own failures.
            LoadInformation();
        }

        /// <summary>
        /// Async void wrapper that lets the edit constructor start the awaited load.
        /// </summary>
        private async void LoadInitialInformation()
        {
            await LoadInformation();
        }

        /// <summary>
        /// Called only when `_CanEdit` is true, so read-only pages never get a save button. The OK
        /// button runs SaveWorkdayAsync.
        /// </summary>
        private void InitializeToolBar()
        {
            var confirmButton = new ToolbarItem(AppResources.Ok, "", SaveWorkdayAsync);
            ToolbarItems.Add(confirmButton);
        }

        /// <summary>
        /// Main load sequence: role-based panels, then users, then the workday and its tasks (edit
        /// mode) or empty lists (add mode), then the snapshot, permissions and licence panels. Any
        /// exception shows a generic alert and pops the page.
        /// </summary>
        private async Task LoadInformation()
        {
            try
            {

                Waiting(true);

                _gv = GlobalVariables.Instance;
                _userIdWhoEdit = _gv.LoggedUser.Id;

                // Managers get the user picker but no note to approvers. Everyone else gets the
                // opposite: no user picker, and a note field for the approver.
                if (_gv.LoggedUser.Role == ERole.Manager)
                {
                    StackNoteToApprovers.IsVisible = false;
                }
                else
                {
                    UsersPanel.IsVisible = false;
                    StackNoteToApprovers.IsVisible = true;
                }

                await LoadUsersAsync();
                // Reset before LoadWorkdayAsync, which sets it again if it finds a pending
                // request.
                _PendingRequest = false;
                if (!_isNew)
                {
                    await LoadWorkdayAsync();
                    await LoadTasksAsync();
                }
                else
                {
                    // A new workday belongs to the logged user. Both lists start empty and
                    // non-null so that the sub-pages and the save loops can use them directly.
                    _userId = _gv.LoggedUser.Id;

                    workdayitem = new WorkdayItem();
                    workdayitem.pauses = new List<PauseItem>();
                    PauseList.ItemsSource = null;
                    PauseList.HeightRequest = 0;
                    workdayitem.projects = new List<ProjectItem>();
                    ProjectList.ItemsSource = null;
                    ProjectList.HeightRequest = 0;
                }

                // The snapshot must be taken after all loading, including any unvalidating in
                // LoadWorkdayAsync, and before the user edits anything. Otherwise
                // HavePendingChanges would report the loaded data itself as a change.
                workdayitemCopy = workdayitem.DeepCopy<WorkdayItem>();

                // Permission rule: with a pending request only the owner may edit; without one,
                // managers or the owner may. For example, a manager opening an employee's pending
                // request gets a read-only page.
                _CanEdit = false;

                if (_PendingRequest)
                {
                    if(_userId == _userIdWhoEdit)
                    {
                        _CanEdit = true;
                    }
                }
                else if(_gv.LoggedUser.Role == ERole.Manager | _userId == _userIdWhoEdit)
                {
                    _CanEdit = true;
                }

                if (_CanEdit)
                {
                    // If the start, the end or any pause record is validated, the delete panel is
                    // hidden and the validation notice is shown, even for an existing workday.
                    if (workdayitem.startValidate | workdayitem.endValidate | workdayitem.pauses.Where(w => w.StartValidate | w.EndValidate).ToList().Count > 0)
                    {

                        PanelDelete.IsVisible = false;
                        InfoValidatePanel.IsVisible = true;
                    }
                    else if (!_isNew)
                    {
                        PanelDelete.IsVisible = true;
                    }
                    else
                    {
                        PanelDelete.IsVisible = false;
                    }

                    NoEditPanel.IsVisible = false;
                    InitializeToolBar();
                }
                else
                {
                    // The label is replaced only for users who are neither manager nor owner. In
                    // the pending-request case the panel keeps its default text.
                    if (_gv.LoggedUser.Role != ERole.Manager & _userId != _userIdWhoEdit)
                    {
                        NoEditPanelLabel.Text = AppResources.WorkdayEditPage_NoEditPermission;
                    }

                    PanelDelete.IsVisible = false;
                    NoEditPanel.IsVisible = true;
                }

                // With no licence or a free plan, the project section and its add button are
                // hidden and a premium notice is shown instead; its wording depends on the role.
                if (_gv.Licence == null || _gv.Licence.ProductPlan == EPlanType.Free)
                {
                    StackWorks.IsVisible = false;
                    PremiumInfo.IsVisible = true;
                    addWorkButton.IsVisible = false;
                    PremiumInfoBtn.IsVisible = true;
                    if (_gv.LoggedUser.Role == ERole.Manager)
                    {
                        TextPremium.Text = AppResources.WorkdayEditPage_InfoPremiumManager;
                    }
                    else
                    {
                        TextPremium.Text = AppResources.WorkdayEditPage_InfoPremiumEmployee;
                    }

                }
            }
            catch (Exception)
            {
                // Any failure while loading ends on a generic alert followed by navigating back.
                // The `finally` block still hides the spinner afterwards.
                await DisplayAlert(AppResources.Alert_Warning, AppResources.ErrorException, AppResources.Alert_Ok);
                await Navigation.PopAsync();
            }
            finally
            {
                Waiting(false);

            }
        }

        /// <summary>
        /// Fills `workdayitem` and the start, end and pause controls. A pending change request
        /// takes precedence over the stored records; if neither is found, it warns and pops the
        /// page.
        /// </summary>
        private async Task LoadWorkdayAsync()
        {
            _Exist = false;
            _CanEdit = true;
            workdayitem = new WorkdayItem();

            UpdateTimeRecordsWorkdayDTO updatecompleteworkadyDTO = await _gv.GetTimeRecordBL().GetUpdateCompleteWorkdayPendingRequestByWorkdayId(_workdayId);

            if (updatecompleteworkadyDTO != null)
            {
                _PendingRequest = true;
                _Exist = true;
                // Dates in the request arrive as invariant "yyyyMMddHHmmss" strings. First()
                // throws if the request has no start or end record, and that exception reaches
                // LoadInformation's catch.
                workdayitem.startWorkday = DateTime.ParseExact(updatecompleteworkadyDTO.TimeRecordsList.Where(f => f.Type == ETimeRecordType.StartWorkday).First().LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                workdayitem.startWorkdayId = updatecompleteworkadyDTO.TimeRecordsList.Where(f => f.Type == ETimeRecordType.StartWorkday).First().Id;
                workdayitem.startWorkdayKeepPosition = updatecompleteworkadyDTO.TimeRecordsList.Where(f => f.Type == ETimeRecordType.StartWorkday).First().KeepGeoLocalization;
                workdayitem.startValidate = updatecompleteworkadyDTO.TimeRecordsList.Where(f => f.Type == ETimeRecordType.StartWorkday).First().Validated;

                workdayitem.endWorkday = DateTime.ParseExact(updatecompleteworkadyDTO.TimeRecordsList.Where(f => f.Type == ETimeRecordType.EndWorkday).First().LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                workdayitem.endWorkdayId = updatecompleteworkadyDTO.TimeRecordsList.Where(f => f.Type == ETimeRecordType.EndWorkday).First().Id;
                workdayitem.endWorkdayKeepPosition = updatecompleteworkadyDTO.TimeRecordsList.Where(f => f.Type == ETimeRecordType.EndWorkday).First().KeepGeoLocalization;
                workdayitem.endValidate = updatecompleteworkadyDTO.TimeRecordsList.Where(f => f.Type == ETimeRecordType.EndWorkday).First().Validated;

                workdayitem.workdayId = updatecompleteworkadyDTO.WorkdayId;
                workdayitem.noteToApprover = updatecompleteworkadyDTO.PendingRequestNote;

                List<InsertUpdateTimeRecordDTO> timeRecords;

                // The fixed-width "yyyyMMddHHmmss" strings sort in time order, so ordering by the
                // string orders the pauses and resumes chronologically.
                timeRecords = updatecompleteworkadyDTO.TimeRecordsList.Where(w => w.Type == ETimeRecordType.PauseWorkday | w.Type == ETimeRecordType.ResumeWorkday).OrderBy(o => o.LocalDateInString).ToList();

                List<PauseItem> pauses;
                pauses = new List<PauseItem>();
                PauseItem pause;
                pause = new PauseItem();
                DateTime? startDate = null;
                DateTime? endDate = null;
                // Pairs the records by order. Each pause record opens a new PauseItem, and the
                // resume that follows fills its end and adds it to the list. For example, pause
                // 10:00, resume 10:15, pause 13:00, resume 13:30 gives two items.
                foreach (InsertUpdateTimeRecordDTO f in timeRecords)
                {
                    if (f.Type == ETimeRecordType.PauseWorkday)
                    {
                        _pauseItemId++;
                        pause = new PauseItem();
                        pause.PauseItemId = _pauseItemId;
                        pause.PauseStartMaintainPosition = f.KeepGeoLocalization;
                        pause.TimerecordIdStart = f.Id;
                        // The display string uses the current culture's short date-and-time
                        // pattern ("g"), while DateStart keeps the full parsed value.
                        pause.DateStartstring = DateTime.ParseExact(f.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("g");
                        pause.DateStart = DateTime.ParseExact(f.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                        pause.StartValidate = f.Validated;
                        pause.PauseReason = f.PauseReason;
                        pause.PauseExtraInformation = f.PauseDescription;
                        pause.Image = f.PauseReason.GetImageFile();
                        startDate = DateTime.ParseExact(f.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture) ;
                        // Seconds are dropped from both ends before subtracting, so durations are
                        // counted in whole minutes: 10:00:45 to 10:15:10 becomes 10:00 to 10:15,
                        // which is 900 seconds.
                        startDate = startDate.Value.AddSeconds(startDate.Value.Second * -1);
                    }
                    if (f.Type == ETimeRecordType.ResumeWorkday)
                    {
                        pause.PauseEndMaintainPosition = f.KeepGeoLocalization;
                        pause.TimerecordIdEnd = f.Id;
                        pause.DateEndstring = DateTime.ParseExact(f.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("g");
                        pause.DateEnd = DateTime.ParseExact(f.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                        pause.EndValidate = f.Validated;
                        endDate = DateTime.ParseExact(f.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                        endDate = endDate.Value.AddSeconds(endDate.Value.Second * -1);
                        System.TimeSpan diff1 = endDate.Value.Subtract(startDate.Value);
                        pause.Duration = RalleLia.BL.DateUtils.ToReadableString(Convert.ToInt64(diff1.TotalSeconds));
                        pauses.Add(pause);
                    }

                }
                workdayitem.pauses = pauses;
            }
            else
            {
                DateTime? startDate = null;
                DateTime? endDate = null;
                // No pending request exists, so the workday is rebuilt from its stored time
                // records.
                records = (await _gv.GetTimeRecordBL().GetByWorkDayAsync(_workdayId));

                if (records.Count > 0)
                {
                    // A workday without an end record cannot be edited here: the page warns, pops,
                    // and stops loading.
                    if (records.FirstOrDefault(f => f.Type == ETimeRecordType.EndWorkday) == null) { await DisplayAlert(AppResources.Alert_Warning, AppResources.WorkdayEditPage_WorkdayNotEnded, AppResources.Alert_Ok); await Navigation.PopAsync(); return; }

                    _Exist = true;
                    // Validation flags in this path come from whether ValidationDate is set, not
                    // from a boolean field.
                    workdayitem.startWorkday = records.First(f => f.Type == ETimeRecordType.StartWorkday).LocalTime;
                    workdayitem.startWorkdayId = records.First(f => f.Type == ETimeRecordType.StartWorkday).Id;
                    workdayitem.startValidate = records.First(f => f.Type == ETimeRecordType.StartWorkday).ValidationDate != null;
                    // Stored records carry no keep-position value here, so both switches start on.
                    workdayitem.startWorkdayKeepPosition = true;

                    workdayitem.endWorkday = records.First(f => f.Type == ETimeRecordType.EndWorkday).LocalTime;
                    workdayitem.endWorkdayId = records.First(f => f.Type == ETimeRecordType.EndWorkday).Id;
                    workdayitem.endValidate = records.First(f => f.Type == ETimeRecordType.EndWorkday).ValidationDate != null;
                    workdayitem.workdayId = records.First(f => f.Type == ETimeRecordType.StartWorkday).WorkDayId;
                    workdayitem.endWorkdayKeepPosition = true;
                    // The stored path has no approver note, so the note field starts empty.
                    workdayitem.noteToApprover = "";

                    List<TimeRecordExtended> timeRecords;

                    // Stored pauses are ordered by LocalTime and paired the same way as in the
                    // pending-request branch above.
                    timeRecords = records.Where(w => w.Type == ETimeRecordType.PauseWorkday | w.Type == ETimeRecordType.ResumeWorkday).OrderBy(o => o.LocalTime).ToList();

                    List<PauseItem> pauses;
                    pauses = new List<PauseItem>();
                    PauseItem pause;
                    pause = new PauseItem();
                    foreach (TimeRecordExtended f in timeRecords)
                    {
                        if (f.Type == ETimeRecordType.PauseWorkday)
                        {
                            _pauseItemId++;
                            pause = new PauseItem();
                            pause.PauseItemId = _pauseItemId;
                            pause.PauseStartMaintainPosition = true;
                            pause.TimerecordIdStart = f.Id;
                            pause.DateStartstring = f.LocalDateTimeInString;
                            pause.DateStart = f.LocalTime;
                            pause.StartValidate = f.ValidationDate != null;
                            pause.PauseReason = f.PauseReason;
                            pause.PauseExtraInformation = f.PauseExtraInformation;
                            pause.Image = f.PauseReason.Value.GetImageFile();
                            startDate = f.LocalTime;
                            startDate = startDate.Value.AddSeconds(startDate.Value.Second * -1);
                        }
                        if (f.Type == ETimeRecordType.ResumeWorkday)
                        {
                            pause.PauseEndMaintainPosition = true;
                            pause.TimerecordIdEnd = f.Id;
                            pause.DateEndstring = f.LocalDateTimeInString;
                            pause.DateEnd = f.LocalTime;
                            pause.EndValidate = f.ValidationDate != null;
                            endDate = f.LocalTime;
                            endDate = endDate.Value.AddSeconds(endDate.Value.Second * -1);
                            System.TimeSpan diff1 = endDate.Value.Subtract(startDate.Value);
                            pause.Duration = RalleLia.BL.DateUtils.ToReadableString(Convert.ToInt64(diff1.TotalSeconds));
                            pauses.Add(pause);
                        }

                    }
                    workdayitem.pauses = pauses;
                }
                else
                {
                    // An empty record set leaves `_Exist` false, so the not-exist alert below
                    // follows.
                    workdayitem.pauses = new List<PauseItem>();
                    PauseList.ItemsSource = null;
                    PauseList.HeightRequest = 0;
                }

                startDate = null;

            }

            if (_Exist)
            {
                // Only the owner is offered unvalidation. The first call only checks for validated
                // records; the second clears them on the server and in `workdayitem`, so the
                // pickers below stay unlocked.
                if (_userId == _userIdWhoEdit)
                {
                    if (await RecordsValidated(false))
                    {
                        if (await DisplayAlert(AppResources.Alert_Warning, AppResources.WorkdayEditPage_TimeRecordsValidatedMessage, AppResources.Yes, AppResources.No))
                        {
                            await RecordsValidated(true);
                        }
                    }
                }
            
                EditorNoteToApprovers.Text = workdayitem.noteToApprover;
                PickerStartDate.Date = workdayitem.startWorkday;
                PickerStartTime.Time = workdayitem.startWorkday.TimeOfDay;
                // A validated start record locks and tints its date, time and keep-position
                // controls.
                if (workdayitem.startValidate) { PickerStartDate.IsEnabled = false; PickerStartDate.BackgroundColor = RentariaColors.LightRed; PickerStartTime.IsEnabled = false; PickerStartTime.BackgroundColor = RentariaColors.LightRed; SwitchMaintainPositionStart.IsEnabled = false; }
                SwitchMaintainPositionStart.IsToggled = workdayitem.startWorkdayKeepPosition;
                PickerEndDate.Date = workdayitem.endWorkday;
                PickerEndTime.Time = workdayitem.endWorkday.TimeOfDay;
                SwitchMaintainPositionEnd.IsToggled = workdayitem.endWorkdayKeepPosition;
                // The end record is handled the same way as the start.
                if (workdayitem.endValidate) { PickerEndDate.IsEnabled = false; PickerEndDate.BackgroundColor = RentariaColors.LightRed; PickerEndTime.IsEnabled = false; PickerEndTime.BackgroundColor = RentariaColors.LightRed; SwitchMaintainPositionEnd.IsEnabled = false; }

                PauseList.ItemsSource = workdayitem.pauses;
                // The list is sized to its content: for example, 3 pauses with a 60-unit RowHeight
                // gives a height of 180.
                PauseList.HeightRequest = workdayitem.pauses.Count > 0 ? workdayitem.pauses.Count * PauseList.RowHeight : 0;
            }
            else
            {
                // Reached when there is neither a pending request nor any stored record for this
                // id.
                await DisplayAlert(AppResources.Alert_Warning, AppResources.WorkdayEditPage_NotExistWorkday, AppResources.Alert_Ok);
                await Navigation.PopAsync();
            }
        }

        /// <summary>
        /// With `Validate` false, returns true as soon as any validated start, end or pause record
        /// is found, and changes nothing. With `Validate` true, it unvalidates each validated
        /// record on the server, clears its flag, and returns false. A null `workdayitem` returns
        /// false.
        /// </summary>
        private async Task<bool> RecordsValidated(bool Validate)
        {
            if (workdayitem == null) { return false; }

            if (workdayitem.startValidate | workdayitem.endValidate)
            {
                if (Validate)
                {
                    if (workdayitem.startValidate)
                    {
                        await _gv.GetTimeRecordBL().UnvalidateTimeRecordAsync(workdayitem.startWorkdayId);
                        workdayitem.startValidate = false;
                    }
                    if (workdayitem.endValidate)
                    {
                        await _gv.GetTimeRecordBL().UnvalidateTimeRecordAsync(workdayitem.endWorkdayId);
                        workdayitem.endValidate = false;
                    }
                }
                else
                {
                    return true;
                }
            }

            // Pauses are checked only after the start and end. In check mode, a validated start or
            // end returns early without looking at the pauses.
            foreach (PauseItem p in workdayitem.pauses)
            {
                if (p.StartValidate | p.EndValidate)
                {
                    if (Validate)
                    {
                        if (p.StartValidate)
                        {
                            await _gv.GetTimeRecordBL().UnvalidateTimeRecordAsync(p.TimerecordIdStart);
                            p.StartValidate = false;
                        }
                        if (p.EndValidate)
                        {
                            await _gv.GetTimeRecordBL().UnvalidateTimeRecordAsync(p.TimerecordIdEnd);
                            p.EndValidate = false;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Loads the work intervals, from the pending request or from the stored data, into
        /// `workdayitem.projects` and the project list. With no result, it sets an empty list.
        /// </summary>
        private async Task LoadTasksAsync()
        {
            WorkIntervalsDTO wi = await _gv.GetMyProjectsBL().GetPendingRequestOrWorkintervalByWorkdayIdAsync(_workdayId);

            if(wi != null)
            {
                // The start strings use the fixed "yyyyMMddHHmmss" form, so a string sort is a
                // chronological sort.
                if (wi.workIntervals.Count > 0) { wi.workIntervals = wi.workIntervals.OrderBy(o => o.StartDateInString).ToList(); };
            }

            List<ProjectItem> projectitems = new List<ProjectItem>();

            if (wi != null)
            {
                int i = 0;
                foreach (WorkInterval_shortDTO worinter in wi.workIntervals)
                {
                    ProjectItem pr = new ProjectItem();
                    i++;
                    // Local ids run from 1 to n in sorted order. Page_WorkModifiedEvent finds
                    // items by this id, and Page_WorkAddedEvent continues from the highest one.
                    pr.WorkItemId = i;
                    pr.startDate = DateTime.ParseExact(worinter.StartDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                    pr.startDateInString = DateTime.ParseExact(worinter.StartDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("g");
                    pr.endDate = DateTime.ParseExact(worinter.EndDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                    pr.endDateInString = DateTime.ParseExact(worinter.EndDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("g");
                    pr.durationInSeconds = worinter.DurationInSeconds;
                    // The duration comes straight from the server's seconds and is not recomputed
                    // from the dates.
                    pr.Duration = RalleLia.BL.DateUtils.ToReadableString(Convert.ToInt64(worinter.DurationInSeconds));
                    pr.Image = ETaskTypeTypeExtension.GetImageFile(worinter.TaskType);
                    pr.taskType = worinter.TaskType;
                    pr.taskDescription = worinter.TaskDescription;
                    pr.taskTypeDescriptor = worinter.TaskTypeDescriptor;
                    pr.projectId = worinter.ProjectId;
                    pr.projectName = worinter.ProjectName;
                    pr.myCustomerId = worinter.MyCustomerId;
                    pr.myCustomerName = worinter.MyCustomerName;
                    projectitems.Add(pr);
                }
   

                workdayitem.projects = projectitems;
                ProjectList.ItemsSource = projectitems;
                ProjectList.HeightRequest = projectitems.Count * ProjectList.RowHeight;
            }
            else
            {
                workdayitem.projects = new List<ProjectItem>();
                ProjectList.ItemsSource = null;
                ProjectList.HeightRequest = 0;
            }

        }

        /// <summary>
        /// Fills the user picker with enabled users. The selected index is the position of
        /// `_userId` (-1 when not found), and the picker can only be changed in add mode.
        /// </summary>
        private async Task LoadUsersAsync()
        {
            _users = await _gv.GetUsersBL().GetAllAsync();

            _users = _users.Where(w => w.Disabled == false).ToList();

            if (_users != null)
            {
                // The picker is changed on the main thread because this code runs after an await.
                Device.BeginInvokeOnMainThread(() =>
                {
                    PickerUsers.Items.Clear();

                    foreach (ChronosApi.Models.User u in _users)
                    {
                        PickerUsers.Items.Add(u.ToString());
                    }

                    PickerUsers.SelectedIndex = _users.FindIndex(f => f.Id == _userId);
                    PickerUsers.IsEnabled = _isNew;
                });
            }
        }

        /// <summary>
        /// Validates with IsOK, skips the server call when nothing changed, and otherwise sends the
        /// whole workday and raises the page's events. Every path, including an early return,
        /// reaches `finally`, which shows the alert for `codeException` (none for 0) and hides the
        /// spinner.
        /// </summary>
        private async void SaveWorkdayAsync()
        {
            int codeException = 0;

            try
            {
                Waiting(true);

                if (!await IsOK()) { return; }

                // HavePendingChanges also copies the picker values into `workdayitem`, so it must
                // run before the request is built.
                if (HavePendingChanges())
                {
                    
                    // Records are sent in this order: start, then each pause followed by its
                    // resume in list order, then end. Loaded items carry their server ids; the ids
                    // of new items are whatever the sub-pages set.
                    List<InsertUpdateTimeRecordDTO> timerecords = new List<InsertUpdateTimeRecordDTO>();

                    InsertUpdateTimeRecordDTO start = new InsertUpdateTimeRecordDTO();
                    start.Id = workdayitem.startWorkdayId;
                    start.KeepGeoLocalization = workdayitem.startWorkdayKeepPosition;
                    start.LocalDateInString = workdayitem.startWorkday.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                    start.Type = ETimeRecordType.StartWorkday;
                    start.PauseDescription = "";
                    timerecords.Add(start);

                    foreach (PauseItem p in workdayitem.pauses)
                    {
                        InsertUpdateTimeRecordDTO pauseStart = new InsertUpdateTimeRecordDTO();
                        pauseStart.Id = p.TimerecordIdStart;
                        pauseStart.KeepGeoLocalization = p.PauseStartMaintainPosition;
                        pauseStart.LocalDateInString = p.DateStart.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                        pauseStart.PauseDescription = p.PauseExtraInformation;                        
                        // `.Value` requires each pause to have a reason; if any is missing, this
                        // throws and ends in the generic error alert (code 22).
                        pauseStart.PauseReason = p.PauseReason.Value;
                        pauseStart.Type = ETimeRecordType.PauseWorkday;
                        timerecords.Add(pauseStart);

                        InsertUpdateTimeRecordDTO pauseEnd = new InsertUpdateTimeRecordDTO();
                        pauseEnd.Id = p.TimerecordIdEnd;
                        pauseEnd.KeepGeoLocalization = p.PauseEndMaintainPosition;
                        pauseEnd.LocalDateInString = p.DateEnd.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                        pauseEnd.PauseDescription = "";
                        pauseEnd.Type = ETimeRecordType.ResumeWorkday;
                        timerecords.Add(pauseEnd);
                    }

                    InsertUpdateTimeRecordDTO end = new InsertUpdateTimeRecordDTO();
                    end.Id = workdayitem.endWorkdayId;
                    end.KeepGeoLocalization = workdayitem.endWorkdayKeepPosition;
                    end.LocalDateInString = workdayitem.endWorkday.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                    end.Type = ETimeRecordType.EndWorkday;
                    end.PauseDescription = "";
                    timerecords.Add(end);

                                        
                    // Only the ids, dates, task type and description are filled in. Names,
                    // descriptor and duration are sent empty or zero.
                    List<WorkInterval_shortDTO> workintervals = new List<WorkInterval_shortDTO>();

                    foreach (ProjectItem p in workdayitem.projects)
                    {
                        WorkInterval_shortDTO w = new WorkInterval_shortDTO();
                        w.ProjectId = p.projectId;
                        w.StartDateInString = p.startDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                        w.EndDateInString = p.endDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                        w.TaskType = p.taskType.Value;
                        w.TaskDescription = p.taskDescription;
                        w.MyCustomerId = p.myCustomerId;
                        w.MyCustomerName = "";
                        w.ProjectName = "";
                        w.DurationInSeconds = 0;
                        w.TaskTypeDescriptor = "";
                        workintervals.Add(w);
                    }

                    UpdateTimeRecordsWorkdayWithWorkIntervalDTO UpdateTimeRecordsWorkdayWithWorkIntervalDTO = new UpdateTimeRecordsWorkdayWithWorkIntervalDTO();
                    // The owner is found by matching a user's Name to the picker's selected text.
                    UpdateTimeRecordsWorkdayWithWorkIntervalDTO.UserId = _users.FirstOrDefault(f => f.Name == (string)PickerUsers.SelectedItem).Id;
                    UpdateTimeRecordsWorkdayWithWorkIntervalDTO.WorkdayId = workdayitem.workdayId;
                    UpdateTimeRecordsWorkdayWithWorkIntervalDTO.PendingRequestNote = workdayitem.noteToApprover;
                    UpdateTimeRecordsWorkdayWithWorkIntervalDTO.TimeRecordsList = timerecords;
                    UpdateTimeRecordsWorkdayWithWorkIntervalDTO.WorkIntervals = workintervals;


                    // One call sends the complete workday. The rule violations it reports arrive
                    // as the typed exceptions caught below.
                    await _gv.GetTimeRecordBL().InsertUpdateCompleteWorkdayWithWorkintervalsAsync(UpdateTimeRecordsWorkdayWithWorkIntervalDTO);

                    if (_gv.LoggedUser.Role == ERole.Manager)
                    {
                        await DisplayAlert(AppResources.Alert_Informative, AppResources.WorkdayEditPage_SavedSuccesfullyManager, AppResources.Alert_Ok);
                    }
                    else
                    {
                        await DisplayAlert(AppResources.Alert_Informative, AppResources.WorkdayEditPage_SavedSuccesfullyEmployee, AppResources.Alert_Ok);
                    }

                    if (OnModifiedEvent != null)
                        OnModifiedEvent(this, null);

                    if (OnAddEvent != null)
                        OnAddEvent(this, null);
                }

                // Reached after a successful save, and also when nothing changed, in which case no
                // request is sent and no event is raised.
                await Navigation.PopAsync();
            }
            catch (DateAfterNextTimeRecordException)
            {
                codeException = 1;
            }
            catch (DateBeforePriorTimeRecordException)
            {
                codeException = 2;
            }
            catch (PauseLaterResumeException)
            {
                codeException = 3;
            }
            catch (ResumePriorPauseException)
            {
                codeException = 4;
            }
            catch (DateOverlapsPausesException)
            {
                codeException = 5;
            }
            catch (DateOverlapsNextWorkDayException)
            {
                codeException = 6;
            }
            catch (StartDateLaterEndDateException)
            {
                codeException = 7;
            }
            catch (EndDateBeforeStartDateException)
            {
                codeException = 8;
            }
            catch (DateOutWorkdayException)
            {
                codeException = 9;
            }
            catch (FutureDateException)
            {
                codeException = 10;
            }
            catch (DateOverlapsPreviousWorkdayException)
            {
                codeException = 11;
            }
            catch (InvalidDateOperationException)
            {
                codeException = 12;
            }
            catch (NoInternetConnectionException)
            {
                // A missing connection is reported through the application's main page.
                // `codeException` stays 0, so `finally` adds no second alert.
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.ExceptionInternetConnection, AppResources.Alert_Ok);
                });
            }
            catch(NewWorkdayOverlapsWithaRequestedHolidayException)
            {
                codeException = 13;
            }
            catch (ProjectDateOverlapsPauseException)
            {
                codeException = 14;
            }
            catch (ProjectStartDateLaterEndException)
            {
                codeException = 15;
            }
            catch (ProjectDateOutOfWorkdayBoundsException)
            {
                codeException = 16;
            }
            catch (PausePriorStartDateException)
            {
                codeException = 17;
            }
            catch (PauseLaterEndDateException)
            {
                codeException = 18;
            }
            catch (ResumePriorStartDateException)
            {
                codeException = 19;
            }
            catch (ResumeLaterEndDateException)
            {
                codeException = 20;
            }
            catch (UserNotBelongCustomerException)
            {
                codeException = 21;
            }
            catch (Exception)
            {
                codeException = 22;
            }
            finally
            {
                // Alerts are shown here rather than in each catch, so that one place turns each
                // code into its message. Code 0 (success, early return or no connection) shows
                // nothing.
                switch (codeException)
                {
                    case 1:
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_DateAfterNextTimeRecordException, AppResources.Alert_Ok);
                        break;
                    case 2:
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_DateBeforePriorTimeRecordException, AppResources.Alert_Ok);
                        break;
                    case 3:
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_PauseLaterResumeException, AppResources.Alert_Ok);
                        break;
                    case 4:
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_ResumePriorPauseException, AppResources.Alert_Ok);
                        break;
                    case 5:
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_DateOverlapsPausesException, AppResources.Alert_Ok);
                        break;
                    case 6:
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_DateOverlapsNextWorkDayException, AppResources.Alert_Ok);
                        break;
                    case 7:
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_StartDateLaterEndDateException, AppResources.Alert_Ok);
                        break;
                    case 8:
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_EndDateBeforeStartDateException, AppResources.Alert_Ok);
                        break;
                    case 9:
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_DateOutWorkdayException, AppResources.Alert_Ok);
                        break;
                    case 10:
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_FutureDateException, AppResources.Alert_Ok);
                        break;
                    case 11:
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordEdit_DateOverlapsPreviousWorkdayException, AppResources.Alert_Ok);
                        break;
                    case 12:
                        await DisplayAlert(AppResources.Alert_Informative, AppResources.TimeRecordEdit_InvalidDate, AppResources.Alert_Ok);
                        break;
                    case 13:
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordPanel_NewWorkdayOverlapsWithaRequestedHolidayException, AppResources.Ok);
                        break;
                    case 14:
                        await DisplayAlert(AppResources.Alert_Informative, AppResources.WorkdayEditPausesPage_ProjectInPausesInterval, AppResources.Alert_Ok);
                        break;
                    case 15:
                        await DisplayAlert(AppResources.Alert_Informative, AppResources.WorkdayEditProjectsPage_ErrorStartEndDate, AppResources.Alert_Ok);
                        break;
                    case 16:
                        await DisplayAlert(AppResources.Alert_Informative, AppResources.WorkdayEditPage_ProjectDateOutOfWorkdayBounds, AppResources.Alert_Ok);
                        break;
                    case 17:
                        await DisplayAlert(AppResources.Alert_Informative, AppResources.WorkdayEditPage_PausePriorStartDate, AppResources.Alert_Ok);
                        break;
                    case 18:
                        await DisplayAlert(AppResources.Alert_Informative, AppResources.WorkdayEditPage_PauseLaterEndDate, AppResources.Alert_Ok);
                        break;
                    case 19:
                        await DisplayAlert(AppResources.Alert_Informative, AppResources.WorkdayEditPage_ResumePriorStartDate, AppResources.Alert_Ok);
                        break;
                    case 20:
                        await DisplayAlert(AppResources.Alert_Informative, AppResources.WorkdayEditPage_ResumeLaterEndDate, AppResources.Alert_Ok);
                        break;
                    case 21:
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.WorkdayEditPage_UserDisabled, AppResources.Alert_Ok);
                        break;
                    case 22:
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordPanel_ErrorRegisteringTimeRecord, AppResources.Alert_Ok);
                        break;
                }

                Waiting(false);
            }
        }

        /// <summary>
        /// Checks that a user is selected and that the combined start date and time is strictly
        /// before the end. For example, 08:00 to 08:00 on the same day is rejected.
        /// </summary>
        private async Task<bool> IsOK()
        {
            if (_userId == 0 | PickerUsers.SelectedIndex == -1)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.WorkdayEditPage_NoUserSelected, AppResources.Alert_Ok);
                return false;
            }

            if (PickerStartDate.Date + PickerStartTime.Time >= PickerEndDate.Date + PickerEndTime.Time)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.WorkdayEditPage_ErrorStartEndDate, AppResources.Alert_Ok);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the note, the start and end (date plus time) and the keep-position switches into
        /// `workdayitem`, then compares its JSON with the snapshot's. Pause and project edits are
        /// already in `workdayitem`. For example, changing only the note makes the JSON differ, so
        /// the result is true.
        /// </summary>
        private bool HavePendingChanges()
        {
            workdayitem.noteToApprover = EditorNoteToApprovers.Text;
            workdayitem.startWorkday = PickerStartDate.Date + PickerStartTime.Time;
            workdayitem.startWorkdayKeepPosition = SwitchMaintainPositionStart.IsToggled;
            workdayitem.endWorkday = PickerEndDate.Date + PickerEndTime.Time;
            workdayitem.endWorkdayKeepPosition = SwitchMaintainPositionEnd.IsToggled;
         
            var itemJSON = Newtonsoft.Json.JsonConvert.SerializeObject(workdayitem);          
            var itemCopyJSON = Newtonsoft.Json.JsonConvert.SerializeObject(workdayitemCopy);

            return itemJSON != itemCopyJSON;
        }

        /// <summary>
        /// Only managers go on from here: an analytics event is logged and the premium information
        /// page is pushed.
        /// </summary>
        private async void Handle_PremiumInfo(object sender, EventArgs e)
        {

            if (_gv.LoggedUser.Role != ERole.Manager)
            {
                return;
            }

            this.Waiting(true);
            _gv.FirebaseAnalytics.LogEvent("premium_projects", new FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _gv.Licence).Params, "WorkdayEditPage", "Workdays");
            InAppPurchase.PremiumInfoPage premiumInfoPage = new InAppPurchase.PremiumInfoPage(true);
            await Navigation.PushAsync(premiumInfoPage);
            this.Waiting(false);
        }

        /// <summary>
        /// Copies the current start and end from the pickers first, so the pause page checks
        /// against the bounds on screen. The live pause and project lists are passed to it.
        /// </summary>
        private void AddPause_Clicked(object sender, EventArgs e)
        {
            workdayitem.startWorkday = PickerStartDate.Date + PickerStartTime.Time;
            workdayitem.endWorkday = PickerEndDate.Date + PickerEndTime.Time;
            workdayeditpausespage = new WorkdayEditPausesPage(workdayitem.pauses, workdayitem.projects, workdayitem.startWorkday, workdayitem.endWorkday);
            workdayeditpausespage.PauseAddedEvent += Page_PauseAddedEvent;

            Navigation.PushAsync(workdayeditpausespage);
        }
        private void Page_PauseAddedEvent(object sender, EventArgs e)
        {
            // The new local id is the highest existing PauseItemId plus 1, or 1 when the list is
            // empty. For example, ids {1, 3} give 4.
            int i = workdayitem.pauses.Count == 0 ? 0 : workdayitem.pauses.OrderByDescending(o => o.PauseItemId).First().PauseItemId;
            i = i + 1;
            workdayeditpausespage._pauseitem.PauseItemId = i;
            workdayitem.pauses.Add(workdayeditpausespage._pauseitem);

            Device.BeginInvokeOnMainThread(() =>
            {
                // The list shows a date-sorted view, while `workdayitem.pauses` keeps insertion
                // order; the save request uses that list order.
                PauseList.ItemsSource = workdayitem.pauses.OrderBy(o => o.DateStart);
                PauseList.HeightRequest = workdayitem.pauses.Count * PauseList.RowHeight;
            });
        }

        /// <summary>
        /// Opens the pause page for the tapped item with the current workday bounds. Changes come
        /// back through Page_PauseModifiedEvent.
        /// </summary>
        private void PauseList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            workdayitem.startWorkday = PickerStartDate.Date + PickerStartTime.Time;
            workdayitem.endWorkday = PickerEndDate.Date + PickerEndTime.Time;

            PauseItem p = (PauseItem)e.Item;

            workdayeditpausespage = new WorkdayEditPausesPage(workdayitem.pauses, workdayitem.projects, p, workdayitem.startWorkday, workdayitem.endWorkday);
            workdayeditpausespage.PauseModifiedEvent += Page_PauseModifiedEvent;

            Navigation.PushAsync(workdayeditpausespage);
        }

        /// <summary>
        /// The same flow as AddPause_Clicked, for work intervals.
        /// </summary>
        private void AddWork_Clicked(object sender, EventArgs e)
        {
            workdayitem.startWorkday = PickerStartDate.Date + PickerStartTime.Time;
            workdayitem.endWorkday = PickerEndDate.Date + PickerEndTime.Time;
            workdayeditprojectspage = new WorkdayEditProjectsPage(workdayitem.projects, workdayitem.pauses, workdayitem.startWorkday, workdayitem.endWorkday);
            workdayeditprojectspage.WorkAddedEvent += Page_WorkAddedEvent;

            Navigation.PushAsync(workdayeditprojectspage);
        }
        private void Page_WorkAddedEvent(object sender, EventArgs e)
        {
            // The new WorkItemId is the highest existing id plus 1, or 1 when the list is empty.
            int i = workdayitem.projects.Count == 0 ? 0 : workdayitem.projects.OrderByDescending(o => o.WorkItemId).First().WorkItemId;
            i = i + 1;
            workdayeditprojectspage._projectitem.WorkItemId = i;
            workdayitem.projects.Add(workdayeditprojectspage._projectitem);

            Device.BeginInvokeOnMainThread(() =>
            {
                // Bound as a view sorted by start date; the stored list keeps insertion order.
                ProjectList.ItemsSource = workdayitem.projects.OrderBy(o => o.startDate);
                ProjectList.HeightRequest = workdayitem.projects.Count * ProjectList.RowHeight;
            });
        }

        /// <summary>
        /// Opens the project page for the tapped interval. Changes come back through
        /// Page_WorkModifiedEvent.
        /// </summary>
        private void ProjectList_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            workdayitem.startWorkday = PickerStartDate.Date + PickerStartTime.Time;
            workdayitem.endWorkday = PickerEndDate.Date + PickerEndTime.Time;

            ProjectItem p = (ProjectItem)e.Item;

            workdayeditprojectspage = new WorkdayEditProjectsPage(workdayitem.projects, workdayitem.pauses, p, workdayitem.startWorkday, workdayitem.endWorkday);
            workdayeditprojectspage.WorkModifiedEvent += Page_WorkModifiedEvent;

            Navigation.PushAsync(workdayeditprojectspage);
        }

        private void Page_PauseModifiedEvent(object sender, EventArgs e)
        {
            // Replaces the list entry whose local id matches the edited item, then re-binds the
            // sorted view.
            workdayitem.pauses[workdayitem.pauses.FindIndex(f => f.PauseItemId == workdayeditpausespage._pauseitem.PauseItemId)] = workdayeditpausespage._pauseitem;

            Device.BeginInvokeOnMainThread(() =>
            {
                PauseList.ItemsSource = workdayitem.pauses.OrderBy(o => o.DateStart);
                PauseList.HeightRequest = workdayitem.pauses.Count * PauseList.RowHeight;
            });
        }
        private void Page_WorkModifiedEvent(object sender, EventArgs e)
        {
            // Replaces the interval whose WorkItemId matches the edited item, then re-binds the
            // sorted view.
            workdayitem.projects[workdayitem.projects.FindIndex(f => f.WorkItemId == workdayeditprojectspage._projectitem.WorkItemId)] = workdayeditprojectspage._projectitem;

            Device.BeginInvokeOnMainThread(() =>
            {
                ProjectList.ItemsSource = workdayitem.projects.OrderBy(o => o.startDate);
                ProjectList.HeightRequest = workdayitem.projects.Count * ProjectList.RowHeight;
            });
        }

        /// <summary>
        /// Shows or hides the activity indicator and its overlay on the main thread, so it can be
        /// called after awaits.
        /// </summary>
        private void Waiting(bool wait)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                ai.IsRunning = wait;
                aiLayout.IsVisible = wait;
            });
        }

        /// <summary>
        /// Clears the previous cell's background and gives the tapped cell the dynamic resource
        /// "ListViewSelectedColor", so it follows theme changes.
        /// </summary>
        private void ViewCell_Tapped(object sender, EventArgs e)
        {
            if (lastCell != null)
                lastCell.View.BackgroundColor = Color.Transparent;
            var viewCell = (ViewCell)sender;
            if (viewCell.View != null)
            {
                viewCell.View.SetDynamicResource(VisualElement.BackgroundColorProperty, "ListViewSelectedColor");
            }
            lastCell = viewCell;
        }

        /// <summary>
        /// Removes the pause only from the in-memory list. The removal reaches the server on the
        /// next save, because the request sends the full list.
        /// </summary>
        void OnDeletePause(object sender, EventArgs e)
        {
            var mi = ((MenuItem)sender);
            PauseItem pauseitem = (PauseItem)mi.CommandParameter;
            workdayitem.pauses.Remove(pauseitem);

            Device.BeginInvokeOnMainThread(() =>
            {
                PauseList.ItemsSource = workdayitem.pauses.OrderBy(o => o.DateStart);
                PauseList.HeightRequest = workdayitem.pauses.Count * PauseList.RowHeight;
            });
        }
        /// <summary>
        /// Removes the interval only from the in-memory list; the next save sends the remaining
        /// intervals.
        /// </summary>
        void OnDeleteProject(object sender, EventArgs e)
        {
            var mi = ((MenuItem)sender);
            ProjectItem projectitem = (ProjectItem)mi.CommandParameter;
            workdayitem.projects.Remove(projectitem);

            Device.BeginInvokeOnMainThread(() =>
            {
                ProjectList.ItemsSource = workdayitem.projects.OrderBy(o => o.startDate);
                ProjectList.HeightRequest = workdayitem.projects.Count * ProjectList.RowHeight;
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("WorkdayEditPage", "workdays");
        }

        /// <summary>
        /// Deletes the whole workday on the server after a confirmation; the confirmation text
        /// differs when the workday has project intervals. On success it raises OnDeleteEvent and
        /// pops; on failure it alerts and stays on the page.
        /// </summary>
        private async void BtnDelete_Clicked(object sender, EventArgs e)
        {
            if (this.workdayitem.projects == null || this.workdayitem.projects.Count == 0)
            {
                if (await DisplayAlert(AppResources.Alert_Warning, AppResources.WorkdayEditPage_DeleteConfirmation, AppResources.Alert_Ok, AppResources.Alert_Cancel))
                {
                    try
                    {
                        this.Waiting(true);
                        await _gv.GetTimeRecordBL().DeleteWorkdayAsync(this._workdayId);

                        if(OnDeleteEvent != null)
                            OnDeleteEvent(this, null);
                    }
                    catch (Exception)
                    {
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.ErrorException, AppResources.Alert_Ok);
                        return;
                    }
                    finally
                    {
                        this.Waiting(false);
                    }
                    await Navigation.PopAsync();
                }
            }
            else
            {
                if (await DisplayAlert(AppResources.Alert_Warning, AppResources.WorkdayEditPage_DeleteConfirmationWithProjects, AppResources.Alert_Ok, AppResources.Alert_Cancel))
                {
                    try
                    {
                        this.Waiting(true);
                        await _gv.GetTimeRecordBL().DeleteWorkdayAsync(this._workdayId);

                        if (OnDeleteEvent != null)
                            OnDeleteEvent(this, null);
                    }
                    catch (Exception)
                    {
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.ErrorException, AppResources.Alert_Ok);
                        return;
                    }
                    finally
                    {
                        this.Waiting(false);
                    }
                    await Navigation.PopAsync();
                }
            }
        }

        /// <summary>
        /// Picking a start date moves the end date to the same day; the end time stays as it was.
        /// </summary>
        private void PickerStartDate_DateSelected(object sender, DateChangedEventArgs e)
        {
            PickerEndDate.Date = PickerStartDate.Date;
        }

        /// <summary>
        /// Returns whether any assisted time records were generated for the user. Id 0 returns
        /// false without a server call.
        /// </summary>
        async Task<bool> HasPendingAssistanceTimeRecordsAsync(long userId)
        {
            if (userId == 0)
            {
                return false;
            }

            int count = await _gv.GetAssistedTimeRecordsBL().GetNumberAssistedTimeRecordsGeneratedForUserAsync(userId);
            return count > 0;
        }

        /// <summary>
        /// Only in add mode: if the chosen user has assisted time records, the page warns and
        /// clears the selection. Clearing it raises this handler again with no selected user, and
        /// then no check runs.
        /// </summary>
        private async void PickerUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._isNew)
            {
                RalleLia.ChronosApi.Models.User user = this._users.FirstOrDefault(f => f.Name == (string)PickerUsers.SelectedItem);
                bool hasPendingRecords = user != null;
                if (hasPendingRecords)
                {
                    hasPendingRecords = await this.HasPendingAssistanceTimeRecordsAsync(user.Id);
                }
                if (hasPendingRecords)
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.WorkdayEditPage_HasPendingAssistanceTimeRecords, AppResources.Alert_Ok);

                    PickerUsers.SelectedIndex = -1;
                }
            }
        }
    }
}
