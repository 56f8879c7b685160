/*
 * Drives a team holiday calendar screen: it picks a day, week, month, year or custom date range,
 * loads the users the logged-in person may see, and builds one expandable row per user plus an
 * optional row listing dates where several users are off. Filter commands and Prev/Next set
 * selectedDate, selectedDateStart and selectedDateEnd, then Change_Filter restyles the filter
 * labels and runs LoadData, which rebuilds Items and re-expands rows through
 * ExecuteMoreInfoCommand. Expanded rows are filled from the holiday request service, and
 * GetMatches finds shared dates. The user filter travels through MessagingCenter messages to and
 * from a multi-select page.
 */
using RalleLia.BL;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.ChronosApi.Enumerates;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Common;
using RalleLia.Exceptions;
using RalleLia.Pages.InAppPurchase;
using RalleLia.Pages.MultiSelectPages;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RalleLia.ViewModels.Calendar
{

    /// <summary>
    /// Commands share mutable state and some loads run on thread-pool tasks: the range fields,
    /// TypeFilter, users and Items are read and replaced by whichever command runs, so a change to
    /// how one method handles these fields affects every later load.
    /// </summary>
    public class MyCalendarHolidaysViewModel : BaseViewModel
    {
        /// <summary>
        /// Premium gate used by ExecuteMoreInfoCommand on the free plan: false until the first
        /// expand attempt, after which every attempt opens the premium dialog.
        /// </summary>
        private bool ShowPremiumInfo;
        #region Fields
        private GlobalVariables _gv;
        #endregion

        #region Properties
        /// <summary>
        /// Range granularity; every Prev/Next step, date picker and row expansion switches on the
        /// stored value.
        /// </summary>
        public enum TypeFilterEnum
        {
            day,
            week,
            month,
            year,
            custom
        }
        /// <summary>
        /// Mode currently applied. It is set only inside Change_Filter, so choosing custom in
        /// ExecuteSelectFilterCommand leaves it unchanged until the custom range is accepted.
        /// </summary>
        private TypeFilterEnum TypeFilter;
        /// <summary>
        /// Last non-custom mode chosen in ExecuteSelectFilterCommand; ExecuteCancelSelectCommand
        /// falls back to it when a custom range is cancelled while custom is active. Until a mode
        /// is chosen it holds day, the enum's default value.
        /// </summary>
        private TypeFilterEnum typefilterBackup;
        /// <summary>
        /// Only decides which MoreInfoCommand method handles a user row in custom mode;
        /// ExecuteAcceptSelectCommand picks CustomMonth when the from and to dates share a month
        /// number.
        /// </summary>
        public enum TypeFilterCustomEnum
        {
            CustomYear,
            CustomMonth
        }
        private TypeFilterCustomEnum TypeFilterCustom;
        public INavigation Navigation { get; set; }

        /// <summary>
        /// Users currently shown after the multi-select filter; LoadData builds one row per entry.
        /// </summary>
        List<User> users;
        /// <summary>
        /// Full user set from LoadUsers; the multi-select filter always starts from this list, so
        /// users deselected earlier can be added back.
        /// </summary>
        List<User> usersCopy;
        /// <summary>
        /// User ids sent to the matches query in GetMatches; rebuilt from users at each LoadData so
        /// they follow the filter.
        /// </summary>
        List<long> usersIds;

        /// <summary>
        /// Inclusive range sent to the holiday request service, from 00:00:00 of the first day to
        /// 23:59:59 of the last, except in custom mode, where the picker values are used as they
        /// are.
        /// </summary>
        DateTime selectedDateStart;
        DateTime selectedDateEnd;
        /// <summary>
        /// Anchor date that Prev/Next moves and that the week, month and year ranges are computed
        /// from.
        /// </summary>
        DateTime selectedDate;
        /// <summary>
        /// Value bound to the day, week and month pickers; copied into selectedDate only when the
        /// date dialog is accepted.
        /// </summary>
        public DateTime SelectingDate { get => selectingDate; set => SetProperty(ref selectingDate, value); }
        private DateTime selectingDate;
        public bool SelectingDateVisible { get => selectingDateVisible; set => SetProperty(ref selectingDateVisible, value); }
        private bool selectingDateVisible;
        public bool SelectCustom { get => selectCustom; set => SetProperty(ref selectCustom, value); }
        private bool selectCustom;

        /// <summary>
        /// Custom range bounds; both are reset to today each time the custom filter is chosen.
        /// </summary>
        public DateTime FromDate { get => fromDate; set => SetProperty(ref fromDate, value); }
        private DateTime fromDate;

        public DateTime ToDate { get => toDate; set => SetProperty(ref toDate, value); }
        private DateTime toDate;

        /// <summary>
        /// Prev/Next arrows; hidden only in custom mode, which has no step size.
        /// </summary>
        public bool PrevTXTVisible { get => prevTXTVisible; set => SetProperty(ref prevTXTVisible, value); }
        private bool prevTXTVisible;

        public bool NextTXTVisible { get => nextTXTVisible; set => SetProperty(ref nextTXTVisible, value); }
        private bool nextTXTVisible;

        /// <summary>
        /// Label colors for the five filters; Change_Filter sets the selected one to white and the
        /// rest to gray.
        /// </summary>
        public Color DayTextColor { get => dayTextColor; set => SetProperty(ref dayTextColor, value); }
        private Color dayTextColor;

        public Color WeekTextColor { get => weekTextColor; set => SetProperty(ref weekTextColor, value); }
        private Color weekTextColor;

        public Color MonthTextColor { get => monthTextColor; set => SetProperty(ref monthTextColor, value); }
        private Color monthTextColor;

        public Color YearTextColor { get => yearTextColor; set => SetProperty(ref yearTextColor, value); }
        private Color yearTextColor;

        public Color CustomTextColor { get => customTextColor; set => SetProperty(ref customTextColor, value); }
        private Color customTextColor;

        /// <summary>
        /// Caption above the calendar. Its format depends on the mode: the long date for day, start
        /// and end dates for week and custom, month name and year for month, and the bare year for
        /// year.
        /// </summary>
        public string FilterDateTXT { get => filterDateTXT; set => SetProperty(ref filterDateTXT, value); }
        private string filterDateTXT;

        /// <summary>
        /// Which picker the date dialog shows; ExecuteSelectingDateCommand turns them all off and
        /// then turns on at most one.
        /// </summary>
        public bool IsVisibleDAY { get => isVisibleDAY; set => SetProperty(ref isVisibleDAY, value); }
        private bool isVisibleDAY;
        public bool IsVisibleWEEK { get => isVisibleWEEK; set => SetProperty(ref isVisibleWEEK, value); }
        private bool isVisibleWEEK;
        public bool IsVisibleMONTH { get => isVisibleMONTH; set => SetProperty(ref isVisibleMONTH, value); }
        private bool isVisibleMONTH;
        public bool IsVisibleYEAR { get => isVisibleYEAR; set => SetProperty(ref isVisibleYEAR, value); }
        private bool isVisibleYEAR;

        /// <summary>
        /// Eleven years, five before and five after the current year, fixed when the view model is
        /// created; created in year Y, it holds Y-5 through Y+5.
        /// </summary>
        private List<int> yearsToSelect = new List<int>() { DateTime.Today.Year - 5, DateTime.Today.Year - 4, DateTime.Today.Year - 3, DateTime.Today.Year - 2,
                                                            DateTime.Today.Year - 1, DateTime.Today.Year, DateTime.Today.Year + 1, DateTime.Today.Year + 2,
                                                            DateTime.Today.Year + 3, DateTime.Today.Year + 4, DateTime.Today.Year + 5 };
        public List<int> YearsToSelect { get => yearsToSelect; set => SetProperty(ref yearsToSelect, value); }

        /// <summary>
        /// Index into YearsToSelect, not a year. It is -1 when selectedDate's year is not in the
        /// list, which ExecuteAcceptSelectingDateCommand treats as keeping the current year.
        /// </summary>
        public int SelectedYear { get => selectedYear; set => SetProperty(ref selectedYear, value); }
        private int selectedYear;

        /// <summary>
        /// Rows bound to the list: the optional matches row first, then one per user. Rows are
        /// plain objects without change notification, so updates are pushed by replacing a row at
        /// its index.
        /// </summary>
        public ObservableCollection<ItemsDTO> Items { get => items; set => SetProperty(ref items, value); }
        private ObservableCollection<ItemsDTO> items;


        #endregion

        #region Constructors

        private bool firstTime = true;
        /// <summary>
        /// Started by the constructor; ExecuteOnAppearingCommand awaits it so the user list exists
        /// before the multi-select list is built.
        /// </summary>
        private Task initialLoadTask;

        public MyCalendarHolidaysViewModel()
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
            HolidaysApprovalCommand = new Command<HolidaysDTO>(async (HolidaysDTO SelectedDay) => await ExecuteHolidaysApprovalCommand(SelectedDay));

            // Initial state: today's full-day range in day mode.
            selectedDateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 0, 0, 0);
            selectedDateEnd = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 23, 59, 59);
            selectedDate = DateTime.Today;
            TypeFilter = TypeFilterEnum.day;
            // Runs the first load off the UI thread; Change_Filter reaches LoadUsers through
            // LoadData because users is still null.
            initialLoadTask = Task.Run(async () => await Change_Filter(TypeFilter));

            // Receives the multi-select result. users is rebuilt from usersCopy, with unselected
            // entries dropped, and then data reloads. Ids in the message that match no user are
            // skipped, and users the message does not mention stay shown. usersCopy must already
            // have been filled by LoadUsers when this message arrives.
            MessagingCenter.Subscribe<MultiSelectUsersViewModel, List<MultiSelectUserItem>>(this, "SelectedUsers", ((sender, args) =>
            {
                users = usersCopy.ToList();
                foreach (var arg in args)
                {
                    var user = users.FirstOrDefault(f => f.Id == arg.UserId);
                    if (user != null)
                    {
                        if (!arg.IsSelected)
                        {
                            users.Remove(user);
                        }
                    }
                }
                // The reload is started without being awaited; LoadData shows its own alerts on
                // failure.
                Task.Run(async () => await LoadData());

            }));
        }
        #endregion

        #region Commands
        public Command SelectFilterCommand { get; set; }
        public Command PrevNextIntervalCommand { get; set; }
        public Command MoreInfoCommand { get; set; }
        public Command AcceptSelectCommand { get; set; }
        public Command CancelSelectCommand { get; set; }
        public Command SelectingDateCommand { get; set; }
        public Command AcceptSelectingDateCommand { get; set; }
        public Command CancelSelectingDateCommand { get; set; }

        public Command HolidaysApprovalCommand { get; set; }
        public Command OnAppearingCommand { get; set; }

        /// <summary>
        /// Builds the multi-select list from the full user set, marks as selected each user still
        /// in users, and sends it as UsersList. If the initial load left usersCopy null, users are
        /// loaded here first.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            await initialLoadTask;
            if (usersCopy == null)
            {
                await LoadUsers();
                usersCopy = users.ToList();
            }
            var list = new List<MultiSelectUserItem>();
            foreach (var item in usersCopy)
            {
                list.Add(new MultiSelectUserItem { UserId = item.Id, Name = item.Name, IsSelected = (users.FindIndex(f => f.Id == item.Id) == -1 ? false : true) });
            }
            MessagingCenter.Send<object, List<MultiSelectUserItem>>(this, "UsersList", list);
        }

        /// <summary>
        /// Fills users by role: managers and team leaders get every user, and anyone else gets only
        /// themselves. It then adds each user assigned to a holiday policy that the logged-in user
        /// approves, so an employee who approves a policy also sees its assignees. Finally the full
        /// copy and the id list are reset from the result.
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
                    users = new List<User>();
                    users.Add(_gv.LoggedUser);
                    break;

                default:
                    users = new List<User>();
                    users.Add(_gv.LoggedUser);
                    break;
            }

            var pol = await _gv.GetHolidaysBL().GetAllPoliciesByApproverAsync(_gv.LoggedUser.Id);
            if (pol.Count > 0)
            {
                foreach (var p in pol)
                {
                    foreach (var assigneduser in p.AssignedUsers)
                    {
                        // Duplicate check by id, so a user assigned to several policies is fetched
                        // and added once.
                        if (users.FirstOrDefault(f => f.Id == assigneduser) == null)
                        {
                            users.Add(await _gv.GetUsersBL().GetByIdAsync(assigneduser, true));
                        }
                    }
                }
            }
            // The copy and id list hold the unfiltered result; LoadData later rebuilds usersIds
            // from the filtered users.
            usersCopy = users.ToList();
            usersIds = new List<long>();
            foreach (var u in users)
            {
                usersIds.Add(u.Id);
            }

        }

        /// <summary>
        /// Opens the date dialog with the picker for the current mode, preset to selectedDate; year
        /// mode presets the index of selectedDate's year instead. In custom mode no picker is
        /// turned on, though the dialog is still shown.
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
                    SelectedYear = YearsToSelect.FindIndex(f => f == selectedDate.Year);
                    break;
                default:
                    break;

            }
            SelectingDateVisible = true;
        }

        /// <summary>
        /// Applies a filter chosen by the user and computes the range around selectedDate, so
        /// switching modes keeps the same anchor. In month mode with selectedDate on the 17th of a
        /// 30-day month, the range runs from the 1st at 00:00:00 to the 30th at 23:59:59. Custom
        /// only opens the from/to panel; loading waits for ExecuteAcceptSelectCommand.
        /// </summary>
        private async Task ExecuteSelectFilterCommand(TypeFilterEnum typefilter)
        {
            switch (typefilter)
            {
                case TypeFilterEnum.day:
                    typefilterBackup = TypeFilterEnum.day;
                    selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, 0, 0, 0);
                    selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, 23, 59, 59);
                    break;
                case TypeFilterEnum.week:
                    typefilterBackup = TypeFilterEnum.week;
                    // The week runs from the Monday that StartOfWeek returns for selectedDate to
                    // six days after it, so it ends on the Sunday.
                    selectedDateStart = new DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Year, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Month, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Day, 0, 0, 0);
                    selectedDateEnd = new DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Year, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Month, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Day, 23, 59, 59);
                    break;
                case TypeFilterEnum.month:
                    typefilterBackup = TypeFilterEnum.month;
                    selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, 1, 0, 0, 0);
                    selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);
                    break;
                case TypeFilterEnum.year:
                    typefilterBackup = TypeFilterEnum.year;
                    selectedDateStart = new DateTime(selectedDate.Year, 1, 1, 0, 0, 0);
                    selectedDateEnd = new DateTime(selectedDate.Year, 12, 31, 23, 59, 59);
                    break;
                case TypeFilterEnum.custom:
                    FromDate = DateTime.Today;
                    ToDate = DateTime.Today;
                    SelectCustom = true;
                    break;
                default:
                    break;
            }
            // Custom skips the reload here because its range is not known yet.
            if (typefilter != TypeFilterEnum.custom)
            {
                await Change_Filter(typefilter);
            }
        }

        /// <summary>
        /// Opens the approval page for a pending day. It loads every request the logged-in user
        /// approves for the year of the row's first date, keeps the pending ones for the row's
        /// user, and pushes one page for each request that lists that exact date. DateTime equality
        /// also compares the time part. Rows that are not pending or have no dates do nothing. The
        /// early returns still pass through finally, which clears IsWorking.
        /// </summary>
        private async Task ExecuteHolidaysApprovalCommand(HolidaysDTO selectedDay)
        {
            try
            {
                // & on two bools evaluates both sides, so Dates must not be null here.
                if (selectedDay.Dates.Count > 0 & selectedDay.HolidayRequestStatus == EHolidaysRequestStatus.Request)
                {
                    IsWorking = true;
                    var requestsreceived = await _gv.GetHolidaysRequestBL().GetHolidaysRequestsByApproverAsync(_gv.LoggedUser.Id, selectedDay.Dates[0].Year);
                    if (requestsreceived == null)
                    {
                        return;
                    }

                    requestsreceived = requestsreceived.Where(w => w.UserId == selectedDay.UserId & w.RequestStatusId == EHolidaysRequestStatus.Request).ToList();
                    if (requestsreceived.Count == 0)
                    {
                        return;
                    }

                    foreach (var r in requestsreceived)
                    {
                        foreach (var d in r.DaysRequestedListInDate)
                        {
                            if (d == selectedDay.Dates[0])
                            {
                                Pages.HolidaysRequests.HolidaysApprovalsPage page = new Pages.HolidaysRequests.HolidaysApprovalsPage(r);
                                await Navigation.PushAsync(page);
                            }
                        }
                    }
                }
            }
            catch (NoInternetConnectionException)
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
                IsWorking = false;
            }
        }

        /// <summary>
        /// Steps the range one unit back or forward. Any other string, and custom mode, leave the
        /// state unchanged. Day and week shift all three dates together by 1 or 7 days, and year
        /// shifts them with AddYears.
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
                        // Month steps rebuild selectedDate so it stays valid. From the 31st of
                        // March, Prev gives month 2 with day set to DaysInMonth (28 or 29),
                        // because day 31 would throw. From January, the year drops by one and the
                        // month becomes 12.
                        var year = (selectedDate.Month == 1) ? selectedDate.Year - 1 : selectedDate.Year;
                        var month = (selectedDate.Month == 1) ? 12 : selectedDate.Month - 1;
                        var day = (DateTime.DaysInMonth(year, month) < selectedDate.Day) ? DateTime.DaysInMonth(year, month) : selectedDate.Day;
                        selectedDate = new DateTime(year, month, day);
                        selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, 1, 0, 0, 0);
                        selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);
                        await Change_Filter(TypeFilterEnum.month);
                        break;
                    case TypeFilterEnum.year:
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
                        // Mirrors the Prev case: December wraps to January of the next year, and
                        // the day is clamped the same way, so the 31st of January becomes the last
                        // day of February.
                        var year = (selectedDate.Month == 12) ? selectedDate.Year + 1 : selectedDate.Year;
                        var month = (selectedDate.Month == 12) ? 1 : selectedDate.Month + 1;
                        var day = (DateTime.DaysInMonth(year, month) < selectedDate.Day) ? DateTime.DaysInMonth(year, month) : selectedDate.Day;
                        selectedDate = new DateTime(year, month, day);
                        selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, 1, 0, 0, 0);
                        selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);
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
        /// Applies the date dialog: the picked value becomes selectedDate, the range is recomputed
        /// for the current mode as in ExecuteSelectFilterCommand, and data reloads. In custom mode
        /// no case matches, so the existing range is reloaded.
        /// </summary>
        private async Task ExecuteAcceptSelectingDateCommand()
        {
            SelectingDateVisible = false;
            switch (TypeFilter)
            {
                case TypeFilterEnum.day:
                    selectedDate = SelectingDate;
                    selectedDateStart = new DateTime(SelectingDate.Year, selectingDate.Month, selectingDate.Day, 0, 0, 0);
                    selectedDateEnd = new DateTime(SelectingDate.Year, selectingDate.Month, selectingDate.Day, 23, 59, 59);
                    break;
                case TypeFilterEnum.week:
                    selectedDate = SelectingDate;
                    selectedDateStart = new DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Year, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Month, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Day, 0, 0, 0);
                    selectedDateEnd = new DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Year, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Month, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Day, 23, 59, 59);
                    break;
                case TypeFilterEnum.month:
                    selectedDate = SelectingDate;
                    selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, 1, 0, 0, 0);
                    selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);
                    break;
                case TypeFilterEnum.year:
                    // SelectedYear is an index, and -1 (year not in the list) keeps the current
                    // selectedDate. With the list Y-5 to Y+5, index 6 gives January 1 of Y+1.
                    selectedDate = SelectedYear >= 0 ? new DateTime(YearsToSelect.ElementAt(SelectedYear), 1, 1, 0, 0, 0) : selectedDate;
                    selectedDateStart = new DateTime(selectedDate.Year, 1, 1, 0, 0, 0);
                    selectedDateEnd = new DateTime(selectedDate.Year, 12, 31, 23, 59, 59);
                    break;
                default:
                    break;
            }
            await Change_Filter(TypeFilter);
        }

        /// <summary>
        /// Closes the dialog; the range and selectedDate stay as they were.
        /// </summary>
        private void ExecuteCancelSelectingDateCommand()
        {
            SelectingDateVisible = false;
        }

        /// <summary>
        /// Applies the custom range exactly as picked, including any time part, and moves the
        /// anchor to its start. A from date and to date with the same month number, even in
        /// different years, select CustomMonth; otherwise CustomYear is selected. The caption is
        /// set here because Change_Filter does not set one in custom mode.
        /// </summary>
        private async Task ExecuteAcceptSelectCommand()
        {
            SelectCustom = false;
            selectedDate = FromDate;
            selectedDateStart = FromDate;
            selectedDateEnd = ToDate;
            if (FromDate.Month == ToDate.Month)
            {
                TypeFilterCustom = TypeFilterCustomEnum.CustomMonth;
            }
            else
            {
                TypeFilterCustom = TypeFilterCustomEnum.CustomYear;
            }
            FilterDateTXT = GetWeekIntervalTXT();
            await Change_Filter(TypeFilterEnum.custom);
        }

        /// <summary>
        /// If custom is already active, cancelling reapplies the last preset mode around the
        /// current selectedDate, which is the custom start date after an accepted custom range.
        /// Otherwise only the panel closes.
        /// </summary>
        private async Task ExecuteCancelSelectCommand()
        {
            if (TypeFilter == TypeFilterEnum.custom)
            {
                await ExecuteSelectFilterCommand(typefilterBackup);
            }
            SelectCustom = false;
        }

        /// <summary>
        /// Central reload path: records the mode, highlights its label, writes the caption and
        /// awaits LoadData on a thread-pool task. Callers set selectedDate and the range fields
        /// before calling. Exceptions raised here show an alert, and IsWorking is cleared at the
        /// end.
        /// </summary>
        private async Task Change_Filter(TypeFilterEnum typefilter)
        {
            // The arrows are shown by default and hidden again only in the custom case below.
            PrevTXTVisible = true;
            NextTXTVisible = true;
            try
            {
                IsWorking = true;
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
                        // LoadData catches its own exceptions, so alerts for load failures come
                        // from there rather than from this method's handlers.
                        await Task.Run(async () => await LoadData());
                        break;
                    case TypeFilterEnum.week:
                        DayTextColor = Color.Gray;
                        WeekTextColor = Color.White;
                        MonthTextColor = Color.Gray;
                        YearTextColor = Color.Gray;
                        CustomTextColor = Color.Gray;
                        FilterDateTXT = GetWeekIntervalTXT();
                        await Task.Run(async () => await LoadData());
                        break;
                    case TypeFilterEnum.month:
                        DayTextColor = Color.Gray;
                        WeekTextColor = Color.Gray;
                        MonthTextColor = Color.White;
                        YearTextColor = Color.Gray;
                        CustomTextColor = Color.Gray;
                        FilterDateTXT = GetMonthTXT();
                        await Task.Run(async () => await LoadData());
                        break;
                    case TypeFilterEnum.year:
                        DayTextColor = Color.Gray;
                        WeekTextColor = Color.Gray;
                        MonthTextColor = Color.Gray;
                        YearTextColor = Color.White;
                        CustomTextColor = Color.Gray;
                        FilterDateTXT = selectedDate.Year.ToString();
                        await Task.Run(async () => await LoadData());
                        break;
                    case TypeFilterEnum.custom:
                        DayTextColor = Color.Gray;
                        WeekTextColor = Color.Gray;
                        MonthTextColor = Color.Gray;
                        YearTextColor = Color.Gray;
                        CustomTextColor = Color.White;
                        PrevTXTVisible = false;
                        NextTXTVisible = false;
                        await Task.Run(async () => await LoadData());
                        break;
                    default:
                        break;
                }
            }
            catch (NoInternetConnectionException)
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
                IsWorking = false;
            }
        }

        /// <summary>
        /// Rebuilds Items for the current range and restores which rows were expanded. Users are
        /// loaded on first use; otherwise usersIds is refreshed from the filtered users. New user
        /// rows start collapsed and the matches row starts expanded with its data. Each old row
        /// whose expanded flag differs from its new row, matched by UserId (the matches row has id
        /// 0), is toggled through ExecuteMoreInfoCommand, which also refetches its data for the new
        /// range.
        /// </summary>
        private async Task LoadData()
        {
            try
            {
                IsWorking = true;
                if (users == null)
                {
                    await LoadUsers();
                }
                else
                {
                    usersIds = new List<long>();
                    foreach (var u in users)
                    {
                        usersIds.Add(u.Id);
                    }
                }
                // Snapshot of the previous rows, taken before Items is replaced, so the expanded
                // state carries across reloads.
                var itemsCopy = new List<ItemsDTO>();
                if (Items != null)
                {
                    itemsCopy = Items.ToList();
                }
                Items = new ObservableCollection<ItemsDTO>();

                // Null when no date is shared by at least two users, in which case no matches row
                // is added.
                var matches = await GetMatches();
                if (matches != null)
                {
                    Items.Add(new ItemsDTO { IsMatches = true, UserPhoto = "matches.png", UserId = 0, UserName = AppResources.MyCalendarHolidaysPage_Matches, IsVisible = true, Holidays = matches });
                }
                foreach (var user in users)
                {
                    // The photo comes from each user's replicated photo info; if that is null, the
                    // load ends in the generic error alert.
                    Items.Add(new ItemsDTO { IsMatches = false, UserPhoto = user.Replicated.PhotoInfo.UrlHiResPhoto, UserId = user.Id, UserName = user.Name, IsVisible = false });
                }
                // On the first load there is nothing to compare, so the new rows serve as the
                // snapshot and the loop below toggles no row.
                if (itemsCopy.Count == 0)
                {
                    itemsCopy = Items.ToList();
                }
                if (Items.Count > 0)
                {
                    foreach (var item in itemsCopy)
                    {
                        var actd = Items.FirstOrDefault(f => f.UserId == item.UserId);
                        if (actd != null)
                        {
                            if (item.IsVisible != actd.IsVisible)
                            {
                                await ExecuteMoreInfoCommand(actd);
                            }
                        }
                    }
                    // If no row was expanded before, the first user row is expanded, skipping the
                    // matches row when it comes first. On a first load with no shared dates, the
                    // snapshot holds only collapsed user rows, so Items[0] opens. With a matches
                    // row, the snapshot already has a visible row and nothing opens.
                    if (itemsCopy.Where(w => w.IsVisible).Count() == 0)
                    {
                        if (Items[0].IsMatches)
                        {
                            await ExecuteMoreInfoCommand(Items[1]);
                        }
                        else
                        {
                            await ExecuteMoreInfoCommand(Items[0]);
                        }
                    }
                }

            }
            catch (NoInternetConnectionException)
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
                IsWorking = false;
            }
        }

        /// <summary>
        /// Expands or collapses a row. The licence is fetched once into the shared GlobalVariables.
        /// On the free plan nothing is toggled: the first call only sets ShowPremiumInfo, and each
        /// later call pushes the premium dialog on the main thread. Otherwise the matches row
        /// toggles and refetches its data, and user rows go to the handler for the current mode;
        /// custom mode uses the month or year handler chosen by TypeFilterCustom.
        /// </summary>
        private async Task ExecuteMoreInfoCommand(ItemsDTO item)
        {
            try
            {
                if (_gv.Licence == null)
                {
                    _gv.Licence = await _gv.GetLicenceBL().GetLicenceAsync();
                }

                if (_gv.Licence.ProductPlan == ProductPlanTypeEnum.Free)
                {
                    if (ShowPremiumInfo)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            PremiumWarningDialogPage page = new PremiumWarningDialogPage();
                            // The push is not awaited; the handler is attached right after it so
                            // that the dialog's go-to-premium event opens PremiumInfoPage.
                            Navigation.PushModalAsync(page);
                            page.GotoPremiumEvent += PremiumWarningDialog_GotoPremiumEvent;
                        });
                    }
                    ShowPremiumInfo = true;
                }
                else
                {
                    if (item.IsMatches)
                    {
                        item.IsVisible = !item.IsVisible;
                        if (!item.IsVisible)
                        {
                            item.Holidays = null;
                        }
                        else
                        {
                            item.Holidays = await GetMatches();
                        }
                        // Replacing the row at its own index raises a collection replace
                        // notification, which redraws the row because ItemsDTO has no property
                        // change events.
                        Items[Items.IndexOf(item)] = item;
                    }
                    else
                    {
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
                                if (TypeFilterCustom == TypeFilterCustomEnum.CustomYear)
                                {
                                    await MoreInfoCommandYear(item);
                                }
                                else
                                {
                                    await MoreInfoCommandMonth(item);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (NoInternetConnectionException)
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
                IsWorking = false;
            }
        }

        /// <summary>
        /// Pushes the premium info page onto the navigation stack without awaiting it.
        /// </summary>
        private void PremiumWarningDialog_GotoPremiumEvent(object sender, EventArgs e)
        {
            PremiumInfoPage page = new PremiumInfoPage(true);
            Navigation.PushAsync(page);
        }

        /// <summary>
        /// One date, as the raw string from the service, with every user who has that day requested
        /// or approved.
        /// </summary>
        public class HolidaysMatchDTO
        {
            public string dateMatch { get; set; }
            public List<InfoMatchDTO> matches { get; set; }
        }
        /// <summary>
        /// One user's entry on a shared date. The name is taken from users, or left empty when the
        /// id is not in that list.
        /// </summary>
        public class InfoMatchDTO
        {
            public long userId { get; set; }
            public string user { get; set; }
            public EHolidaysRequestStatus holidayRequestStatus { get; set; }
        }

        /// <summary>
        /// Day-mode expansion: toggles the row and, when opening it, shows the state of the single
        /// day in range plus yearly totals. Only the first day entry of the first result is read.
        /// Request maps to a purple pending row and RequestApproved to a blue holiday row, each
        /// dated at selectedDateStart. Any other state adds a row with only MatchesVisible set.
        /// Closing clears the holidays and totals, which also hides their labels.
        /// </summary>
        private async Task MoreInfoCommandDay(ItemsDTO item)
        {
            try
            {
                IsWorking = true;
                // Toggling happens first, so the fetch below runs only when the row is being
                // opened.
                item.IsVisible = !item.IsVisible;
                item.Holidays = null;
                if (item.IsVisible)
                {
                    // Request for one user id over the selected day; req[0] is that user's result.
                    var req = await _gv.GetHolidaysRequestBL().HolidaysRequestAndApprovedByUsersAsync(new List<long> { item.UserId }, selectedDateStart, selectedDateEnd);
                    if (req != null)
                    {
                        if (req[0].daysState.Count > 0)
                        {
                            var holiday = new HolidaysDTO { MatchesVisible = false };
                            switch (req[0].daysState[0].dayHolidayState)
                            {
                                case EHolidaysRequestStatus.Request:
                                    holiday.UserId = item.UserId;
                                    holiday.Dates = new List<DateTime> { selectedDateStart };
                                    holiday.HolidayType = AppResources.MyCalendarHolidaysPage_PendingApprovalDay;
                                    holiday.HolidayTypeColor = Color.Purple;
                                    break;
                                case EHolidaysRequestStatus.RequestApproved:
                                    holiday.UserId = item.UserId;
                                    holiday.Dates = new List<DateTime> { selectedDateStart };
                                    holiday.HolidayType = AppResources.MyCalendarHolidaysPage_HolidayDay;
                                    holiday.HolidayTypeColor = Color.DodgerBlue;
                                    break;
                            }
                            item.Holidays = new List<HolidaysDTO> { holiday };
                        }
                    }

                    var summuser = await _gv.GetHolidaysRequestBL().GetHolidaysRequestSummaryByUserYear(item.UserId, selectedDateStart.Year);
                    if (summuser != null)
                    {
                        // The approved text is the resource prefix plus DaysRequested, and the
                        // remaining text uses DaysPerYear minus DaysRequested; 22 days per year
                        // with 15 requested shows 7 remaining.
                        item.TotalHolidaysApproved = AppResources.MyCalendarHolidaysPage_HolidayDaysThisYear + summuser.DaysRequested;
                        item.TotalHolidaysRemaining = AppResources.MyCalendarHolidaysPage_PendingHolidayDaysThisYear + (summuser.DaysPerYear - summuser.DaysRequested);
                    }
                    else
                    {
                        item.TotalHolidaysApproved = "";
                        item.TotalHolidaysRemaining = "";
                    }

                    // Summary of the previous year, used for carried-over days. Only a positive
                    // balance is shown; otherwise the label is emptied, which hides it.
                    var summusernext = await _gv.GetHolidaysRequestBL().GetHolidaysRequestSummaryByUserYear(item.UserId, selectedDateStart.Year - 1);
                    if (summusernext != null)
                    {
                        if (summusernext.DaysPerYear - summusernext.DaysRequested > 0)
                        {
                            var daysPrevYear = summusernext.DaysPerYear - summusernext.DaysRequested;
                            var policy = await _gv.GetHolidaysBL().GetPolicyByUserAsync(item.UserId);
                            if (policy != null)
                            {
                                // Carry-over cutoff from the user's policy. With
                                // MaxValidDateIsCurrentYear set, the last viewed year that may
                                // show a balance is last year; otherwise it is this year. With the
                                // flag false, viewing the current year passes the first check, and
                                // the balance then shows as 0 once today is past MaxMonthValid and
                                // MaxDayValid. With month 3 and day 31, any day from April on
                                // gives 0.
                                var year = DateTime.Today.Year - 1;
                                if (!policy.MaxValidDateIsCurrentYear)
                                {
                                    year++;
                                }
                                if (selectedDateStart.Year > year)
                                {
                                    daysPrevYear = 0;
                                }
                                else if (DateTime.Today.Month > policy.MaxMonthValid | (DateTime.Today.Month == policy.MaxMonthValid & DateTime.Today.Day > policy.MaxDayValid))
                                {
                                    daysPrevYear = 0;
                                }
                            }
                            item.TotalHolidaysPrevYear = AppResources.MyCalendarHolidaysPage_PendingHolidayDaysPrevYear + daysPrevYear;
                        }
                        else
                        {
                            item.TotalHolidaysPrevYear = "";
                        }
                    }
                    else
                    {
                        item.TotalHolidaysPrevYear = "";
                    }
                }
                else
                {
                    item.Holidays = null;
                    item.TotalHolidaysApproved = "";
                    item.TotalHolidaysRemaining = "";
                    item.TotalHolidaysPrevYear = "";
                }
                Items[Items.IndexOf(item)] = item;
            }
            finally
            {
                IsWorking = false;
            }
        }

        /// <summary>
        /// Expansion for week, month, year and custom modes: toggles the row and, when opening it,
        /// groups the range's approved days and then its pending days into runs of consecutive
        /// dates. Each run becomes one HolidaysDTO whose caption spans its first to last day.
        /// Approved runs are blue and pending runs purple. The yearly and carried-over totals
        /// follow the same rules as MoreInfoCommandDay, with a different approved-days prefix.
        /// </summary>
        private async Task MoreInfoCommandWeek(ItemsDTO item)
        {
            try
            {
                IsWorking = true;
                item.IsVisible = !item.IsVisible;
                item.Holidays = null;
                if (item.IsVisible)
                {
                    var req = await _gv.GetHolidaysRequestBL().HolidaysRequestAndApprovedByUsersAsync(new List<long> { item.UserId }, selectedDateStart, selectedDateEnd);
                    if (req != null)
                    {
                        if (req[0].daysState.Count > 0)
                        {
                            item.Holidays = new List<HolidaysDTO>();
                            DateTime ini = DateTime.MinValue;
                            DateTime ant = DateTime.MinValue;
                            DateTime act = DateTime.MinValue;
                            List<DateTime> dates = new List<DateTime>();
                            string holidaytype = "";
                            // Days are ordered by their string value, so runs come out in date
                            // order only when the service's format sorts chronologically. ini is
                            // the run start, ant the previous day and act the current day.
                            var holstate = req[0].daysState.Where(w => w.dayHolidayState == EHolidaysRequestStatus.RequestApproved).OrderBy(o => o.dayHoliday).ToList();
                            foreach (var day in holstate)
                            {
                                // DateTime.Parse throws on text it cannot read, which ends the
                                // expansion in ExecuteMoreInfoCommand's generic alert; the
                                // TryParse calls below read the same text.
                                dates.Add(DateTime.Parse(day.dayHoliday));
                                if (ini == DateTime.MinValue)
                                {
                                    DateTime.TryParse(day.dayHoliday, out ini);
                                    DateTime.TryParse(day.dayHoliday, out ant);
                                    DateTime.TryParse(day.dayHoliday, out act);
                                    holidaytype = AppResources.MyCalendarHolidaysPage_HolidaysApproved + ini.ToString("dd MMM yyyy") + " - ";
                                    continue;
                                }
                                DateTime.TryParse(day.dayHoliday, out act);
                                // A gap of more than one day closes the current run. For approved
                                // days 3, 4, 5 and 8: day 3 opens a run captioned 'prefix 3 - ',
                                // and days 4 and 5 only advance ant. At day 8 the gap is 3, so '5'
                                // is appended to the caption, 8 is removed from the list, the run
                                // [3,4,5] is stored, and a new run [8] starts.
                                if ((act - ant).Days > 1)
                                {
                                    if ((ant - ini).Days == 0)
                                    {
                                        holidaytype = AppResources.MyCalendarHolidaysPage_HolidaysApproved + ini.ToString("dd MMM yyyy");
                                    }
                                    else
                                    {
                                        holidaytype += ant.ToString("dd MMM yyyy");
                                    }
                                    // The current day was already added to dates, so it is moved
                                    // out of the closed run and into the new one.
                                    dates.RemoveAt(dates.Count - 1);
                                    item.Holidays.Add(new HolidaysDTO { UserId = item.UserId, Dates = dates, MatchesVisible = false, HolidayType = holidaytype, HolidayTypeColor = Color.DodgerBlue, HolidayRequestStatus = EHolidaysRequestStatus.RequestApproved });
                                    dates = new List<DateTime> { act };
                                    ini = act;
                                    ant = act;
                                    holidaytype = AppResources.MyCalendarHolidaysPage_HolidaysApproved + ini.ToString("dd MMM yyyy") + " - ";
                                }
                                DateTime.TryParse(day.dayHoliday, out ant);
                            }
                            // Closes the last run; a one-day run uses the caption without ' - '.
                            // Continuing the example, the run [8] has act equal to ini and is
                            // captioned 'prefix 8'.
                            if (holstate.Count > 0)
                            {
                                if ((act - ini).Days == 0)
                                {
                                    holidaytype = AppResources.MyCalendarHolidaysPage_HolidaysApproved + ini.ToString("dd MMM yyyy");
                                }
                                else
                                {
                                    holidaytype += ant.ToString("dd MMM yyyy");
                                }
                                item.Holidays.Add(new HolidaysDTO { UserId = item.UserId, Dates = dates, MatchesVisible = false, HolidayType = holidaytype, HolidayTypeColor = Color.DodgerBlue, HolidayRequestStatus = EHolidaysRequestStatus.RequestApproved });
                            }

                            // Same grouping for pending days. The state is reset so nothing from
                            // the approved pass leaks into these runs.
                            ini = DateTime.MinValue;
                            ant = DateTime.MinValue;
                            act = DateTime.MinValue;
                            dates = new List<DateTime>();
                            holidaytype = "";
                            var holreq = req[0].daysState.Where(w => w.dayHolidayState == EHolidaysRequestStatus.Request).OrderBy(o => o.dayHoliday).ToList();
                            foreach (var day in holreq)
                            {
                                dates.Add(DateTime.Parse(day.dayHoliday));
                                if (ini == DateTime.MinValue)
                                {
                                    DateTime.TryParse(day.dayHoliday, out ini);
                                    DateTime.TryParse(day.dayHoliday, out ant);
                                    DateTime.TryParse(day.dayHoliday, out act);
                                    holidaytype = AppResources.MyCalendarHolidaysPage_HolidaysRequested + ini.ToString("dd MMM yyyy") + " - ";
                                    continue;
                                }
                                DateTime.TryParse(day.dayHoliday, out act);
                                if ((act - ant).Days > 1)
                                {
                                    if ((ant - ini).Days == 0)
                                    {
                                        holidaytype = AppResources.MyCalendarHolidaysPage_HolidaysRequested + ini.ToString("dd MMM yyyy");
                                    }
                                    else
                                    {
                                        holidaytype += ant.ToString("dd MMM yyyy");
                                    }
                                    dates.RemoveAt(dates.Count - 1);
                                    item.Holidays.Add(new HolidaysDTO { MatchesVisible = false, UserId = item.UserId, Dates = dates, HolidayType = holidaytype, HolidayTypeColor = Color.Purple, HolidayRequestStatus = EHolidaysRequestStatus.Request});
                                    dates = new List<DateTime> { act };
                                    ini = act;
                                    ant = act;
                                    holidaytype = AppResources.MyCalendarHolidaysPage_HolidaysRequested + ini.ToString("dd MMM yyyy") + " - ";
                                }
                                DateTime.TryParse(day.dayHoliday, out ant);
                            }
                            if (holreq.Count > 0)
                            {
                                if ((act - ini).Days == 0)
                                {
                                    holidaytype = AppResources.MyCalendarHolidaysPage_HolidaysRequested + ini.ToString("dd MMM yyyy");
                                }
                                else
                                {
                                    holidaytype += ant.ToString("dd MMM yyyy");
                                }
                                item.Holidays.Add(new HolidaysDTO { MatchesVisible = false, UserId = item.UserId, Dates = dates, HolidayType = holidaytype, HolidayTypeColor = Color.Purple, HolidayRequestStatus = EHolidaysRequestStatus.Request });
                            }
                        }
                    }

                    var summuser = await _gv.GetHolidaysRequestBL().GetHolidaysRequestSummaryByUserYear(item.UserId, selectedDateStart.Year);
                    if (summuser != null)
                    {
                        item.TotalHolidaysApproved = AppResources.MyCalendarHolidaysPage_HolidaysApprovedThisYear + summuser.DaysRequested;
                        item.TotalHolidaysRemaining = AppResources.MyCalendarHolidaysPage_PendingHolidayDaysThisYear + (summuser.DaysPerYear - summuser.DaysRequested);
                    }
                    else
                    {
                        item.TotalHolidaysApproved = "";
                        item.TotalHolidaysRemaining = "";
                    }

                    var summusernext = await _gv.GetHolidaysRequestBL().GetHolidaysRequestSummaryByUserYear(item.UserId, selectedDateStart.Year - 1);
                    if (summusernext != null)
                    {
                        if (summusernext.DaysPerYear - summusernext.DaysRequested > 0)
                        {
                            var daysPrevYear = summusernext.DaysPerYear - summusernext.DaysRequested;
                            var policy = await _gv.GetHolidaysBL().GetPolicyByUserAsync(item.UserId);
                            if (policy != null)
                            {
                                var year = DateTime.Today.Year - 1;
                                if (!policy.MaxValidDateIsCurrentYear)
                                {
                                    year++;
                                }
                                if (selectedDateStart.Year > year)
                                {
                                    daysPrevYear = 0;
                                }
                                else if (DateTime.Today.Month > policy.MaxMonthValid | (DateTime.Today.Month == policy.MaxMonthValid & DateTime.Today.Day > policy.MaxDayValid))
                                {
                                    daysPrevYear = 0;
                                }
                            }
                            item.TotalHolidaysPrevYear = AppResources.MyCalendarHolidaysPage_PendingHolidayDaysPrevYear + daysPrevYear;
                        }
                        else
                        {
                            item.TotalHolidaysPrevYear = "";
                        }
                    }
                    else
                    {
                        item.TotalHolidaysPrevYear = "";
                    }
                }
                else
                {
                    item.Holidays = null;
                    item.TotalHolidaysApproved = "";
                    item.TotalHolidaysRemaining = "";
                    item.TotalHolidaysPrevYear = "";
                }
                Items[Items.IndexOf(item)] = item;
            }
            finally
            {
                IsWorking = false;
            }
        }

        /// <summary>
        /// Delegates to MoreInfoCommandWeek; that grouping reads only the range fields, so it
        /// serves any range length.
        /// </summary>
        private async Task MoreInfoCommandMonth(ItemsDTO item)
        {
            await MoreInfoCommandWeek(item);
        }

        private async Task MoreInfoCommandYear(ItemsDTO item)
        {
            await MoreInfoCommandWeek(item);
        }

        /// <summary>
        /// Finds dates on which at least two of the shown users have a requested or approved day in
        /// the range, and flattens them into one row per user per date. Entries are grouped by the
        /// raw date string. The first row of a date carries its short date text, and that row shows
        /// a separator line for every date except the first. Date A with users X and Y and date B
        /// with X and Z give A/X (text, no line), A/Y, B/X (text, line) and B/Z. Returns null when
        /// the service returns null or no date is shared.
        /// </summary>
        private async Task<List<HolidaysDTO>> GetMatches()
        {
            try
            {
                IsWorking = true;
                var matches = new List<HolidaysDTO>();
                // Uses usersIds and the range fields, so LoadData must refresh them before this
                // call.
                var req = await _gv.GetHolidaysRequestBL().HolidaysRequestAndApprovedByUsersAsync(usersIds, selectedDateStart, selectedDateEnd);
                if (req != null)
                {
                    var dates = new List<HolidaysMatchDTO>();
                    HolidaysMatchDTO da;
                    foreach (var user in req)
                    {
                        foreach (var day in user.daysState)
                        {
                            if (dates.FirstOrDefault(f => f.dateMatch == day.dayHoliday) == null)
                            {
                                da = new HolidaysMatchDTO { dateMatch = day.dayHoliday, matches = new List<InfoMatchDTO> { new InfoMatchDTO { holidayRequestStatus = day.dayHolidayState, userId = user.userId, user = (users.FirstOrDefault(f => f.Id == user.userId) == null ? "" : users.FirstOrDefault(f => f.Id == user.userId).Name) } } };
                                dates.Add(da);
                            }
                            else
                            {
                                dates.FirstOrDefault(f => f.dateMatch == day.dayHoliday).matches.Add(new InfoMatchDTO { holidayRequestStatus = day.dayHolidayState, userId = user.userId, user = (users.FirstOrDefault(f => f.Id == user.userId) == null ? "" : users.FirstOrDefault(f => f.Id == user.userId).Name) });
                            }
                        }
                    }
                    var datesCount = new List<HolidaysMatchDTO>();
                    foreach (var d in dates)
                    {
                        // Dates with a single entry are dropped.
                        if (d.matches.Count > 1)
                        {
                            datesCount.Add(d);
                        }
                    }
                    if (datesCount.Count == 0)
                    {
                        return null;
                    }
                    string datematch = "";
                    int matched = 0;
                    foreach (var d in datesCount)
                    {
                        // The parse result is ignored; text that fails to parse leaves dati at
                        // DateTime.MinValue.
                        _ = DateTime.TryParse($"{d.dateMatch}", out var dati);
                        datematch = dati.ToString("d");
                        int total = 0;
                        foreach (var u in d.matches)
                        {
                            HolidaysDTO hd = new HolidaysDTO();
                            // total counts rows within this date and matched counts rows overall;
                            // together they decide which row gets the date text and the separator.
                            if (total == 0)
                            {
                                if (matched == 0)
                                {
                                    hd.MatchLineVisible = false;
                                }
                                else
                                {
                                    hd.MatchLineVisible = true;
                                }
                                hd.Dates = new List<DateTime> { dati };
                                hd.DateMatchTXT = datematch;
                            }
                            else
                            {
                                hd.MatchLineVisible = false;
                                hd.DateMatchTXT = "";
                                hd.Dates = new List<DateTime> { dati };
                            }
                            hd.HolidayType = "";
                            hd.HolidayRequestStatus = u.holidayRequestStatus;
                            // Approved days are blue and any other state violet; pending days also
                            // add a suffix to the name.
                            hd.MatchColor = u.holidayRequestStatus == EHolidaysRequestStatus.RequestApproved ? Color.DodgerBlue : Color.Violet;
                            hd.UserId = u.userId;
                            hd.UserMatch = u.user + ((u.holidayRequestStatus == EHolidaysRequestStatus.Request) ? AppResources.MyCalendarHolidaysPage_PendingApproval : "");
                            hd.MatchesVisible = true;
                            matches.Add(hd);
                            total++;
                            matched++;
                        }
                    }
                    return matches;
                }
                return null;
            }
            finally
            {
                IsWorking = false;
            }

        }

        /// <summary>
        /// Start and end of the range as day, short month and year; used for the week and custom
        /// captions.
        /// </summary>
        private string GetWeekIntervalTXT()
        {
            return selectedDateStart.ToString("d MMM yyyy") + " - " + selectedDateEnd.ToString("d MMM yyyy");
        }

        /// <summary>
        /// Month caption: the month number cast to EMonths and converted with ToFriendlyString,
        /// then the year.
        /// </summary>
        private string GetMonthTXT()
        {
            return ((EMonths)selectedDate.Month).ToFriendlyString() + " - " + selectedDate.Year.ToString();
        }

        /// <summary>
        /// Formats seconds: 0 gives '0h', 1 to 58 give seconds only, and anything else gives the
        /// whole hours and minutes of the absolute value, with a leading '-' when negative. 3725
        /// gives '1h2m' and -3725 gives '-1h2m'.
        /// </summary>
        private string GetDHMS(long seconds)
        {
            if (seconds == 0)
            {
                return "0h";
            }
            if (seconds > 0 & seconds < 59)
            {
                return seconds + "s";
            }
            var time = TimeSpan.FromSeconds(seconds);
            return (seconds < 0 ? "-" : "") + (long)time.Duration().TotalHours + "h" + time.Duration().Minutes + "m";
        }

        /// <summary>
        /// One list row: either the shared-dates row (IsMatches, UserId 0) or a user row. The
        /// computed properties drive the view: totals never show on the matches row, and the button
        /// reads '-' when expanded and '+' when collapsed. Each total label is hidden only when its
        /// text is exactly empty, so a null text counts as visible.
        /// </summary>
        public class ItemsDTO
        {
            public bool IsMatches { get; set; }
            public string UserPhoto { get; set; }
            public long UserId { get; set; }
            public string UserName { get; set; }
            public bool IsVisible { get; set; }
            public bool TotalIsVisible
            {
                get
                {
                    if (IsMatches)
                    {
                        return false;
                    }
                    return IsVisible;
                }
            }
            public string MoreInfoBtnTXT
            {
                get
                {
                    if (IsVisible)
                    {
                        return "-";
                    }
                    return "+";
                }
            }
            public List<HolidaysDTO> Holidays { get; set; }
            public string TotalHolidaysApproved { get; set; }
            public bool TotalHolidaysApprovedVisible
            {
                get
                {
                    if (TotalHolidaysApproved == "")
                    {
                        return false;
                    }
                    return true;
                }
            }
            public string TotalHolidaysRemaining { get; set; }
            public bool TotalHolidaysRemainingVisible
            {
                get
                {
                    if (TotalHolidaysRemaining == "")
                    {
                        return false;
                    }
                    return true;
                }
            }
            public string TotalHolidaysPrevYear { get; set; }
            public bool TotalHolidaysPrevYearVisible
            {
                get
                {
                    if (TotalHolidaysPrevYear == "")
                    {
                        return false;
                    }
                    return true;
                }
            }

        }
        /// <summary>
        /// One line inside an expanded row: a run of holiday dates for a user row, or one user on
        /// one shared date for the matches row. HolidayTypeVisible hides the caption only for an
        /// empty string; GetMatches sets it to empty, so match lines show no caption.
        /// </summary>
        public class HolidaysDTO
        {
            public string HolidayType { get; set; }
            public List<DateTime> Dates { get; set; }
            public bool HolidayTypeVisible
            {
                get
                {
                    if (HolidayType == "")
                    {
                        return false;
                    }
                    return true;
                }
            }
            public Color HolidayTypeColor { get; set; }
            public Color MatchColor { get; set; }
            public bool MatchesVisible { get; set; }
            public string DateMatchTXT { get; set; }
            public string UserMatch { get; set; }
            public long UserId { get; set; }
            public bool MatchLineVisible { get; set; }
            public EHolidaysRequestStatus HolidayRequestStatus { get; set; }
        }
        #endregion
    }
}
