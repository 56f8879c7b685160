/*
 * Holds the state and commands of a calendar screen that shows time records for a day, week,
 * month, year or custom range, for one or more users. The constructor wires each command to an
 * Execute method and starts on a day range around today. selectedDate is the anchor date: each
 * filter change or Prev/Next step rebuilds selectedDateStart and selectedDateEnd from it, then
 * passes the filter type to Change_Filter. Each handler clears CanExecute while it runs and
 * restores it in finally, so the command predicates block re-entry. LoadUsers fills the user lists
 * by role; usersCopy keeps the full list, users holds the current selection, and both are
 * exchanged with the employee selector through MessagingCenter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using Xamarin.Forms;
using static RalleLia.ViewModels.MyCalendarTimeRecordsViewModel;

namespace RalleLia.ViewModels
{
    public partial class MyCalendarTimeRecordsViewModel : BaseViewModel
    {

        #region Attributes / Properties / Commands

        #region BusinessLogic
        
        /// <summary>
        /// Used in every catch block below: a RentariaException goes to ShowMessageAsync, any other
        /// exception to ShowWarningAsync.
        /// </summary>
        private readonly MessagingService messagingService;
        /// <summary>
        /// Read only by LoadUsers, and only for the Manager and TeamLeader roles.
        /// </summary>
        private readonly UsersBL usersBL;
        private readonly LicencesBL licencesBL;
        private readonly TimeRecordsBL timeRecordsBL;
        private readonly WorkCalendarsBL workCalendarsBL;
        private readonly UsersSchedulesBL usersSchedulesBL;
        private readonly MyProjectsBL myProjectsBL;
        private readonly HolidaysRequestBL holidaysRequestBL;
        #endregion
        #region Attributes

        private string workCalendarDay;
        private TimeRecordsDTO selectedTimeRecord;
        /// <summary>
        /// The filter that Prev/Next, the date picker and OnAppearing act on; the constructor sets
        /// it to day.
        /// </summary>
        private TypeFilterEnum TypeFilter;
        /// <summary>
        /// The users currently included; it starts as a copy of usersCopy and shrinks when the
        /// selector deselects someone.
        /// </summary>
        private List<User> users;
        /// <summary>
        /// The full user list for the logged-in role. While it is null, the users have not been
        /// loaded yet, so the handlers call LoadUsers first.
        /// </summary>
        private List<User> usersCopy;
        /// <summary>
        /// Inclusive bounds of the shown range: the start is at 00:00:00 and the end at 23:59:59,
        /// so a day is one calendar day to the second.
        /// </summary>
        private DateTime selectedDateStart;
        private DateTime selectedDateEnd;
        /// <summary>
        /// Anchor date of the range; every filter and Prev/Next step derives the start and end from
        /// it.
        /// </summary>
        private DateTime selectedDate;
        private DateTime selectingDate;
        private bool selectingDateVisible;
        private bool selectCustom;
        private DateTime fromDate;
        private DateTime toDate;
        private bool prevTXTVisible;
        private bool nextTXTVisible;
        private string filterDateTXT;

        private Color dayTextColor;
        private Color weekTextColor;
        private Color monthTextColor;
        private Color yearTextColor;
        private Color customTextColor;
        private bool isVisibleDAY;
        private bool isVisibleWEEK;
        private bool isVisibleMONTH;
        private bool isVisibleYEAR;

        /// <summary>
        /// Starts true through the field, not the property, because the property setter touches the
        /// commands, which the constructor creates later.
        /// </summary>
        private bool canExecute = true;
        private int selectedYear;
        private bool customDetail;
        private ObservableCollection<ItemsDTO> items;
        /// <summary>
        /// Records the last fixed filter chosen in ExecuteSelectFilterCommand; the custom option
        /// does not overwrite it.
        /// </summary>
        private TypeFilterEnum typefilterBackup;
        /// <summary>
        /// DateTime.MinValue here and in toDatePrev means no earlier custom range exists, and the
        /// custom pickers then open on today.
        /// </summary>
        private DateTime fromDatePrev = DateTime.MinValue;
        private DateTime toDatePrev = DateTime.MinValue;

        /// <summary>
        /// Eleven selectable years, from five before to five after the year at construction time.
        /// ExecuteSelectingDateCommand adds selectedDate's year, in sorted order, when it falls
        /// outside this span.
        /// </summary>
        private List<int> yearsToSelect = new List<int>
        { DateTime.Today.Year- 5,
          DateTime.Today.Year - 4,
          DateTime.Today.Year - 3,
          DateTime.Today.Year - 2,
          DateTime.Today.Year - 1,
          DateTime.Today.Year + 0,
          DateTime.Today.Year + 1,
          DateTime.Today.Year + 2,
          DateTime.Today.Year + 3,
          DateTime.Today.Year + 4,
          DateTime.Today.Year + 5
        };

        /// <summary>
        /// Shared busy flag: every command with a predicate returns this value, so setting it false
        /// disables them all while a handler runs.
        /// </summary>
        public bool CanExecute
        {
            get => canExecute;
            set
            {
                SetProperty(ref canExecute, value);                
                // Runs after SetProperty so the predicates re-evaluated here already see the new
                // value. OnAppearingCommand has no predicate and is not refreshed.
                SelectFilterCommand.ChangeCanExecute();
                PrevNextIntervalCommand.ChangeCanExecute();
                MoreInfoCommand.ChangeCanExecute();
                AcceptSelectCommand.ChangeCanExecute();
                CancelSelectCommand.ChangeCanExecute();
                SelectingDateCommand.ChangeCanExecute();
                AcceptSelectingDateCommand.ChangeCanExecute();
                CancelSelectingDateCommand.ChangeCanExecute();
                SelectedTimeRecordCommand.ChangeCanExecute();
            }
        }

        public TimeRecordsDTO SelectedTimeRecord
        {
            get => selectedTimeRecord;
            set
            {
                SetProperty(ref selectedTimeRecord, value);
                // Only a non-null selection triggers OnTimerRecordSelectionChange, so clearing the
                // selection to null only stores the value.
                if (value != null)
                {
                    OnTimerRecordSelectionChange();
                }
            }
        }
        
        public INavigation Navigation { get; set; }

        /// <summary>
        /// Working value for the day, week and month pickers; ExecuteSelectingDateCommand preloads
        /// it with selectedDate.
        /// </summary>
        public DateTime SelectingDate
        {
            get => selectingDate;
            set
            {
                SetProperty(ref selectingDate, value);
            }
        }


        /// <summary>
        /// Shows the day, week, month or year picker; the custom range uses SelectCustom instead.
        /// </summary>
        public bool SelectingDateVisible
        {
            get => selectingDateVisible;
            set
            {
                SetProperty(ref selectingDateVisible, value);

            }
        }

        /// <summary>
        /// Set true by both the filter command and the date command when the custom range is
        /// chosen, to show the from/to selection.
        /// </summary>
        public bool SelectCustom
        {
            get => selectCustom;
            set
            {
                SetProperty(ref selectCustom, value);

            }
        }

        /// <summary>
        /// Editable start of a custom range, preloaded from fromDatePrev or today.
        /// </summary>
        public DateTime FromDate
        {
            get => fromDate;
            set
            {
                SetProperty(ref fromDate, value);

            }
        }

        public DateTime ToDate
        {
            get => toDate;
            set
            {
                SetProperty(ref toDate, value);
            }
        }

        public bool PrevTXTVisible
        {
            get => prevTXTVisible;
            set
            {
                SetProperty(ref prevTXTVisible, value);

            }
        }

        public bool NextTXTVisible
        {
            get => nextTXTVisible;
            set
            {
                SetProperty(ref nextTXTVisible, value);

            }
        }

        public Color DayTextColor
        {
            get => dayTextColor;
            set
            {
                SetProperty(ref dayTextColor, value);
            }
        }
        public Color WeekTextColor
        {
            get => weekTextColor;
            set
            {
                SetProperty(ref weekTextColor, value);

            }
        }
        public Color MonthTextColor
        {
            get => monthTextColor;
            set
            {
                SetProperty(ref monthTextColor, value);

            }
        }
        public Color YearTextColor
        {
            get => yearTextColor;
            set
            {
                SetProperty(ref yearTextColor, value);

            }
        }
        public Color CustomTextColor
        {
            get => customTextColor;
            set
            {
                SetProperty(ref customTextColor, value);

            }
        }

               
        public string FilterDateTXT
        {
            get => filterDateTXT;
            set
            {
                SetProperty(ref filterDateTXT, value);

            }
        }

        /// <summary>
        /// With the other three IsVisible flags, this is set by ExecuteSelectingDateCommand, which
        /// clears all four and then sets only the one for the current filter.
        /// </summary>
        public bool IsVisibleDAY
        {
            get => isVisibleDAY;
            set
            {
                SetProperty(ref isVisibleDAY, value);

            }
        }
        public bool IsVisibleWEEK
        {
            get => isVisibleWEEK;
            set
            {
                SetProperty(ref isVisibleWEEK, value);

            }
        }
        public bool IsVisibleMONTH
        {
            get => isVisibleMONTH;
            set
            {
                SetProperty(ref isVisibleMONTH, value);

            }
        }

        public bool IsVisibleYEAR
        {
            get => isVisibleYEAR;
            set
            {
                SetProperty(ref isVisibleYEAR, value);

            }
        }

        
        /// <summary>
        /// Replaced with a new sorted list, never changed in place, so SetProperty raises a change
        /// for the new list.
        /// </summary>
        public List<int> YearsToSelect
        {
            get => yearsToSelect;
            set
            {
                SetProperty(ref yearsToSelect, value);

            }
        }

        
        /// <summary>
        /// Holds the position of the year within YearsToSelect, not the year itself; for example,
        /// with 2020 to 2030 listed, the year 2022 gives 2.
        /// </summary>
        public int SelectedYear
        {
            get => selectedYear;
            set
            {
                SetProperty(ref selectedYear, value);

            }
        }


        public bool CustomDetail
        {
            get => customDetail;
            set
            {
                SetProperty(ref customDetail, value);

            }
        }

        public ObservableCollection<ItemsDTO> Items
        {
            get => items;
            set
            {
                SetProperty(ref items, value);
            }
        }

        /// <summary>
        /// All commands except OnAppearingCommand are gated on CanExecute; the typed ones receive
        /// their argument from the binding.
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
        public Command SelectedTimeRecordCommand { get; set; }
        #endregion

        #endregion
        #region Constructor / Methods  
        /// <summary>
        /// Each dependency defaults to null and is stored as given; a member that calls one needs
        /// it to have been supplied.
        /// </summary>
        public MyCalendarTimeRecordsViewModel(
            MessagingService _messagingService = null,
            UsersBL _usersBL = null,
            LicencesBL _licencesBL = null,
            TimeRecordsBL _timeRecordsBL = null,
            WorkCalendarsBL _workCalendarsBL = null,
            UsersSchedulesBL _usersSchedulesBL = null,
            MyProjectsBL _myProjectsBL = null,
            HolidaysRequestBL _holidaysRequestBL = null)
        {
            this.messagingService = _messagingService;
            this.usersBL = _usersBL;
            this.timeRecordsBL = _timeRecordsBL;
            this.workCalendarsBL = _workCalendarsBL;
            this.usersSchedulesBL = _usersSchedulesBL;
            this.holidaysRequestBL = _holidaysRequestBL;
            this.licencesBL = _licencesBL;
            this.myProjectsBL = _myProjectsBL;

            // OnAppearingCommand has no can-execute predicate, so it runs even while another
            // handler holds CanExecute false.
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand());
            AcceptSelectingDateCommand = new Command(async () => await ExecuteAcceptSelectingDateCommand(), () => { return CanExecute; });
            CancelSelectingDateCommand = new Command(async () => await ExecuteCancelSelectingDateCommand(), () => { return CanExecute; });
            SelectingDateCommand = new Command(async () => await ExecuteSelectingDateCommand(), () => { return CanExecute; });
            AcceptSelectCommand = new Command(async () => await ExecuteAcceptSelectCommand(), () => { return CanExecute; });
            CancelSelectCommand = new Command(async () => await ExecuteCancelSelectCommand(), () => { return CanExecute; });
            // Command<T> passes the bound parameter through; SelectFilterCommand expects a
            // TypeFilterEnum and PrevNextIntervalCommand expects the string "Prev" or "Next".
            SelectedTimeRecordCommand = new Command<TimeRecordsDTO>(async (TimeRecordsDTO timeRecord) => await ExecuteSelectedTimeRecordCommand(timeRecord), (TimeRecordsDTO timeRecord) => { return CanExecute; });
            SelectFilterCommand = new Command<TypeFilterEnum>(async (TypeFilterEnum typefilter) => await ExecuteSelectFilterCommand(typefilter), (TypeFilterEnum typefilter) => { return CanExecute; });
            PrevNextIntervalCommand = new Command<string>(async (string typeclick) => await ExecutePrevNextIntervalCommand(typeclick), (string typeclick) => { return CanExecute; });
            MoreInfoCommand = new Command<ItemsDTO>(async (ItemsDTO item) => await ExecuteMoreInfoCommand(item), (ItemsDTO item) => { return CanExecute; });

            // The initial state is the day filter over today, from 00:00:00 to 23:59:59, matching
            // what ExecuteSelectFilterCommand builds for the day case.
            selectedDateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 0, 0, 0);
            selectedDateEnd = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 23, 59, 59);
            selectedDate = DateTime.Today;
            TypeFilter = TypeFilterEnum.day;

            // The registration is keyed on this instance: any earlier one for it is removed, then
            // each SelectedUsers message from a MultiSelectEmployeesViewModel runs
            // LoadAfterSelectUsers with the sent list.
            MessagingCenter.Unsubscribe<MultiSelectEmployeesViewModel, List<MultiSelectUserItem>>(this, "SelectedUsers");
            MessagingCenter.Subscribe<MultiSelectEmployeesViewModel, List<MultiSelectUserItem>>(this, "SelectedUsers", async (sender, usersSelected) => { await LoadAfterSelectUsers(usersSelected); });
        }

        /// <summary>
        ///  Load After MultiSelectEmployee type of notification. MultiSelection of users.
        /// </summary>
        private async Task LoadAfterSelectUsers(List<MultiSelectUserItem> usersSelected)
        {
            try
            {
                // Disables all gated commands until finally restores the flag, even when loading
                // fails.
                CanExecute = false;
                // A selection can arrive before OnAppearing has loaded the users; LoadUsers fills
                // usersCopy in that case.
                if (usersCopy == null)
                {
                    await LoadUsers();
                }

                // Rebuilds the selection from the full list each time, so a user deselected
                // earlier comes back when the new message marks them selected.
                users = usersCopy.ToList();
                // Only entries marked not selected remove a user. Users missing from the message
                // stay included, and ids not in the list are ignored. For example, usersCopy
                // {1,2,3} with {1:true, 2:false} gives users {1,3}.
                foreach (var item in usersSelected)
                {
                    var _user = users.FirstOrDefault(f => f.Id == item.UserId);

                    if (_user != null && !item.IsSelected)
                    {
                        users.Remove(_user);
                    }
                }

                // Reloads with the narrowed users list.
                await LoadData();
            }
            catch (RentariaException bex)
            {
                // The RentariaException catch must stay before the general one, or it would never
                // be reached.
                await messagingService.ShowMessageAsync(bex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                // Restored in finally so a failed load does not leave every command disabled.
                CanExecute = true;
            }
        }


        /// <summary>
        /// Runs on each appearance: it applies the current filter first, loads the users once, then
        /// sends the selector the full list with the current selection marked.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Runs before the first user load, so on the first appearance it runs while
                    // users is still null.
                    await Change_Filter(TypeFilter);

                    // Loads only on the first appearance; later appearances keep the selection
                    // made through the selector.
                    if (usersCopy == null)
                    {
                        // Initialize Users List
                        await LoadUsers();
                        usersCopy = users.ToList();
                    }

                    // Every user in usersCopy is listed, and IsSelected is true only when the same
                    // Id is in users. For example, usersCopy {A,B,C} with users {A,C} marks only B
                    // as not selected.
                    List<MultiSelectUserItem> UsersList = new List<MultiSelectUserItem>();

                    foreach (var item in usersCopy)
                    {
                        UsersList.Add
                            (new MultiSelectUserItem
                            {
                                UserId = item.Id,
                                Name = item.Name,
                                IsSelected = users.FindIndex(f => f.Id == item.Id) == -1 ? false : true
                            });
                    }

                    // The sender is typed as object, so only subscribers registered for object
                    // with this message name and payload type receive it.
                    MessagingCenter.Send<object, List<MultiSelectUserItem>>(this, "UsersList", UsersList);

                }

            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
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
        /// Fills users by role, and usersCopy with a separate list of the same User objects, so
        /// later removals from users leave usersCopy whole.
        /// </summary>
        private async Task LoadUsers()
        {
            try
            {
                // Manager and TeamLeader get every user from usersBL; Employee and any other role
                // see only the logged-in user.
                switch (SessionData.LoggedUser.Role)
                {
                    case ERole.Manager:
                        users = await usersBL.GetAllAsync();
                        break;
                    case ERole.TeamLeader:
                        users = await usersBL.GetAllAsync();
                        break;
                    case ERole.Employee:
                        users = new List<User> { SessionData.LoggedUser };
                        break;
                    default:
                        users = new List<User> { SessionData.LoggedUser };
                        break;
                }

                // Both lists are set even for the single-user roles, which keeps the usersCopy
                // null check in the callers meaningful.
                usersCopy = users.ToList();

            }
            catch (RentariaException bex)
            {
                // Nothing is handled here; both catches pass the exception on to the calling
                // handler, which shows it to the user.
                throw bex;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


        /// <summary>
        /// Opens the picker that matches the current filter, preloaded with the current anchor,
        /// without changing the shown range.
        /// </summary>
        private async Task ExecuteSelectingDateCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {

                    // All four flags are cleared first so at most one picker shows; the custom
                    // case leaves all four false.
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
                            // Adds the anchor's year when it falls outside the list, so the picker
                            // can show it. For example, selectedDate in 2010 with a 2020 to 2030
                            // list gives 2010, 2020 to 2030, and index 0.
                            if (!YearsToSelect.Contains(selectedDate.Year))
                            {
                                YearsToSelect = YearsToSelect.Concat(new[] { selectedDate.Year }).OrderBy(o => o).ToList();
                            }
                            // Looked up after any insertion, since adding a year can shift the
                            // index.
                            SelectedYear = YearsToSelect.FindIndex(f => f == selectedDate.Year);
                            SelectingDateVisible = true;
                            break;
                        case TypeFilterEnum.custom:
                            // Reopens on the last custom range, or on today for both ends when
                            // none was stored yet.
                            FromDate = fromDatePrev == DateTime.MinValue ? DateTime.Today : fromDatePrev;
                            ToDate = toDatePrev == DateTime.MinValue ? DateTime.Today : toDatePrev;
                            // The custom case sets SelectCustom and leaves SelectingDateVisible
                            // untouched.
                            SelectCustom = true;
                            break;
                    }

                }

            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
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
        /// Recomputes the range for the chosen filter around selectedDate and applies it. The
        /// anchor itself never moves, so switching from day to month and back returns to the same
        /// day.
        /// </summary>
        private async Task ExecuteSelectFilterCommand(TypeFilterEnum typefilter)
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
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

                            // The week runs from the date DateUtils.StartOfWeek returns for
                            // selectedDate, with Monday as the first day, to six days later at
                            // 23:59:59.
                            selectedDateStart = new DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Year, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Month, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Day, 0, 0, 0);
                            selectedDateEnd = new DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Year, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Month, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Day, 23, 59, 59);
                            break;
                        case TypeFilterEnum.month:
                            typefilterBackup = TypeFilterEnum.month;

                            // The month runs from the first day to the last day
                            // DateTime.DaysInMonth gives; for example, an anchor of 15 Feb 2024
                            // gives 1 Feb 00:00:00 to 29 Feb 23:59:59.
                            selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, 1, 0, 0, 0);
                            selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);
                            break;
                        case TypeFilterEnum.year:
                            typefilterBackup = TypeFilterEnum.year;

                            // The year runs from 1 January 00:00:00 to 31 December 23:59:59 of the
                            // anchor's year.
                            selectedDateStart = new DateTime(selectedDate.Year, 1, 1, 0, 0, 0);
                            selectedDateEnd = new DateTime(selectedDate.Year, 12, 31, 23, 59, 59);

                            break;
                        case TypeFilterEnum.custom:

                            // Custom only opens the from/to selection with the last or today's
                            // dates; the range and the backup filter stay as they were.
                            FromDate = fromDatePrev == DateTime.MinValue ? DateTime.Today : fromDatePrev;
                            ToDate = toDatePrev == DateTime.MinValue ? DateTime.Today : toDatePrev;
                            SelectCustom = true;

                            break;
                    }

                    // Custom is excluded because its range is not known until the user confirms
                    // the selection.
                    if (typefilter != TypeFilterEnum.custom) 
                    {
                        await Change_Filter(typefilter);
                    }
                }
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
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
        /// Moves the range one unit back or forward for the current filter; any typeclick other
        /// than exactly "Prev" or "Next", and the custom filter, change nothing.
        /// </summary>
        private async Task ExecutePrevNextIntervalCommand(string typeclick)
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    if (typeclick == "Prev")
                    {
                        switch (TypeFilter)
                        {
                            // Day and week shift the anchor and both bounds by the same number of
                            // days, so a week stays aligned to its first day.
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

                                // January steps back to December of the previous year; otherwise
                                // the month decreases by one.
                                int _year = selectedDate.Month == 1 ? (selectedDate.Year - 1) : selectedDate.Year;
                                int _month = selectedDate.Month == 1 ? 12 : selectedDate.Month - 1;
                                // Clamps the day to the target month's length; for example, 31 Mar
                                // 2024 steps back to 29 Feb 2024, because February 2024 has 29
                                // days.
                                int _day = DateTime.DaysInMonth(_year, _month) < selectedDate.Day ? DateTime.DaysInMonth(_year, _month) : selectedDate.Day;

                                selectedDate = new DateTime(_year, _month, _day);
                                // The bounds are rebuilt from the new month rather than shifted,
                                // so the end always lands on that month's last day.
                                selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, 1, 0, 0, 0);
                                selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);

                                await Change_Filter(TypeFilterEnum.month);
                                break;
                            case TypeFilterEnum.year:
                                // AddYears moves 29 February to 28 February in a non-leap year;
                                // the bounds stay on 1 January and 31 December.
                                selectedDate = selectedDate.AddYears(-1);
                                selectedDateStart = selectedDateStart.AddYears(-1);
                                selectedDateEnd = selectedDateEnd.AddYears(-1);
                                await Change_Filter(TypeFilterEnum.year);
                                break;
                        }
                    }

                    // A separate check rather than else, but "Prev" and "Next" cannot both match,
                    // so at most one branch runs.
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

                                // December steps forward to January of the next year. Because of
                                // the clamp below, the anchor can drift: 31 Jan goes to 28 or 29
                                // Feb and then to the 28th or 29th of March.
                                int _year = selectedDate.Month == 12 ? (selectedDate.Year + 1) : selectedDate.Year;
                                int _month = selectedDate.Month == 12 ? 1 : selectedDate.Month + 1;
                                int _day = DateTime.DaysInMonth(_year, _month) < selectedDate.Day ? DateTime.DaysInMonth(_year, _month) : selectedDate.Day;

                                selectedDate = new DateTime(_year, _month, _day);
                                // Rebuilt from the new month for the same reason as in the Prev
                                // branch.
                                selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, 1, 0, 0, 0);
                                selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);


                                await Change_Filter(TypeFilterEnum.month);
                                break;
                            case TypeFilterEnum.year:
                                // Same leap-day behaviour as the Prev branch: 29 February moves to
                                // 28 February in the target year.
                                selectedDate = selectedDate.AddYears(1);
                                selectedDateStart = selectedDateStart.AddYears(1);
                                selectedDateEnd = selectedDateEnd.AddYears(1);
                                await Change_Filter(TypeFilterEnum.year);
                                break;
                        }
                    }


                }
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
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
