/*
 * Drives a page where an approver reviews one holidays request and approves or rejects it. When
 * the page appears, Init copies the request's header fields into bound labels, loads the
 * requester's yearly summary, fills the month picker, turns the requested dates into vacation days
 * and builds a calendar control that is handed to the page through AddCalendarControl. Approve and
 * Reject send the request id and the typed note to the business layer, broadcast an update message
 * and close the page. CanExecute is a shared busy flag that disables the gated commands while any
 * of these steps run. HolidaysRequest, Navigation and AddCalendarControl must be set before the
 * appearing command fires.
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

using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class HolidaysApprovalsViewModel : BaseViewModel
    {
        public INavigation Navigation { get; set; }
        /// <summary>
        /// Called by MakeCalendar each time the calendar is rebuilt, so the page receives a new
        /// ChronosCalendar on the initial load and on every month change.
        /// </summary>
        public Action<ChronosCalendar> AddCalendarControl { get; set; }
        /// <summary>
        /// The request under review; Init, LoadHolidaysSummaryAsync, LoadHolidays and the approve
        /// and reject handlers all read it without a null check before LoadHolidays.
        /// </summary>
        public GetHolidaysRequestDTO HolidaysRequest { get; set; }

        #region Services injection

        MessagingService messagingService;
        HolidaysRequestBL holidaysRequestBL;
        WorkCalendarsBL workCalendarsBL;
        HolidaysBL holidaysBL;
        #endregion

        #region variables

        /// <summary>
        /// The request's own Year, used to ask for the summary; it can differ from
        /// yearSelectedCalendar, which comes from the first requested date.
        /// </summary>
        int yearSelected;
        int yearSelectedCalendar;
        int monthSelected;
        /// <summary>
        /// Yearly allowance minus days already requested, computed in LoadHolidaysSummaryAsync and
        /// passed to the calendar as HolidaysLeft.
        /// </summary>
        int daysLeft;

        /// <summary>
        /// Day entries the calendar draws; either the assigned work calendar's own list or a
        /// generated default year, with requested days marked as vacations.
        /// </summary>
        List<WorkCalendarDay> daysOfYear;
        /// <summary>
        /// Snapshot of daysOfYear taken before vacation days are marked, handed to the calendar as
        /// workCalendarDaysOrigin.
        /// </summary>
        List<WorkCalendarDay> daysWorkCalendar;
        /// <summary>
        /// Requested dates converted to day-of-year entries typed as vacations; built by
        /// LoadHolidays and read by AddHolidaysToCalendar.
        /// </summary>
        List<WorkCalendarDay> holidaysRequestDays;

        HolidaysPolicy holidaysPolicy;
        HolidaysRequestSummaryDTO holidaysRequestSummary;

        /// <summary>
        /// Starts true so the commands are enabled before anything has run.
        /// </summary>
        bool canExecute = true;
        bool somethingSaved;

        ChronosCalendar Calendar;
        WorkCalendar workCalendar;
        #endregion

        #region Properties
        public bool CanExecute
        {
            get { return canExecute; }
            // Each change re-queries the three gated commands, so the buttons grey out while work
            // is in progress and re-enable in the finally blocks.
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                ApprovalCommand.ChangeCanExecute();
                RejectCommand.ChangeCanExecute();

            }
        }

        private string labelStatusText;
        public string LabelStatusText
        {
            get { return labelStatusText; }
            set { SetProperty(ref labelStatusText, value); }
        }

        private Color labelStatusTextColor;
        public Color LabelStatusTextColor
        {
            get { return labelStatusTextColor; }
            set { SetProperty(ref labelStatusTextColor, value); }
        }

        string labelRequesterText;
        public string LabelRequesterText
        {
            get { return labelRequesterText; }
            set { SetProperty(ref labelRequesterText, value); }
        }

        string labelRequestedOnText;
        public string LabelRequestedOnText
        {
            get { return labelRequestedOnText; }
            set { SetProperty(ref labelRequestedOnText, value); }
        }

        string labelRequestedLapseText;
        public string LabelRequestedLapseText
        {
            get { return labelRequestedLapseText; }
            set { SetProperty(ref labelRequestedLapseText, value); }
        }

        private ObservableCollection<HolidaysRequestNotes> notesListItemsSource;
        public ObservableCollection<HolidaysRequestNotes> NotesListItemsSource
        {
            get { return notesListItemsSource; }
            set { SetProperty(ref notesListItemsSource, value); }
        }

        bool stackNoteToUserIsVisible;
        public bool StackNoteToUserIsVisible
        {
            get { return stackNoteToUserIsVisible; }
            set { SetProperty(ref stackNoteToUserIsVisible, value); }
        }

        bool stackDaysLeftIsVisible;
        public bool StackDaysLeftIsVisible
        {
            get { return stackDaysLeftIsVisible; }
            set { SetProperty(ref stackDaysLeftIsVisible, value); }
        }

        bool gridCabIsVisible;
        public bool GridCabIsVisible
        {
            get { return gridCabIsVisible; }
            set { SetProperty(ref gridCabIsVisible, value); }
        }

        string labelDaysLeftText;
        public string LabelDaysLeftText
        {
            get { return labelDaysLeftText; }
            set { SetProperty(ref labelDaysLeftText, value); }
        }

        string labelDaysLeftBeforeText;
        public string LabelDaysLeftBeforeText
        {
            get { return labelDaysLeftBeforeText; }
            set { SetProperty(ref labelDaysLeftBeforeText, value); }
        }

        string labelDaysLeftAfterText;
        public string LabelDaysLeftAfterText
        {
            get { return labelDaysLeftAfterText; }
            set { SetProperty(ref labelDaysLeftAfterText, value); }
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
            // The picker index is zero-based (0 = January); setting it from code, as LoadHolidays
            // does, also reloads the calendar. A value of -1, as when the picker is cleared, is
            // stored but triggers no reload.
            set
            {
                SetProperty(ref pickerMonthSelectedIndex, value);
                if (value >= 0)
                {
                    ChangeMonth();
                }
            }
        }

        string editorNoteToUserText;
        public string EditorNoteToUserText
        {
            get { return editorNoteToUserText; }
            set { SetProperty(ref editorNoteToUserText, value); }
        }
        #endregion

        #region Commands

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command ApprovalCommand { get; }
        public Command RejectCommand { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// The services are optional parameters, but the command handlers and load steps
        /// dereference them, so callers pass all four.
        /// </summary>
        public HolidaysApprovalsViewModel(MessagingService _messagingService = null, HolidaysRequestBL _holidaysRequestBL = null, WorkCalendarsBL _workCalendarsBL = null, HolidaysBL _holidaysBL = null)
        {
            messagingService = _messagingService;
            holidaysRequestBL = _holidaysRequestBL;
            workCalendarsBL = _workCalendarsBL;
            holidaysBL = _holidaysBL;
            Title = Resources.AppResources.HolidaysApprovalsPage_Title;

            #region Define Commands

            // Appearing, approve and reject share the CanExecute predicate; disappearing is never
            // disabled.
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            ApprovalCommand = new Command(async () => await ExecuteApprovalCommand(), () => CanExecute);
            RejectCommand = new Command(async () => await ExecuteRejectCommand(), () => CanExecute);

            #endregion

        }
        #endregion

        #region Private Methods

        #region Command Methods

        /// <summary>
        /// Runs the full load under a loading dialog; business exceptions are shown as messages,
        /// any other exception as a warning, and the commands are re-enabled whatever happens.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    await Init();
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

        private void ExecuteOnDisappearingCommand()
        {

        }

        /// <summary>
        /// Builds the request from the reviewed request's id and the note editor text, which may be
        /// empty or null. If ApproveRequestAsync throws, no update message is sent and the page
        /// stays open.
        /// </summary>
        private async Task ExecuteApprovalCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    ApproveRejectRequestDTO approveRejectRequestDTO = new ApproveRejectRequestDTO();
                    approveRejectRequestDTO.HolidaysRequestId = HolidaysRequest.HolidaysRequestId;
                    approveRejectRequestDTO.Note = EditorNoteToUserText;
                    await holidaysRequestBL.ApproveRequestAsync(approveRejectRequestDTO);

                    // Subscribers listening for this key can refresh their request lists; it is
                    // sent before the page is popped.
                    MessagingCenter.Send<HolidaysApprovalsViewModel>(this, "HolidaysApprovals_UpdateHolidaysRequest");
                    await Navigation.PopAsync();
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
        /// Same flow as approval, calling RejectRequestAsync instead; the note travels with the
        /// rejection.
        /// </summary>
        private async Task ExecuteRejectCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    ApproveRejectRequestDTO approveRejectRequestDTO = new ApproveRejectRequestDTO();
                    approveRejectRequestDTO.HolidaysRequestId = HolidaysRequest.HolidaysRequestId;
                    approveRejectRequestDTO.Note = EditorNoteToUserText;
                    await holidaysRequestBL.RejectRequestAsync(approveRejectRequestDTO);
                    MessagingCenter.Send<HolidaysApprovalsViewModel>(this, "HolidaysApprovals_UpdateHolidaysRequest");
                    await Navigation.PopAsync();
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
        /// Order matters: the summary must exist before MakeCalendar reads HolidaysTypeID and
        /// daysLeft, months must be loaded before LoadHolidays sets the picker index, and
        /// holidaysRequestDays must be filled before LoadWorkCalendar marks them.
        /// </summary>
        private async Task Init()
        {
            try
            {
                yearSelected = HolidaysRequest.Year;
                // Indexes the first requested date, so a request with an empty
                // DaysRequestedListInDate throws here and the appearing handler reports it.
                monthSelected = HolidaysRequest.DaysRequestedListInDate[0].Month;
                yearSelectedCalendar = HolidaysRequest.DaysRequestedListInDate[0].Year;
                daysOfYear = new List<WorkCalendarDay>();
                somethingSaved = false;

                // Notes are shown oldest first, ordered by NoteDateTime.
                NotesListItemsSource = new ObservableCollection<HolidaysRequestNotes>(HolidaysRequest.Notes.OrderBy(o => o.NoteDateTime));

                LabelStatusText = HolidaysRequest.RequestStatusDescription;
                LabelStatusTextColor = HolidaysRequest.RequestStatusColor;
                LabelRequesterText = HolidaysRequest.UserName;
                LabelRequestedOnText = HolidaysRequest.RequestingDate;
                LabelRequestedLapseText = HolidaysRequest.DateRangeRequested + " " + HolidaysRequest.DaysRequestedText;

                await LoadHolidaysSummaryAsync();
                LoadMonths();
                LoadHolidays();
                await LoadWorkCalendar();
                await LoadHolidaysPolicy();
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Fetches the requester's summary for yearSelected and picks which balance to show from
        /// the request status.
        /// </summary>
        private async Task LoadHolidaysSummaryAsync()
        {
            try
            {
                holidaysRequestSummary = await holidaysRequestBL.GetHolidaysRequestSummaryByUserYear(
                    HolidaysRequest.UserId, yearSelected);
                // Example: 22 days per year with 10 requested gives daysLeft = 12.
                daysLeft = holidaysRequestSummary.DaysPerYear - holidaysRequestSummary.DaysRequested;

                // A decided request (approved or denied) only shows the resulting balance and
                // hides the note editor and the header grid.
                if (HolidaysRequest.RequestStatusId == EHolidaysRequestStatus.RequestApproved
                    || HolidaysRequest.RequestStatusId == EHolidaysRequestStatus.RequestDenied)
                {
                    StackNoteToUserIsVisible = false;
                    StackDaysLeftIsVisible = true;
                    GridCabIsVisible = false;
                    LabelDaysLeftText = daysLeft.ToString() + " " + holidaysRequestSummary.HolidaysTypeID.ToFriendlyString();
                }
                else
                {
                    int _daysAfter = daysLeft;
                    // Balance with this request's days taken back out: with 22 per year, 10
                    // requested overall and 3 in this request, before = 22 - (10 - 3) = 15, while
                    // after stays at 12.
                    int _daysBefore = holidaysRequestSummary.DaysPerYear - (holidaysRequestSummary.DaysRequested - HolidaysRequest.DaysRequested);
                    StackNoteToUserIsVisible = true;
                    StackDaysLeftIsVisible = false;
                    GridCabIsVisible = true;
                    LabelDaysLeftAfterText = _daysAfter.ToString() + " " + holidaysRequestSummary.HolidaysTypeID.ToFriendlyString();
                    LabelDaysLeftBeforeText = _daysBefore.ToString() + " " + holidaysRequestSummary.HolidaysTypeID.ToFriendlyString();
                }
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Fills the twelve month names in calendar order, so picker index i maps to month i + 1.
        /// </summary>
        private void LoadMonths()
        {
            try
            {
                PickerMonthItemsSource = new ObservableCollection<string>();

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
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Rebuilds holidaysRequestDays from the request's date strings, then moves the picker to
        /// the month of the first requested day.
        /// </summary>
        private void LoadHolidays()
        {
            try
            {
                holidaysRequestDays = new List<WorkCalendarDay>();

                if (HolidaysRequest == null)
                    return;

                foreach (string day in HolidaysRequest.DaysRequestedList)
                {
                    WorkCalendarDay workCalendarDay = new WorkCalendarDay();
                    // Strings use the invariant yyyyMMddHHmmss layout; for example 20240305000000
                    // parses to 5 March 2024, DayOfYear 65.
                    DateTime date = DateTime.ParseExact(day, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                    workCalendarDay.DayOfYear = date.DayOfYear;
                    workCalendarDay.Name = "";
                    //En este punto el tipo de día debe tener el valor del tipo de vacaciones.
                    workCalendarDay.TypeOfDay = (int)EWorkCalendarDayType.Vacations;
                    holidaysRequestDays.Add(workCalendarDay);
                }

                if (HolidaysRequest.DaysRequestedList.Count > 0)
                {
                    monthSelected = DateTime.ParseExact(HolidaysRequest.DaysRequestedList[0], "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture).Month;
                    // Setting the property fires ChangeMonth, so the calendar is loaded here as
                    // well as by the LoadWorkCalendar call that follows in Init. Example: month 3
                    // gives index 2.
                    PickerMonthSelectedIndex = monthSelected - 1;
                }
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        
        }

        /// <summary>
        /// Only the current year's calendar is fetched from the server; for any other year
        /// daysOfYear starts empty and AddHolidaysToCalendar generates a default year.
        /// </summary>
        private async Task LoadWorkCalendar()
        {            try
            {
                //Si el año elegido es diferente al año actual no se carga el calendario asignado
                if (yearSelectedCalendar != DateTime.Today.Year)
                {
                    daysOfYear = new List<WorkCalendarDay>();
                }
                else
                {
                    workCalendar = await workCalendarsBL.GetWorkCalendarAssignedToUserAsync(HolidaysRequest.UserId);

                    if (workCalendar != null)
                        daysOfYear = workCalendar.CalendarDays;
                    else
                        daysOfYear = new List<WorkCalendarDay>();
                }

                // Marks the vacations before building the control, so the new calendar shows them.
                AddHolidaysToCalendar();
                MakeCalendar();
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }

        }

        /// <summary>
        /// Ensures a full year of days exists, takes the unmarked snapshot, then flags each
        /// requested day as a vacation.
        /// </summary>
        private void AddHolidaysToCalendar()
        {
            try
            {
                //Obtengo los días del calendario del usuario que está asignado.
                if (daysOfYear.Count == 0)
                    InitDaysOfYear(daysOfYear);

                // Taken before the loop so workCalendarDaysOrigin keeps the day types from before
                // marking.
                daysWorkCalendar = daysOfYear.DeepCopy();

                foreach (WorkCalendarDay Day in holidaysRequestDays)
                {
                    // First throws InvalidOperationException when no entry has that DayOfYear, for
                    // example a requested day missing from the assigned calendar; the exception
                    // reaches the handler that started the load.
                    daysOfYear.First(f => f.DayOfYear == Day.DayOfYear).TypeOfDay = (int)EWorkCalendarDayType.Vacations;
                }
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Appends one working-day entry per day of yearSelectedCalendar to the given list,
        /// numbered from 1; entries already in the list are left in place.
        /// </summary>
        public void InitDaysOfYear(List<WorkCalendarDay> _workCalendarDays)
        {
            try
            {
                //Si el año es bisiesto 366 dias, no 365 dias
                int year = DateTime.IsLeapYear(yearSelectedCalendar) ? 366 : 365;
                // Runs i from 1 to 366 in a leap year (e.g. 2024) and to 365 otherwise (e.g.
                // 2023).
                for (int i = 1; i < year + 1; i++)
                {
                    WorkCalendarDay _day = new WorkCalendarDay();
                    _day.DayOfYear = i;
                    _day.Name = "";
                    _day.TypeOfDay = (int)EWorkCalendarDayType.WorkingDate;

                    _workCalendarDays.Add(_day);
                }
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Builds the month view for yearSelectedCalendar and monthSelected with Monday as the
        /// first weekday, then hands it to the page.
        /// </summary>
        private void MakeCalendar()
        {
            try
            {
                Calendar = new ChronosCalendar(yearSelectedCalendar, monthSelected, DayOfWeek.Monday, daysOfYear);
                Calendar.TypeDay = EWorkCalendarDayType.Unknow;
                // Reads holidaysRequestSummary, so this must run after LoadHolidaysSummaryAsync
                // has filled it.
                Calendar.HolidaysType = holidaysRequestSummary.HolidaysTypeID;
                Calendar.HolidaysLeft = daysLeft;
                Calendar.workCalendarDaysOrigin = daysWorkCalendar;

                AddCalendarControl(Calendar);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// When the requester has no policy, or the lookup throws a business exception, daysOfYear
        /// falls back to the assigned calendar's days if one was loaded and is otherwise left as it
        /// was; other exceptions propagate.
        /// </summary>
        private async Task LoadHolidaysPolicy()
        {
            try
            {
                holidaysPolicy = await holidaysBL.GetPolicyByUserAsync(HolidaysRequest.UserId);

                if (holidaysPolicy == null)
                    daysOfYear = workCalendar?.CalendarDays ?? daysOfYear;
            }
            catch (RentariaException)
            {
                daysOfYear = workCalendar?.CalendarDays ?? daysOfYear;
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Async void because it is started from the PickerMonthSelectedIndex setter; its
        /// exceptions are caught here, and the finally block sets CanExecute back to true.
        /// </summary>
        private async void ChangeMonth()
        {
            try
            {
                CanExecute = false;

                // Converts the zero-based picker index to a month number, e.g. index 11 gives
                // December (12).
                monthSelected = PickerMonthSelectedIndex + 1;
                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    // Rebuilds the calendar for the new month; if daysOfYear already holds entries
                    // it is reused, and the vacation marking is applied again.
                    await LoadWorkCalendar();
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
        #endregion

        #endregion
    }
}
