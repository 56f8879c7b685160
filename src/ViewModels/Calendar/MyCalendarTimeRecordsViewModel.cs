/*
 * Shows, for each visible user, the time they clocked against the time their schedule planned,
 * over a day, week, month, year or custom range. Commands move selectedDate and the
 * selectedDateStart/selectedDateEnd range, then call Change_Filter, which sets TypeFilter, the
 * header colours and label, and runs LoadData. LoadData rebuilds Items with one row per user and
 * expands rows through ExecuteMoreInfoCommand, which picks a MoreInfoCommand* method by TypeFilter
 * to fetch records, schedule, holidays and project time. Every fetch reads the shared range and
 * mode, so both must be set before Change_Filter runs. Tapping a summary row drills down one
 * level.
 */
using RalleLia.BL;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.ChronosApi.Models;
using RalleLia.ChronosApi.Models.MyProjects;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Pages;
using RalleLia.Pages.InAppPurchase;
using RalleLia.Pages.MultiSelectPages;
using RalleLia.Resources;
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace RalleLia.ViewModels.Calendar
{
    public class MyCalendarTimeRecordsViewModel : BaseViewModel
    {
        /// <summary>
        /// Last accepted custom range ends. DateTime.MinValue means no custom range has been
        /// accepted yet, and the pickers then open on today.
        /// </summary>
        private DateTime fromDatePrev = DateTime.MinValue;
        private DateTime toDatePrev = DateTime.MinValue;
        /// <summary>
        /// Set as a side effect of GetScheduleByDay and read by MoreInfoCommandDay straight after
        /// that call. It holds the non-working-day label for the requested day, or "" for a working
        /// day or a day the calendar does not list.
        /// </summary>
        private string workCalendarDay;

        /// <summary>
        /// Granularity of the view. day lists the raw clock events of one day. week, month and year
        /// list aggregated buckets (7 weekdays, the weeks of the month, 12 months). custom lists
        /// either one row per day or one total row, depending on CustomDetail.
        /// </summary>
        public enum TypeFilterEnum : int { day, week, month, year, custom };

        /// <summary>
        /// One expandable row per user. The computed properties raise no change notification, so
        /// the methods that change a row replace it in Items to make the list redraw it.
        /// </summary>
        public class ItemsDTO
        {
            public string UserPhoto { get; set; }
            public long UserId { get; set; }
            public string UserName { get; set; }
            public bool IsVisible { get; set; }
            /// <summary>
            /// Hides the time-records list when the row is collapsed, because collapsing sets
            /// TimeRecords to null.
            /// </summary>
            public bool TimeRecordsVisible { get { if (TimeRecords != null && TimeRecords.Count > 0) { return true; } else { return false; } } }
            public bool ScheduleVisible { get { if (Schedule != null && Schedule.Count > 0) { return true; } else { return false; } } }
            /// <summary>
            /// Text of the expand/collapse button: "-" while the details are shown and "+" while
            /// they are hidden.
            /// </summary>
            public string MoreInfoBtnTXT { get { if (IsVisible) { return "-"; } else { return "+"; } } }
            public string WorkcalendarDay { get; set; }
            /// <summary>
            /// An empty string or null hides the work-calendar line. Only the day view fills
            /// WorkcalendarDay.
            /// </summary>
            public bool WorkcalendarVisible { get { if (string.IsNullOrEmpty(WorkcalendarDay)) { return false; } else { return true; } } }
            public List<TimeRecordsDTO> TimeRecords { get; set; }                                            
            public List<ScheduleDTO> Schedule { get; set; }
            public string Worked { get; set; }
            public string WorkedEstimated { get; set; }
            public string WorkedDeviation { get; set; }
            public string Paused { get; set; }
            public string PausedEstimated { get; set; }
            public string PausedDeviation { get; set; }
            public string WorkedProjects { get; set; }
            public string HolidaysApproved { get; set; }
            public string HolidaysPending { get; set; }
        }
        /// <summary>
        /// A row of the recorded-time list. In day mode it is one clock event with its time, icon
        /// and colour. In the other modes it is a bucket whose WorkedInSeconds and PausedInSeconds
        /// the summary methods add up. Date is the value the drill-down uses when the row is
        /// tapped.
        /// </summary>
        public class TimeRecordsDTO
        {
            public ImageSource TimeIcon { get; set; }
            public string PreLabel { get; set; }
            public ETimeRecordType? Type { get; set; }
            public string Time { get; set; }
            public string DaysDiff { get; set; }
            public DateTime Date { get; set; }
            public long WorkedInSeconds { get; set; }
            public long PausedInSeconds { get; set; }
            public Color TimeColor { get; set; }
            public long WorkdayId { get; set; }
            public long TimeRecordId { get; set; }
            public long UserId { get; set; }
        }
        /// <summary>
        /// A row of the planned-time list. In day mode, with an annual schedule, it is one planned
        /// event. Otherwise it is a bucket of planned seconds. A row whose Time holds the
        /// no-schedule text marks missing schedule data.
        /// </summary>
        public class ScheduleDTO
        {
            public ImageSource TimeIcon { get; set; }
            public ETimeRecordType? Type { get; set; }
            public string Time { get; set; }
            public DateTime Date { get; set; }
            public long WorkedInSeconds { get; set; }
            public long PausedInSeconds { get; set; }
            public Color TimeColor { get; set; }
        }

        private TimeRecordsDTO selectedTimeRecord;
        /// <summary>
        /// Setting a non-null record starts the drill-down. The returned Task is not awaited, so
        /// the setter returns before any navigation or reload finishes.
        /// </summary>
        public TimeRecordsDTO SelectedTimeRecord
        {
            get => selectedTimeRecord;
            set
            {
                SetProperty(ref selectedTimeRecord, value);
                if (value != null)
                {
                    OnTimerRecordSelectionChange();
                }
            }
        }

        public INavigation Navigation { get; set; }

        private GlobalVariables _gv;
        /// <summary>
        /// Current view mode. Change_Filter assigns it before loading, and ExecuteMoreInfoCommand
        /// and the prev/next and picker commands all branch on it.
        /// </summary>
        private TypeFilterEnum TypeFilter;
        /// <summary>
        /// users holds the users shown now. usersCopy holds every user loaded for the role, so the
        /// multi-select page can offer all of them and the current filter can be rebuilt from
        /// scratch.
        /// </summary>
        private List<RalleLia.ChronosApi.Models.User> users;
        private List<RalleLia.ChronosApi.Models.User> usersCopy;
        /// <summary>
        /// Inclusive range sent to every query. It runs from 00:00:00 on the first day to 23:59:59
        /// on the last day. selectedDate is the anchor date that the week, month and year ranges
        /// are derived from.
        /// </summary>
        private DateTime selectedDateStart;
        private DateTime selectedDateEnd;
        private DateTime selectedDate;

        private DateTime selectingDate;
        public DateTime SelectingDate
        { get => selectingDate; set => SetProperty(ref selectingDate, value); }

        private bool selectingDateVisible = false;
        public bool SelectingDateVisible
        { get => selectingDateVisible; set => SetProperty(ref selectingDateVisible, value); }

        private bool selectCustom = false;
        public bool SelectCustom
        { get => selectCustom; set => SetProperty(ref selectCustom, value); }

        private DateTime fromDate;
        public DateTime FromDate
        { get => fromDate; set => SetProperty(ref fromDate, value); }

        private DateTime toDate;
        public DateTime ToDate
        { get => toDate; set => SetProperty(ref toDate, value); }

        private bool prevTXTVisible = true;
        public bool PrevTXTVisible
        { get => prevTXTVisible; set => SetProperty(ref prevTXTVisible, value); }

        private bool nextTXTVisible = true;
        public bool NextTXTVisible
        { get => nextTXTVisible; set => SetProperty(ref nextTXTVisible, value); }


        private Color dayTextColor;
        public Color DayTextColor
        { get => dayTextColor; set => SetProperty(ref dayTextColor, value); }

        private Color weekTextColor;
        public Color WeekTextColor
        { get => weekTextColor; set => SetProperty(ref weekTextColor, value); }

        private Color monthTextColor;
        public Color MonthTextColor
        { get => monthTextColor; set => SetProperty(ref monthTextColor, value); }

        private Color yearTextColor;
        public Color YearTextColor
        { get => yearTextColor; set => SetProperty(ref yearTextColor, value); }

        private Color customTextColor;
        public Color CustomTextColor
        { get => customTextColor; set => SetProperty(ref customTextColor, value); }

        private string filterDateTXT;
        public string FilterDateTXT
        { get => filterDateTXT; set => SetProperty(ref filterDateTXT, value); }

        private bool isVisibleDAY;
        public bool IsVisibleDAY
        { get => isVisibleDAY; set => SetProperty(ref isVisibleDAY, value); }

        private bool isVisibleWEEK;
        public bool IsVisibleWEEK
        { get => isVisibleWEEK; set => SetProperty(ref isVisibleWEEK, value); }

        private bool isVisibleMONTH;
        public bool IsVisibleMONTH
        { get => isVisibleMONTH; set => SetProperty(ref isVisibleMONTH, value); }

        private bool isVisibleYEAR;
        public bool IsVisibleYEAR
        { get => isVisibleYEAR; set => SetProperty(ref isVisibleYEAR, value); }

        /// <summary>
        /// Filled once at construction with 11 years, from today's year minus 5 to today's year
        /// plus 5. The year picker binds to this list by position.
        /// </summary>
        private List<int> yearsToSelect = new List<int>() 
        { 
            DateTime.Today.Year-5, DateTime.Today.Year-4, DateTime.Today.Year-3, DateTime.Today.Year-2, DateTime.Today.Year-1, 
            DateTime.Today.Year, DateTime.Today.Year+1, DateTime.Today.Year+2, DateTime.Today.Year+3, DateTime.Today.Year+4, DateTime.Today.Year+5 
        };
        public List<int> YearsToSelect
        {
            get => yearsToSelect;
            set => SetProperty(ref yearsToSelect, value);
        }

        /// <summary>
        /// Holds a position in YearsToSelect, not a year. It is -1 when the current year lies
        /// outside the ±5 window.
        /// </summary>
        private int selectedYear;
        public int SelectedYear
        {
            get => selectedYear;
            set => SetProperty(ref selectedYear, value);
        }

        /// <summary>
        /// In custom mode, true produces one row per day and false produces a single total row. It
        /// also allows drill-down from custom rows into the day view.
        /// </summary>
        private bool customDetail;
        public bool CustomDetail
        { get => customDetail; set => SetProperty(ref customDetail, value); }

        private bool firstTime = true;

        /// <summary>
        /// Replaced with a new collection on each load, so the binding sees the new instance
        /// through SetProperty. Rows are later replaced in place to redraw them.
        /// </summary>
        private ObservableCollection<ItemsDTO> items;
        public ObservableCollection<ItemsDTO> Items
        { get => items; set => SetProperty(ref items, value); }

        public Command SelectFilterCommand { get; set; }
        public Command PrevNextIntervalCommand { get; set; }
        public Command MoreInfoCommand { get; set; }

        public Command AcceptSelectCommand { get; set; }
        public Command CancelSelectCommand { get; set; }

        public Command SelectingDateCommand { get; set; }
        public Command AcceptSelectingDateCommand { get; set; }
        public Command CancelSelectingDateCommand { get; set; }
        public Command OnAppearingCommand { get; set; }

        TypeFilterEnum typefilterBackup;

        /// <summary>
        /// Wires the commands, sets the initial mode to today's day view, starts the first load,
        /// and subscribes to the user filter coming back from the multi-select page.
        /// </summary>
        public MyCalendarTimeRecordsViewModel()
        {
            _gv = GlobalVariables.Instance;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand());
            AcceptSelectingDateCommand = new Command(async () => await ExecuteAcceptSelectingDateCommand());
            CancelSelectingDateCommand = new Command(() => ExecuteCancelSelectingDateCommand());
            SelectingDateCommand = new Command(() => ExecuteSelectingDateCommand());
            AcceptSelectCommand = new Command(async () => await ExecuteAcceptSelectCommand());
            CancelSelectCommand = new Command(async () => await ExecuteCancelSelectCommand());
            SelectFilterCommand = new Command<TypeFilterEnum>(async (TypeFilterEnum typefilter) => await ExecuteSelectFilterCommand(typefilter));
            PrevNextIntervalCommand = new Command<string>(async (string typeclick) => await ExecutePrevNextIntervalCommand(typeclick));
            MoreInfoCommand = new Command<ItemsDTO>(async (ItemsDTO item) => await ExecuteMoreInfoCommand(item));

            selectedDateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 00, 00, 00);
            selectedDateEnd = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 23, 59, 59);
            selectedDate = DateTime.Today;
            TypeFilter = TypeFilterEnum.day;
            // Fire-and-forget: the constructor does not wait, so the first load runs on a
            // thread-pool thread while the page is built. LoadData loads the users itself if users
            // is still null.
            Task.Run(async () => await Change_Filter(TypeFilter));


            // The multi-select page answers with every user and an IsSelected flag. users is
            // rebuilt from the full copy, and each unselected entry is removed. Example: with
            // usersCopy {A, B, C}, B unselected gives users {A, C}, then a reload. Ids that are
            // not in usersCopy are ignored.
            MessagingCenter.Subscribe<MultiSelectUsersViewModel, List<MultiSelectUserItem>>(this, "SelectedUsers", (sender, args) =>
            {
                // Rebuilding from usersCopy means a user deselected earlier and selected now
                // reappears. Removing only from the current list would lose that user.
                users = usersCopy.ToList();
                foreach (var item in args)
                {
                    var it = users.FirstOrDefault(f => f.Id == item.UserId);
                    if (it != null && !item.IsSelected)
                    {
                        users.Remove(it);
                    }
                }
                Task.Run(async () => await LoadData());
            });
        }

        /// <summary>
        /// Makes sure the user lists exist, then sends the multi-select page every loaded user,
        /// each flagged as selected if it is still in the current users list.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            // usersCopy is null only before any load, so later appearances keep the user's filter
            // and do not refetch.
            if (usersCopy == null)
            {
                await LoadUsers();
                usersCopy = users.ToList();
            }

            List<MultiSelectUserItem> items = new List<MultiSelectUserItem>();
            foreach (var item in usersCopy)
            {
                items.Add(new MultiSelectUserItem()
                {
                    UserId = item.Id,
                    Name = item.Name,
                    IsSelected = users.FindIndex(f => f.Id == item.Id) != -1 ? true : false,
                });
            }

            // Goes out on every appearance under the "UsersList" message name, with this view
            // model as sender. The multi-select page answers on "SelectedUsers".
            MessagingCenter.Send<object, List<MultiSelectUserItem>>(this, "UsersList", items);
        }

        /// <summary>
        /// Manager and TeamLeader roles get every user from GetAllAsync. Employee and any other
        /// role see only the logged-in user. Both lists are reset, so any user filter applied
        /// before is dropped.
        /// </summary>
        private async Task LoadUsers()
        {
            switch (_gv.LoggedUser.Role)
            {
                case ERole.Manager:
                    users = await _gv.GetUsersBL().GetAllAsync();
                    break;
                case ERole.TeamLeader:
                    users = await _gv.GetUsersBL().GetAllAsync();
                    break;
                case ERole.Employee:
                    users = new List<RalleLia.ChronosApi.Models.User>();
                    users.Add(_gv.LoggedUser);
                    break;
                default:
                    users = new List<RalleLia.ChronosApi.Models.User>();
                    users.Add(_gv.LoggedUser);
                    break;
            }
            usersCopy = users.ToList();
        }
        /// <summary>
        /// Opens the matching picker for the current mode. Only one of the four IsVisible flags
        /// stays true. The picker starts at the current anchor date, and in custom mode at the last
        /// accepted range.
        /// </summary>
        private void ExecuteSelectingDateCommand()
        {
            IsVisibleDAY = false;
            IsVisibleWEEK = false;
            IsVisibleMONTH = false;
            IsVisibleYEAR = false;
            switch (TypeFilter)
            {
                case TypeFilterEnum.day:
                    IsVisibleDAY = true;
                    SelectingDate = selectedDate;
                    SelectingDateVisible = true;
                    break;
                case TypeFilterEnum.week:
                    IsVisibleWEEK = true;
                    SelectingDate = selectedDate;
                    SelectingDateVisible = true;
                    break;
                case TypeFilterEnum.month:
                    IsVisibleMONTH = true;
                    SelectingDate = selectedDate;
                    SelectingDateVisible = true;
                    break;
                case TypeFilterEnum.year:
                    IsVisibleYEAR = true;
                    // Stores the position of the anchor year in YearsToSelect. Example: today 2024
                    // and anchor 2022 gives index 3. An anchor outside 2019..2029 gives -1, which
                    // ExecuteAcceptSelectingDateCommand treats as "keep the current year".
                    SelectedYear = YearsToSelect.FindIndex(f => f == selectedDate.Year);
                    SelectingDateVisible = true;
                    break;
                case TypeFilterEnum.custom:
                    // Reopens on the last accepted custom range, or on today when none was
                    // accepted (MinValue sentinel).
                    FromDate = fromDatePrev == DateTime.MinValue ? DateTime.Today : fromDatePrev;
                    ToDate = toDatePrev == DateTime.MinValue ? DateTime.Today : toDatePrev;
                    SelectCustom = true;
                    break;                
            }
        }

        /// <summary>
        /// Switches granularity while keeping selectedDate, and rebuilds the range around it.
        /// Example: anchor Wed 10 Apr, week mode, gives Mon 8 Apr 00:00:00 to Sun 14 Apr 23:59:59
        /// if StartOfWeek returns the Monday on or before the date. Custom mode only opens the
        /// range picker; the mode changes later, in ExecuteAcceptSelectCommand.
        /// </summary>
        private async Task ExecuteSelectFilterCommand(TypeFilterEnum typefilter)
        {
            switch (typefilter)
            {
                case TypeFilterEnum.day:
                    typefilterBackup = TypeFilterEnum.day;
                    selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, 00, 00, 00);
                    selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, 23, 59, 59);
                    break;
                case TypeFilterEnum.week:
                    typefilterBackup = TypeFilterEnum.week;
                    // The week end is the week start plus six days, with the time set to 23:59:59
                    // so that the last day is included in full.
                    selectedDateStart = new DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Year, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Month, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Day, 00, 00, 00);
                    selectedDateEnd = new DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Year, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Month, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Day, 23, 59, 59);
                    break;
                case TypeFilterEnum.month:
                    typefilterBackup = TypeFilterEnum.month;
                    selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, 1, 00, 00, 00);
                    // DaysInMonth gives the real last day, for example 29 for February 2024, so
                    // the range always covers the whole month.
                    selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);
                    break;
                case TypeFilterEnum.year:
                    typefilterBackup = TypeFilterEnum.year;
                    selectedDateStart = new DateTime(selectedDate.Year, 01, 1, 00, 00, 00);
                    selectedDateEnd = new DateTime(selectedDate.Year, 12, 31, 23, 59, 59);
                    break;
                case TypeFilterEnum.custom:
                    FromDate = fromDatePrev == DateTime.MinValue ? DateTime.Today : fromDatePrev;
                    ToDate = toDatePrev == DateTime.MinValue ? DateTime.Today : toDatePrev;
                    SelectCustom = true;                    
                    break;
            }
            // Custom mode waits for the picker to be accepted. Reloading here would run with the
            // old range.
            if (typefilter != TypeFilterEnum.custom)
            {
                await Change_Filter(typefilter);
            }
        }

        /// <summary>
        /// Moves the range one step back or forward. "Prev" and "Next" are the only values handled;
        /// any other string does nothing. Day and week shift the range by a fixed number of days.
        /// Month and year rebuild the range. Custom mode has no case, which fits Change_Filter
        /// hiding the arrows there.
        /// </summary>
        private async Task ExecutePrevNextIntervalCommand(string typeclick)
        {
            if (typeclick == "Prev")
            {
                switch (TypeFilter)
                {
                    case TypeFilterEnum.day:
                        selectedDate = selectedDate.AddDays(-1);
                        selectedDateStart = selectedDateStart.AddDays(-1);
                        selectedDateEnd = selectedDateEnd.AddDays(-1);
                        await Change_Filter(TypeFilterEnum.day);
                        break;
                    case TypeFilterEnum.week:
                        selectedDate = selectedDate.AddDays(-7);
                        selectedDateStart = selectedDateStart.AddDays(-7);
                        selectedDateEnd = selectedDateEnd.AddDays(-7);
                        await Change_Filter(TypeFilterEnum.week);
                        break;
                    case TypeFilterEnum.month:
                        // Steps one month back, keeping the day where possible and clamping it to
                        // the target month's length. Example: 31 Mar 2024 gives year 2024, month
                        // 2, and day min(29, 31) = 29. January wraps to December of the year
                        // before.
                        int year = selectedDate.Month == 1 ? selectedDate.Year - 1 : selectedDate.Year;
                        int month = selectedDate.Month == 1 ? 12 : selectedDate.Month - 1;
                        int day = DateTime.DaysInMonth(year, month) < selectedDate.Day ? DateTime.DaysInMonth(year, month) : selectedDate.Day;
                        selectedDate = new DateTime(year, month, day);
                        selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, 1, 00, 00, 00);
                        selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);
                        await Change_Filter(TypeFilterEnum.month);
                        break;
                    case TypeFilterEnum.year:
                        // AddYears maps 29 February to 28 February in a non-leap year. The range
                        // itself is rebuilt from 1 January to 31 December, so only the anchor
                        // changes.
                        selectedDate = selectedDate.AddYears(-1);
                        selectedDateStart = selectedDateStart.AddYears(-1);
                        selectedDateEnd = selectedDateEnd.AddYears(-1);
                        await Change_Filter(TypeFilterEnum.year);
                        break;
                    
                }
            }
            if (typeclick == "Next")
            {
                switch (TypeFilter)
                {
                    case TypeFilterEnum.day:
                        selectedDate = selectedDate.AddDays(1);
                        selectedDateStart = selectedDateStart.AddDays(1);
                        selectedDateEnd = selectedDateEnd.AddDays(1);
                        await Change_Filter(TypeFilterEnum.day);
                        break;
                    case TypeFilterEnum.week:
                        selectedDate = selectedDate.AddDays(7);
                        selectedDateStart = selectedDateStart.AddDays(7);
                        selectedDateEnd = selectedDateEnd.AddDays(7);
                        await Change_Filter(TypeFilterEnum.week);
                        break;
                    case TypeFilterEnum.month:
                        // Mirror of the Prev month step: December wraps to January of the next
                        // year, and the day is clamped. Example: 31 Jan 2023 gives 28 Feb 2023.
                        int year = selectedDate.Month == 12 ? selectedDate.Year + 1 : selectedDate.Year;
                        int month = selectedDate.Month == 12 ? 1 : selectedDate.Month + 1;
                        int day = DateTime.DaysInMonth(year, month) < selectedDate.Day ? DateTime.DaysInMonth(year, month) : selectedDate.Day;
                        selectedDate = new DateTime(year, month, day);
                        selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, 1, 00, 00, 00);
                        selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);
                        await Change_Filter(TypeFilterEnum.month);
                        break;
                    case TypeFilterEnum.year:
                        selectedDate = selectedDate.AddYears(1);
                        selectedDateStart = selectedDateStart.AddYears(1);
                        selectedDateEnd = selectedDateEnd.AddYears(1);
                        await Change_Filter(TypeFilterEnum.year);
                        break;
                }
            }
        }

        /// <summary>
        /// Applies the picker value for the current mode: the anchor becomes the picked date, and
        /// the range is rebuilt in the same way as in ExecuteSelectFilterCommand. The picker is
        /// closed first, then the data is reloaded.
        /// </summary>
        private async Task ExecuteAcceptSelectingDateCommand()
        {
            SelectingDateVisible = false;
            switch (TypeFilter)
            {
                case TypeFilterEnum.day:
                    selectedDate = SelectingDate;
                    // The year comes from the property and the month and day from the backing
                    // field. Both hold the same value, so the range is midnight to 23:59:59 of the
                    // picked day.
                    selectedDateStart = new DateTime(SelectingDate.Year, selectingDate.Month, selectingDate.Day, 00, 00, 00);
                    selectedDateEnd = new DateTime(SelectingDate.Year, selectingDate.Month, selectingDate.Day, 23, 59, 59);
                    break;
                case TypeFilterEnum.week:
                    selectedDate = SelectingDate;
                    selectedDateStart = new DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Year, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Month, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Day , 00, 00, 00);
                    selectedDateEnd = new DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Year, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Month, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Day, 23, 59, 59);
                    break;
                case TypeFilterEnum.month:
                    selectedDate = SelectingDate;
                    selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, 1, 00, 00, 00);
                    selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);
                    break;
                case TypeFilterEnum.year:
                    // The picker gives a position in YearsToSelect, which is turned back into a
                    // year. Example: position 7 with today's year 2024 gives 2026. At -1 the
                    // anchor year stays. The anchor becomes 1 January of that year.
                    selectedDate = SelectedYear >= 0 ? new DateTime(YearsToSelect.ElementAt(SelectedYear), 01, 01, 00, 00, 00) : new DateTime(selectedDate.Year, 01, 01, 00, 00, 00);
                    selectedDateStart = new DateTime(selectedDate.Year, 01, 01, 00, 00, 00);
                    selectedDateEnd = new DateTime(selectedDate.Year, 12, 31, 23, 59, 59);
                    break;
                default:
                    break;
            }

            await Change_Filter(TypeFilter);
        }
        private void ExecuteCancelSelectingDateCommand()
        {
            SelectingDateVisible = false;
        }

        /// <summary>
        /// Accepts the custom range. In detail mode a span of more than 365 days is refused with an
        /// alert, and the previous range stays. Example: 1 Jan 2023 to 2 Jan 2024 is 366 days and
        /// is refused; 1 Jan 2023 to 1 Jan 2024 is 365 days and is accepted.
        /// </summary>
        private async Task ExecuteAcceptSelectCommand()
        {
            SelectCustom = false;

            // The comparison uses only the date parts, so the times chosen in the pickers cannot
            // change the day count. The single & evaluates both sides, but the result is the same
            // as with &&.
            if ((ToDate.Date - FromDate.Date).Days > 365 & CustomDetail)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, "Sólo se puede solicitar un año. Para más de un año, seleccionar sin detalle", AppResources.Alert_Ok);
                });
                return;
            }

            // Stores the range so the picker reopens on it, and anchors selectedDate on the start
            // date for a later drill-down or mode change.
            selectedDate = fromDatePrev = FromDate;
            toDatePrev = ToDate;
            selectedDateStart = new DateTime(FromDate.Year, FromDate.Month, FromDate.Day, 00, 00, 00);
            selectedDateEnd = new DateTime(ToDate.Year, ToDate.Month, ToDate.Day, 23, 59, 59);

            // Custom mode sets its header here and not in Change_Filter. The text is built from
            // the new range as "start - end".
            FilterDateTXT = GetWeekIntervalTXT();
            await Change_Filter(TypeFilterEnum.custom);
        }

        private async Task ExecuteCancelSelectCommand()
        {
            SelectCustom = false;
        }


        /// <summary>
        /// Applies a mode: sets TypeFilter, highlights the active header in white and greys the
        /// rest, sets the header text, and reloads on a thread-pool thread. The range must already
        /// be set by the caller. Failures are shown as alerts and are not rethrown.
        /// </summary>
        private async Task Change_Filter(TypeFilterEnum typefilter)
        {
            PrevTXTVisible = true;
            NextTXTVisible = true;
            try
            {
                // Set before the load because LoadData → ExecuteMoreInfoCommand dispatches on
                // TypeFilter to choose the query granularity.
                TypeFilter = typefilter;
                switch (typefilter)
                {
                    case TypeFilterEnum.day:
                        DayTextColor = Color.White;
                        WeekTextColor = Color.Gray;
                        MonthTextColor = Color.Gray;
                        YearTextColor = Color.Gray;
                        CustomTextColor = Color.Gray;
                        // "D" is the long-date pattern of the current culture.
                        FilterDateTXT = selectedDate.ToString("D");
                        // LoadData is awaited, so errors it does not catch itself reach the
                        // handlers below.
                        await System.Threading.Tasks.Task.Run(async () => await LoadData());
                        break;
                    case TypeFilterEnum.week:
                        DayTextColor = Color.Gray;
                        WeekTextColor = Color.White;
                        MonthTextColor = Color.Gray;
                        YearTextColor = Color.Gray;
                        CustomTextColor = Color.Gray;
                        FilterDateTXT = GetWeekIntervalTXT();
                        await System.Threading.Tasks.Task.Run(async () => await LoadData());
                        break;
                    case TypeFilterEnum.month:
                        DayTextColor = Color.Gray;
                        WeekTextColor = Color.Gray;
                        MonthTextColor = Color.White;
                        YearTextColor = Color.Gray;
                        CustomTextColor = Color.Gray;
                        FilterDateTXT = GetMonthTXT();
                        await System.Threading.Tasks.Task.Run(async () => await LoadData());
                        break;
                    case TypeFilterEnum.year:
                        DayTextColor = Color.Gray;
                        WeekTextColor = Color.Gray;
                        MonthTextColor = Color.Gray;
                        YearTextColor = Color.White;
                        CustomTextColor = Color.Gray;
                        FilterDateTXT = selectedDate.Year.ToString();
                        await System.Threading.Tasks.Task.Run(async () => await LoadData());
                        break;
                    case TypeFilterEnum.custom:
                        DayTextColor = Color.Gray;
                        WeekTextColor = Color.Gray;
                        MonthTextColor = Color.Gray;
                        YearTextColor = Color.Gray;
                        CustomTextColor = Color.White;
                        // A custom range has no fixed step, so the prev/next arrows are hidden.
                        // Every other mode shows them again at the top of this method.
                        PrevTXTVisible = false;
                        NextTXTVisible = false;
                        await System.Threading.Tasks.Task.Run(async () => await LoadData());
                        break;
                }
            }
            catch (NoInternetConnectionException)
            {
                Device.BeginInvokeOnMainThread(() => {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.ExceptionInternetConnection, AppResources.Alert_Ok);
                });
            }
            catch
            {
                Device.BeginInvokeOnMainThread(() => {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.ErrorException, AppResources.Alert_Ok);
                });
            }
        }

        /// <summary>
        /// Allows one LoadData at a time. The constructor, filter changes, drill-downs and the
        /// user-filter message can all start loads concurrently, and without the lock two loads
        /// could rebuild Items at the same time.
        /// </summary>
        private readonly System.Threading.SemaphoreSlim loadDataLock = new System.Threading.SemaphoreSlim(1, 1);

        /// <summary>
        /// Rebuilds Items with one collapsed row per user in users, then re-expands the rows that
        /// were open before the reload, matched by UserId. If none was open, it opens the first
        /// row. Expanding a row runs the queries for the current mode and range.
        /// </summary>
        private async Task LoadData()
        {
            await loadDataLock.WaitAsync();
            try
            {
                this.IsWorking = true;
                // On the first load (for example, the one the constructor starts) no user list
                // exists yet.
                if (users == null)
                {
                    await LoadUsers();
                }

                // Snapshot of the old rows, so their expanded state survives the rebuild.
                var itemsCopy = new List<ItemsDTO>();
                if (Items != null) { itemsCopy = Items.ToList(); }

                Items = new ObservableCollection<ItemsDTO>();
                foreach (RalleLia.ChronosApi.Models.User user in users)
                {
                    Items.Add(new ItemsDTO()
                    {
                        UserPhoto = user.Replicated.PhotoInfo.UrlHiResPhoto,
                        UserId = user.Id,
                        UserName = user.Name,
                        IsVisible = false,
                        TimeRecords = null,
                        Schedule = null
                    });
                }
                
                // With no earlier rows, the snapshot becomes the new rows. All of them are
                // collapsed, so the loop below opens nothing and the first row is opened instead.
                if (itemsCopy.Count == 0) { itemsCopy = Items.ToList(); }
                // Guards Items[0] below: an empty user list produces no rows and no queries.
                if (Items.Count > 0)
                {
                    foreach (ItemsDTO item in itemsCopy)
                    {
                        ItemsDTO userFound = Items.FirstOrDefault(f => f.UserId == item.UserId);
                        if (userFound != null)
                        {
                            if (item.IsVisible)
                            {
                                // The new row starts collapsed, and ExecuteMoreInfoCommand toggles
                                // it, so this opens it and fetches its data for the new range.
                                await ExecuteMoreInfoCommand(userFound);
                            }
                        }
                    }
                    // Checked on the old snapshot. If the user had closed every row, the first row
                    // is reopened so that the screen always shows at least one user's details.
                    if (itemsCopy.Where(w => w.IsVisible).Count() == 0)
                    {
                        await ExecuteMoreInfoCommand(Items[0]);
                    }
                }
            }
            catch (NoInternetConnectionException)
            {
                Device.BeginInvokeOnMainThread(() => {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.ExceptionInternetConnection, AppResources.Alert_Ok);
                });
            }
            catch
            {
                Device.BeginInvokeOnMainThread(() => {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.ErrorException, AppResources.Alert_Ok);
                });
            }
            finally
            {
                this.IsWorking = false;
                loadDataLock.Release();
            }
        }

        /// <summary>
        /// Expands or collapses a user row, gated by the licence. The licence is fetched once and
        /// cached in GlobalVariables. The trial plan gets a premium prompt and no data. Other plans
        /// dispatch on TypeFilter to the matching MoreInfoCommand* method. Errors become alerts,
        /// and IsWorking is cleared whatever happens.
        /// </summary>
        private async Task ExecuteMoreInfoCommand(ItemsDTO item)
        {
            try
            {
                if (_gv.Licence == null) { _gv.Licence = await _gv.GetLicenceBL().GetLicenceAsync(); }
                // A trial licence stops here, before the row is toggled, so the row stays
                // collapsed.
                if (_gv.Licence.ProductPlan == ProductPlanType.Trial)
                {
                    Device.BeginInvokeOnMainThread(() => {
                        PremiumWarningDialogPage premiumWarningDialogPage = new PremiumWarningDialogPage();
                        Navigation.PushModalAsync(premiumWarningDialogPage);
                        // The handler is attached after the modal is pushed. The "go premium"
                        // event then opens the premium info page on the same navigation stack.
                        premiumWarningDialogPage.GotoPremiumEvent += PremiumWarningDialog_GotoPremiumEvent;
                    });
                    return;
                }

                switch (TypeFilter)
                {
                    case TypeFilterEnum.day:
                        await MoreInfoCommandDay(item);
                        break;
                    case TypeFilterEnum.week:
                        await MoreInfoCommandWeek(item);
                        break;
                    case TypeFilterEnum.month:
                        await MoreInfoCommandMonth(item);
                        break;
                    case TypeFilterEnum.year:
                        await MoreInfoCommandYear(item);
                        break;
                    case TypeFilterEnum.custom:
                        await MoreInfoCommandCustom(item);
                        break;
                }
            }
            catch (NoInternetConnectionException)
            {
                Device.BeginInvokeOnMainThread(() => {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.ExceptionInternetConnection, AppResources.Alert_Ok);
                });
            }
            catch (Exception)
            {
                Device.BeginInvokeOnMainThread(() => {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.ErrorException, AppResources.Alert_Ok);
                });
            }
            finally
            {
                this.IsWorking = false;
            }
        }

        /// <summary>
        /// Opens the premium info page on top of the current navigation stack. The true argument is
        /// passed on to the page constructor as it is.
        /// </summary>
        private void PremiumWarningDialog_GotoPremiumEvent(object sender, EventArgs e)
        {
            PremiumInfoPage premiumInfoPage = new PremiumInfoPage(true);
            Navigation.PushAsync(premiumInfoPage);
        }

        /// <summary>
        /// Tapping a row drills one level down: a day-mode event opens its detail page; a week row
        /// opens its day; a month row opens its week; a year row opens its month; a custom row
        /// opens its day when CustomDetail is on. Each drill-down uses the row's Date, so every
        /// bucket row must carry a date inside its bucket.
        /// </summary>
        private async Task OnTimerRecordSelectionChange()
        {
            try
            {
                // Rows with TimeRecordId 0 are placeholders (such as the "without records" row),
                // and they open nothing.
                if (TypeFilter == TypeFilterEnum.day & selectedTimeRecord.TimeRecordId > 0)
                {
                    this.IsWorking = true;

                    var tr = await _gv.GetTimeRecordBL().GetByTimeRecordId(SelectedTimeRecord.TimeRecordId);
                    if (tr != null)
                    {
                        TimeRecordDetailPage page = new TimeRecordDetailPage(tr);
                        await Navigation.PushAsync(page);
                    }
                }
                else if (TypeFilter == TypeFilterEnum.week)
                {
                    // A week row's Date is the range start plus its offset, so this gives the
                    // tapped weekday.
                    selectedDate = selectedTimeRecord.Date;
                    selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, 00, 00, 00);
                    selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, 23, 59, 59);

                    TypeFilter = TypeFilterEnum.day;
                    // The reload is started and not awaited, so IsWorking is cleared in finally
                    // before the reload runs. Change_Filter handles its own errors.
                    System.Threading.Tasks.Task.Run(async () => await Change_Filter(TypeFilter));
                }
                else if (TypeFilter == TypeFilterEnum.month)
                {
                    selectedDate = selectedTimeRecord.Date;
                    // A month row's Date is the first day of that week in the month. The week
                    // range is rebuilt around it, from Monday to Sunday.
                    selectedDateStart = new DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Year, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Month, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Day, 00, 00, 00);
                    selectedDateEnd = new DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Year, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Month, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Day, 23, 59, 59);

                    TypeFilter = TypeFilterEnum.week;
                    System.Threading.Tasks.Task.Run(async () => await Change_Filter(TypeFilter));
                }
                else if (TypeFilter == TypeFilterEnum.year)
                {
                    selectedDate = selectedTimeRecord.Date;
                    // A year row's Date is the first day of its month, so the new range covers
                    // that whole month.
                    selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, 1, 00, 00, 00);
                    selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);

                    TypeFilter = TypeFilterEnum.month;
                    System.Threading.Tasks.Task.Run(async () => await Change_Filter(TypeFilter));
                }
                else if (TypeFilter == TypeFilterEnum.custom && CustomDetail)
                {
                    // Only a detail-mode custom row stands for a single day. The total row has
                    // Date MinValue and is not drilled into.
                    selectedDate = selectedTimeRecord.Date;
                    selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, 00, 00, 00);
                    selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, 23, 59, 59);

                    TypeFilter = TypeFilterEnum.day;
                    System.Threading.Tasks.Task.Run(async () => await Change_Filter(TypeFilter));
                }
            }
            catch (NoInternetConnectionException)
            {
                Device.BeginInvokeOnMainThread(() => {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.ExceptionInternetConnection, AppResources.Alert_Ok);
                });
            }
            catch
            {
                Device.BeginInvokeOnMainThread(() => {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.ErrorException, AppResources.Alert_Ok);
                });
            }
            finally
            {
                this.IsWorking = false;
            }
        }

        #region METODOS_CONSULTA
        /// <summary>
        /// Day view of one user. Collapsing clears the data. Expanding fetches the day's clock
        /// events and schedule, holidays and project time, then formats worked and paused time
        /// against the plan. Planned totals use -1 for "no schedule" and -2 for "on holiday", and
        /// each value picks its own label.
        /// </summary>
        private async Task MoreInfoCommandDay(ItemsDTO item)
        {
            try
            {
                this.IsWorking = true;

                // The row state is flipped first, so the same call both opens and closes the row.
                item.IsVisible = !item.IsVisible;

                if (item.IsVisible == false)
                {
                    item.TimeRecords = null;
                    item.Schedule = null;

                    item.Worked = "";
                    item.WorkedEstimated = "";
                    item.WorkedDeviation = "";
                    item.Paused = "";
                    item.PausedEstimated = "";
                    item.PausedDeviation = "";
                }
                else
                {
                    this.IsWorking = true;

                    // GetScheduleByDay must run before the next line reads workCalendarDay, which
                    // it sets. Reordering these calls would show the previous user's or day's
                    // calendar label.
                    item.TimeRecords =  await GetTimeRecordsByDay(item.UserId, selectedDateStart, selectedDateEnd);
                    item.Schedule =  await GetScheduleByDay(item.UserId, selectedDateStart.DayOfYear, selectedDateStart.Year);
                    item.WorkcalendarDay = workCalendarDay;
                    var holidays = await GetHolidays(item.UserId, selectedDateStart, selectedDateEnd);
                    item.HolidaysApproved = AppResources.MyCalendarTimerecordsPage_ApprovedHolidays + holidays.Item1.ToString();
                    item.HolidaysPending = AppResources.MyCalendarTimerecordsPage_PendingHolidays + holidays.Item2.ToString();

                    // Actual worked time is worked minus paused, across all workdays of the day.
                    // See GetSummaryTimeRecordsByDay.
                    long WorkedSeconds = GetSummaryTimeRecordsByDay(item.TimeRecords);
                    long WorkedEstimated;
                    long PausedEstimated;

                    // Any approved holiday in the day replaces the calendar label and marks both
                    // planned values -2, so the deviation lines show a blank.
                    if (holidays.Item1 > 0)
                    {
                        item.WorkcalendarDay = AppResources.MyCalendarTimerecordsPage_Holidays;
                        WorkedEstimated = -2;
                        PausedEstimated = -2;
                    }
                    else
                    {
                        WorkedEstimated = GetSummaryScheduleToWorkByDay(item.Schedule);
                        PausedEstimated = GetSummaryScheduleToPauseByDay(item.Schedule);
                    }

                    item.Worked = AppResources.MyCalendarTimerecordsPage_Worked + GetDHMS(WorkedSeconds);
                    // A deviation is shown only when a plan exists. Example: worked 27000 s
                    // against a plan of 28800 s gives GetDHMS(-1800) = "-0h30m".
                    if (WorkedEstimated > -1)
                    {
                        item.WorkedEstimated = AppResources.MyCalendarTimerecordsPage_Planned + GetDHMS(WorkedEstimated);
                        item.WorkedDeviation = AppResources.MyCalendarTimerecordsPage_Deviation + GetDHMS(WorkedSeconds - WorkedEstimated);
                    }
                    else if (WorkedEstimated != -2)
                    {
                        item.WorkedEstimated = AppResources.MyCalendarTimerecordsPage_Planned + AppResources.MyCalendarTimerecordsPage_NoSchedule;
                        item.WorkedDeviation = " ";
                    }
                    else
                    {
                        item.WorkedEstimated = AppResources.MyCalendarTimerecordsPage_Holidays;
                        item.WorkedDeviation = " ";
                    }
                    // Paused time is summed over all pause/resume pairs of the day. A pause still
                    // open counts up to now.
                    long PauseSeconds = GetSummaryPausesRecordsByDay(item.TimeRecords);
                    item.Paused = AppResources.MyCalendarTimerecordsPage_Pauses + GetDHMS(PauseSeconds);

                    if (PausedEstimated > -1)
                    {
                        item.PausedEstimated = AppResources.MyCalendarTimerecordsPage_Planned + GetDHMS(PausedEstimated);
                        item.PausedDeviation = AppResources.MyCalendarTimerecordsPage_Deviation + GetDHMS(PauseSeconds - PausedEstimated);
                    }
                    else if (PausedEstimated != -2)
                    {
                        item.PausedEstimated = AppResources.MyCalendarTimerecordsPage_Planned + AppResources.MyCalendarTimerecordsPage_NoSchedule;
                        item.PausedDeviation = " ";
                    }
                    else
                    {
                        item.PausedEstimated = AppResources.MyCalendarTimerecordsPage_Holidays;
                        item.PausedDeviation = " ";
                    }


                    // Project time is fetched separately over the same range and is not compared
                    // with any plan.
                    long ProjectsWorked = await GetSummaryProjects(item.UserId, selectedDateStart, selectedDateEnd);
                    item.WorkedProjects = AppResources.MyCalendarTimerecordsPage_Projects + GetDHMS(ProjectsWorked);
                }

                // Putting the same instance back at its own index makes the ObservableCollection
                // raise a replace notification, so the list redraws this row's bindings.
                Items[Items.IndexOf(item)] = item;
            }
            finally
            {
                this.IsWorking = false;
            }
        }
        /// <summary>
        /// Loads the workdays that start inside the range, in start order, then loads the clock
        /// events of each one into a display row. With no workdays it returns a single "without"
        /// placeholder with Date MinValue. The summary methods detect that placeholder by its date.
        /// </summary>
        private async Task<List<TimeRecordsDTO>> GetTimeRecordsByDay(long userid, DateTime dateStart, DateTime dateEnd)
        {
            List<TimeRecordsDTO> timerecordItems = new List<TimeRecordsDTO>();

            List<TimeRecordWorkDay> timeRecordWorkDay = await _gv.GetTimeRecordBL().GetTimeRecordWorkDayByUserStartDateBetweenAsync(userid, dateStart, dateEnd);
            if (timeRecordWorkDay != null && timeRecordWorkDay.Count > 0)
            {
                // The earliest workday start is the reference for the day-offset label on events
                // that fall on a later date.
                DateTime firstWorkday = timeRecordWorkDay.Min(m => m.StartLocalDate);
                foreach (var twd in timeRecordWorkDay.OrderBy(o => o.StartLocalDate).ToList())
                {
                    List<TimeRecordExtended> timeRecordsInWorkDay = await _gv.GetTimeRecordBL().GetByWorkDayAsync(twd.Id);
                    foreach (TimeRecordExtended item in timeRecordsInWorkDay)
                    {
                        // DaysDiff is empty on the first workday's date, and "(+Nd)" otherwise.
                        // Example: a shift starting 22:00 on the 10th and ending 06:00 on the 11th
                        // labels the end event "(+1d)". Each event type gets a fixed colour, with
                        // the theme's LabelTextColor for any other type.
                        timerecordItems.Add(new TimeRecordsDTO()
                        {
                            PreLabel = "",
                            TimeIcon = ImageSource.FromFile(item.GetImage),
                            Type = item.Type,
                            Time = item.LocalTime.ToString("HH:mm"),
                            DaysDiff = (firstWorkday.Date == item.LocalTime.Date ? "" : "(+" + (item.LocalTime.Date - firstWorkday.Date).Days.ToString() + "d)"),
                            Date = item.LocalTime,
                            WorkdayId = item.WorkDayId,
                            TimeRecordId = item.Id,
                            UserId = userid,
                            TimeColor = item.Type == ETimeRecordType.StartWorkday ? Color.Green :
                                        item.Type == ETimeRecordType.PauseWorkday ? Color.Orange :
                                        item.Type == ETimeRecordType.ResumeWorkday ? Color.LightBlue :
                                        item.Type == ETimeRecordType.EndWorkday ? Color.Red:
                                        (Color)Application.Current.Resources["LabelTextColor"],
                        });
                    }
                }
            }
            else
            {
                // Placeholder row: null Time and Type, and Date MinValue. The summary methods skip
                // the list when its first row has that date.
                timerecordItems.Add(new TimeRecordsDTO()
                {
                    PreLabel = AppResources.MyCalendarTimerecordsPage_Without,
                    Time = null,
                    Type = null,
                    Date = DateTime.MinValue,
                    TimeColor = (Color)Application.Current.Resources["LabelTextColor"],
                });
            }

            return timerecordItems;
        }
        /// <summary>
        /// Builds the planned day and records the work-calendar status as a side effect in
        /// workCalendarDay. An annual schedule becomes the ordered list start, pause/resume pairs,
        /// end. Any other schedule type becomes one row of expected seconds, and a non-working day
        /// gives 0. No schedule gives one "no schedule assigned" row.
        /// </summary>
        private async Task<List<ScheduleDTO>> GetScheduleByDay(long userid, int dayofyear, int year)
        {
            var isNoWorkingDay = false;
            // Reset first, so a user without a work calendar does not inherit the label left by
            // the previous call.
            workCalendarDay = "";

            WorkCalendar workCalendar = await _gv.GetWorkCalendarsBL().GetWorkCalendarAssignedToUserPerYearAsync(userid, year);
            if (workCalendar != null)
            {
                // Days are matched only by day of year, within the calendar for that year.
                WorkCalendarDay workcalendarday = workCalendar.CalendarDays.FirstOrDefault(f => f.DayOfYear == dayofyear);
                if (workcalendarday != null)
                {
                    if (workcalendarday.TypeOfDay ==  (int)EWorkCalendarDayType.WorkingDay)
                    {
                        workCalendarDay = "";
                    }
                    else
                    {
                        // Any day type other than WorkingDay is a non-working day. Its readable
                        // name becomes the label, and the expected time is forced to 0 below.
                        workCalendarDay = ((EWorkCalendarDayType)workcalendarday.TypeOfDay).ToFriendlyString();
                        isNoWorkingDay = true;
                    }
                }
                else
                {
                    workCalendarDay = "";
                }
            }


            GetSummaryCurrentWorkdayDTO schedule = await _gv.GetUserSchedulesBL().GetSummaryCurrentUserWorkdayByUserAsync(userid, year, dayofyear);
            if (schedule != null)
            {
                // Only annual schedules carry concrete times. They give at least two rows (start
                // and end), which GetSummaryScheduleToWorkByDay uses to tell them apart from
                // single-row summaries.
                if (schedule.scheduleTypeId == ScheduleType.Annual)
                {
                    List<ScheduleDTO> scheduleItems = new List<ScheduleDTO>();
                    scheduleItems.Add(new ScheduleDTO()
                    {
                        WorkedInSeconds= 0,
                        PausedInSeconds = 0,
                        TimeIcon = ImageSource.FromFile(((ETimeRecordType)ETimeRecordType.StartWorkday).GetImage()),
                        Type = ETimeRecordType.StartWorkday,
                        Date = schedule.startDate,
                        Time = schedule.startDate.ToString("HH:mm"),
                        TimeColor = (Color)Color.Green,
                    });
                    // Each planned pause adds two rows, so the pause arithmetic in the summary
                    // methods pairs them as it pairs real pause and resume events.
                    foreach (pauseScheduleDTO item in schedule.pauseList)
                    {
                        scheduleItems.Add(new ScheduleDTO()
                        {
                            TimeIcon = ImageSource.FromFile(((ETimeRecordType)ETimeRecordType.PauseWorkday).GetImage()),
                            Type = ETimeRecordType.PauseWorkday,
                            Date = item.pauseStartDate,
                            Time = item.pauseStartDate.ToString("HH:mm"),
                            TimeColor = (Color)Color.Orange,
                        });
                        scheduleItems.Add(new ScheduleDTO()
                        {
                            TimeIcon = ImageSource.FromFile(((ETimeRecordType)ETimeRecordType.ResumeWorkday).GetImage()),
                            Type = ETimeRecordType.ResumeWorkday,
                            Date = item.pauseEndDate,
                            Time = item.pauseEndDate.ToString("HH:mm"),
                            TimeColor = (Color)Color.LightBlue,
                        });
                    }
                    scheduleItems.Add(new ScheduleDTO()
                    {
                        TimeIcon = ImageSource.FromFile(((ETimeRecordType)ETimeRecordType.EndWorkday).GetImage()),
                        Type = ETimeRecordType.EndWorkday,
                        Date = schedule.endDate,
                        Time = schedule.endDate.ToString("HH:mm"),
                        TimeColor = (Color)Color.Red,
                    });
                    return scheduleItems;
                }
                else
                {
                    // Non-annual schedules give only an expected duration, shown as a single row
                    // with no event type.
                    return new List<ScheduleDTO>() 
                    {
                        new ScheduleDTO()
                        {
                            // The minutes are converted to seconds. Example: 480 min gives 28800
                            // s, shown as "8h0m". A non-working day gives 0, which the summary
                            // treats as "no schedule" (-1).
                            WorkedInSeconds= (isNoWorkingDay == true? 0 : schedule.expectedWorkingMinutes*60),
                            PausedInSeconds = 0,
                            TimeIcon = "",
                            Type = null,
                            Date = DateTime.MinValue,
                            Time = GetDHMS(isNoWorkingDay == true? 0 : schedule.expectedWorkingMinutes*60),
                            TimeColor = (Color)Application.Current.Resources["LabelTextColor"],
                        }
                    };
                }

            }
            else
            {
                // The one row has WorkedInSeconds 0, so GetSummaryScheduleToWorkByDay returns -1
                // for it.
                return new List<ScheduleDTO>() {
                    new ScheduleDTO() {
                        Type = null,
                        Time = AppResources.MyCalendarTimerecordsPage_NoScheduleAssigned,
                        Date = DateTime.MinValue,
                        TimeColor = (Color)Application.Current.Resources["LabelTextColor"],
                        WorkedInSeconds= 0,
                        PausedInSeconds = 0,
                    }
                };
            }
        }

        /// <summary>
        /// Net worked seconds over the day. Events are grouped by workday. In each group,
        /// pause/resume events are paired in time order to sum the pauses, and worked time runs
        /// from start to end, or to now while the workday is still open. The result is total worked
        /// minus total paused. It returns 0 for null, empty or placeholder input.
        /// </summary>
        private long GetSummaryTimeRecordsByDay(List<TimeRecordsDTO> timeRecords)
        {
            long workedinseconds = 0;
            long pausedinseconds = 0;
            // The placeholder row from GetTimeRecordsByDay has Date MinValue and stands for "no
            // events". That avoids looking up a StartWorkday that does not exist.
            if (timeRecords != null && timeRecords.Count > 0 && timeRecords[0].Date != DateTime.MinValue)
            {
                DateTime pausedatetime = DateTime.MinValue;
                // Each workday is counted separately, so two shifts on the same day add up
                // correctly.
                foreach (long workdayid in timeRecords.GroupBy(g => g.WorkdayId).Select(s => s.Key).ToList())
                {
                    foreach (var tr in timeRecords.Where(w => w.WorkdayId == workdayid && (w.Type == ETimeRecordType.PauseWorkday || w.Type == ETimeRecordType.ResumeWorkday)).OrderBy(o => o.Date).ToList())
                    {
                        if (tr.Type == ETimeRecordType.PauseWorkday)
                        {
                            pausedatetime = tr.Date;
                        }
                        else
                        {
                            // A resume closes the last pause. Example: pause at 10:00 and resume
                            // at 10:30 add 1800 s.
                            pausedinseconds = pausedinseconds + (long)(tr.Date - pausedatetime).TotalSeconds;
                            pausedatetime = DateTime.MinValue;
                        }
                    }
                    // A pause with no matching resume is still running, so it counts up to now and
                    // the total grows while the screen stays open.
                    if (pausedatetime != DateTime.MinValue)
                    {
                        pausedinseconds = pausedinseconds + (long)(DateTime.Now - pausedatetime).TotalSeconds;
                    }

                    // trabajo
                    if (timeRecords.FirstOrDefault(f => f.WorkdayId == workdayid && f.Type == ETimeRecordType.EndWorkday) == null)
                    {
                        // only StartWorkday to Now
                        workedinseconds = workedinseconds + (long)(DateTime.Now - timeRecords.FirstOrDefault(f => f.WorkdayId == workdayid && f.Type == ETimeRecordType.StartWorkday).Date).TotalSeconds;
                    }
                    else
                    {
                        // StartWorkday to EndWorkday
                        workedinseconds = workedinseconds + (long)(timeRecords.FirstOrDefault(f => f.WorkdayId == workdayid && f.Type == ETimeRecordType.EndWorkday).Date - timeRecords.FirstOrDefault(f => f.WorkdayId == workdayid && f.Type == ETimeRecordType.StartWorkday).Date).TotalSeconds;
                    }
                }
                // Example: start 08:00, pause 10:00–10:30, end 16:00 gives 28800 − 1800 = 27000 s,
                // shown as "7h30m".
                return workedinseconds - pausedinseconds;
            }

            return 0;
        }
        /// <summary>
        /// Total paused seconds of the day, using the same pairing as GetSummaryTimeRecordsByDay
        /// but over every event at once, in time order, without grouping by workday. It returns 0
        /// for the placeholder list.
        /// </summary>
        private long GetSummaryPausesRecordsByDay(List<TimeRecordsDTO> timeRecords)
        {
            long pausedinseconds = 0;
            if (timeRecords != null && timeRecords.Count > 0 && timeRecords[0].Date != DateTime.MinValue)
            {                
                DateTime pausedatetime = DateTime.MinValue;
                foreach (var tr in timeRecords.Where(w => w.Type == ETimeRecordType.PauseWorkday || w.Type == ETimeRecordType.ResumeWorkday).OrderBy(o => o.Date).ToList())
                {
                    if (tr.Type == ETimeRecordType.PauseWorkday)
                    {
                        pausedatetime = tr.Date;
                    }
                    else
                    {
                        pausedinseconds = pausedinseconds + (long)(tr.Date - pausedatetime).TotalSeconds;
                        pausedatetime = DateTime.MinValue;
                    }
                }
                if (pausedatetime != DateTime.MinValue)
                {
                    pausedinseconds = pausedinseconds + (long)(DateTime.Now - pausedatetime).TotalSeconds;
                }
            }
            return pausedinseconds;
        }
        /// <summary>
        /// Planned net working seconds for the day. An annual list (more than one row) is computed
        /// from its start, end and pause rows, as the actual time is. A single row gives its stored
        /// seconds when positive, and -1 ("no schedule") otherwise, which covers non-working days
        /// and missing schedules.
        /// </summary>
        private long GetSummaryScheduleToWorkByDay(List<ScheduleDTO> schedule)
        {
            // Only the annual schedule list has several rows; every other result of
            // GetScheduleByDay has exactly one.
            if (schedule.Count > 1)
            {
                long workedinseconds = 0;
                long pausedinseconds = 0;
                DateTime pausedatetime = DateTime.MinValue;
                foreach (var tr in schedule.Where(w => w.Type == ETimeRecordType.PauseWorkday || w.Type == ETimeRecordType.ResumeWorkday).OrderBy(o => o.Date).ToList())
                {
                    if (tr.Type == ETimeRecordType.PauseWorkday)
                    {
                        pausedatetime = tr.Date;
                    }
                    else
                    {
                        pausedinseconds = pausedinseconds + (long)(tr.Date - pausedatetime).TotalSeconds;
                        pausedatetime = DateTime.MinValue;
                    }
                }
                if (pausedatetime != DateTime.MinValue)
                {
                    pausedinseconds = pausedinseconds + (long)(DateTime.Now - pausedatetime).TotalSeconds;
                }

                if (schedule.FirstOrDefault(f => f.Type == ETimeRecordType.EndWorkday) == null)
                {
                        // only StartWorkday to Now
                        workedinseconds = (long)(DateTime.Now - schedule.FirstOrDefault(f => f.Type == ETimeRecordType.StartWorkday).Date).TotalSeconds;
                }
                else
                {
                    // StartWorkday to EndWorkday
                    workedinseconds = (long)(schedule.FirstOrDefault(f => f.Type == ETimeRecordType.EndWorkday).Date - schedule.FirstOrDefault(f => f.Type == ETimeRecordType.StartWorkday).Date).TotalSeconds;
                }
                workedinseconds = workedinseconds - pausedinseconds;
                return workedinseconds;
            }
            else if (schedule[0].WorkedInSeconds > 0)
            {
                // Expected duration of a non-annual schedule, already in seconds.
                return schedule[0].WorkedInSeconds;
            }
            else
            {
                return -1;
            }

        }
        /// <summary>
        /// Planned pause seconds for an annual schedule, summed from its pause/resume pairs.
        /// Single-row schedules carry no pause plan, so they give -1, which shows "no schedule" for
        /// pauses.
        /// </summary>
        private long GetSummaryScheduleToPauseByDay(List<ScheduleDTO> schedule)
        {
            if (schedule.Count > 1)
            {
                long pausedinseconds = 0;
                DateTime pausedatetime = DateTime.MinValue;
                foreach (var tr in schedule.Where(w => w.Type == ETimeRecordType.PauseWorkday || w.Type == ETimeRecordType.ResumeWorkday).OrderBy(o => o.Date).ToList())
                {
                    if (tr.Type == ETimeRecordType.PauseWorkday)
                    {
                        pausedatetime = tr.Date;
                    }
                    else
                    {
                        pausedinseconds = pausedinseconds + (long)(tr.Date - pausedatetime).TotalSeconds;
                        pausedatetime = DateTime.MinValue;
                    }
                }
                if (pausedatetime != DateTime.MinValue)
                {
                    pausedinseconds = pausedinseconds + (long)(DateTime.Now - pausedatetime).TotalSeconds;
                }
                return pausedinseconds;
            }
            else
            {
                return -1;
            }
        }



        /// <summary>
        /// Week view of one user: seven weekday buckets of recorded and planned time. Totals are
        /// plain sums of the buckets, and -1 from the schedule sum means no schedule was found.
        /// Unlike the day view, holidays here are marked per weekday inside the schedule rows.
        /// </summary>
        private async Task MoreInfoCommandWeek(ItemsDTO item)
        {
            try
            {
                this.IsWorking = true;

                item.IsVisible = !item.IsVisible;

                if (item.IsVisible == false)
                {
                    item.TimeRecords = null;
                    item.Schedule = null;

                    item.Worked = "";
                    item.WorkedEstimated = "";
                    item.WorkedDeviation = "";
                    item.Paused = "";
                    item.PausedEstimated = "";
                    item.PausedDeviation = "";
                }
                else
                {
                    this.IsWorking = true;

                    item.TimeRecords =  await GetTimeRecordsByWeek(item.UserId, selectedDateStart, selectedDateEnd);
                    item.Schedule =  await GetScheduleByWeek(item.UserId, selectedDateStart, selectedDateEnd);

                    var holidays = await GetHolidays(item.UserId, selectedDateStart, selectedDateEnd);
                    item.HolidaysApproved = AppResources.MyCalendarTimerecordsPage_ApprovedHolidays + holidays.Item1.ToString();
                    item.HolidaysPending = AppResources.MyCalendarTimerecordsPage_PendingHolidays + holidays.Item2.ToString();

                    // The recorded total adds up the seven weekday rows. The planned total adds up
                    // the schedule rows, and a single "no schedule assigned" row gives -1.
                    long WorkedSeconds = GetSummaryTimeRecordsByWeek(item.TimeRecords);
                    long WorkedEstimated = GetSummaryScheduleToWorkByWeek(item.Schedule);
                    item.Worked = AppResources.MyCalendarTimerecordsPage_Worked + GetDHMS(WorkedSeconds);
                    if (WorkedEstimated > -1)
                    {
                        item.WorkedEstimated = AppResources.MyCalendarTimerecordsPage_Planned + GetDHMS(WorkedEstimated);
                        item.WorkedDeviation = AppResources.MyCalendarTimerecordsPage_Deviation + GetDHMS(WorkedSeconds - WorkedEstimated);
                    }
                    else
                    {
                        item.WorkedEstimated = AppResources.MyCalendarTimerecordsPage_Planned + AppResources.MyCalendarTimerecordsPage_NoSchedule;
                        item.WorkedDeviation = " ";
                    }

                    long PauseSeconds = GetSummaryPausesRecordsByWeek(item.TimeRecords);
                    long PauseEstimated = GetSummaryScheduleToPauseByWeek(item.Schedule);
                    item.Paused = AppResources.MyCalendarTimerecordsPage_Pauses + GetDHMS(PauseSeconds);
                    if (PauseEstimated > -1)
                    {
                        item.PausedEstimated = AppResources.MyCalendarTimerecordsPage_Planned + GetDHMS(PauseEstimated);
                        item.PausedDeviation = AppResources.MyCalendarTimerecordsPage_Deviation + GetDHMS(PauseSeconds - PauseEstimated);
                    }
                    else
                    {
                        item.PausedEstimated = AppResources.MyCalendarTimerecordsPage_Planned + AppResources.MyCalendarTimerecordsPage_NoSchedule;
                        item.PausedDeviation = " ";
                    }
                    
                    long ProjectsWorked = await GetSummaryProjects(item.UserId, selectedDateStart, selectedDateEnd);
                    item.WorkedProjects = AppResources.MyCalendarTimerecordsPage_Projects + GetDHMS(ProjectsWorked);
                }

                Items[Items.IndexOf(item)] = item;
            }
            finally
            {
                this.IsWorking = false;
            }
        }
        /// <summary>
        /// Adds up the stored working and pause durations of each workday into the weekday of its
        /// StartDate, then emits the rows Monday to Sunday. With no workdays it emits seven "0h"
        /// rows. Each row's Date is the range start plus its offset, which the week drill-down
        /// uses.
        /// </summary>
        private async Task<List<TimeRecordsDTO>> GetTimeRecordsByWeek(long userid, DateTime dateStart, DateTime dateEnd)
        {
            long[] TotalWorked = new long[7];
            long[] TotalPaused = new long[7];

            List<TimeRecordsDTO> timerecordItems = new List<TimeRecordsDTO>();

            List<TimeRecordWorkDay> timerecordWDItems = await _gv.GetTimeRecordBL().GetTimeRecordWorkDayByUserStartDateBetweenAsync(userid, dateStart, dateEnd);
            if (timerecordWDItems != null && timerecordWDItems.Count > 0)
            {
                foreach (var tw in timerecordWDItems)
                {
                    // The array is indexed by DayOfWeek, where Sunday is 0. Example: a workday
                    // starting on a Wednesday adds to [3]. A workday crossing midnight counts
                    // fully on the day it starts.
                    TotalWorked[(int)tw.StartDate.DayOfWeek] = TotalWorked[(int)tw.StartDate.DayOfWeek] + tw.WorkingDurationInSeconds;
                    TotalPaused[(int)tw.StartDate.DayOfWeek] = TotalPaused[(int)tw.StartDate.DayOfWeek] + tw.PauseDurationInSeconds;
                }

                // Rows are emitted from Monday ([1]) to Saturday ([6]), then Sunday ([0]). Dates
                // assume dateStart is a Monday, which holds for ranges built from the Monday week
                // start.
                timerecordItems.Add(new TimeRecordsDTO()
                {
                    PreLabel = AppResources.DayAbb_Monday,
                    TimeIcon = null,
                    Type = null,
                    Time = GetDHMS(TotalWorked[1]),
                    Date = dateStart,
                    WorkedInSeconds = TotalWorked[1],
                    PausedInSeconds = TotalPaused[1],
                    TimeColor = (TotalWorked[1] == 0 ? Color.Gray : (Color)Application.Current.Resources["LabelTextColor"]),
                });
                timerecordItems.Add(new TimeRecordsDTO()
                {
                    PreLabel = AppResources.DayAbb_Tuesday,
                    TimeIcon = null,
                    Type = null,
                    Time = GetDHMS(TotalWorked[2]),
                    Date = dateStart.AddDays(1),
                    WorkedInSeconds = TotalWorked[2],
                    PausedInSeconds = TotalPaused[2],
                    TimeColor = (TotalWorked[2] == 0 ? Color.Gray : (Color)Application.Current.Resources["LabelTextColor"]),
                });
                timerecordItems.Add(new TimeRecordsDTO()
                {
                    PreLabel = AppResources.DayAbb_Wednesday,
                    TimeIcon = null,
                    Type = null,
                    Time = GetDHMS(TotalWorked[3]),
                    Date = dateStart.AddDays(2),
                    WorkedInSeconds = TotalWorked[3],
                    PausedInSeconds = TotalPaused[3],
                    TimeColor = (TotalWorked[3] == 0 ? Color.Gray : (Color)Application.Current.Resources["LabelTextColor"]),
                });
                timerecordItems.Add(new TimeRecordsDTO()
                {
                    PreLabel = AppResources.DayAbb_Thursday,
                    TimeIcon = null,
                    Type = null,
                    Time = GetDHMS(TotalWorked[4]),
                    Date = dateStart.AddDays(3),
                    WorkedInSeconds = TotalWorked[4],
                    PausedInSeconds = TotalPaused[4],
                    TimeColor = (TotalWorked[4] == 0 ? Color.Gray : (Color)Application.Current.Resources["LabelTextColor"]),
                });
                timerecordItems.Add(new TimeRecordsDTO()
                {
                    PreLabel = AppResources.DayAbb_Friday,
                    TimeIcon = null,
                    Type = null,
                    Time = GetDHMS(TotalWorked[5]),
                    Date = dateStart.AddDays(4),
                    WorkedInSeconds = TotalWorked[5],
                    PausedInSeconds = TotalPaused[5],
                    TimeColor = (TotalWorked[5] == 0 ? Color.Gray : (Color)Application.Current.Resources["LabelTextColor"]),
                });
                timerecordItems.Add(new TimeRecordsDTO()
                {
                    PreLabel = AppResources.DayAbb_Saturday,
                    TimeIcon = null,
                    Type = null,
                    Time = GetDHMS(TotalWorked[6]),
                    Date = dateStart.AddDays(5),
                    WorkedInSeconds = TotalWorked[6],
                    PausedInSeconds = TotalPaused[6],
                    TimeColor = (TotalWorked[6] == 0 ? Color.Gray : (Color)Application.Current.Resources["LabelTextColor"]),
                });
                // Sunday comes last and reads slot 0 of the DayOfWeek-indexed arrays.
                timerecordItems.Add(new TimeRecordsDTO()
                {
                    PreLabel = AppResources.DayAbb_Sunday,
                    TimeIcon = null,
                    Type = null,
                    Time = GetDHMS(TotalWorked[0]),
                    Date = dateStart.AddDays(6),
                    WorkedInSeconds = TotalWorked[0],
                    PausedInSeconds = TotalPaused[0],
                    TimeColor = (TotalWorked[0] == 0 ? Color.Gray : (Color)Application.Current.Resources["LabelTextColor"]),
                });

                return timerecordItems;
            }

            // Fallback when no workdays are found: seven zero rows with labels taken from
            // EDaysOfWeek values 1 to 7.
            for (int i = 0; i < 7; i++)
            {
                timerecordItems.Add(new TimeRecordsDTO()
                {
                    PreLabel = ((EDaysOfWeek)(i + 1)).ToFriendlyAbbString(),
                    TimeIcon = null,
                    Type = null,
                    Time = "0h",
                    Date = dateStart.AddDays(i),
                    WorkedInSeconds = 0,
                    PausedInSeconds = 0,
                    TimeColor = Color.Gray,
                });
            }
            
            return timerecordItems;
        }
        /// <summary>
        /// Builds the seven planned-time rows of the week from the schedule summary for the range.
        /// A day with an approved holiday becomes a red holiday row worth 0 seconds. No schedule at
        /// all gives a single "no schedule assigned" row, whose count of 1 makes the week sums
        /// return -1.
        /// </summary>
        private async Task<List<ScheduleDTO>> GetScheduleByWeek(long userid, DateTime dateStart, DateTime dateEnd)
        {
            GetSummaryByUserInIntervalDTO schedule = await _gv.GetUserSchedulesBL().GetSummaryByUserInIntervalAsync(userid, dateStart, dateEnd);
            if (schedule != null)
            {
                long[] TotalToWorked = new long[7];   //lun 0, mar 1, mie 2, jue 3, vie 4, sab 5, dom 6
                long[] TotalToPaused = new long[7];   //lun 0, mar 1, mie 2, jue 3, vie 4, sab 5, dom 6

                List<int> HolidaysDays = new List<int>();
                var holidaysUserRequest = await _gv.GetHolidaysRequestBL().HolidaysRequestAndApprovedByUsersAsync(new List<long>() { userid }, dateStart, dateEnd);
                // The request list is indexed at [0], since exactly one user was asked for.
                if (holidaysUserRequest != null && holidaysUserRequest[0].daysState.Count > 0)
                {
                    foreach (DayHolidayStateDTO item in holidaysUserRequest[0].daysState.Where(w => w.dayHolidayState == EHolidaysRequestStatus.RequestApproved).ToList())
                    {
                        DateTime requestday;
                        // The holiday dates arrive as text. If parsing fails, requestday stays
                        // DateTime.MinValue, whose DayOfYear is 1. Holidays are then compared by
                        // day of year only.
                        DateTime.TryParse(item.dayHoliday, out requestday);
                        HolidaysDays.Add(requestday.DayOfYear);
                    }
                }

                foreach (var item in schedule.Details)
                {
                    if (item.DayOfYear > 0)
                    {
                        // Turns the year and day-of-year pair into a date. Example: year 2024, day
                        // 60 gives 1 Jan + 59 days = 29 Feb 2024.
                        var fecha = new DateTime(year: item.Year, month: 1, day: 1).AddDays(item.DayOfYear - 1);
                        if (HolidaysDays.Where(w => w == item.DayOfYear).Count() == 0)
                        {
                            // (DayOfWeek + 6) % 7 moves the index so that Monday is 0. Example:
                            // Monday (1) gives 0 and Sunday (0) gives 6. The value is assigned,
                            // not added, so a later entry on the same weekday replaces the earlier
                            // one.
                            TotalToWorked[((int)fecha.DayOfWeek + 6) % 7] = item.ExpectedWorkingMinutes;
                            TotalToPaused[((int)fecha.DayOfWeek + 6) % 7] = item.ExpectedPausedMinutes;
                        }
                        else
                        {
                            // -1 marks a holiday slot, so the loop below emits a holiday row for
                            // it.
                            TotalToWorked[((int)fecha.DayOfWeek + 6) % 7] = -1;
                            TotalToPaused[((int)fecha.DayOfWeek + 6) % 7] = -1;
                        }
                    }
                }
                List<ScheduleDTO> scheduleItems = new List<ScheduleDTO>();
                int i = 0;
                // Walks the slots from Monday to Sunday. The stored minutes are converted to
                // seconds (for example, 450 min gives 27000 s, shown as "7h30m").
                foreach (long item in TotalToWorked)
                {
                    if (item > -1)
                    {
                        scheduleItems.Add(new ScheduleDTO()
                        {
                            TimeIcon = null,
                            Type = null,
                            Time = GetDHMS(TotalToWorked[i] * 60),
                            Date = DateTime.MinValue,
                            WorkedInSeconds = TotalToWorked[i] * 60,
                            PausedInSeconds = TotalToPaused[i] * 60,
                            TimeColor = (TotalToWorked[i] == 0 ? Color.Gray : (Color)Application.Current.Resources["LabelTextColor"]),
                        });
                    }
                    else
                    {
                        // A holiday row adds 0 to the planned totals. The holiday is left out of
                        // the plan instead of counting as a shortfall.
                        scheduleItems.Add(new ScheduleDTO()
                        {
                            TimeIcon = null,
                            Type = null,
                            Time = AppResources.MyCalendarTimerecordsPage_Holidays,
                            Date = DateTime.MinValue,
                            WorkedInSeconds = 0,
                            PausedInSeconds = 0,
                            TimeColor = Color.Red,
                        });
                    }
                    i++;
                }
                return scheduleItems;
            }
            else
            {
                // A single row with 0 seconds. Its count of 1 makes GetSummaryScheduleToWorkByWeek
                // and GetSummaryScheduleToPauseByWeek return -1.
                return new List<ScheduleDTO>() { new ScheduleDTO() { 
                        Type = null, 
                        Time = AppResources.MyCalendarTimerecordsPage_NoScheduleAssigned, 
                        Date = DateTime.MinValue, 
                        TimeColor = Color.LightGray 
                } };
            }
        }

        /// <summary>
        /// Adds up the worked seconds of the weekday buckets, including the zero rows of the
        /// fallback, so an empty week gives 0.
        /// </summary>
        private long GetSummaryTimeRecordsByWeek(List<TimeRecordsDTO> timeRecords)
        {
            long seconds = 0;
            foreach (var item in timeRecords)
            {
                seconds = seconds + item.WorkedInSeconds;
            }
            return seconds;
        }
        private long GetSummaryPausesRecordsByWeek(List<TimeRecordsDTO> timeRecords)
        {
            long seconds = 0;
            foreach (var item in timeRecords)
            {
                seconds = seconds + item.PausedInSeconds;
            }
            return seconds;
        }
        /// <summary>
        /// More than one row means a real schedule (seven rows). The single "no schedule assigned"
        /// row gives -1, which the caller shows as "no schedule".
        /// </summary>
        private long GetSummaryScheduleToWorkByWeek(List<ScheduleDTO> schedule)
        {
            if (schedule.Count > 1)
            {
                long seconds = 0;
                foreach (var item in schedule)
                {
                    seconds = seconds + item.WorkedInSeconds;
                }
                return seconds;
            }
            else
            {
                return -1;
            }
        }
        private long GetSummaryScheduleToPauseByWeek(List<ScheduleDTO> schedule)
        {
            if (schedule.Count > 1)
            {
                long seconds = 0;
                foreach (var item in schedule)
                {
                    seconds = seconds + item.PausedInSeconds;
                }
                return seconds;
            }
            else
            {
                return -1;
            }
        }


        /// <summary>
        /// Month view of one user: one bucket per week of the month for recorded and planned time.
        /// Approved holidays are left out of the plan with no row of their own. The sums and the -1
        /// "no schedule" rule work as in the week view.
        /// </summary>
        private async Task MoreInfoCommandMonth(ItemsDTO item)
        {
            try
            {
                this.IsWorking = true;

                item.IsVisible = !item.IsVisible;

                if (item.IsVisible == false)
                {
                    item.TimeRecords = null;
                    item.Schedule = null;

                    item.Worked = "";
                    item.WorkedEstimated = "";
                    item.WorkedDeviation = "";
                    item.Paused = "";
                    item.PausedEstimated = "";
                    item.PausedDeviation = "";
                }
                else
                {
                    this.IsWorking = true;

                    item.TimeRecords =  await GetTimeRecordsByMonth(item.UserId, selectedDateStart, selectedDateEnd);
                    item.Schedule =  await GetScheduleByMonth(item.UserId, selectedDateStart, selectedDateEnd);
                    
                    var holidays = await GetHolidays(item.UserId, selectedDateStart, selectedDateEnd);
                    item.HolidaysApproved = AppResources.MyCalendarTimerecordsPage_ApprovedHolidays  + holidays.Item1.ToString();
                    item.HolidaysPending = AppResources.MyCalendarTimerecordsPage_PendingHolidays + holidays.Item2.ToString();
                    
                    long WorkedSeconds = GetSummaryTimeRecordsByMonth(item.TimeRecords);
                    long WorkedEstimated = GetSummaryScheduleToWorkByMonth(item.Schedule);
                    item.Worked = AppResources.MyCalendarTimerecordsPage_Worked + GetDHMS(WorkedSeconds);
                    if (WorkedEstimated > -1)
                    {
                        item.WorkedEstimated = AppResources.MyCalendarTimerecordsPage_Planned + GetDHMS(WorkedEstimated);
                        item.WorkedDeviation = AppResources.MyCalendarTimerecordsPage_Deviation + GetDHMS(WorkedSeconds - WorkedEstimated);
                    }
                    else
                    {
                        item.WorkedEstimated = AppResources.MyCalendarTimerecordsPage_Planned + AppResources.MyCalendarTimerecordsPage_NoSchedule;
                        item.WorkedDeviation = " ";
                    }


                    long PauseSeconds = GetSummaryPausesRecordsByMonth(item.TimeRecords);
                    long PauseEstimated = GetSummaryScheduleToPauseByMonth(item.Schedule);
                    item.Paused = AppResources.MyCalendarTimerecordsPage_Pauses + GetDHMS(PauseSeconds);
                    if (PauseEstimated > -1)
                    {
                        item.PausedEstimated = AppResources.MyCalendarTimerecordsPage_Planned + GetDHMS(PauseEstimated);
                        item.PausedDeviation = AppResources.MyCalendarTimerecordsPage_Deviation + GetDHMS(PauseSeconds - PauseEstimated);
                    }
                    else
                    {
                        item.PausedEstimated = AppResources.MyCalendarTimerecordsPage_Planned + AppResources.MyCalendarTimerecordsPage_NoSchedule;
                        item.PausedDeviation = " ";
                    }

                    long ProjectsWorked = await GetSummaryProjects(item.UserId, selectedDateStart, selectedDateEnd);
                    item.WorkedProjects = AppResources.MyCalendarTimerecordsPage_Projects + GetDHMS(ProjectsWorked);
                }

                Items[Items.IndexOf(item)] = item;
            }
            finally
            {
                this.IsWorking = false;
            }
        }
        /// <summary>
        /// Puts each workday's stored durations into its week of the month and emits one row per
        /// week, labelled with the first and last day numbers of that week. Each row's Date is the
        /// first day of that week, which the drill-down turns into a week range.
        /// </summary>
        private async Task<List<TimeRecordsDTO>> GetTimeRecordsByMonth(long userid, DateTime dateStart, DateTime dateEnd)
        {
            // DateUtils.GetTotalWeeksInMonth sets the number of buckets, and the recorded and
            // planned lists use the same count so that their rows line up.
            int totalweekinmonth = DateUtils.GetTotalWeeksInMonth(dateStart);
            long[] TotalWorked = new long[totalweekinmonth];
            long[] TotalPaused = new long[totalweekinmonth];

            List<TimeRecordsDTO> timerecordItems = new List<TimeRecordsDTO>();

            List<TimeRecordWorkDay> timerecordWDItems = await _gv.GetTimeRecordBL().GetTimeRecordWorkDayByUserStartDateBetweenAsync(userid, dateStart, dateEnd);
            if (timerecordWDItems != null && timerecordWDItems.Count > 0)
            {
                foreach (var tw in timerecordWDItems)
                {
                    // GetWeekNumberOfMonth is 1-based, and subtracting 1 turns it into an array
                    // index. Example: week 2 adds to [1].
                    TotalWorked[DateUtils.GetWeekNumberOfMonth(tw.StartDate) - 1] = TotalWorked[DateUtils.GetWeekNumberOfMonth(tw.StartDate) - 1] + tw.WorkingDurationInSeconds;
                    TotalPaused[DateUtils.GetWeekNumberOfMonth(tw.StartDate) - 1] = TotalPaused[DateUtils.GetWeekNumberOfMonth(tw.StartDate) - 1] + tw.PauseDurationInSeconds;
                }

                int i = 0;
                foreach (long item in TotalWorked)
                {
                    // The first and last day numbers of week i+1 become the label "a - b". The
                    // first one is parsed back into the row's date, so FirstDayOfWeek must give a
                    // day number inside this month.
                    string dayona = DateUtils.FirstDayOfWeek(dateStart, i + 1).ToString();
                    string dayonb = DateUtils.LastDayOfWeek(dateStart, i + 1).ToString();
                    timerecordItems.Add(new TimeRecordsDTO()
                    {
                        PreLabel = dayona + " - " + dayonb,
                        TimeIcon = null,
                        Type = null,
                        Time = GetDHMS(item),
                        Date = new DateTime(dateStart.Year, dateStart.Month, int.Parse(dayona)),
                        WorkedInSeconds = TotalWorked[i],
                        PausedInSeconds = TotalPaused[i],
                        TimeColor = (item == 0 ? Color.Gray : (Color)Application.Current.Resources["LabelTextColor"]),
                    });
                    i++;
                }
                return timerecordItems;
            }

            // Fallback with zero rows, one per week, built the same way as the data rows so the
            // labels and drill-down dates stay the same.
            for (int i = 0; i < DateUtils.GetTotalWeeksInMonth(dateStart); i++)
            {
                string dayona = DateUtils.FirstDayOfWeek(dateStart, i + 1).ToString();
                string dayonb = DateUtils.LastDayOfWeek(dateStart, i + 1).ToString();
                timerecordItems.Add(new TimeRecordsDTO()
                {
                    PreLabel = dayona + " - " + dayonb,
                    TimeIcon = null,
                    Type = null,
                    Time = "0h",
                    Date = new DateTime(dateStart.Year, dateStart.Month, int.Parse(dayona)),
                    WorkedInSeconds = 0,
                    PausedInSeconds = 0,
                    TimeColor = Color.Gray,
                });
            }

            return timerecordItems;
        }
        /// <summary>
        /// Planned minutes for each week of the month, from the schedule summary for the range,
        /// with approved holiday days left out. The minutes are added per week and converted to
        /// seconds. A missing schedule gives the single "no schedule assigned" row.
        /// </summary>
        private async Task<List<ScheduleDTO>> GetScheduleByMonth(long userid, DateTime dateStart, DateTime dateEnd)
        {
            int totalweekinmonth = DateUtils.GetTotalWeeksInMonth(dateStart);

            GetSummaryByUserInIntervalDTO schedule = await _gv.GetUserSchedulesBL().GetSummaryByUserInIntervalAsync(userid, dateStart, dateEnd);
            if (schedule != null)
            {
                long[] TotalWorked = new long[totalweekinmonth];
                long[] TotalPaused = new long[totalweekinmonth];

                List<int> HolidaysDays = new List<int>();
                var holidaysUserRequest = await _gv.GetHolidaysRequestBL().HolidaysRequestAndApprovedByUsersAsync(new List<long>() { userid }, dateStart, dateEnd);
                if (holidaysUserRequest != null && holidaysUserRequest[0].daysState.Count > 0)
                {
                    foreach (DayHolidayStateDTO item in holidaysUserRequest[0].daysState.Where(w => w.dayHolidayState == EHolidaysRequestStatus.RequestApproved).ToList())
                    {
                        DateTime requestday;
                        DateTime.TryParse(item.dayHoliday, out requestday);
                        HolidaysDays.Add(requestday.DayOfYear);
                    }
                }

                foreach (var item in schedule.Details)
                {
                    if (item.DayOfYear > 0)
                    {
                        // Holiday days are skipped entirely, so a week with a holiday shows a
                        // smaller plan and no holiday marker.
                        if (HolidaysDays.Where(w => w == item.DayOfYear).Count() == 0)
                        {
                            var fecha = new DateTime(year: item.Year, month: 1, day: 1).AddDays(item.DayOfYear - 1);
                            // Adds, where the week view assigns, because several scheduled days
                            // fall into each week.
                            TotalWorked[DateUtils.GetWeekNumberOfMonth(fecha) - 1] = TotalWorked[DateUtils.GetWeekNumberOfMonth(fecha) - 1] + item.ExpectedWorkingMinutes;
                            TotalPaused[DateUtils.GetWeekNumberOfMonth(fecha) - 1] = TotalPaused[DateUtils.GetWeekNumberOfMonth(fecha) - 1] + item.ExpectedPausedMinutes;
                        }
                    }
                }

                List<ScheduleDTO> scheduleItems = new List<ScheduleDTO>();
                int i = 0;
                foreach (long item in TotalWorked)
                {
                    scheduleItems.Add(new ScheduleDTO()
                    {
                        TimeIcon = null,
                        Type = null,
                        Time = GetDHMS(TotalWorked[i] * 60),
                        Date = DateTime.MinValue,
                        WorkedInSeconds = TotalWorked[i] * 60,
                        PausedInSeconds = TotalPaused[i] * 60,
                        TimeColor = (TotalWorked[i] == 0 ? Color.Gray : (Color)Application.Current.Resources["LabelTextColor"]),
                    });
                    i++;
                }
                return scheduleItems;
            }
            else
            {
                // One row, so the month sums return -1.
                return new List<ScheduleDTO>() { new ScheduleDTO() { 
                        Type = null, 
                        Time = AppResources.MyCalendarTimerecordsPage_NoScheduleAssigned, 
                        Date = DateTime.MinValue, 
                        TimeColor = Color.LightGray 
                } };
            }
        }

        private long GetSummaryTimeRecordsByMonth(List<TimeRecordsDTO> timeRecords)
        {
            long seconds = 0;
            foreach (var item in timeRecords)
            {
                seconds = seconds + item.WorkedInSeconds;
            }
            return seconds;
        }
        private long GetSummaryPausesRecordsByMonth(List<TimeRecordsDTO> timeRecords)
        {
            long seconds = 0;
            foreach (var item in timeRecords)
            {
                seconds = seconds + item.PausedInSeconds;
            }
            return seconds;
        }
        /// <summary>
        /// A real month schedule has one row per week, which is more than one; the lone "no
        /// schedule" row gives -1.
        /// </summary>
        private long GetSummaryScheduleToWorkByMonth(List<ScheduleDTO> schedule)
        {
            if (schedule.Count > 1)
            {
                long seconds = 0;
                foreach (var item in schedule)
                {
                    seconds = seconds + item.WorkedInSeconds;
                }
                return seconds;
            }
            else
            {
                return -1;
            }
        }
        private long GetSummaryScheduleToPauseByMonth(List<ScheduleDTO> schedule)
        {
            if (schedule.Count > 1)
            {
                long seconds = 0;
                foreach (var item in schedule)
                {
                    seconds = seconds + item.PausedInSeconds;
                }
                return seconds;
            }
            else
            {
                return -1;
            }
        }


        /// <summary>
        /// Year view of one user: twelve monthly buckets of recorded and planned time. Approved
        /// holidays are left out of the plan, and the sums follow the same -1 "no schedule" rule.
        /// </summary>
        private async Task MoreInfoCommandYear(ItemsDTO item)
        {
            try
            {
                this.IsWorking = true;

                item.IsVisible = !item.IsVisible;

                if (item.IsVisible == false)
                {
                    item.TimeRecords = null;
                    item.Schedule = null;

                    item.Worked = "";
                    item.WorkedEstimated = "";
                    item.WorkedDeviation = "";
                    item.Paused = "";
                    item.PausedEstimated = "";
                    item.PausedDeviation = "";
                }
                else
                {
                    this.IsWorking = true;

                    item.TimeRecords =  await GetTimeRecordsByYear(item.UserId, selectedDateStart, selectedDateEnd);
                    item.Schedule =  await GetScheduleByYear(item.UserId, selectedDateStart, selectedDateEnd);

                    var holidays = await GetHolidays(item.UserId, selectedDateStart, selectedDateEnd);
                    item.HolidaysApproved = AppResources.MyCalendarTimerecordsPage_ApprovedHolidays + holidays.Item1.ToString();
                    item.HolidaysPending = AppResources.MyCalendarTimerecordsPage_PendingHolidays + holidays.Item2.ToString();

                    long WorkedSeconds = GetSummaryTimeRecordsByYear(item.TimeRecords);
                    long WorkedEstimated = GetSummaryScheduleToWorkByYear(item.Schedule);
                    item.Worked = AppResources.MyCalendarTimerecordsPage_Worked + GetDHMS(WorkedSeconds);
                    if (WorkedEstimated > -1)
                    {
                        item.WorkedEstimated = AppResources.MyCalendarTimerecordsPage_Planned + GetDHMS(WorkedEstimated);
                        item.WorkedDeviation = AppResources.MyCalendarTimerecordsPage_Deviation + GetDHMS(WorkedSeconds - WorkedEstimated);
                    }
                    else
                    {
                        item.WorkedEstimated = AppResources.MyCalendarTimerecordsPage_Planned + AppResources.MyCalendarTimerecordsPage_NoSchedule;
                        item.WorkedDeviation = " ";
                    }

                    long PauseSeconds = GetSummaryPausesRecordsByYear(item.TimeRecords);
                    long PauseEstimated = GetSummaryScheduleToPauseByYear(item.Schedule);
                    item.Paused = AppResources.MyCalendarTimerecordsPage_Pauses + GetDHMS(PauseSeconds);
                    if (PauseEstimated > -1)
                    {
                        item.PausedEstimated = AppResources.MyCalendarTimerecordsPage_Planned + GetDHMS(PauseEstimated);
                        item.PausedDeviation = AppResources.MyCalendarTimerecordsPage_Deviation + GetDHMS(PauseSeconds - PauseEstimated);
                    }
                    else
                    {
                        item.PausedEstimated = AppResources.MyCalendarTimerecordsPage_Planned + AppResources.MyCalendarTimerecordsPage_NoSchedule;
                        item.PausedDeviation = " ";
                    }

                    long ProjectsWorked = await GetSummaryProjects(item.UserId, selectedDateStart, selectedDateEnd);
                    item.WorkedProjects = AppResources.MyCalendarTimerecordsPage_Projects + GetDHMS(ProjectsWorked);
                }

                Items[Items.IndexOf(item)] = item;
            }
            finally
            {
                this.IsWorking = false;
            }
        }
        /// <summary>
        /// Puts each workday's stored durations into the month of its StartDate and emits twelve
        /// rows labelled from EMonths. Each row's Date is the first of its month, which the
        /// drill-down turns into a month range.
        /// </summary>
        private async Task<List<TimeRecordsDTO>> GetTimeRecordsByYear(long userid, DateTime dateStart, DateTime dateEnd)
        {
            long[] TotalWorked = new long[12];   //ene 0, feb 1, mar 2, abr 3, ... dic 11
            long[] TotalPaused = new long[12];   //ene 0, feb 1, mar 2, abr 3, ... dic 11

            List<TimeRecordsDTO> timerecordItems = new List<TimeRecordsDTO>();

            List<TimeRecordWorkDay> timerecordWDItems = await _gv.GetTimeRecordBL().GetTimeRecordWorkDayByUserStartDateBetweenAsync(userid, dateStart, dateEnd);
            if (timerecordWDItems != null && timerecordWDItems.Count > 0)
            {
                foreach (var tw in timerecordWDItems)
                {
                    // Month - 1 gives an index from 0 (January) to 11 (December).
                    TotalWorked[tw.StartDate.Month - 1] = TotalWorked[tw.StartDate.Month - 1] + tw.WorkingDurationInSeconds;
                    TotalPaused[tw.StartDate.Month - 1] = TotalPaused[tw.StartDate.Month - 1] + tw.PauseDurationInSeconds;
                }

                int i = 0;
                foreach (long item in TotalWorked)
                {
                    // The year comes from dateStart, so every row belongs to the selected year
                    // even though workday StartDate values are not checked against it.
                    timerecordItems.Add(new TimeRecordsDTO()
                    {
                        PreLabel = ((EMonths)(i + 1)).ToFriendlyAbbString(),
                        TimeIcon = null,
                        Type = null,
                        Time = GetDHMS(item),
                        Date = new DateTime(dateStart.Year, i + 1, 1),
                        WorkedInSeconds = TotalWorked[i],
                        PausedInSeconds = TotalPaused[i],
                        TimeColor = (item == 0 ? Color.Gray : (Color)Application.Current.Resources["LabelTextColor"]),
                    });
                    i++;
                }

                return timerecordItems;
            }

            // Fallback with twelve zero rows, one per month.
            for (int i = 0; i < 12; i++)
            {
                timerecordItems.Add(new TimeRecordsDTO()
                {
                    PreLabel = ((EMonths)(i + 1)).ToFriendlyAbbString(),
                    TimeIcon = null,
                    Type = null,
                    Time = "0h",
                    Date = new DateTime(dateStart.Year, i + 1, 1),
                    WorkedInSeconds = 0,
                    PausedInSeconds = 0,
                    TimeColor = Color.Gray,
                });
            }

            return timerecordItems;
        }
        /// <summary>
        /// Planned minutes per month from the schedule summary, with approved holiday days left
        /// out, converted to seconds in twelve rows. A missing schedule gives the single "no
        /// schedule assigned" row.
        /// </summary>
        private async Task<List<ScheduleDTO>> GetScheduleByYear(long userid, DateTime dateStart, DateTime dateEnd)
        {
            GetSummaryByUserInIntervalDTO schedule = await _gv.GetUserSchedulesBL().GetSummaryByUserInIntervalAsync(userid, dateStart, dateEnd);
            if (schedule != null)
            {
                long[] TotalWorked = new long[12];   //ene 0, feb 1, mar 2, abr 3, ... dic 11
                long[] TotalPaused = new long[12];   //ene 0, feb 1, mar 2, abr 3, ... dic 11

                List<int> HolidaysDays = new List<int>();
                var holidaysUserRequest = await _gv.GetHolidaysRequestBL().HolidaysRequestAndApprovedByUsersAsync(new List<long>() { userid }, dateStart, dateEnd);
                if (holidaysUserRequest != null && holidaysUserRequest[0].daysState.Count > 0)
                {
                    foreach (DayHolidayStateDTO item in holidaysUserRequest[0].daysState.Where(w => w.dayHolidayState == EHolidaysRequestStatus.RequestApproved).ToList())
                    {
                        DateTime requestday;
                        DateTime.TryParse(item.dayHoliday, out requestday);
                        HolidaysDays.Add(requestday.DayOfYear);
                    }
                }

                foreach (var item in schedule.Details)
                {
                    if (item.DayOfYear > 0)
                    {
                        // Holidays are matched by day of year only, so a listed day of another
                        // year with the same number is also skipped.
                        if (HolidaysDays.Where(w => w == item.DayOfYear).Count() == 0)
                        {
                            var fecha = new DateTime(year: item.Year, month: 1, day: 1).AddDays(item.DayOfYear - 1);
                            // Month - 1 picks the bucket. Example: day 60 of 2024 is 29 February
                            // and goes to [1].
                            TotalWorked[fecha.Month - 1] = TotalWorked[fecha.Month - 1] + item.ExpectedWorkingMinutes;
                            TotalPaused[fecha.Month - 1] = TotalPaused[fecha.Month - 1] + item.ExpectedPausedMinutes;
                        }
                    }
                }

                List<ScheduleDTO> scheduleItems = new List<ScheduleDTO>();
                int i = 0;
                foreach (long item in TotalWorked)
                {
                    scheduleItems.Add(new ScheduleDTO()
                    {
                        TimeIcon = null,
                        Type = null,
                        Time = GetDHMS(TotalWorked[i] * 60),
                        Date = DateTime.MinValue,
                        WorkedInSeconds = TotalWorked[i] * 60,
                        PausedInSeconds = TotalPaused[i] * 60,
                        TimeColor = (TotalWorked[i] == 0 ? Color.Gray : (Color)Application.Current.Resources["LabelTextColor"]),
                    });
                    i++;
                }
                return scheduleItems;
            }
            else
            {
                return new List<ScheduleDTO>() { new ScheduleDTO() { 
                        Type = null, 
                        Time = AppResources.MyCalendarTimerecordsPage_NoScheduleAssigned, 
                        Date = DateTime.MinValue, 
                        TimeColor = Color.LightGray 
                } };
            }
        }

        private long GetSummaryTimeRecordsByYear(List<TimeRecordsDTO> timeRecords)
        {
            long seconds = 0;
            foreach (var item in timeRecords)
            {
                seconds = seconds + item.WorkedInSeconds;
            }
            return seconds;
        }
        private long GetSummaryPausesRecordsByYear(List<TimeRecordsDTO> timeRecords)
        {
            long seconds = 0;
            foreach (var item in timeRecords)
            {
                seconds = seconds + item.PausedInSeconds;
            }
            return seconds;
        }
        /// <summary>
        /// Twelve monthly rows mean a real schedule; the lone "no schedule" row gives -1.
        /// </summary>
        private long GetSummaryScheduleToWorkByYear(List<ScheduleDTO> schedule)
        {
            if (schedule.Count > 1)
            {
                long seconds = 0;
                foreach (var item in schedule)
                {
                    seconds = seconds + item.WorkedInSeconds;
                }
                return seconds;
            }
            else
            {
                return -1;
            }
        }
        private long GetSummaryScheduleToPauseByYear(List<ScheduleDTO> schedule)
        {
            if (schedule.Count > 1)
            {
                long seconds = 0;
                foreach (var item in schedule)
                {
                    seconds = seconds + item.PausedInSeconds;
                }
                return seconds;
            }
            else
            {
                return -1;
            }
        }


        /// <summary>
        /// Custom-range view of one user. The lists from GetTimeRecordsByCustom and
        /// GetScheduleByCustom are either per-day or a single total, as set by CustomDetail. In
        /// this mode "no schedule" is detected by row text and not by row count, because one total
        /// row can be a real plan.
        /// </summary>
        private async Task MoreInfoCommandCustom(ItemsDTO item)
        {
            try
            {
                this.IsWorking = true;

                item.IsVisible = !item.IsVisible;

                if (item.IsVisible == false)
                {
                    item.TimeRecords = null;
                    item.Schedule = null;

                    item.Worked = "";
                    item.WorkedEstimated = "";
                    item.WorkedDeviation = "";
                    item.Paused = "";
                    item.PausedEstimated = "";
                    item.PausedDeviation = "";
                }
                else
                {
                    this.IsWorking = true;

                    item.TimeRecords =  await GetTimeRecordsByCustom(item.UserId, selectedDateStart, selectedDateEnd);
                    item.Schedule =  await GetScheduleByCustom(item.UserId, selectedDateStart, selectedDateEnd);

                    var holidays = await GetHolidays(item.UserId, selectedDateStart, selectedDateEnd);
                    item.HolidaysApproved = AppResources.MyCalendarTimerecordsPage_ApprovedHolidays + holidays.Item1.ToString();
                    item.HolidaysPending = AppResources.MyCalendarTimerecordsPage_PendingHolidays + holidays.Item2.ToString();

                    long WorkedSeconds = GetSummaryTimeRecordsByCustom(item.TimeRecords);
                    long WorkedEstimated = GetSummaryScheduleToWorkByCustom(item.Schedule);
                    item.Worked = AppResources.MyCalendarTimerecordsPage_Worked + GetDHMS(WorkedSeconds);
                    if (WorkedEstimated > -1)
                    {
                        item.WorkedEstimated = AppResources.MyCalendarTimerecordsPage_Planned + GetDHMS(WorkedEstimated);
                        item.WorkedDeviation = AppResources.MyCalendarTimerecordsPage_Deviation + GetDHMS(WorkedSeconds - WorkedEstimated);
                    }
                    else
                    {
                        item.WorkedEstimated = AppResources.MyCalendarTimerecordsPage_Planned + AppResources.MyCalendarTimerecordsPage_NoSchedule;
                        item.WorkedDeviation = " ";
                    }


                    long PauseSeconds = GetSummaryPausesRecordsByCustom(item.TimeRecords);
                    long PauseEstimated = GetSummaryScheduleToPauseByCustom(item.Schedule);
                    item.Paused = AppResources.MyCalendarTimerecordsPage_Pauses + GetDHMS(PauseSeconds);

                    if (PauseEstimated > -1)
                    {
                        item.PausedEstimated = AppResources.MyCalendarTimerecordsPage_Planned + GetDHMS(PauseEstimated);
                        item.PausedDeviation = AppResources.MyCalendarTimerecordsPage_Deviation + GetDHMS(PauseSeconds - PauseEstimated);
                    }
                    else
                    {
                        item.PausedEstimated = AppResources.MyCalendarTimerecordsPage_Planned + AppResources.MyCalendarTimerecordsPage_NoSchedule;
                        item.PausedDeviation = " ";
                    }


                    long ProjectsWorked = await GetSummaryProjects(item.UserId, selectedDateStart, selectedDateEnd);
                    item.WorkedProjects = AppResources.MyCalendarTimerecordsPage_Projects + GetDHMS(ProjectsWorked);
                }

                Items[Items.IndexOf(item)] = item;
            }
            finally
            {
                this.IsWorking = false;
            }
        }
        /// <summary>
        /// Recorded time over a custom range. In detail mode there is one row per calendar day,
        /// with the stored durations of workdays starting that day added together. In total mode
        /// there is one row for the whole range. With no workdays the same shapes are emitted with
        /// zeros.
        /// </summary>
        private async Task<List<TimeRecordsDTO>> GetTimeRecordsByCustom(long userid, DateTime dateStart, DateTime dateEnd)
        {
            List<TimeRecordsDTO> timerecordItems = new List<TimeRecordsDTO>();

            List<TimeRecordWorkDay> timerecordWDItems = await _gv.GetTimeRecordBL().GetTimeRecordWorkDayByUserStartDateBetweenAsync(userid, dateStart, dateEnd);
            if (timerecordWDItems != null && timerecordWDItems.Count > 0)
            {
                if (CustomDetail)
                {
                    // (dateEnd − dateStart).Days counts the whole days between the start and the
                    // end. Because the end is 23:59:59, the inclusive loop covers every day.
                    // Example: 1 Mar 00:00 to 3 Mar 23:59:59 is 2 whole days, so i runs 0..2,
                    // which is three rows.
                    for (int i = 0; i <= (dateEnd - dateStart).Days; i++)
                    {
                        // Days are matched by comparing short-date strings of the local start
                        // times, so the time of day does not matter.
                        List<TimeRecordWorkDay> timerecordWDItemsDay = timerecordWDItems.Where(w => w.StartLocalDate.ToString("d") == dateStart.AddDays(i).ToString("d")).ToList();
                        if (timerecordWDItemsDay.Count > 0)
                        {
                            long dayworkedinseconds = 0;
                            long dayPausedinseconds = 0;
                            foreach (var tr in timerecordWDItemsDay)
                            {
                                dayworkedinseconds = dayworkedinseconds + tr.WorkingDurationInSeconds;
                                dayPausedinseconds = dayPausedinseconds + tr.PauseDurationInSeconds;
                            }
                            timerecordItems.Add(new TimeRecordsDTO()
                            {
                                PreLabel = timerecordWDItemsDay[0].StartLocalDate.ToString("d"),
                                TimeIcon = null,
                                Type = null,
                                Time = GetDHMS(dayworkedinseconds),
                                Date = timerecordWDItemsDay[0].StartLocalDate,
                                WorkedInSeconds = dayworkedinseconds,
                                PausedInSeconds = dayPausedinseconds,
                                TimeColor = (Color)Application.Current.Resources["LabelTextColor"],
                            });
                        }
                        else
                        {
                            timerecordItems.Add(new TimeRecordsDTO()
                            {
                                PreLabel = dateStart.AddDays(i).ToString("d"),
                                TimeIcon = null,
                                Type = null,
                                Time = "0h",
                                Date = dateStart.AddDays(i),
                                WorkedInSeconds = 0,
                                PausedInSeconds = 0,
                                TimeColor = Color.Gray,
                            });
                        }
                    }
                }
                else
                {
                    // Total mode adds up every workday into one row with Date MinValue, so tapping
                    // it does not drill down.
                    long workedinseconds = 0;
                    long Pausedinseconds = 0;
                    foreach (var tr in timerecordWDItems)
                    {
                        workedinseconds = workedinseconds + tr.WorkingDurationInSeconds;
                        Pausedinseconds = Pausedinseconds + tr.PauseDurationInSeconds;
                    }
                    timerecordItems.Add(new TimeRecordsDTO()
                    {
                        PreLabel = AppResources.MyCalendarTimerecordsPage_TotalWorked,
                        TimeIcon = null,
                        Type = null,
                        Time = GetDHMS(workedinseconds),
                        Date = DateTime.MinValue,
                        WorkedInSeconds = workedinseconds,
                        PausedInSeconds = Pausedinseconds,
                        TimeColor = (Color)Application.Current.Resources["LabelTextColor"],
                    });
                }

                return timerecordItems;
            }

            // With no workdays, the same row shapes as above are produced with zero durations, so
            // the totals give 0.
            if (CustomDetail)
            {
                for (int i = 0; i <= (dateEnd - dateStart).Days; i++)
                {
                    timerecordItems.Add(new TimeRecordsDTO()
                    {
                        PreLabel = dateStart.AddDays(i).ToString("d"),
                        TimeIcon = null,
                        Type = null,
                        Time = "0h",
                        Date = dateStart.AddDays(i),
                        WorkedInSeconds = 0,
                        PausedInSeconds = 0,
                        TimeColor = Color.Gray,
                    });
                }
            }
            else
            {
                // Unlike the row above, which takes its label from resources, this fallback row
                // has a fixed label.
                timerecordItems.Add(new TimeRecordsDTO()
                {
                    PreLabel = "Total trabajado",
                    TimeIcon = null,
                    Type = null,
                    Time = "0h",
                    Date = DateTime.MinValue,
                    WorkedInSeconds = 0,
                    PausedInSeconds = 0,
                    TimeColor = (Color)Application.Current.Resources["LabelTextColor"],
                });
            }

            return timerecordItems;
        }
        /// <summary>
        /// Planned time over a custom range, checked day by day against the schedule summary, with
        /// days matched by day of year and year. In detail mode a day gives a holiday, planned or
        /// "no schedule assigned" row. In total mode the planned days are added into one row and
        /// holidays and unscheduled days add nothing. No summary at all gives "no schedule
        /// assigned" rows in either shape.
        /// </summary>
        private async Task<List<ScheduleDTO>> GetScheduleByCustom(long userid, DateTime dateStart, DateTime dateEnd)
        {
            GetSummaryByUserInIntervalDTO schedule = await _gv.GetUserSchedulesBL().GetSummaryByUserInIntervalAsync(userid, dateStart, dateEnd);
            if (schedule != null)
            {
                List<int> HolidaysDays = new List<int>();
                var holidaysUserRequest = await _gv.GetHolidaysRequestBL().HolidaysRequestAndApprovedByUsersAsync(new List<long>() { userid }, dateStart, dateEnd);
                if (holidaysUserRequest != null && holidaysUserRequest[0].daysState.Count > 0)
                {
                    foreach (DayHolidayStateDTO item in holidaysUserRequest[0].daysState.Where(w => w.dayHolidayState == EHolidaysRequestStatus.RequestApproved).ToList())
                    {
                        DateTime requestday;
                        DateTime.TryParse(item.dayHoliday, out requestday);
                        HolidaysDays.Add(requestday.DayOfYear);
                    }
                }

                long TotalWorked = 0;
                long TotalPause = 0;
                List<ScheduleDTO> scheduleItems = new List<ScheduleDTO>();
                // The loop bound uses the same inclusive day count as GetTimeRecordsByCustom, so
                // in detail mode both lists get one row per day.
                for (int i = 0; i <= (dateEnd - dateStart).Days; i++)
                {
                    var day = dateStart.AddDays(i);
                    var dayOfYear = day.DayOfYear;
                    // Matching on both the day of year and the year keeps days of a range that
                    // crosses New Year apart.
                    var scheduleFound = schedule.Details.FirstOrDefault(f => f.DayOfYear == dayOfYear && f.Year == day.Year);
                    if (scheduleFound != null)
                    {
                        // Approved holidays give a red 0-second row in detail mode and are skipped
                        // in total mode. They are left out of the plan either way.
                        if (HolidaysDays.Where(w => w == scheduleFound.DayOfYear).Count() > 0)
                        {
                            if (CustomDetail)
                            {
                                DateTime FirstDate = new DateTime(year: scheduleFound.Year, month: 1, day: 1);
                                DateTime RequestDay = FirstDate.AddDays(scheduleFound.DayOfYear - 1);
                                scheduleItems.Add(new ScheduleDTO()
                                {
                                    TimeIcon = null,
                                    Type = null,
                                    Time = AppResources.MyCalendarTimerecordsPage_Holidays,
                                    Date = RequestDay,
                                    WorkedInSeconds = 0,
                                    PausedInSeconds = 0,
                                    TimeColor = Color.Red,
                                });
                            }
                        }
                        else
                        {
                            // Total mode only accumulates here; the single summary row is added
                            // after the loop.
                            if (!CustomDetail)
                            {
                                TotalWorked = TotalWorked + (scheduleFound.ExpectedWorkingMinutes * 60);
                                TotalPause = TotalPause + (scheduleFound.ExpectedPausedMinutes * 60);
                            }
                            else
                            {
                                scheduleItems.Add(new ScheduleDTO()
                                {
                                    TimeIcon = null,
                                    Type = null,
                                    Time = GetDHMS(scheduleFound.ExpectedWorkingMinutes * 60),
                                    Date = DateTime.MinValue,
                                    WorkedInSeconds = scheduleFound.ExpectedWorkingMinutes * 60,
                                    PausedInSeconds = scheduleFound.ExpectedPausedMinutes * 60,
                                    TimeColor = (scheduleFound.ExpectedWorkingMinutes == 0 ? Color.Gray : (Color)Application.Current.Resources["LabelTextColor"]),
                                });
                            }
                        }
                    }
                    else
                    {
                        // The backing field is read here, where the branches above read the
                        // property. Both hold the same value.
                        if (customDetail)
                        {
                            scheduleItems.Add(new ScheduleDTO()
                            {
                                Type = null,
                                Time = AppResources.MyCalendarTimerecordsPage_NoScheduleAssigned,
                                Date = DateTime.MinValue,
                                TimeColor = Color.LightGray
                            });
                        }
                    }
                }
                
                // In total mode the list ends with exactly one row. It counts as a plan even when
                // it is 0, because its Time text is a duration and not the no-schedule text.
                if (!CustomDetail)
                {
                    scheduleItems.Add(new ScheduleDTO()
                    {
                        TimeIcon = null,
                        Type = null,
                        Time = GetDHMS(TotalWorked),
                        Date = DateTime.MinValue,
                        WorkedInSeconds = TotalWorked,
                        PausedInSeconds = TotalPause,
                        TimeColor = (TotalWorked == 0 ? Color.Gray : (Color)Application.Current.Resources["LabelTextColor"]),
                    });
                }

                return scheduleItems;
            }
            else
            {
                // With no schedule summary, total mode gets one "no schedule assigned" row and
                // detail mode gets one per day. GetSummaryScheduleToWorkByCustom then sees only
                // no-schedule rows and returns -1.
                List<ScheduleDTO> scheduleItems = new List<ScheduleDTO>();
                if (!CustomDetail)
                {
                        scheduleItems.Add(new ScheduleDTO()
                        {
                            Type = null,
                            Time = AppResources.MyCalendarTimerecordsPage_NoScheduleAssigned,
                            Date = DateTime.MinValue,
                            TimeColor = Color.LightGray
                        });
                }
                else
                {
                    for (int i = 0; i <= (dateEnd - dateStart).Days; i++)
                    {
                        scheduleItems.Add(new ScheduleDTO()
                        {
                            Type = null,
                            Time = AppResources.MyCalendarTimerecordsPage_NoScheduleAssigned,
                            Date = dateStart.AddDays(i),
                            TimeColor = Color.LightGray
                        });
                    }
                }
                return scheduleItems;
            }
        }
        /// <summary>
        /// Adds up the worked seconds of the custom rows, whether per day or a single total.
        /// </summary>
        private long GetSummaryTimeRecordsByCustom(List<TimeRecordsDTO> timeRecords)
        {
            long seconds = 0;
            foreach (var item in timeRecords)
            {
                seconds = seconds + item.WorkedInSeconds;
            }
            return seconds;
        }
        private long GetSummaryPausesRecordsByCustom(List<TimeRecordsDTO> timeRecords)
        {
            long seconds = 0;
            foreach (var item in timeRecords)
            {
                seconds = seconds + item.PausedInSeconds;
            }
            return seconds;
        }
        /// <summary>
        /// Gives -1 only when every row is a "no schedule assigned" row, found by comparing its
        /// text. Holiday rows and 0-second planned rows count as a schedule and add 0. Example:
        /// three days with 8h, holiday and 8h give 57600 s.
        /// </summary>
        private long GetSummaryScheduleToWorkByCustom(List<ScheduleDTO> schedule)
        {
            // The text test fits both row shapes of the custom mode, where a real plan can also be
            // a single row.
            if (schedule.Any(a => a.Time != AppResources.MyCalendarTimerecordsPage_NoScheduleAssigned))
            {
                long seconds = 0;
                foreach (var item in schedule)
                {
                    seconds = seconds + item.WorkedInSeconds;
                }
                return seconds;
            }
            else
            {
                return -1;
            }
        }
        private long GetSummaryScheduleToPauseByCustom(List<ScheduleDTO> schedule)
        {
            if (schedule.Any(a => a.Time != AppResources.MyCalendarTimerecordsPage_NoScheduleAssigned))
            {
                long seconds = 0;
                foreach (var item in schedule)
                {
                    seconds = seconds + item.PausedInSeconds;
                }
                return seconds;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Total seconds worked on any project in the range, or 0 when the summary call returns
        /// null.
        /// </summary>
        private async Task<long> GetSummaryProjects(long userid, DateTime startDate, DateTime endDate)
        {
            GetWorkIntervalSummaryInAnyProjectByUserDTO projects = await _gv.GetMyProjectsBL().GetWorkIntervalInAnyProjectSummaryAsync(userid, startDate, endDate);
            if (projects != null)
            {
                return projects.totalSeconds;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Counts the approved (Item1) and pending (Item2) holiday days of one user in the range.
        /// An empty or null answer gives (0, 0). Day mode uses Item1 &gt; 0 to mark the day as a
        /// holiday.
        /// </summary>
        private async Task<Tuple<int,int>> GetHolidays(long userid, DateTime dateStart, DateTime dateEnd)
        {
            var holidaysUserRequest = await _gv.GetHolidaysRequestBL().HolidaysRequestAndApprovedByUsersAsync(new List<long>() { userid }, dateStart, dateEnd);
            // Reads entry [0], since the request names only this user.
            if (holidaysUserRequest != null && holidaysUserRequest[0].daysState.Count > 0)
            {
                int totalholApproved = holidaysUserRequest[0].daysState.Where(w => w.dayHolidayState == EHolidaysRequestStatus.RequestApproved).Count();
                int totalholPending = holidaysUserRequest[0].daysState.Where(w => w.dayHolidayState == EHolidaysRequestStatus.Request).Count();
                return new Tuple<int, int>(totalholApproved, totalholPending);
            }
            else
            {
                return new Tuple<int, int>(0, 0);
            }
        }
        #endregion


        #region METODOS_AUXILIARES
        /// <summary>
        /// Header text "start - end" built from the current range, with day, short month name and
        /// year in the current culture. Both the week and custom modes use it.
        /// </summary>
        private string GetWeekIntervalTXT()
        {
            return selectedDateStart.ToString("d MMM yyyy") + " - " + selectedDateEnd.ToString("d MMM yyyy");
        }
        /// <summary>
        /// Header for month mode: the friendly month name from EMonths, then " - " and the year.
        /// </summary>
        private string GetMonthTXT()
        {
            return ((EMonths)selectedDate.Month).ToFriendlyString() + " - " + selectedDate.Year.ToString();
        }

        /// <summary>
        /// Formats a signed number of seconds. Examples: 0 gives "0h"; 45 gives "45s"; 3725 gives
        /// "1h2m" (seconds are dropped); 90000 gives "25h0m", since hours are not carried into
        /// days; -1800 gives "-0h30m".
        /// </summary>
        private string GetDHMS(long seconds)
        {
            if (seconds == 0)
            {
                return "0h";
            }
            else if (seconds > 0 & seconds < 60)
            {
                return seconds.ToString() + "s";
            }
            else
            {
                // The sign is taken out and the absolute value is formatted, so a negative
                // deviation prints with a single leading minus.
                bool negativeTime = false;
                if (seconds < 0) { negativeTime = true; }
                TimeSpan ts = TimeSpan.FromSeconds(seconds);
                // TotalHours is truncated to whole hours and only the minutes component follows.
                // Example: 5400 s gives 1.5 h, so "1h" followed by "30m".
                return (negativeTime ? "-" : "") + ((long)ts.Duration().TotalHours).ToString() + "h" + ts.Duration().Minutes.ToString() + "m";
            }
        }
        #endregion
    }
}
