/*
 * View model for a calendar screen that lists users and, for each user, the time they logged in
 * projects over a chosen day, week, month, year or custom range. Commands update the shared anchor
 * date (selectedDate) and the range bounds (selectedDateStart/selectedDateEnd), then call
 * Change_Filter. Change_Filter highlights the active range kind, sets the header text and calls
 * LoadData. LoadData rebuilds one row per shown user and re-expands rows through
 * ExecuteMoreInfoCommand, which checks the licence and then fills the row with either a
 * per-interval list or a customer/project/task-type summary. The shown users are a subset of a
 * full list loaded once, and that subset is exchanged with a selection page through the
 * "UsersList" and "SelectedUsers" MessagingCenter messages.
 */
using RalleLia.BL;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Pages.MultiSelectPages;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using RalleLia.ChronosApi.Models.MyProjects;
using RalleLia.Exceptions;
using RalleLia.Pages.InAppPurchase;

namespace RalleLia.ViewModels.Calendar
{
    public class MyCalendarProjectsViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts false, so on the free plan the first call to ExecuteMoreInfoCommand only sets
        /// this flag, and the premium dialog appears from the second call onward. That first call
        /// is usually the automatic expansion in LoadData.
        /// </summary>
        private bool ShowPremiumInfo;

        /// <summary>
        /// Shared singleton that supplies the logged user, the cached licence and the
        /// business-logic accessors used below.
        /// </summary>
        private GlobalVariables _gv;


        /// <summary>
        /// Used to push the premium dialog and the premium info page, so the owning page has to
        /// assign it before a free-plan row is expanded a second time.
        /// </summary>
        public INavigation Navigation { get; set; }

        /// <summary>
        /// The active range kind. Change_Filter sets it, and it decides which picker opens, how
        /// Prev/Next shift the range and which summary a row gets.
        /// </summary>
        TypeFilterEnum TypeFilter;
        /// <summary>
        /// Only meaningful while TypeFilter is custom. ExecuteAcceptSelectCommand sets it, and
        /// ExecuteMoreInfoCommand reads it.
        /// </summary>
        TypeFilterCustomEnum TypeFilterCustom;
        /// <summary>
        /// The users currently shown, always rebuilt as a subset of usersCopy, which holds every
        /// user LoadUsers returned.
        /// </summary>
        List<User> users;
        List<User> usersCopy;
        /// <summary>
        /// Inclusive bounds sent to the intervals API, from 00:00:00 on the first day to 23:59:59
        /// on the last. selectedDate is the anchor date that Prev/Next and filter switches compute
        /// new bounds from.
        /// </summary>
        DateTime selectedDateStart;
        DateTime selectedDateEnd;
        DateTime selectedDate;
        /// <summary>
        /// Working value of the date picker popup. It is copied into selectedDate only when the
        /// popup is accepted, so cancelling leaves the range untouched.
        /// </summary>
        DateTime selectingDate;
        bool selectingDateVisible;
        /// <summary>
        /// Shows the custom-range popup, whose bounds are FromDate and ToDate.
        /// </summary>
        bool selectCustom;
        DateTime fromDate;
        DateTime toDate;
        bool prevTXTVisible;
        bool nextTXTVisible;
        Color dayTextColor;
        Color weekTextColor;
        Color monthTextColor;
        Color yearTextColor;
        Color customTextColor;
        string filterDateTXT;
        bool isVisibleDAY;
        bool isVisibleWEEK;
        bool isVisibleMONTH;
        bool isVisibleYEAR;
        /// <summary>
        /// Eleven years centred on the current year, so index 5 is this year. The year picker binds
        /// SelectedYear as an index into this list, not as a year.
        /// </summary>
        List<int> yearsToSelect = new List<int>
        {
            DateTime.Today.Year - 5,
            DateTime.Today.Year - 4,
            DateTime.Today.Year - 3,
            DateTime.Today.Year - 2,
            DateTime.Today.Year - 1,
            DateTime.Today.Year,
            DateTime.Today.Year + 1,
            DateTime.Today.Year + 2,
            DateTime.Today.Year + 3,
            DateTime.Today.Year + 4,
            DateTime.Today.Year + 5,
        };
        /// <summary>
        /// An index into YearsToSelect, or -1 when selectedDate's year lies outside the eleven
        /// listed years.
        /// </summary>
        int selectedYear;
        /// <summary>
        /// One row per shown user. LoadData replaces the whole collection on each reload.
        /// </summary>
        ObservableCollection<ItemsDTO> items;
        /// <summary>
        /// Bindable wrappers below raise change notification through SetProperty.
        /// </summary>
        public System.DateTime SelectingDate {
            get { return selectingDate; }
            set { SetProperty(ref selectingDate, value); }
        }
        public bool SelectingDateVisible {
            get { return selectingDateVisible; }
            set { SetProperty(ref selectingDateVisible, value); }
        }
        public bool SelectCustom {
            get { return selectCustom; }
            set { SetProperty(ref selectCustom, value); }
        }
        public DateTime FromDate
        {
            get { return fromDate; }
            set { SetProperty(ref fromDate, value); }
        }
        public DateTime ToDate
        {
            get { return toDate; }
            set { SetProperty(ref toDate, value); }
        }
        public bool PrevTXTVisible
        {
            get { return prevTXTVisible; }
            set { SetProperty(ref prevTXTVisible, value); }
        }
        public bool NextTXTVisible
        {
            get { return nextTXTVisible; }
            set { SetProperty(ref nextTXTVisible, value); }
        }
        public Color DayTextColor
        {
            get { return dayTextColor; }
            set { SetProperty(ref dayTextColor, value); }
        }
        public Color WeekTextColor
        {
            get { return weekTextColor; }
            set { SetProperty(ref weekTextColor, value); }
        }
        public Color MonthTextColor
        {
            get { return monthTextColor; }
            set { SetProperty(ref monthTextColor, value); }
        }
        public Color YearTextColor
        {
            get { return yearTextColor; }
            set { SetProperty(ref yearTextColor, value); }
        }
        public Color CustomTextColor
        {
            get { return customTextColor; }
            set { SetProperty(ref customTextColor, value); }
        }
        public string FilterDateTXT
        {
            get { return filterDateTXT; }
            set { SetProperty(ref filterDateTXT, value); }
        }
        public bool IsVisibleDAY {
            get { return isVisibleDAY; }
            set { SetProperty(ref isVisibleDAY, value); }
        }
        public bool IsVisibleWEEK {
            get { return isVisibleWEEK; }
            set { SetProperty(ref isVisibleWEEK, value); }
        }
        public bool IsVisibleMONTH
        {
            get { return isVisibleMONTH; }
            set { SetProperty(ref isVisibleMONTH, value); }
        }
        public bool IsVisibleYEAR
        {
            get { return isVisibleYEAR; }
            set { SetProperty(ref isVisibleYEAR, value); }
        }
        public List<int> YearsToSelect
        {
            get { return yearsToSelect; }
            set { SetProperty(ref yearsToSelect, value); }
        }
        public int SelectedYear {
            get { return selectedYear; }
            set { SetProperty(ref selectedYear, value); }
        }
        public ObservableCollection<ItemsDTO> Items
        {
            get { return items; }
            set { SetProperty(ref items, value); }
        }
        /// <summary>
        /// Each async command awaits its Execute method inside an async lambda, but Command itself
        /// does not wait for it, so a second tap can start another run while the first is still
        /// awaiting. loadDataLock keeps the reloads from overlapping.
        /// </summary>
        public Command SelectFilterCommand { get; set; }
        public Command PrevNextIntervalCommand { get; set; }
        public Command MoreInfoCommand { get; set; }
        public Command AcceptSelectCommand { get; set; }
        public Command CancelSelectCommand { get; set; }
        public Command SelectingDateCommand { get; set; }
        public Command AcceptSelectingDateCommand { get; set; }
        public Command CancelSelectingDateCommand { get; set; }
        public Command OnAppearingCommand { get; set; }
        bool firstTime = true;
        /// <summary>
        /// Last non-custom filter chosen through ExecuteSelectFilterCommand. It is restored when a
        /// custom dialog is cancelled, and it keeps the enum default (day) until a filter is
        /// picked.
        /// </summary>
        TypeFilterEnum typefilterBackup;
        /// <summary>
        /// Admits one LoadData at a time, because the constructor, filter changes and user
        /// selection can all trigger a rebuild of Items concurrently.
        /// </summary>
        readonly SemaphoreSlim loadDataLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Wires the commands, starts on today's day range and subscribes to user-selection
        /// results. The initial load is queued rather than awaited, so the view model is returned
        /// before any data arrives.
        /// </summary>
        public MyCalendarProjectsViewModel()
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

