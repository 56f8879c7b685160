/*
 * Drives a page where the logged-in user picks days on a month calendar to create or edit a
 * holidays request and sends it through HolidaysRequestBL. Before the appearing command runs, the
 * caller must set HolidaysRequestSummary, Navigation and AddCalendarControl, and may set
 * HolidaysRequest to edit an existing request. Init fills the pickers, rebuilds the requested days
 * from the stored date strings, loads the user's work calendar and builds a ChronosCalendar.
 * Clicks on that calendar add or remove days and move the remaining-days counter. The picker
 * setters start reloads as a side effect, so Init's own picker assignments also trigger calendar
 * and summary reloads.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Components;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Localization = RalleLia.Resources;

namespace RalleLia.ViewModels
{
	/// <summary>
	/// One editing session per instance. Init resets the working state below, but HolidaysRequest
	/// and HolidaysRequestSummary come from the caller and are replaced only by the
	/// save-and-continue path.
	/// </summary>
	public class HolidaysRequestViewModel : BaseViewModel
    {
        /// <summary>
        /// The business-layer dependencies default to null and are used without null checks, so
        /// every load or save path needs them supplied.
        /// </summary>
        private readonly MessagingService messagingService;
        private readonly WorkCalendarsBL workCalendarsBL;
        private readonly HolidaysBL holidaysBL;
        private readonly HolidaysRequestBL holidaysRequestBL;

        /// <summary>
        /// Starts true so the commands can run before the page first appears; each async handler
        /// sets it false while working and restores it in finally.
        /// </summary>
        private bool canExecute = true;
        /// <summary>
        /// Year whose allowance summary is fetched; it is also sent as the request's Year on save.
        /// </summary>
        private int yearHolidaysSelected;
        /// <summary>
        /// Year shown on the calendar. It drives the leap-year day count and decides whether the
        /// assigned work calendar's days are used.
        /// </summary>
        private int yearCalendarSelected;
        /// <summary>
        /// Month number 1–12; the month picker index is always this value minus one.
        /// </summary>
        private int monthSelected;
        /// <summary>
        /// Starts as DaysPerYear minus DaysRequested from the summary, then moves by one per
        /// calendar click.
        /// </summary>
        private int daysLeft;
        /// <summary>
        /// Day list handed to the calendar control. After AddHolidaysToCalendar, the days of this
        /// request carry the UserHoliday type.
        /// </summary>
        private List<WorkCalendarDay> daysOfYear;
        /// <summary>
        /// Copy of daysOfYear taken before the request's days are marked; it is given to the
        /// calendar as its origin days.
        /// </summary>
        private List<WorkCalendarDay> daysWorkCalendar;
        /// <summary>
        /// Days chosen for this request, identified only by DayOfYear; the year is applied again
        /// when saving.
        /// </summary>
        private List<WorkCalendarDay> holidaysRequestDays;
        private HolidaysPolicy holidaysPolicy;
        public INavigation Navigation { get; set; }
        /// <summary>
        /// Callback through which the view receives each newly built ChronosCalendar; MakeCalendar
        /// invokes it unconditionally, so it must be set before Init.
        /// </summary>
        public Action<ChronosCalendar> AddCalendarControl { get; set; }
        private ChronosCalendar Calendar;
        private WorkCalendar workCalendar;
        private bool somethingSaved;
        /// <summary>
        /// Null means a new request is being created; non-null means an existing one is shown or
        /// edited.
        /// </summary>
        public GetHolidaysRequestDTO HolidaysRequest { get; set; }
        /// <summary>
        /// Must be non-null before Init, which reads DaysPerYear, DaysRequested and HolidaysTypeID
        /// from it directly.
        /// </summary>
        public HolidaysRequestSummaryDTO HolidaysRequestSummary { get; set; }

        #region Binding properties to UI Elements
        public bool CanExecute
        {
            get => canExecute;
            set
            {
                SetProperty(ref canExecute, value);
                // Only OnAppearingCommand is told to re-query its can-execute state; the save
                // commands read the same flag when they are evaluated.
                this.OnAppearingCommand.ChangeCanExecute();
            }
        }

        private bool notesListIsVisible;
        public bool NotesListIsVisible
        {
            get => notesListIsVisible;
            set => SetProperty(ref notesListIsVisible, value);
        }

        private bool stackNoteToApproversIsVisible;
        public bool StackNoteToApproversIsVisible
        {
            get => stackNoteToApproversIsVisible;
            set => SetProperty(ref stackNoteToApproversIsVisible, value);
        }

        private string editorNoteToApproversText;
        public string EditorNoteToApproversText
        {
            get => editorNoteToApproversText;
            set => SetProperty(ref editorNoteToApproversText, value);
        }

        private string labelDaysLeftText;
        public string LabelDaysLeftText
        {
            get => labelDaysLeftText;
            set => SetProperty(ref labelDaysLeftText, value);
        }

        private ObservableCollection<string> pickerMonthItemsSource;
        public ObservableCollection<string> PickerMonthItemsSource
        {
            get => pickerMonthItemsSource;
            set => SetProperty(ref pickerMonthItemsSource, value);
        }

        private int pickerMonthSelectedIndex;
        public int PickerMonthSelectedIndex
        {
            get => pickerMonthSelectedIndex;
            set
            {
                SetProperty(ref pickerMonthSelectedIndex, value);
                // A picker reports -1 when nothing is selected, so only real month indexes trigger
                // a reload.
                if (value > -1)
                {
                    // ChangeMonth is async void, so this setter returns before the calendar reload
                    // finishes. It runs on every assignment of 0 or more, including those made by
                    // LoadMonths and LoadHolidays, even if the value has not changed.
                    ChangeMonth();
                }
            }
        }

        private ObservableCollection<int> pickerYearCalendarItemsSource;
        public ObservableCollection<int> PickerYearCalendarItemsSource
        {
            get => pickerYearCalendarItemsSource;
            set => SetProperty(ref pickerYearCalendarItemsSource, value);
        }

        private int pickerYearCalendarSelectedItem;
        public int PickerYearCalendarSelectedItem
        {
            get => pickerYearCalendarSelectedItem;
            set
            {
                SetProperty(ref pickerYearCalendarSelectedItem, value);
                // The field starts at 0 before LoadYears fills the picker, so only a real year
                // triggers a calendar reload.
                if (value > 0)
                {
                    ChangeYearCalendar();
                }
            }
        }

        private ObservableCollection<int> pickerYearHolidaysItemsSource;
        public ObservableCollection<int> PickerYearHolidaysItemsSource
        {
            get => pickerYearHolidaysItemsSource;
            set => SetProperty(ref pickerYearHolidaysItemsSource, value);
        }

        private int pickerYearHolidaysSelectedItem;
        public int PickerYearHolidaysSelectedItem
        {
            get => pickerYearHolidaysSelectedItem;
            set
            {
                SetProperty(ref pickerYearHolidaysSelectedItem, value);
                if (value > 0)
                {
                    // Reloads the allowance summary and the remaining-days label for the chosen
                    // year, without waiting.
                    ChangeYearHolidays();
                }
            }
        }

        private bool labelNotesToApproversTitleIsVisible;
        public bool LabelNotesToApproversTitleIsVisible
        {
            get => labelNotesToApproversTitleIsVisible;
            set => SetProperty(ref labelNotesToApproversTitleIsVisible, value);
        } 

        private ObservableCollection<HolidaysRequestNotes> notesListItemsSource;
        public ObservableCollection<HolidaysRequestNotes> NotesListItemsSource
        {
            get => notesListItemsSource;
            set => SetProperty(ref notesListItemsSource, value);
        }
        private bool pickerYearCalendarIsEnabled;

        /// <summary>
        /// Disabled while any day is selected, because the selected days are stored as day-of-year
        /// numbers and are turned into dates using this picker's year.
        /// </summary>
        public bool PickerYearCalendarIsEnabled
        {
            get => pickerYearCalendarIsEnabled;
            set => SetProperty(ref pickerYearCalendarIsEnabled, value);
        }
        private bool btnSaveAndContinueIsVisible;

        /// <summary>
        /// Shown only for new requests; see ChangeSaveAndContinueElementsVisibility.
        /// </summary>
        public bool BtnSaveAndContinueIsVisible
        {
            get => btnSaveAndContinueIsVisible;
            set => SetProperty(ref btnSaveAndContinueIsVisible, value);
        }
        private bool labelSaveAndContinueIsVisible;

        public bool LabelSaveAndContinueIsVisible
        {
            get => labelSaveAndContinueIsVisible;
            set => SetProperty(ref labelSaveAndContinueIsVisible, value);
        }
        #endregion

        #region Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command AddDaysToCalendarCommand { get; }
        public Command SaveCommand { get; }
        public Command SaveAndContinueCommand { get; }
        #endregion

        public HolidaysRequestViewModel(MessagingService _messagingService = null, WorkCalendarsBL _workCalendarsBL = null, HolidaysBL _holidaysBL = null, HolidaysRequestBL _holidaysRequestBL = null)
        {
            this.messagingService = _messagingService;
            this.workCalendarsBL = _workCalendarsBL;
            this.holidaysBL = _holidaysBL;
            this.holidaysRequestBL = _holidaysRequestBL;
            Title = Localization.AppResources.HolidaysRequestPage_Title;
            // The appearing and both save commands share the CanExecute flag, so none of them can
            // start while another is running. The disappearing command has no guard.
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            SaveCommand = new Command(async () => await ExecuteSaveCommand(),() => CanExecute);
            SaveAndContinueCommand = new Command(async () => await ExecuteSaveAndContinueCommand(), () => CanExecute);
            PickerYearCalendarIsEnabled = true;
        }

        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                // The loading dialog is disposed when the using block ends, including when Init
                // throws.
                using (UserDialogs.Instance.Loading(Localization.AppResources.Loading))
                {
                    // false makes Init choose the years and month from HolidaysRequest or from
                    // today.
                    await Init(false);
                }
            }
            catch (RentariaException ref_ex)
            {
                // Domain exceptions are shown as messages and all others as warnings; in both
                // cases the exception does not leave the command.
                await messagingService.ShowMessageAsync(ref_ex);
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

        private async Task ExecuteSaveCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(Localization.AppResources.Loading))
                {
                    // Throws when no day is selected, so nothing is built or sent; the catch below
                    // shows the warning.
                    CheckData();

                    var _holidaysReq = new UpdateHolidaysRequestDTO();
                    // For a new request the id stays 0, which selects the add call below.
                    if (this.HolidaysRequest != null)
                        _holidaysReq.HolidaysRequestId = this.HolidaysRequest.HolidaysRequestId;
                    _holidaysReq.RequestedUserId = SessionData.LoggedUser.Id;
                    _holidaysReq.Year = PickerYearHolidaysSelectedItem;
                    List<string> lista = new List<string>();
                    foreach (var item in holidaysRequestDays)
                    {
                        // Rebuilds a date from the calendar year plus the day-of-year. For
                        // example, day 32 is January 1 plus 31 days, which is February 1, sent
                        // with a zero time part as yyyyMMdd000000.
                        lista.Add(new DateTime(PickerYearCalendarSelectedItem, 1, 1).AddDays(item.DayOfYear - 1).ToString("yyyyMMddHHmmss"));
                    }
                    _holidaysReq.DaysRequested = lista;
                    _holidaysReq.Note = EditorNoteToApproversText;

                    // An id of 0 means the request was never stored, so it is added; otherwise the
                    // existing request is updated.
                    if (_holidaysReq.HolidaysRequestId == 0)
                        await holidaysRequestBL.AddHolidaysRequestAsync(_holidaysReq);
                    else
                        await holidaysRequestBL.UpdateHolidaysRequestAsync(_holidaysReq);


                    // Tells subscribers of this message name, such as a request list, that a
                    // request was added or changed.
                    MessagingCenter.Send(this, "HolidaysRequestList_UpdateHolidaysRequest");

                    // Leaves the page only after the save succeeded; a failure keeps the user here
                    // with the selection intact.
                    await Navigation.PopAsync();
                }
            }
            catch (RentariaException ref_ex)
            {
                await messagingService.ShowMessageAsync(ref_ex);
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

        private async Task ExecuteSaveAndContinueCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(Localization.AppResources.Loading))
                {
                    CheckData();

                    var _holidaysReq = new UpdateHolidaysRequestDTO();
                    if (this.HolidaysRequest != null)
                        _holidaysReq.HolidaysRequestId = this.HolidaysRequest.HolidaysRequestId;
                    _holidaysReq.RequestedUserId = SessionData.LoggedUser.Id;
                    _holidaysReq.Year = PickerYearHolidaysSelectedItem;
                    List<string> lista = new List<string>();
                    foreach (var item in holidaysRequestDays)
                    {
                        lista.Add(new DateTime(PickerYearCalendarSelectedItem, 1, 1).AddDays(item.DayOfYear - 1).ToString("yyyyMMddHHmmss"));
                    }
                    _holidaysReq.DaysRequested = lista;
                    _holidaysReq.Note = EditorNoteToApproversText;

                    if (_holidaysReq.HolidaysRequestId == 0)
                        await holidaysRequestBL.AddHolidaysRequestAsync(_holidaysReq);
                    else
                        await holidaysRequestBL.UpdateHolidaysRequestAsync(_holidaysReq);

                    // Unlike SaveCommand, this path stays on the page and resets it for another
                    // new request.
                    await messagingService.ShowInfoAsync(Localization.AppResources.HolidaysRequestPage_RequestSentSuccessfully);
                    // Refreshes the summary before Init, because Init computes daysLeft and the
                    // label from it; the allowance now includes the days just sent.
                    this.HolidaysRequestSummary = await this.holidaysRequestBL.GetHolidaysRequestSummaryByUserYear(SessionData.LoggedUser.Id, yearHolidaysSelected);
                    // Clearing the request makes the next save an add, and makes Init show the
                    // note editor and the save-and-continue controls.
                    this.HolidaysRequest = null;
                    // true keeps the years and month the user had selected instead of resetting
                    // them to today or to the request.
                    await Init(true);
                    // Set after Init because Init resets it to false.
                    somethingSaved = true;

                    MessagingCenter.Send(this, "HolidaysRequestList_UpdateHolidaysRequest");
                }
            }
            catch (RentariaException ref_ex)
            {
                await messagingService.ShowMessageAsync(ref_ex);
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

        private async Task Init(bool SaveAndContinue)
        {
            try
            {
                // A request whose status is Unknow keeps the note editor open like a new one; any
                // other status shows the notes and hides the editor.
                if (this.HolidaysRequest == null || this.HolidaysRequest.RequestStatusId == EHolidaysRequestStatus.Unknow)
                {
                    if (this.HolidaysRequest == null)
                        NotesListIsVisible = false;
                    StackNoteToApproversIsVisible = true;
                }
                else
                {
                    NotesListIsVisible = true;
                    StackNoteToApproversIsVisible = false;
                }

                // On the save-and-continue path the previously selected years and month are kept.
                if (!SaveAndContinue)
                {
                    if (this.HolidaysRequest == null)
                    {
                        yearHolidaysSelected = DateTime.Today.Year;
                        yearCalendarSelected = DateTime.Today.Year;
                    }
                    else
                    {
                        yearHolidaysSelected = this.HolidaysRequest.Year;
                        // An existing request may store a calendar year different from its
                        // allowance year, so both years are restored separately.
                        yearCalendarSelected = this.HolidaysRequest.YearDaysSelected;
                    }
                      
                    // Today's month is only a default; LoadHolidays moves it to the month of the
                    // request's first day.
                    monthSelected = DateTime.Today.Month;
                }

                EditorNoteToApproversText = "";
                // Example: DaysPerYear 22 and DaysRequested 5 give 17 days left, shown as "17"
                // followed by the holidays-type text.
                daysLeft = this.HolidaysRequestSummary.DaysPerYear - this.HolidaysRequestSummary.DaysRequested;
                LabelDaysLeftText = daysLeft.ToString() + " " + this.HolidaysRequestSummary.HolidaysTypeID.ToFriendlyString();
                daysOfYear = new List<WorkCalendarDay>();
                somethingSaved = false;

                // Order matters. LoadMonths and LoadYears assign picker values whose setters start
                // reloads; LoadHolidays then overrides the month and must build
                // holidaysRequestDays before LoadWorkCalendar marks them.
                LoadMonths();
                LoadYears();
                VerifyAfterLoad();
                LoadHolidays();
                await LoadWorkCalendar();
                await LoadHolidaysPolicy();
                // Runs last so visibility reflects HolidaysRequest after everything else is
                // loaded.
                ChangeSaveAndContinueElementsVisibility();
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

        private void LoadMonths()
        {
            try
            {
                this.PickerMonthItemsSource = new ObservableCollection<string>();
                // Entries are added in calendar order so that index 0 is January and index 11 is
                // December, matching monthSelected minus one.
                this.PickerMonthItemsSource.Add(EMonths.JANUARY.ToFriendlyString());
                this.PickerMonthItemsSource.Add(EMonths.FEBRUARY.ToFriendlyString());
                this.PickerMonthItemsSource.Add(EMonths.MARCH.ToFriendlyString());
                this.PickerMonthItemsSource.Add(EMonths.APRIL.ToFriendlyString());
                this.PickerMonthItemsSource.Add(EMonths.MAY.ToFriendlyString());
                this.PickerMonthItemsSource.Add(EMonths.JUNE.ToFriendlyString());
                this.PickerMonthItemsSource.Add(EMonths.JULY.ToFriendlyString());
                this.PickerMonthItemsSource.Add(EMonths.AUGUST.ToFriendlyString());
                this.PickerMonthItemsSource.Add(EMonths.SEPTEMBER.ToFriendlyString());
                this.PickerMonthItemsSource.Add(EMonths.OCTOBER.ToFriendlyString());
                this.PickerMonthItemsSource.Add(EMonths.NOVEMBER.ToFriendlyString());
                this.PickerMonthItemsSource.Add(EMonths.DECEMBER.ToFriendlyString());

                // Example: monthSelected 3 gives index 2. The assignment also triggers ChangeMonth
                // through the setter.
                this.PickerMonthSelectedIndex = (this.monthSelected - 1);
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

        private void LoadYears()
        {
            try
            {
                // Offers only the previous, current and next year, for both the calendar and the
                // allowance pickers.
                var yearsList = new List<int>()
                {
                    (DateTime.Today.Year - 1),
                    DateTime.Today.Year,
                    (DateTime.Today.Year + 1)
                };

                // Items are assigned before the selected item so the ChangeYearCalendar null check
                // passes when the setter fires.
                this.PickerYearCalendarItemsSource = new ObservableCollection<int>(yearsList);
                this.PickerYearCalendarSelectedItem = this.yearCalendarSelected;

                this.PickerYearHolidaysItemsSource = new ObservableCollection<int>(yearsList);
                // Setting the year triggers ChangeYearHolidays, which re-fetches the summary for
                // that year.
                this.PickerYearHolidaysSelectedItem = this.yearHolidaysSelected;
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

        private void VerifyAfterLoad()
        {
            try
            {
                if (this.HolidaysRequest != null)
                {
                    LabelNotesToApproversTitleIsVisible = true;
                    NotesListIsVisible = true;
                    // Assumes Notes is non-null for an existing request; notes are listed oldest
                    // first by NoteDateTime.
                    NotesListItemsSource = new ObservableCollection<HolidaysRequestNotes>(this.HolidaysRequest.Notes.OrderBy(o => o.NoteDateTime));
                }
                else
                {
                    NotesListIsVisible = false;
                    LabelNotesToApproversTitleIsVisible = false;
                }
            }
            catch(RentariaException ex)
            {
                throw ex;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        private void LoadHolidays()
        {
            try
            {
                // Replaced on every Init, so day clicks that were not saved are dropped when the
                // page reloads.
                holidaysRequestDays = new List<WorkCalendarDay>();
                if (this.HolidaysRequest == null)
                    return;

                foreach (var item in this.HolidaysRequest.DaysRequestedList)
                {
                    // Stored days use the same yyyyMMddHHmmss format that the save commands
                    // produce.
                    var day = DateTime.ParseExact(item, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                    // Only the day-of-year is kept; the year part of the stored string is
                    // discarded here.
                    var CalendarDay = new WorkCalendarDay
                    {
                        DayOfYear = day.DayOfYear,
                        Name = "",
                        TypeOfDay = (int)EWorkCalendarDayType.UserHoliday
                    };
                    holidaysRequestDays.Add(CalendarDay);
                }

                if (this.HolidaysRequest.DaysRequestedList.Count > 0)
                {
                    // Uses the first stored string, not the earliest date, to pick the month to
                    // show.
                    var _firstDay = DateTime.ParseExact(this.HolidaysRequest.DaysRequestedList[0], "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                    monthSelected = _firstDay.Month;
                    // Assigning the index runs ChangeMonth through the setter, which reloads the
                    // calendar for that month.
                    PickerMonthSelectedIndex = (_firstDay.Month - 1);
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

        private async Task LoadHolidaysPolicy()
        {
            try
            {
                // The policy is stored. When none exists and a work calendar is assigned,
                // daysOfYear is pointed at that calendar's own day list, whatever calendar year is
                // selected.
                holidaysPolicy = await holidaysBL.GetPolicyByUserAsync(SessionData.LoggedUser.Id);
                if (holidaysPolicy == null && this.workCalendar != null)
                    this.daysOfYear = this.workCalendar.CalendarDays;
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

        private async Task LoadWorkCalendar()
        {
            try
            {
                // Fetched again on every month or year change and on each Init.
                this.workCalendar = await workCalendarsBL.GetWorkCalendarAssignedToUserAsync(SessionData.LoggedUser.Id);
                if (this.workCalendar != null)
                {
                    // The assigned calendar's days are used only for the year it belongs to; any
                    // other year gets an empty list, which AddHolidaysToCalendar fills with
                    // default days.
                    if (this.workCalendar.Year == yearCalendarSelected)
                        this.daysOfYear = this.workCalendar.CalendarDays;
                    else
                        this.daysOfYear = new List<WorkCalendarDay>();
                }
                else
                    this.daysOfYear = new List<WorkCalendarDay>();

                // Funcion para añadir los dias festivos al calendario
                AddHolidaysToCalendar();

                // Funcion para crear el calendario
                MakeCalendar();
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

        private void AddHolidaysToCalendar()
        {
            try
            {
                // Este if es para calendarios nuevos crear los días del año
                if (this.daysOfYear.Count == 0)
                    this.InitDaysOfYear(this.daysOfYear);

                // Taken before the loop below, so this copy does not carry the request's
                // UserHoliday marks.
                this.daysWorkCalendar = this.daysOfYear.DeepCopy();

                // Se marcan los días festivos seleccionados por el colaborador
                foreach (var Day in holidaysRequestDays)
                {
                    // First throws when a requested day-of-year has no entry in daysOfYear; the
                    // exception reaches the calling command, which shows it as a warning.
                    var CalendarDay = daysOfYear.First(f => f.DayOfYear == Day.DayOfYear);
                    CalendarDay.TypeOfDay = (int)EWorkCalendarDayType.UserHoliday;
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
        /// Appends one entry per day of yearCalendarSelected to the given list, every entry typed
        /// CompanyWorker; the list is not cleared first.
        /// </summary>
        public void InitDaysOfYear(List<WorkCalendarDay> _workCalendarDays)
        {
            try
            {
                // Example: a leap year yields entries with DayOfYear 1 through 366, and other
                // years 1 through 365.
                var totalDays = DateTime.IsLeapYear(yearCalendarSelected) ? 366 : 365;
                for (int i = 1; i < totalDays + 1; i++)
                {
                    _workCalendarDays.Add(new WorkCalendarDay
                    {
                        DayOfYear = i,
                        Name = "",
                        TypeOfDay = (int)EWorkCalendarDayType.CompanyWorker
                    });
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

        private void MakeCalendar()
        {
            try
            {
                // A new control is built on every reload, with Monday as the first column, for the
                // selected year and month.
                Calendar = new ChronosCalendar(yearCalendarSelected, monthSelected, DayOfWeek.Monday, daysOfYear);
                Calendar.TypeDay = EWorkCalendarDayType.UserHoliday;
                Calendar.HolidaysType = this.HolidaysRequestSummary.HolidaysTypeID;
                Calendar.HolidaysLeft = daysLeft;
                // The unmarked copy lets the control tell the user's picks apart from the
                // calendar's own day types.
                Calendar.workCalendarDaysOrigin = this.daysWorkCalendar;

                // Hands the control to the view to be displayed.
                AddCalendarControl(Calendar);

                Calendar.AddHolidaysSelected -= Calendar_AddHolidaysSelected;
                // Removing before adding keeps at most one subscription of this handler on the
                // control.
                Calendar.AddHolidaysSelected += Calendar_AddHolidaysSelected;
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
        /// Handles a click on a calendar day. e.DayType is the day's type after the click, and
        /// Unknow marks a click that changes nothing.
        /// </summary>
        private void Calendar_AddHolidaysSelected(object sender, ChronosCalendar.WorkCalendarEventArgs e)
        {
            // Si se elige un día no válido, se sale de la rutina
            if (e.DayType == EWorkCalendarDayType.Unknow)
                return;

            // Se contabilizan los días que restan o se añaden como vacaciones
            if (e.DayType == EWorkCalendarDayType.UserHoliday)
                daysLeft--;
            else
                daysLeft++;

            // Every event other than Unknow moves the count by one. Example: 10 left, selecting a
            // day gives 9, and clearing it again gives 10.
            LabelDaysLeftText = daysLeft.ToString() + " " + HolidaysRequestSummary.HolidaysTypeID.ToFriendlyString();

            // Se elimina o se añade el día de acuerdo al estado anterior al clic
            WorkCalendarDay CalendarDayInList = holidaysRequestDays.FirstOrDefault(f =>
                                               f.DayOfYear == e.DayOfYear) ?? null;

            // Si no tenía tipo de día y se ha seleccionado tipo de día como vacaciones, se añade
            if (CalendarDayInList == null && (e.DayType == EWorkCalendarDayType.UserHoliday))
                holidaysRequestDays.Add(new WorkCalendarDay
                {
                    DayOfYear = e.DayOfYear,
                    Name = "",
                    TypeOfDay = (int)EWorkCalendarDayType.UserHoliday
                });
            // Si tenía tipo de día y se ha seleccionado cualquier otro diferente de vacaciones, se elimina de la lista de festivos
            else if (CalendarDayInList != null && (e.DayType != EWorkCalendarDayType.UserHoliday))
                holidaysRequestDays.Remove(CalendarDayInList);

            // Locks the calendar year while any day is chosen, because saving converts day-of-year
            // numbers using that picker's year.
            if (holidaysRequestDays.Count > 0)
                PickerYearCalendarIsEnabled = false;
            else
                PickerYearCalendarIsEnabled = true;
            // Keeps the control's own counter equal to this view model's count, since the control
            // holds a separate value.
            Calendar.HolidaysLeft = daysLeft;
        }

        /// <summary>
        /// async void because it is started from a property setter. Errors are shown here, since
        /// nothing awaits this method.
        /// </summary>
        private async void ChangeYearCalendar()
        {
            try
            {
                CanExecute = false;

                // Guards against the setter firing before LoadYears fills the picker; the finally
                // block still restores CanExecute.
                if (this.PickerYearCalendarItemsSource == null)
                    return;

                using (UserDialogs.Instance.Loading(Localization.AppResources.Loading))
                {
                    // Copies the picker value into the field that LoadWorkCalendar and
                    // InitDaysOfYear read.
                    this.yearCalendarSelected = this.PickerYearCalendarSelectedItem;
                    await LoadWorkCalendar();
                }
            }
            catch (RentariaException ref_ex)
            {
                await messagingService.ShowMessageAsync(ref_ex);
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
        /// Changing the allowance year only refreshes the summary and counter; the calendar and the
        /// chosen days are left as they are.
        /// </summary>
        private async void ChangeYearHolidays()
        {
            try
            {
                CanExecute = false;

                if (this.PickerYearHolidaysItemsSource == null)
                    return;

                using (UserDialogs.Instance.Loading(Localization.AppResources.Loading))
                {
                    // The field is updated before loading because LoadHolidaysRequests queries
                    // with it, and save-and-continue reuses it.
                    yearHolidaysSelected = PickerYearHolidaysSelectedItem;
                    await LoadHolidaysRequests();
                }
            }
            catch (RentariaException ref_ex)
            {
                await messagingService.ShowMessageAsync(ref_ex);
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

        private async void ChangeMonth()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(Localization.AppResources.Loading))
                {
                    // Index 0 maps to month 1; the calendar is rebuilt for the new month with the
                    // same chosen days.
                    monthSelected = this.PickerMonthSelectedIndex + 1;
                    await LoadWorkCalendar();
                }
            }
            catch (RentariaException ref_ex)
            {
                await messagingService.ShowMessageAsync(ref_ex);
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
        /// Replaces HolidaysRequestSummary with the one for yearHolidaysSelected, so later label
        /// updates and Init use that year's allowance.
        /// </summary>
        private async Task LoadHolidaysRequests()
        {
            try
            {
                this.HolidaysRequestSummary = await holidaysRequestBL.GetHolidaysRequestSummaryByUserYear(SessionData.LoggedUser.Id, yearHolidaysSelected);
                if (this.HolidaysRequestSummary == null)
                {
                  // With no summary for the year, the counter falls back to 0.
                  daysLeft = 0;
                }
                else
                {
                  daysLeft = this.HolidaysRequestSummary.DaysPerYear - this.HolidaysRequestSummary.DaysRequested;
                }
                // With a null summary the null-conditional yields null, so the label reads just "0
                // ".
                LabelDaysLeftText = daysLeft.ToString() + " " + this.HolidaysRequestSummary?.HolidaysTypeID.ToFriendlyString();
                // Calendar is null until MakeCalendar first runs, which can happen when this fires
                // from LoadYears during the first Init.
                if (Calendar != null)
                    Calendar.HolidaysLeft = daysLeft;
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
        /// Save-and-continue is offered only for new requests; after a save-and-continue
        /// HolidaysRequest is null again, so the controls stay visible.
        /// </summary>
        private void ChangeSaveAndContinueElementsVisibility()
        {
            try
            {
                if (this.HolidaysRequest == null)
                {
                    this.BtnSaveAndContinueIsVisible = true;
                    this.LabelSaveAndContinueIsVisible = true;
                }
                else
                {
                    this.BtnSaveAndContinueIsVisible = false;
                    this.LabelSaveAndContinueIsVisible = false;
                }
            }
            catch(RentariaException ex)
            {
                throw ex;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Both save commands call this first.
        /// </summary>
        private void CheckData()
        {
            try
            {
                // Raised as a warning-type domain exception so the command's catch shows it as a
                // message and not as an unexpected error.
                if(holidaysRequestDays.Count == 0)
                    throw new RentariaException(Localization.AppResources.HolidaysRequestPage_DaysNotSelected, EMessageType.Warning);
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
    }
}