            // Day-filter bounds for today, matching the TypeFilter set just below.
            selectedDateStart = new System.DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, System.DateTime.Today.Day, 0, 0, 0);
            selectedDateEnd = new System.DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, System.DateTime.Today.Day, 23, 59, 59);
            selectedDate = System.DateTime.Today;

            TypeFilter = TypeFilterEnum.day;
            // Queued to the main thread because a constructor cannot await. LoadData inside it
            // loads the users, since users is still null.
            Device.BeginInvokeOnMainThread(async () => await Change_Filter(TypeFilter));

            // Rebuilds the shown users from the full list, dropping each one the message marks
            // unselected, then reloads. Users absent from the message stay shown. For example,
            // usersCopy {1,2,3} with args {1 selected, 2 unselected} leaves users {1,3}. usersCopy
            // must already be loaded when this message arrives.
            MessagingCenter.Subscribe<MultiSelectUsersViewModel, List<MultiSelectUserItem>>(this, "SelectedUsers", (sender, args) =>
            {
                // A fresh copy, so the removals below never shrink usersCopy.
                users = usersCopy.ToList();
                foreach (MultiSelectUserItem item in args)
                {
                    var u = users.FirstOrDefault(f => f.Id == item.UserId);
                    if (u != null)
                        if (!item.IsSelected)
                            users.Remove(u);
                }
                Device.BeginInvokeOnMainThread(async () => await LoadData());
            });
        }

        /// <summary>
        /// Makes sure the users are loaded, then publishes the full list with each user's current
        /// selection state, so a selection page can show it. Failures surface as an alert instead
        /// of propagating.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
            // Only the first appearance loads. Later appearances reuse usersCopy and the current
            // subset in users.
            if (usersCopy == null)
            {
                await LoadUsers();
                usersCopy = users.ToList();
            }
            List<MultiSelectUserItem> multiusers = new List<MultiSelectUserItem>();
            foreach (User item in usersCopy)
            {
                multiusers.Add(new MultiSelectUserItem
                {
                    UserId = item.Id,
                    Name = item.Name,
                    IsSelected = users.FindIndex(f => f.Id == item.Id) == -1 ? false : true
                });
            }
            // Sent with this view model as sender. The reply comes back through the
            // "SelectedUsers" subscription in the constructor.
            MessagingCenter.Send<object, List<MultiSelectUserItem>>(this, "UsersList", multiusers);
            }
            catch (NoInternetConnectionException)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.ExceptionInternetConnection, AppResources.Alert_Ok);
                });
            }
            catch (System.Exception)
            {
                //General exception
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.ErrorException, AppResources.Alert_Ok);
                });
            }
        }

        /// <summary>
        /// Managers and team leaders see every user returned by the users BL, and any other role
        /// sees only the logged user. Both users and usersCopy are replaced, which discards any
        /// earlier selection.
        /// </summary>
        async Task LoadUsers()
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
                    users = new List<User>();
                    users.Add(_gv.LoggedUser);
                    break;
                default:
                    users = new List<User>();
                    users.Add(_gv.LoggedUser);
                    break;
            }
            usersCopy = users.ToList();
        }

        /// <summary>
        /// Opens the date popup with only the picker that fits TypeFilter visible, preloaded from
        /// selectedDate. For custom, the popup opens with no picker visible.
        /// </summary>
        void ExecuteSelectingDateCommand()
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
                    break;
                case TypeFilterEnum.week:
                    IsVisibleWEEK = true;
                    SelectingDate = selectedDate;
                    break;
                case TypeFilterEnum.month:
                    IsVisibleMONTH = true;
                    SelectingDate = selectedDate;
                    break;
                case TypeFilterEnum.year:
                    IsVisibleYEAR = true;
                    // For example, a selectedDate in the current year gives index 5, and a year
                    // more than five years away gives -1.
                    SelectedYear = YearsToSelect.FindIndex(f => f == selectedDate.Year);
                    break;
                case TypeFilterEnum.custom:
                    break;
                default:
                    break;
            }
            SelectingDateVisible = true;
        }

        /// <summary>
        /// Recomputes the bounds around the existing selectedDate for the chosen kind and remembers
        /// that kind for cancelling a custom dialog. Custom only opens the range dialog, preset to
        /// today for both ends.
        /// </summary>
        async Task ExecuteSelectFilterCommand(TypeFilterEnum typefilter)
        {
            switch (typefilter)
            {
                case TypeFilterEnum.day:
                    typefilterBackup = TypeFilterEnum.day;
                    selectedDateStart = new System.DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, 0, 0, 0);
                    selectedDateEnd = new System.DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, 23, 59, 59);
                    break;
                case TypeFilterEnum.week:
                    typefilterBackup = TypeFilterEnum.week;
                    // The seven days starting at the date DateUtils.StartOfWeek returns for a
                    // Monday-start week, from 00:00:00 on the first day to 23:59:59 on the
                    // seventh.
                    selectedDateStart = new System.DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Year,
                                                            DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Month,
                                                            DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Day, 0, 0, 0);
                    selectedDateEnd = new System.DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Year,
                                                          DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Month,
                                                          DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Day, 23, 59, 59);
                    break;
                case TypeFilterEnum.month:
                    typefilterBackup = TypeFilterEnum.month;
                    selectedDateStart = new System.DateTime(selectedDate.Year, selectedDate.Month, 1, 0, 0, 0);
                    // The last day comes from DaysInMonth, so February 2024 ends on the 29th and
                    // February 2023 on the 28th.
                    selectedDateEnd = new System.DateTime(selectedDate.Year, selectedDate.Month, System.DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);
                    break;
                case TypeFilterEnum.year:
                    typefilterBackup = TypeFilterEnum.year;
                    selectedDateStart = new System.DateTime(selectedDate.Year, 1, 1, 0, 0, 0);
                    selectedDateEnd = new System.DateTime(selectedDate.Year, 12, 31, 23, 59, 59);
                    break;
                case TypeFilterEnum.custom:
                    FromDate = System.DateTime.Today;
                    ToDate = System.DateTime.Today;
                    SelectCustom = true;
                    break;
                default:
                    break;
            }

            // A custom range is loaded only once ExecuteAcceptSelectCommand runs.
            if (typefilter != TypeFilterEnum.custom)
                await Change_Filter(typefilter);
        }

        /// <summary>
        /// Moves the range one period back for "Prev" or forward for "Next". Any other string does
        /// nothing, and custom has no case because Change_Filter hides both arrows for it.
        /// </summary>
        async Task ExecutePrevNextIntervalCommand(string typeclick)
        {
            if (typeclick == "Prev")
            {
                switch (TypeFilter)
                {
                    case TypeFilterEnum.day:
                        // Day and week ranges keep their length, so shifting all three dates by
                        // the same number of days stays consistent.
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
                        // Steps to the previous month, wrapping January to December of the year
                        // before. The day is clamped to the target month's length, so 31 March
                        // 2023 becomes 28 February 2023. The bounds are then rebuilt from scratch
                        // because months differ in length.
                        var latestYear = selectedDate.Month == 1 ? selectedDate.Year - 1 : selectedDate.Year;
                        var latestMonth = selectedDate.Month == 1 ? 12 : selectedDate.Month - 1;
                        var latestDay = System.DateTime.DaysInMonth(latestYear, latestMonth) < selectedDate.Day ? System.DateTime.DaysInMonth(latestYear, latestMonth) : selectedDate.Day;

                        selectedDate = new System.DateTime(latestYear, latestMonth, latestDay);

                        selectedDateStart = new System.DateTime(selectedDate.Year, selectedDate.Month, 1, 0, 0, 0);
                        selectedDateEnd = new System.DateTime(selectedDate.Year, selectedDate.Month, System.DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);
                        await Change_Filter(TypeFilterEnum.month);
                        break;
                    case TypeFilterEnum.year:
                        // AddYears keeps 1 January and 31 December bounds on those dates. A 29
                        // February anchor becomes 28 February.
                        selectedDate = selectedDate.AddYears(-1);
                        selectedDateStart = selectedDateStart.AddYears(-1);
                        selectedDateEnd = selectedDateEnd.AddYears(-1);
                        await Change_Filter(TypeFilterEnum.year);
                        break;
                    default:
                        break;
                }
            }
            else if (typeclick == "Next")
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
                        // Mirror of the Prev case: December wraps to January of the next year, and
                        // 31 January 2023 becomes 28 February 2023.
                        var latestYear = selectedDate.Month == 12 ? selectedDate.Year + 1 : selectedDate.Year;
                        var latestMonth = selectedDate.Month == 12 ? 1 : selectedDate.Month + 1;
                        var latestDay = System.DateTime.DaysInMonth(latestYear, latestMonth) < selectedDate.Day ? System.DateTime.DaysInMonth(latestYear, latestMonth) : selectedDate.Day;

                        selectedDate = new System.DateTime(latestYear, latestMonth, latestDay);

                        selectedDateStart = new System.DateTime(selectedDate.Year, selectedDate.Month, 1, 0, 0, 0);
                        selectedDateEnd = new System.DateTime(selectedDate.Year, selectedDate.Month, System.DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);
                        await Change_Filter(TypeFilterEnum.month);
                        break;
                    case TypeFilterEnum.year:
                        selectedDate = selectedDate.AddYears(1);
                        selectedDateStart = selectedDateStart.AddYears(1);
                        selectedDateEnd = selectedDateEnd.AddYears(1);
                        await Change_Filter(TypeFilterEnum.year);
                        break;
                    default:
                        break;
                }                
            }
        }

        /// <summary>
        /// Applies the picker value to the anchor date, rebuilds the bounds for the current
        /// TypeFilter and reloads. For custom, the bounds stay as they were and the existing range
        /// is reloaded.
        /// </summary>
        async Task ExecuteAcceptSelectingDateCommand()
        {
            SelectingDateVisible = false;
            switch (TypeFilter)
            {
                case TypeFilterEnum.day:
                    selectedDate = SelectingDate;
                    selectedDateStart = new System.DateTime(SelectingDate.Year, selectingDate.Month, selectingDate.Day, 0, 0, 0);
                    selectedDateEnd = new System.DateTime(SelectingDate.Year, selectingDate.Month, selectingDate.Day, 23, 59, 59);
                    break;
                case TypeFilterEnum.week:
                    selectedDate = SelectingDate;
                    selectedDateStart = new System.DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Year,
                                                            DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Month,
                                                            DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Day, 0, 0, 0);
                    selectedDateEnd = new System.DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Year,
                                                          DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Month,
                                                          DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Day, 23, 59, 59);
                    break;
                case TypeFilterEnum.month:
                    selectedDate = SelectingDate;
                    selectedDateStart = new System.DateTime(selectedDate.Year, selectedDate.Month, 1, 0, 0, 0);
                    selectedDateEnd = new System.DateTime(selectedDate.Year, selectedDate.Month, System.DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);
                    break;
                case TypeFilterEnum.year:
                    // With no valid year index (-1), the anchor keeps its year and the full-year
                    // bounds are recomputed for it.
                    if (SelectedYear >= 0)
                        selectedDate = new DateTime(YearsToSelect.ElementAt(SelectedYear), 1, 1, 0, 0, 0);
                    selectedDateStart = new System.DateTime(selectedDate.Year, 1, 1, 0, 0, 0);
                    selectedDateEnd = new System.DateTime(selectedDate.Year, 12, 31, 23, 59, 59);
                    break;
                case TypeFilterEnum.custom:
                    break;
                default:
                    break;
            }
            await Change_Filter(TypeFilter);
        }

        void ExecuteCancelSelectingDateCommand()
        {
            SelectingDateVisible = false;
        }

        /// <summary>
        /// Turns the custom dialog values into bounds covering FromDate 00:00:00 through ToDate
        /// 23:59:59, and anchors selectedDate on FromDate.
        /// </summary>
        async Task ExecuteAcceptSelectCommand()
        {
            SelectCustom = false;
            selectedDate = FromDate;
            selectedDateStart = new System.DateTime(FromDate.Year, FromDate.Month, FromDate.Day, 0, 0, 0);
            selectedDateEnd = new System.DateTime(ToDate.Year, ToDate.Month, ToDate.Day, 23, 59, 59);
            // Only the month numbers are compared, so 5 January 2023 to 20 January 2024 also
            // yields CustomMonth. Either value leads to the grouped summary, because both the
            // month and year wrappers call MoreInfoCommandWeek.
            if (FromDate.Month == ToDate.Month)
            {
                TypeFilterCustom = TypeFilterCustomEnum.CustomMonth;
            }
            else
            {
                TypeFilterCustom = TypeFilterCustomEnum.CustomYear;
            }
            // Set here because Change_Filter's custom case leaves the header text alone.
            FilterDateTXT = GetWeekIntervalTXT();
            await Change_Filter(TypeFilterEnum.custom);
        }

        /// <summary>
        /// If a custom range is active, the remembered non-custom filter is re-applied around
        /// selectedDate. Otherwise the range is unchanged, because opening the custom dialog did
        /// not touch it.
        /// </summary>
        async Task ExecuteCancelSelectCommand()
        {
            if (TypeFilter == TypeFilterEnum.custom)
                await ExecuteSelectFilterCommand(typefilterBackup);
            SelectCustom = false;
        }

        /// <summary>
        /// Makes typefilter active: it sets TypeFilter, highlights that kind in white and the
        /// others in gray, sets the header text and reloads. Errors become alerts, and IsWorking is
        /// cleared in every case.
        /// </summary>
        async Task Change_Filter(TypeFilterEnum typefilter)
        {
            // The arrows are shown by default and hidden only for custom, which has no Prev/Next
            // step.
            PrevTXTVisible = true;
            NextTXTVisible = true;
            try
            {
                IsWorking = true;
                // Set before LoadData so that the row expansions it triggers pick the summary that
                // matches this filter.
                TypeFilter = typefilter;
                switch (typefilter)
                {
                    case TypeFilterEnum.day:
                        DayTextColor = Color.White;
                        WeekTextColor = Color.Gray;
                        MonthTextColor = Color.Gray;
                        YearTextColor = Color.Gray;
                        CustomTextColor = Color.Gray;
                        // "D" is the culture's long date pattern.
                        FilterDateTXT = selectedDate.ToString("D");
                        await LoadData();
                        break;
                    case TypeFilterEnum.week:
                        DayTextColor = Color.Gray;
                        WeekTextColor = Color.White;
                        MonthTextColor = Color.Gray;
                        YearTextColor = Color.Gray;
                        CustomTextColor = Color.Gray;
                        FilterDateTXT = GetWeekIntervalTXT();
                        await LoadData();
                        break;
                    case TypeFilterEnum.month:
                        DayTextColor = Color.Gray;
                        WeekTextColor = Color.Gray;
                        MonthTextColor = Color.White;
                        YearTextColor = Color.Gray;
                        CustomTextColor = Color.Gray;
                        FilterDateTXT = GetMonthTXT();
                        await LoadData();
                        break;
                    case TypeFilterEnum.year:
                        DayTextColor = Color.Gray;
                        WeekTextColor = Color.Gray;
                        MonthTextColor = Color.Gray;
                        YearTextColor = Color.White;
                        CustomTextColor = Color.Gray;
                        FilterDateTXT = selectedDate.Year.ToString();
                        await LoadData();
                        break;
                    case TypeFilterEnum.custom:
                        DayTextColor = Color.Gray;
                        WeekTextColor = Color.Gray;
                        MonthTextColor = Color.Gray;
                        YearTextColor = Color.Gray;
                        CustomTextColor = Color.White;
                        PrevTXTVisible = false;
                        NextTXTVisible = false;
                        await LoadData();
                        break;
                    default:
                        break;
                }
            }
            catch (NoInternetConnectionException ex)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.ExceptionInternetConnection, AppResources.Alert_Ok);
                });
            }
            catch (System.Exception ex)
            {
                //General exception
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.ErrorException, AppResources.Alert_Ok);
                });
            }
            finally
            {
                IsWorking = false;
            }
        }

        /// <summary>
        /// Rebuilds Items from users with every row collapsed, then expands again each user who was
        /// expanded before. If none was, it expands the first row. On the very first load there are
        /// no earlier rows, so the first user gets expanded.
        /// </summary>
        async Task LoadData()
        {
            // Released in the finally block, so a failed load never blocks later ones.
            await loadDataLock.WaitAsync();
            try
            {
                IsWorking = true;
                if (users == null)
                {
                    await LoadUsers();
                }
                // A snapshot of the old rows is kept only to learn which users were expanded.
                List<ItemsDTO> itemsCopy = new List<ItemsDTO>();
                if (Items != null)
                {
                    itemsCopy = Items.ToList();
                }
                Items = new ObservableCollection<ItemsDTO>();
                foreach (User user in users)
                {
                    Items.Add(new ItemsDTO
                    {
                        UserPhoto = user.Replicated.PhotoInfo.UrlHiResPhoto,
                        UserId = user.Id,
                        UserName = user.Name,
                        IsVisible = false,
                        IsSelected = true
                    });
                }

                // With no earlier rows, the fresh rows stand in as the snapshot. None of them is
                // expanded, so the fallback below expands Items[0].
                if (itemsCopy.Count == 0)
                {
                    itemsCopy = Items.ToList();
                }

                if (this.Items.Count > 0)
                {
                    foreach (ItemsDTO item in itemsCopy)
                    {
                        // ExecuteMoreInfoCommand toggles IsVisible, so calling it on a fresh
                        // collapsed row expands it. Users no longer shown have no matching row and
                        // are skipped.
                        var it = Items.FirstOrDefault(f => f.UserId == item.UserId);
                        if (it != null)
                            if (item.IsVisible)
                                await ExecuteMoreInfoCommand(it);
                    }

                    // The Count > 0 check above guarantees that Items[0] exists.
                    if (itemsCopy.Where(w => w.IsVisible).Count() == 0)
                    {
                        await ExecuteMoreInfoCommand(Items[0]);
                    }
                }
            }
            catch (NoInternetConnectionException ex)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.ExceptionInternetConnection, AppResources.Alert_Ok);
                });
            }
            catch (System.Exception ex)
            {
                //General exception
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.ErrorException, AppResources.Alert_Ok);
                });
            }
            finally
            {
                IsWorking = false;
                loadDataLock.Release();
            }
        }

        /// <summary>
        /// Toggles a row's details. On the free plan it loads nothing and offers the premium
        /// dialog, from the second call on. Otherwise it picks the day list or the grouped summary
        /// from TypeFilter, or from TypeFilterCustom for custom ranges. Errors from the helpers are
        /// caught here and shown as alerts.
        /// </summary>
        async Task ExecuteMoreInfoCommand(ItemsDTO item)
        {
            try
            {
                // Fetched once and cached on the shared GlobalVariables for later calls.
                if (this._gv.Licence == null)
                    this._gv.Licence = await this._gv.GetLicenceBL().GetLicenceAsync();
                if (this._gv.Licence.ProductPlan == ProductPlan.Free)
                {
                    if (ShowPremiumInfo)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            PremiumWarningDialogPage premiumWarningDialog = new PremiumWarningDialogPage();
                            Navigation.PushModalAsync(premiumWarningDialog);
                            // The handler is attached after the modal is pushed. It opens
                            // PremiumInfoPage when the dialog raises its event.
                            premiumWarningDialog.GotoPremiumEvent += PremiumWarningDialog_GotoPremiumEvent;
                        });
                    }
                    ShowPremiumInfo = true;
                }
                else
                {
                    switch (this.TypeFilter)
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
                            if (this.TypeFilterCustom == TypeFilterCustomEnum.CustomYear)
                            {
                                await MoreInfoCommandYear(item);
                            }
                            else
                            {
                                await MoreInfoCommandMonth(item);
                            }
                            break;
                    }
                }
            }
            catch (NoInternetConnectionException ex)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.ExceptionInternetConnection, AppResources.Alert_Ok);
                });
            }
            catch (Exception)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.ErrorException, AppResources.Alert_Ok);
                });
            }
            finally
            {
                // This also clears IsWorking when called from LoadData's loop, before LoadData's
                // own finally runs.
                IsWorking = false;
            }
        }
        private void PremiumWarningDialog_GotoPremiumEvent(object sender, EventArgs e)
        {
            var premiumInfoPage = new PremiumInfoPage(true);
            Navigation.PushAsync(premiumInfoPage);
        }
        /// <summary>
        /// One row per user. These properties raise no change notification themselves; the MoreInfo
        /// methods reassign the row into Items, which raises a replace notification on the
        /// ObservableCollection.
        /// </summary>
        public class ItemsDTO
        {
            public string UserPhoto { get; set; }
            public long UserId { get; set; }
            public string UserName { get; set; }
            public bool IsVisible { get; set; }
            public bool IsSelected { get; set; }
            /// <summary>
            /// Shows "-" while the row is expanded and "+" while it is collapsed.
            /// </summary>
            public string MoreInfoBtnTXT {
                get {
                    if (IsVisible)
                        return "-";
                    else
                        return "+";
                }
            }
            public bool ProjectsVisible { get; set; }
            public List<ProjectsDTO> Projects { get; set; }
            public string TotalTimeInProjectsTXT
            {
                get;
                set;
            }
            public bool SummaryVisible
            {
                get;
                set;
            }
            public bool CustomerSummaryVisible
            {
                get;
                set;
            }
            public List<CustomerSummaryDTO> CustomerSummary
            {
                get;
                set;
            }
        }
        /// <summary>
        /// One line per work interval in the day view.
        /// </summary>
        public class ProjectsDTO
        {
            public string TaskTypeImage
            {
                get;
                set;
            }
            public string TimeAndCustomer { get; set; }
            public string ProjectAndTask { get; set; }
        }
        /// <summary>
        /// Top level of the grouped summary: a customer and its total, split into projects.
        /// </summary>
        public class CustomerSummaryDTO
        {
            public string Customer
            {
                get;
                set;
            }
            public string TotalTime
            {
                get;
                set;
            }
            public List<ProjectSummaryDTO> ProjectSummary
            {
                get;
                set;
            }
        }
        /// <summary>
        /// Middle level of the grouped summary: a project within a customer, split into task types.
        /// </summary>
        public class ProjectSummaryDTO
        {
            public string Project
            {
                get;
                set;
            }
            public string TotalTime
            {
                get;
                set;
            }
            public List<TaskTypeSummaryDTO> TaskTypeSummary
            {
                get;
                set;
            }
        }
        /// <summary>
        /// Innermost level of the grouped summary: the time spent on one task type within one
        /// project.
        /// </summary>
        public class TaskTypeSummaryDTO
        {
            public string TaskTypeImage
            {
                get;
                set;
            }
            public string TaskType
            {
                get;
                set;
            }
            public string TotalTime
            {
                get;
                set;
            }
        }
        /// <summary>
        /// Toggles the per-interval list for one user over the current bounds. Expanding fetches
        /// the intervals, adds one line per interval and sums their durations. Collapsing clears
        /// the list and the total. Exceptions propagate to ExecuteMoreInfoCommand.
        /// </summary>
        async Task MoreInfoCommandDay(ItemsDTO item)
        {
            try
            {
                IsWorking = true;
                // Clears any grouped summary left by another filter, so only the list view is
                // shown.
                item.CustomerSummary = null;
                item.CustomerSummaryVisible = false;
                long SecondsInProjects = 0;
                item.IsVisible = !item.IsVisible;
                if (!item.IsVisible)
                {
                    item.ProjectsVisible = false;
                    item.Projects = null;
                    item.SummaryVisible = false;
                    item.TotalTimeInProjectsTXT = "";
                }
                else
                {
                    item.ProjectsVisible = true;
                    item.CustomerSummary = null;
                    item.Projects = new List<ProjectsDTO>();
                    var response = await _gv.GetMyProjectsBL().GetWorkIntervalInAnyProjectSummaryStartDateBetweenAsync(item.UserId, selectedDateStart, selectedDateEnd);
                    foreach (var o in response.intervals)
                    {
                        item.Projects.Add(new ProjectsDTO
                        {
                            TaskTypeImage = ETaskTypeTypeExtension.GetImageFile(o.taskType),
                            TimeAndCustomer = o.startDate.ToString("HH:mm") + " - " + o.endDate.ToString("HH:mm") + ((o.endDate-o.startDate).Days==0?"":"("+(o.endDate - o.startDate).Days.ToString()+"d)") + " - " + AppResources.MyCalendarProjectsPage_Customer + o.myCustomerName,
                            ProjectAndTask = AppResources.MyCalendarProjectsPage_Project + o.projectName + ", " + AppResources.MyCalendarProjectsPage_Task + ETaskTypeTypeExtension.ToFriendlyString(o.taskType)
                        });
                        SecondsInProjects += o.durationInSeconds;
                    }
                    // No intervals leaves Projects null instead of empty.
                    if (response.intervals.Count == 0)
                    {
                        item.Projects = null;
                    }
                    // The summary appears only when the summed seconds are non-zero, although the
                    // total text is still set, for example "0h00m00s".
                    item.SummaryVisible = SecondsInProjects == 0 ? false : true;
                    item.TotalTimeInProjectsTXT = AppResources.MyCalendarProjectsPage_TotalTimeProjects + GetDHMS(SecondsInProjects);
                }
                // item must be an element of the current Items. IndexOf compares references here,
                // because ItemsDTO does not override Equals.
                Items[Items.IndexOf(item)] = item;
            }
            finally
            {
                IsWorking = false;
            }
        }
        /// <summary>
        /// Toggles a three-level summary for one user over the current bounds. The intervals are
        /// sorted by customer, then project, then task type, and scanned once. Each time a key
        /// changes, the open group at that level closes with its running total and is attached to
        /// its parent. The week, month, year and custom views all use this method.
        /// </summary>
        async Task MoreInfoCommandWeek(ItemsDTO item)
        {
            try
            {
                IsWorking = true;
                // Clears the day-view list and total, since this view shows its totals per
                // customer instead.
                item.Projects = null;
                item.ProjectsVisible = false;
                item.IsVisible = !item.IsVisible;
                item.SummaryVisible = false;
                if (!item.IsVisible)
                {
                    item.CustomerSummaryVisible = false;
                    item.TotalTimeInProjectsTXT = "";
                }
                else
                {
                    item.CustomerSummaryVisible = true;
                    item.TotalTimeInProjectsTXT = "";
                    item.CustomerSummary = new List<CustomerSummaryDTO>();

                    var response = await _gv.GetMyProjectsBL().GetWorkIntervalInAnyProjectSummaryStartDateBetweenAsync(item.UserId, selectedDateStart, selectedDateEnd);

                    // The three name variables start empty, meaning no group is open yet. The
                    // three counters hold the running totals of the currently open groups.
                    string customerSummary = "", projectSummary = "", taskTypeSummary = "";
                    ETaskType? taskType = null;
                    List<ProjectSummaryDTO> projectSummaryList = new List<ProjectSummaryDTO>();
                    List<TaskTypeSummaryDTO> taskTypeSummaryList = new List<TaskTypeSummaryDTO>();
                    long secondsCustomer = 0;
                    long secondsProject = 0;
                    long secondsTaskType = 0;
                    // The sort makes every customer, project and task-type group one contiguous
                    // run, which the single-pass grouping below relies on.
                    response.intervals = response.intervals.OrderBy(o => o.myCustomerName).ThenBy(o => o.projectName).ThenBy(o => o.taskType).ToList();
                    foreach (var o in response.intervals)
                    {
                        // A task-type group closes when its type, project or customer changes, so
                        // a task-type group never spans two projects. Inner levels are checked
                        // before outer ones, so each finished child list is complete before its
                        // parent takes it.
                        if (taskTypeSummary == "" || taskTypeSummary != ETaskTypeTypeExtension.ToFriendlyString(o.taskType) || projectSummary != o.projectName || customerSummary != o.myCustomerName)
                        {
                            if (taskTypeSummary != "")
                            {
                                taskTypeSummaryList.Add(new TaskTypeSummaryDTO
                                {
                                    TaskTypeImage = taskType.GetImageFile(),
                                    TaskType = taskTypeSummary,
                                    TotalTime = GetDHMS(secondsTaskType)
                                });
                            }
                            taskType = o.taskType;
                            taskTypeSummary = ETaskTypeTypeExtension.ToFriendlyString(o.taskType);
                            secondsTaskType = 0;
                        }
                        // When the project changes, the finished task-type list moves into the
                        // project entry and a new list starts for the next project.
                        if (projectSummary == "" || projectSummary != o.projectName || customerSummary != o.myCustomerName)
                        {
                            if (projectSummary != "")
                            {
                                projectSummaryList.Add(new ProjectSummaryDTO
                                {
                                    Project = projectSummary,
                                    TotalTime = GetDHMS(secondsProject),
                                    TaskTypeSummary = taskTypeSummaryList
                                });
                            }
                            projectSummary = o.projectName;
                            secondsProject = 0;
                            secondsTaskType = 0;
                            taskTypeSummaryList = new List<TaskTypeSummaryDTO>();
                        }
                        
                        // When the customer changes, the finished project list moves into the
                        // customer entry and a new one starts. For example, (A,P1,T1,3600),
                        // (A,P1,T2,1800), (B,P2,T1,600) closes T1 at 1h00m00s on row two, then
                        // closes T2, P1 at 1h30m00s and A at 1h30m00s on row three.
                        if (customerSummary == "" || customerSummary != o.myCustomerName)
                        {
                            if (customerSummary != "")
                            {
                                item.CustomerSummary.Add(new CustomerSummaryDTO
                                {
                                    Customer = customerSummary,
                                    TotalTime = GetDHMS(secondsCustomer),
                                    ProjectSummary = projectSummaryList
                                });
                            }
                            customerSummary = o.myCustomerName;
                            secondsCustomer = 0;
                            secondsProject = 0;
                            secondsTaskType = 0;
                            projectSummaryList = new List<ProjectSummaryDTO>();
                        }
                        
                        // The current interval counts toward all three open groups, after any
                        // closing above has reset their counters.
                        secondsCustomer += o.durationInSeconds;
                        secondsProject += o.durationInSeconds;
                        secondsTaskType += o.durationInSeconds;
                    }
                    // No intervals leaves CustomerSummary null. Otherwise the last open group at
                    // every level is still pending, so it is closed here from the innermost level
                    // outward.
                    if (response.intervals.Count == 0)
                    {
                        item.CustomerSummary = null;
                    }
                    else
                    {
                        taskTypeSummaryList.Add(new TaskTypeSummaryDTO
                        {
                            TaskTypeImage = taskType.GetImageFile(),
                            TaskType = taskTypeSummary,
                            TotalTime = GetDHMS(secondsTaskType)
                        });
                        projectSummaryList.Add(new ProjectSummaryDTO
                        {
                            Project = projectSummary,
                            TotalTime = GetDHMS(secondsProject),
                            TaskTypeSummary = taskTypeSummaryList
                        });
                        item.CustomerSummary.Add(new CustomerSummaryDTO
                        {
                            Customer = customerSummary,
                            TotalTime = GetDHMS(secondsCustomer),
                            ProjectSummary = projectSummaryList
                        });
                    }
                }
                Items[Items.IndexOf(item)] = item;
            }
            finally
            {
                IsWorking = false;
            }
        }
        /// <summary>
        /// The month view reuses the grouped summary unchanged.
        /// </summary>
        async Task MoreInfoCommandMonth(ItemsDTO item)
        {
            await MoreInfoCommandWeek(item);
        }
        /// <summary>
        /// The year view also reuses the grouped summary.
        /// </summary>
        async Task MoreInfoCommandYear(ItemsDTO item)
        {
            await MoreInfoCommandWeek(item);
        }
        /// <summary>
        /// Formats the range as both bounds with the "d MMM yyyy" pattern, for example "3 Jan 2024
        /// - 9 Jan 2024", using the culture's month abbreviations. The week and custom headers use
        /// it.
        /// </summary>
        string GetWeekIntervalTXT()
        {
            return selectedDateStart.ToString("d MMM yyyy") + " - " + selectedDateEnd.ToString("d MMM yyyy");
        }
        /// <summary>
        /// Casts selectedDate.Month (1–12) to EMonths, takes that value's friendly text and appends
        /// " - " and the year.
        /// </summary>
        string GetMonthTXT()
        {

            return ((EMonths)selectedDate.Month).ToFriendlyString() + " - " + selectedDate.Year.ToString();
        }

        /// <summary>
        /// Renders seconds as hours, minutes and seconds, with whole days folded into the hours.
        /// For example, 90061 seconds is 1 day, 1 hour, 1 minute and 1 second, which gives
        /// "25h01m01s".
        /// </summary>
        string GetDHMS(long seconds)
        {
            TimeSpan t = TimeSpan.FromSeconds(seconds);

            return string.Format("{0:0}h{1:00}m{2:00}s", (t.Days * 24 + t.Hours), t.Minutes, t.Seconds);
        }
        /// <summary>
        /// Chooses which summary wrapper a custom range uses, based on whether the custom range
        /// starts and ends in the same month number.
        /// </summary>
        public enum TypeFilterCustomEnum
        {
            CustomYear = 0,
            CustomMonth = 1,
        }
        /// <summary>
        /// The range kinds. SelectFilterCommand receives one of these values as its command
        /// parameter.
        /// </summary>
        public enum TypeFilterEnum
        {
            day = 0,
            week = 1,
            month = 2,
            year = 3,
            custom = 4,
        }
    }
}
