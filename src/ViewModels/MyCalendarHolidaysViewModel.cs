/*
 * Drives a holiday calendar page that shows, for a chosen day, week, month, year or custom range,
 * each visible user's requested and approved holiday days, plus a Matches row listing days on
 * which more than one user is off. Picking a filter or moving Prev/Next first sets selectedDate
 * and the inclusive bounds selectedDateStart/selectedDateEnd. Change_Filter then updates the
 * header and calls LoadData, which rebuilds Items and expands rows again through MoreInfo.
 * LoadUsers fills users and usersCopy from the logged user's role and approver policies. A
 * "SelectedUsers" message narrows users to a subset of usersCopy. Each command handler clears
 * CanExecute while it runs and restores it in finally.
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
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.MessageService;
using RalleLia.Resources;
using RalleLia.Views;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public partial class MyCalendarHolidaysViewModel : BaseViewModel
    {
        #region Variables

        /// <summary>
        /// Service dependencies, assigned only in the constructor. messagingService is used only to
        /// show caught exceptions. The four business-layer objects supply users, holiday policies,
        /// holiday requests and yearly summaries.
        /// </summary>
        private MessagingService messagingService;
        private UsersBL usersBL;
        private LicencesBL licencesBL;
        private HolidaysBL holidaysBL;
        private HolidaysRequestBL holidaysRequestBL;

        /// <summary>
        /// TypeFilter is the filter now applied to the data. Only the constructor and Change_Filter
        /// assign it, so choosing "custom" leaves the previous value in place until the custom
        /// range is accepted. TypeFilterCustom is set only by ExecuteAcceptSelectCommand and is
        /// read by MoreInfo when TypeFilter is custom.
        /// </summary>
        private TypeFilterEnum TypeFilter;
        private TypeFilterCustomEnum TypeFilterCustom;

        /// <summary>
        /// users holds the rows currently shown. usersCopy holds the full list built by LoadUsers,
        /// from which users is rebuilt after a selection message. usersIds mirrors the ids in users
        /// and is what GetMatches sends to the request query, so it is rebuilt whenever users
        /// changes.
        /// </summary>
        private List<User> users;
        private List<User> usersCopy;
        private List<long> usersIds;

        /// <summary>
        /// selectedDate anchors navigation. selectedDateStart and selectedDateEnd are the inclusive
        /// bounds of the period sent to every holiday query; outside custom mode they run from
        /// 00:00:00 on the first day to 23:59:59 on the last.
        /// </summary>
        private DateTime selectedDateStart;
        private DateTime selectedDateEnd;
        private DateTime selectedDate;

        /// <summary>
        /// Backing state for the date-picker popup. The picked value is copied into selectedDate
        /// only by ExecuteAcceptSelectingDateCommand, so cancelling discards it.
        /// </summary>
        private DateTime selectingDate;
        private bool selectingDateVisible;

        /// <summary>
        /// Backing state for the custom-range popup. FromDate and ToDate become the period bounds
        /// only when ExecuteAcceptSelectCommand runs.
        /// </summary>
        private bool selectCustom;
        private DateTime fromDate;
        private DateTime toDate;

        private bool prevTXTVisible;
        private bool nextTXTVisible;

        private String filterDateTXT;

        /// <summary>
        /// Only one of these is set true at a time, by ExecuteSelectingDateCommand, to choose which
        /// picker the popup shows.
        /// </summary>
        private bool isVisibleDAY;
        private bool isVisibleWEEK;
        private bool isVisibleMONTH;
        private bool isVisibleYEAR;

        /// <summary>
        /// Eleven consecutive years centred on the current year, offered by the year picker.
        /// ExecuteSelectingDateCommand appends selectedDate.Year and re-sorts when navigation has
        /// moved outside this range, so the list can grow.
        /// </summary>
        private List<int> yearsToSelect = new List<int>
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
            DateTime.Today.Year + 5
        };

        /// <summary>
        /// selectedYear is an index into YearsToSelect, not a year. It is set with FindIndex and
        /// read back with ElementAt.
        /// </summary>
        private int selectedYear;

        private ObservableCollection<ItemsDTO> items;
        /// <summary>
        /// typefilterBackup is the last non-custom filter picked through
        /// ExecuteSelectFilterCommand. ExecuteCancelSelectCommand reapplies it when leaving custom
        /// mode. Until a filter is picked it holds the enum default, day.
        /// </summary>
        private TypeFilterEnum typefilterBackup;

        #region class
        /// <summary>
        /// Groups, inside GetMatches, all user states that share one dayHoliday string. The date is
        /// kept as text, so grouping and ordering use string comparison.
        /// </summary>
        public class HolidaysMatchDTO
        {
            public string dateMatch { get; set; }
            public List<InfoMatchDTO> matches { get; set; } 
            
        }
        /// <summary>
        /// One user's state on a matched date. user holds the display name, or "" when the id is
        /// not in users.
        /// </summary>
        public class InfoMatchDTO
        {
            public long userId { get; set; }
            public string user { get; set; }
            public EHolidaysRequestStatus holidayRequestStatus { get; set; }
        }
        /// <summary>
        /// One row of the list. The Matches row has IsMatches true and UserId 0; every other row is
        /// one user. IsVisible means expanded. ItemsDTO raises no change notifications of its own,
        /// so rows are refreshed by being reassigned into Items.
        /// </summary>
        public class ItemsDTO
        {
            public bool IsMatches { get; set; }
            public string UserPhoto { get; set; }
            public long UserId { get; set; }
            public string UserName { get; set; }
            public bool IsVisible { get; set; }
            /// <summary>
            /// True only for an expanded user row. The non-short-circuit &amp; gives the same
            /// result as &amp;&amp; here.
            /// </summary>
            public bool TotalIsVisible{
                get
                {
                    return !IsMatches & IsVisible;
                }
            }
           
            /// <summary>
            /// The expand button shows "-" while the row is expanded and "+" while it is collapsed.
            /// </summary>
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
            /// <summary>
            /// These flags compare with "" only, so a null total (the state of a row never
            /// expanded) also counts as visible. Code that hides a total must therefore assign "",
            /// as the collapse branches do.
            /// </summary>
            public bool TotalHolidaysApprovedVisible
            {
                get
                {
                    return TotalHolidaysApproved != "";
                }
            }
            public string TotalHolidaysRemaining { get; set; }
            public bool TotalHolidaysRemainingVisible
            {
                get
                {
                    return TotalHolidaysRemaining != "";
                }
            }
            public string TotalHolidaysPrevYear { get; set; }
            public bool TotalHolidaysPrevYearVisible
            {
                get
                {
                    return TotalHolidaysPrevYear != "";
                }
            }
        }
        public partial class HolidaysDTO
        {
            public string HolidayType { get; set; }
            public List<DateTime> Dates { get; set; }
            public bool HolidayTypeVisible
            {
                get
                {
                    return HolidayType != "";
                }
            }
            /// <summary>
            /// MatchesVisible separates entries built by GetMatches from a user's own period
            /// entries. DateMatchTXT and MatchLineVisible are set only by GetMatches, on the first
            /// entry of each matched date.
            /// </summary>
            public bool MatchesVisible { get; set; }
            public string DateMatchTXT { get; set; }
            public string UserMatch { get; set; }
            public long UserId { get; set; }
            public bool MatchLineVisible { get; set; }
            public Color HolidayTypeColor { get; set; }
            public Color MatchColor { get; set; }

            /// <summary>
            /// ExecuteHolidaysApprovalCommand acts only on entries whose status is Request; every
            /// other status makes it return at once.
            /// </summary>
            public EHolidaysRequestStatus HolidayRequestStatus { get; set; }
        }

        #endregion

        /// <summary>
        /// Passed as the SelectFilterCommand parameter. The numeric values are explicit, so a
        /// binding that supplies them as numbers keeps working if members are reordered.
        /// </summary>
        public enum TypeFilterEnum
        {
            day = 0,
            week = 1,
            month = 2,
            year = 3,
            custom = 4
        }
        /// <summary>
        /// Chosen in ExecuteAcceptSelectCommand by comparing the month numbers of FromDate and
        /// ToDate. MoreInfo uses it to choose the month or year loader; both of those delegate to
        /// MoreInfoCommandWeek.
        /// </summary>
        public enum TypeFilterCustomEnum
        {  

            CustomYear = 0,
            CustomMonth = 1
        }

        #endregion

        #region Propertys

        private bool canExecute = true;
        /// <summary>
        /// The setter raises ChangeCanExecute on each command built with a CanExecute predicate, so
        /// bound controls re-query whether they are enabled. OnAppearingCommand has no predicate
        /// and is not listed.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);

                SelectFilterCommand.ChangeCanExecute();
                PrevNextIntervalCommand.ChangeCanExecute();
                MoreInfoCommand.ChangeCanExecute();
                AcceptSelectCommand.ChangeCanExecute();
                CancelSelectCommand.ChangeCanExecute();
                SelectingDateCommand.ChangeCanExecute();
                AcceptSelectingDateCommand.ChangeCanExecute();
                CancelSelectingDateCommand.ChangeCanExecute();
                HolidaysApprovalCommand.ChangeCanExecute();
            }
        }

        /// <summary>
        /// Assigned from outside; ExecuteHolidaysApprovalCommand pushes the approval page onto it
        /// without a null check, so it must be set before that command can succeed.
        /// </summary>
        public INavigation Navigation { get; set; }

        public DateTime SelectingDate
        {
            get { return selectingDate; }
            set
            {
                SetProperty(ref selectingDate, value);
            }
        }
        public bool SelectingDateVisible
        {
            get { return selectingDateVisible; }
            set
            {
                SetProperty(ref selectingDateVisible, value);
            }
        }

        public bool SelectCustom
        {
            get { return selectCustom; }
            set
            {
                SetProperty(ref selectCustom, value);
            }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                SetProperty(ref fromDate, value);
            }
        }
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                SetProperty(ref toDate, value);
            }
        }
        public bool PrevTXTVisible 
        {
            get { return prevTXTVisible; }
            set
            {
                SetProperty(ref prevTXTVisible, value);
            }
        }
        public bool NextTXTVisible
        {
            get { return nextTXTVisible; }
            set
            {
                SetProperty(ref nextTXTVisible, value);
            }
        }
        /// <summary>
        /// Change_Filter sets the colour of the active filter to white and the other four to gray.
        /// These are plain auto-properties.
        /// </summary>
        public Color DayTextColor { get; set; }
        public Color WeekTextColor { get; set; }
        public Color MonthTextColor { get; set; }
        public Color YearTextColor { get; set; }
        public Color CustomTextColor { get; set; }
        public String FilterDateTXT
        {
            get { return filterDateTXT; }
            set
            {
                SetProperty(ref filterDateTXT, value);
            }
        }
        public bool IsVisibleDAY
        {
            get { return isVisibleDAY; }
            set
            {
                SetProperty(ref isVisibleDAY, value);
            }
        }
        public bool IsVisibleWEEK
        {
            get { return isVisibleWEEK; }
            set
            {
                SetProperty(ref isVisibleWEEK, value);
            }
        }
        public bool IsVisibleMONTH
        {
            get { return isVisibleMONTH; }
            set
            {
                SetProperty(ref isVisibleMONTH, value);
            }
        }
        public bool IsVisibleYEAR
        {
            get { return isVisibleYEAR; }
            set
            {
                SetProperty(ref isVisibleYEAR, value);
            }
        }

        /// <summary>
        /// The setter replaces the whole list, which is how ExecuteSelectingDateCommand adds a year
        /// to it.
        /// </summary>
        public List<int> YearsToSelect
        {
            get { return yearsToSelect; }
            set
            {
                SetProperty(ref yearsToSelect, value);
            }
        }
        /// <summary>
        /// Index into YearsToSelect, not a year value. For example, with the eleven default years,
        /// index 5 is the current year.
        /// </summary>
        public int SelectedYear
        {
            get { return selectedYear; }
            set
            {
                SetProperty(ref selectedYear, value);
            }
        }
        /// <summary>
        /// LoadData replaces this with a new collection on each reload. The MoreInfo paths replace
        /// single rows through the indexer so that the collection announces the change.
        /// </summary>
        public ObservableCollection<ItemsDTO> Items
        {
            get { return items; }
            set
            {
                SetProperty(ref items, value);
            }
        }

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

        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// Every service parameter defaults to null. The fields are stored as given, and nothing in
        /// this class checks them before use.
        /// </summary>
        public MyCalendarHolidaysViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, LicencesBL _licencesBL = null, HolidaysBL _holidaysBL = null, HolidaysRequestBL _holidaysRequestBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            licencesBL = _licencesBL;
            holidaysBL = _holidaysBL;
            holidaysRequestBL = _holidaysRequestBL;

            #region Commands

            // Asynchronous handlers are wrapped in lambdas that await them. Commands that take a
            // parameter use Command<T>, whose predicate ignores the parameter and reads only
            // CanExecute.
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand());
            AcceptSelectingDateCommand = new Command(async () => await ExecuteAcceptSelectingDateCommand(), () => CanExecute);
            CancelSelectingDateCommand = new Command(async () => await ExecuteCancelSelectingDateCommand(), () => CanExecute);
            SelectingDateCommand = new Command(() => ExecuteSelectingDateCommand(), () => CanExecute);

            AcceptSelectCommand = new Command(async () => await ExecuteAcceptSelectCommand(), () => CanExecute);
            CancelSelectCommand = new Command(async () => await ExecuteCancelSelectCommand(), () => CanExecute);
            SelectFilterCommand = new Command<TypeFilterEnum>(async (TypeFilterEnum typefilter) => await ExecuteSelectFilterCommand(typefilter), (TypeFilterEnum typefilter) => CanExecute);
            PrevNextIntervalCommand = new Command<string>(async (string typeclick) => await ExecutePrevNextIntervalCommand(typeclick), (string typeclick) => CanExecute);

            MoreInfoCommand = new Command<ItemsDTO>(async (ItemsDTO item) => await ExecuteMoreInfoCommand(item), (ItemsDTO item) => CanExecute);
            HolidaysApprovalCommand = new Command<HolidaysDTO>(async (HolidaysDTO SelectedDay) => await ExecuteHolidaysApprovalCommand(SelectedDay), (HolidaysDTO SelectedDay) => CanExecute);
        
            #endregion

            // The initial period is the whole of today under the day filter, matching what
            // ExecuteSelectFilterCommand would compute for day.
            selectedDateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 0, 0, 0);
            selectedDateEnd = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 23, 59, 59);
            selectedDate = DateTime.Today;
            TypeFilter = TypeFilterEnum.day;

            // Each "SelectedUsers" list sent by MultiSelectEmployeesViewModel reloads the page
            // through LoadAfterSelectUsers. The messaging callback awaits that method, which
            // handles its own errors.
            MessagingCenter.Unsubscribe<MultiSelectEmployeesViewModel, List<MultiSelectUserItem>>(this, "SelectedUsers");
            MessagingCenter.Subscribe<MultiSelectEmployeesViewModel, List<MultiSelectUserItem>>(this, "SelectedUsers", async (sender, usersSelected) =>
            {                         
                await LoadAfterSelectUsers(usersSelected);                                                    
            });
        }

        #endregion

        #region Lifecycle functions

        /// <summary>
        /// Rebuilds users as the full usersCopy minus every user whose entry in the message is not
        /// selected; users missing from the message stay in. For example, usersCopy ids {1,2,3} and
        /// message [{1,selected},{2,not selected}] give users {1,3}. LoadData then rebuilds
        /// usersIds from users, so the Matches row reflects the same subset.
        /// </summary>
        private async Task LoadAfterSelectUsers(List<MultiSelectUserItem> usersSelected)
        {
            try
            {
                CanExecute = false;
                // LoadUsers assigns usersCopy itself, so the copy on the next line has a list even
                // on the first message.
                if (usersCopy == null)
                {
                    await LoadUsers();
                }
                users = usersCopy.ToList();

                foreach (MultiSelectUserItem user in usersSelected)
                {
                    User userremove = users.FirstOrDefault(f => f.Id == user.UserId);
                    if (userremove != null && !user.IsSelected)
                    {
                        users.Remove(userremove);
                    }
                }
                await LoadData();
            }
            catch (RentariaException ex)
            {
                // Errors of the app's own exception type are shown as messages and any other
                // exception as a warning; neither is propagated to the messaging callback.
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
        /// Change_Filter runs first. On the first appearance it reaches LoadUsers through LoadData,
        /// which also fills usersCopy, so the null check below normally finds a list already. The
        /// handler then sends "UsersList" with every user in usersCopy, each marked selected when
        /// it is present in the current users. This lets a selection page start from the current
        /// selection.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {      
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await Change_Filter(TypeFilter);
                    if (usersCopy == null)
                    {
                        await LoadUsers();
                        usersCopy = users.ToList();
                    }
                    List<MultiSelectUserItem> userslist = new List<MultiSelectUserItem>();

                    foreach(User user in usersCopy)
                    {
                        userslist.Add(new MultiSelectUserItem()
                        {
                            UserId = user.Id,
                            Name = user.Name,
                            IsSelected = users.FindIndex(f => f.Id == user.Id) == -1 ? false : true
                        });
                    }
                    MessagingCenter.Send<Object, List<MultiSelectUserItem>>(this, "UsersList", userslist);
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

        #region Commands

        /// <summary>
        /// Builds the user list from the logged user's role. Manager and TeamLeader get every user
        /// from GetAllAsync; Employee and any other role get only the logged user. Users assigned
        /// to policies that the logged user approves are then added, fetched one by one.
        /// </summary>
        private async Task LoadUsers()
        {
            try
            {
                ERole role = SessionData.LoggedUser.Role;
                switch (role)
                {
                    case ERole.Manager:
                        users = await usersBL.GetAllAsync();

                        break;
                    case ERole.TeamLeader:
                        users = await usersBL.GetAllAsync();

                        break;
                    case ERole.Employee:
                        users = new List<User>();
                        users.Add(SessionData.LoggedUser);
                        break;
                    default:
                        users = new List<User>();
                        users.Add(SessionData.LoggedUser);
                        break;

                }
                // Each assigned user id is added only when it is not already present. For example,
                // an Employee who approves a policy assigned to users 7, 8 and their own id ends
                // with themselves, 7 and 8, with no duplicate.
                List<HolidaysPolicy> policies = await holidaysBL.GetAllPoliciesByApproverAsync(SessionData.LoggedUser.Id);
                if (policies.Count > 0)
                {
                    foreach (HolidaysPolicy item in policies)
                    {
                        foreach (long assigneduser in item.AssignedUsers)
                        {
                            if (users.FirstOrDefault(f => f.Id == assigneduser) == null)
                            {
                                users.Add(await usersBL.GetByIdAsync(assigneduser));
                            }
                        }
                    }
                }
                // usersCopy and usersIds are refreshed together here, so both match users whenever
                // this method is the one that loaded them.
                usersCopy = users.ToList();

                usersIds = new List<long>();
                foreach (User user in users)
                {
                    usersIds.Add(user.Id);
                }
                
                return;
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
        /// Opens the date-picker popup for the current filter. All four pickers are hidden first,
        /// and the matching one is then shown with SelectingDate seeded from selectedDate. Under
        /// custom no picker is made visible, but the popup still opens.
        /// </summary>
        private void ExecuteSelectingDateCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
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
                            // Navigating Prev six times from the current year under the year
                            // filter reaches a year outside the default list. That year is
                            // inserted in sorted position (index 0 in that case) so that the
                            // picker can show it.
                            if (!YearsToSelect.Contains(selectedDate.Year))
                            {
                                YearsToSelect = YearsToSelect.Concat(new[] { selectedDate.Year }).OrderBy(o => o).ToList();
                            }
                            // SelectedYear stores the position of the year in the list, which
                            // ExecuteAcceptSelectingDateCommand turns back into a year with
                            // ElementAt.
                            SelectedYear = YearsToSelect.FindIndex(f=> f == selectedDate.Year);
                            break;
                        case TypeFilterEnum.custom:
                            break;
                    }
                    SelectingDateVisible = true;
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
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Recomputes the period around selectedDate for the chosen filter, records it in
        /// typefilterBackup, and reloads through Change_Filter. Custom is different: it only opens
        /// the range popup with both ends set to today and does not reload, so TypeFilter and the
        /// data stay on the previous filter until the range is accepted.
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
                            // The week bounds come from DateUtils.StartOfWeek with Monday as the
                            // week start. The end is that date plus six days at 23:59:59, so the
                            // bounds cover seven calendar days.
                            selectedDateStart = new DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Year, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Month, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Day, 0, 0, 0);
                            selectedDateEnd = new DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Year, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Month, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Day, 23, 59, 59);
                            break;
                        case TypeFilterEnum.month:
                            typefilterBackup = TypeFilterEnum.month;
                            selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, 1, 0, 0, 0);
                            // DaysInMonth gives the last day, so February of a leap year ends on
                            // day 29 at 23:59:59 and April ends on day 30.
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
                    }
                    if (typefilter != TypeFilterEnum.custom)  
                    {
                        await Change_Filter(typefilter);
                    }
                    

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
        /// Opens the approval page for a pending entry. The handler returns at once when the entry
        /// has no dates or its status is not Request. Otherwise it loads the logged approver's
        /// requests for the year of the entry's first date and keeps only the selected user's
        /// requests that are still pending.
        /// </summary>
        private async Task ExecuteHolidaysApprovalCommand(HolidaysDTO selectedDay)
        {
            try
            {
                 
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    if (selectedDay.Dates.Count == 0 | selectedDay.HolidayRequestStatus != EHolidaysRequestStatus.Request)
                    {
                        return;
                    }
                    List<GetHolidaysRequestDTO> requests = await holidaysRequestBL.GetHolidaysRequestsByApproverAsync(SessionData.LoggedUser.Id, selectedDay.Dates[0].Year);
                    if (requests == null)
                    {
                        return;
                    }
                    requests = requests.Where(w => w.UserId == selectedDay.UserId & w.RequestStatusId == EHolidaysRequestStatus.Request).ToList();
                    if (requests.Count == 0)
                    {
                        return;
                    }

                    // A page is pushed for each pending request whose requested days contain the
                    // entry's first date. The DateTime comparison is exact, including the time,
                    // and more than one matching request pushes more than one page.
                    foreach (GetHolidaysRequestDTO item in requests)
                    {
                        foreach (DateTime dt in item.DaysRequestedListInDate)
                        {
                            if (dt  == selectedDay.Dates[0])
                            {
                                HolidaysApprovalsView holidaysApprovalsView = new HolidaysApprovalsView(item);
                                await Navigation.PushAsync(holidaysApprovalsView);

                            }
                        }                                               
                    }                    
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
        /// typeclick is compared with "Prev" and "Next" exactly; any other text changes nothing
        /// beyond showing the loading dialog. The custom filter has no case, and Change_Filter
        /// hides both buttons in custom mode.
        /// </summary>
        private async Task ExecutePrevNextIntervalCommand(string typeclick)
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    #region Prev
                    if (typeclick == "Prev")
                    {
                        switch (TypeFilter)
                        {
                            case TypeFilterEnum.day:
                                selectedDate = selectedDate.AddDays(-1);
                                // Day and week bounds shift by the same number of days as
                                // selectedDate, so the 00:00:00 and 23:59:59 times are kept.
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
                                // The previous month is computed by hand so the day can be
                                // clamped. From the 31st of March, month becomes 2; February has
                                // 28 or 29 days, which is less than 31, so the day becomes 28 or
                                // 29. January steps back to December of the previous year.
                                int year = selectedDate.Month == 1 ? selectedDate.Year-1 : selectedDate.Year;
                                int month = selectedDate.Month == 1 ? 12 : selectedDate.Month - 1;
                                int day = DateTime.DaysInMonth(year, month) < selectedDate.Day ? DateTime.DaysInMonth(year, month) : selectedDate.Day;

                                selectedDate = new DateTime(year, month, day);
                                selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, 1, 0, 0, 0);
                                selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);
                                await Change_Filter(TypeFilterEnum.month);
                                break;
                            case TypeFilterEnum.year:
                                // AddYears keeps the December 31 end at 23:59:59. A February 29
                                // anchor becomes February 28, which changes only selectedDate, not
                                // the year bounds.
                                selectedDate = selectedDate.AddYears(-1);
                                selectedDateStart = selectedDateStart.AddYears(-1);
                                selectedDateEnd = selectedDateEnd.AddYears(-1);
                                await Change_Filter(TypeFilterEnum.year);
                                break;
                        }
                    }
                    #endregion

                    #region Next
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

                                // Mirror of the Prev month case: December steps to January of the
                                // next year, and the 31st of January becomes the last day of
                                // February.
                                int year = selectedDate.Month == 12 ? selectedDate.Year+1 : selectedDate.Year;
                                int month = selectedDate.Month == 12 ? 1 : selectedDate.Month + 1;
                                int day = DateTime.DaysInMonth(year, month) < selectedDate.Day ? DateTime.DaysInMonth(year, month) : selectedDate.Day;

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
                        }
                    }
                    #endregion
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
        /// Applies the popup's choice. The popup is hidden first, the period is rebuilt from
        /// SelectingDate for the current filter, and Change_Filter reloads. SelectingDate and
        /// selectingDate read the same field.
        /// </summary>
        private async Task ExecuteAcceptSelectingDateCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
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
                            // Under the year filter the anchor becomes January 1 of the year at
                            // index SelectedYear in yearsToSelect.
                            selectedDate = new DateTime(yearsToSelect.ElementAt(SelectedYear), 1, 1, 0, 0, 0);
                            selectedDateStart = new DateTime(selectedDate.Year, 1, 1, 0, 0, 0);
                            selectedDateEnd = new DateTime(selectedDate.Year, 12, 31, 23, 59, 59);
                            break;
                        // Under custom nothing is recomputed, and Change_Filter reloads the
                        // existing range.
                        case TypeFilterEnum.custom:
                            break;
                    }
                    await Change_Filter(TypeFilter);       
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
        /// Only closes the popup. selectedDate and the bounds are untouched, so the picked date is
        /// discarded.
        /// </summary>
        private async Task ExecuteCancelSelectingDateCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {                   
                    SelectingDateVisible = false;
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
        /// Makes the custom range the period. The bounds take FromDate and ToDate exactly as
        /// picked, including any time part, and selectedDate moves to FromDate.
        /// </summary>
        private async Task ExecuteAcceptSelectCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    SelectCustom = false;

                    selectedDate = FromDate;
                    selectedDateStart = FromDate;
                    selectedDateEnd = ToDate;

                    // Only month numbers are compared. For example, a range from the 3rd to the
                    // 20th of one month gives CustomMonth, and a range that crosses into another
                    // month gives CustomYear.
                    if (FromDate.Month == ToDate.Month)
                    {
                        TypeFilterCustom = TypeFilterCustomEnum.CustomMonth;
                    }
                    else
                    {
                        TypeFilterCustom = TypeFilterCustomEnum.CustomYear;
                    }
                    // The header is set here because the custom case of Change_Filter leaves
                    // FilterDateTXT unchanged. The week text format is reused for the range.
                    FilterDateTXT = GetWeekIntervalTXT();
                    await Change_Filter(TypeFilterEnum.custom);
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
        /// Leaves custom mode. When custom is the active filter, the remembered filter is re-run
        /// through ExecuteSelectFilterCommand, which rebuilds the period around selectedDate (the
        /// old FromDate) and reloads. When custom was only being chosen, the earlier filter never
        /// stopped being active, so closing the popup is enough.
        /// </summary>
        private async Task ExecuteCancelSelectCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    if (TypeFilter == TypeFilterEnum.custom)
                    {
                        await ExecuteSelectFilterCommand(typefilterBackup);
                    }
                    SelectCustom = false;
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
        /// Makes typefilter the active filter, then reloads. Prev/Next are shown, the colour of the
        /// active filter is set to white and the others to gray, and the header text is set before
        /// LoadData. Custom hides Prev/Next and leaves the header to its caller. The day header
        /// uses the "D" long-date pattern of the current culture.
        /// </summary>
        private async Task Change_Filter(TypeFilterEnum typefilter)
        {
            try
            {

                //verifica se está visivel o botão para avançar ou retroceder
                PrevTXTVisible = true;
                NextTXTVisible = true;

                TypeFilter = typefilter;

                switch (typefilter)
                {
                    case TypeFilterEnum.day:
                        DayTextColor = Color.White;
                        WeekTextColor = Color.Gray;
                        MonthTextColor = Color.Gray;
                        YearTextColor = Color.Gray;
                        CustomTextColor = Color.Gray;
                        FilterDateTXT = selectedDate.ToString("D");
                        await LoadData();
                        break;
                    case TypeFilterEnum.week:
                        DayTextColor = Color.Gray;
                        WeekTextColor = Color.White;
                        MonthTextColor =Color.Gray;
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

        #region LoadData

        /// <summary>
        /// Rebuilds Items from the current period and users. If users is still null, LoadUsers runs
        /// and fills usersIds; otherwise usersIds is rebuilt from users so GetMatches queries the
        /// current subset. The old rows are kept in itemsCopy so that expanded rows can be expanded
        /// again after the rebuild.
        /// </summary>
        private async Task LoadData()
        {

            try
            {
                if (users == null)
                {
                    await LoadUsers();
                }
                else
                {
                    usersIds = new List<long>();
                    foreach (User user in users)
                    {
                        usersIds.Add(user.Id);
                    }
                }


                List<ItemsDTO> itemsCopy = new List<ItemsDTO>();
                if (Items != null)
                {
                    itemsCopy = Items.ToList();
                }

                Items = new ObservableCollection<ItemsDTO>();
                // The Matches row is added first, and only when GetMatches returns a list, which
                // requires at least one date shared by more than one user state. It starts
                // expanded with those entries already attached.
                List<HolidaysDTO> benifits = await GetMatches();
                if (benifits != null)
                {
                    Items.Add(
                        new ItemsDTO
                        {
                            IsMatches = true,
                            UserPhoto = "matches.png",
                            UserId = 0,
                            UserName = AppResources.MyCalendarHolidaysPage_Matches,
                            IsVisible = true,
                            Holidays = benifits
                        }
                        );

                }

                // Every user row starts collapsed with no holidays; the restore step below fills
                // in any row that should be open.
                foreach (User user in users)
                {
                    Items.Add(
                        new ItemsDTO
                        {
                            IsMatches = false,
                            UserPhoto = user.Replicated.PhotoInfo.UrlHiResPhoto,
                            UserId = user.Id,
                            UserName = user.Name,
                            IsVisible = false
                        }
                        );
                }

                #region Verify if the visible view are open
                // On the first load there is no earlier snapshot, so the new rows themselves serve
                // as the snapshot. They share objects with Items, so only the rows' initial states
                // are compared.
                if (itemsCopy.Count == 0)
                {
                    itemsCopy = Items.ToList();
                }
                if (Items.Count > 0)
                {

                    foreach (ItemsDTO item in itemsCopy)
                    {
                        ItemsDTO itemNewCopy = Items.FirstOrDefault(f => f.UserId == item.UserId);

                        // MoreInfo toggles a row, so it is called once for each row whose new
                        // state differs from its old one. User rows are new and collapsed, so
                        // expanded old user rows are toggled open. The Matches row is new and
                        // expanded, so it is toggled shut when it was collapsed before. The row is
                        // found by UserId, and the Matches row matches on id 0.
                        if (itemNewCopy != null && (itemNewCopy.IsMatches ? !item.IsVisible : item.IsVisible))
                        {
                            await MoreInfo(itemNewCopy);
                        }
                    }
                    // When no snapshot row was expanded, the first user row is opened; it sits at
                    // index 1 when the Matches row leads. On the first load this happens only
                    // without a Matches row, because that row starts expanded.
                    if (itemsCopy.Where(w=> w.IsVisible == true).Count() == 0)
                    {
                        if (Items[0].IsMatches)
                        {
                            await MoreInfo(Items[1]);
                        }
                        else
                        {
                            await MoreInfo(Items[0]);
                        }
                        
                    }
                }
                #endregion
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
        /// Command entry point for the expand button; the toggling itself happens in MoreInfo.
        /// </summary>
        private async Task ExecuteMoreInfoCommand(ItemsDTO item)
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await MoreInfo(item);         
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
        /// Toggles one row. The Matches row refetches GetMatches on expand, which can give null,
        /// and drops its entries on collapse. User rows go to the loader for the active filter;
        /// custom picks the year or month loader from TypeFilterCustom.
        /// </summary>
        private async Task MoreInfo(ItemsDTO item)
        {
            try
            {
                #region Matches
                if (item.IsMatches)
                {

                    item.IsVisible = !item.IsVisible;

                    if (item.IsVisible == false)
                    {
                        item.Holidays = null;
                    }
                    else
                    {
                        item.Holidays = await GetMatches();
                    }

                    // Reassigning the same object at its index makes the ObservableCollection
                    // raise a replace notification. That is the only change signal for an
                    // ItemsDTO, which has no property-changed events.
                    Items[Items.IndexOf(item)] = item;
                    return;
                }
                #endregion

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
        /// Toggles a user row under the day filter. On expand it queries the user's requested and
        /// approved days for the one-day period and reads only the first state of the first result,
        /// since one user and one day were asked for. A pending day gets purple pending text; an
        /// approved day gets blue holiday text.
        /// </summary>
        private async Task MoreInfoCommandDay(ItemsDTO item)
        {
            try
            {
                item.IsVisible = !item.IsVisible;
                item.Holidays = null;
                if (item.IsVisible)
                {                                            
                    List<UserDayHolidayStateListDTO> holiday = await holidaysRequestBL.HolidaysRequestAndApprovedByUsersAsync(new List<long> { item.UserId }, selectedDateStart, selectedDateEnd);
                    if (holiday != null)
                    {
                        if (holiday[0].daysState.Count > 0)
                        {
                            HolidaysDTO HolidaysDTOD = new HolidaysDTO
                            {
                                MatchesVisible = false
                            };
                            // Statuses other than Request and RequestApproved leave the entry with
                            // only MatchesVisible set, and it is still added.
                            switch (holiday[0].daysState[0].dayHolidayState)
                            {
                                case EHolidaysRequestStatus.Request:
                                    HolidaysDTOD.UserId = item.UserId;
                                    HolidaysDTOD.Dates = new List<DateTime> { selectedDateStart };
                                    HolidaysDTOD.HolidayType = AppResources.MyCalendarHolidaysPage_PendingApprovalDay;
                                    HolidaysDTOD.HolidayTypeColor = Color.Purple;

                                    break;
                                case EHolidaysRequestStatus.RequestApproved:
                                    HolidaysDTOD.UserId = item.UserId;
                                    HolidaysDTOD.Dates = new List<DateTime> { selectedDateStart };
                                    HolidaysDTOD.HolidayType = AppResources.MyCalendarHolidaysPage_HolidayDay;
                                    HolidaysDTOD.HolidayTypeColor = Color.DodgerBlue;
                                    break;
                            }
                            item.Holidays = new List<HolidaysDTO>
                            {
                                HolidaysDTOD
                            };

                        }
                    }
                    // This year's totals: approved is DaysRequested and remaining is DaysPerYear
                    // minus DaysRequested. For example, 22 per year with 15 requested shows 15 and
                    // 7. A null summary hides both totals.
                    HolidaysRequestSummaryDTO resume = await holidaysRequestBL.GetHolidaysRequestSummaryByUserYear(item.UserId, selectedDateStart.Year);

                    if (resume != null)
                    {
                        item.TotalHolidaysApproved = AppResources.MyCalendarHolidaysPage_HolidayDaysThisYear + resume.DaysRequested;
                        item.TotalHolidaysRemaining = AppResources.MyCalendarHolidaysPage_PendingHolidayDaysThisYear + (resume.DaysPerYear - resume.DaysRequested);
                    }
                    else
                    {
                        item.TotalHolidaysApproved = "";
                        item.TotalHolidaysRemaining = "";
                    }
                    // Leftover days from the year before the selected one are shown only when that
                    // year's summary has more than 0 left. A policy can then force the shown value
                    // to 0.
                    resume = await holidaysRequestBL.GetHolidaysRequestSummaryByUserYear(item.UserId, selectedDateStart.Year - 1);
                    int daysprevYear = 0;
                    if (resume != null && (resume.DaysPerYear - resume.DaysRequested) > 0)
                    {
                        daysprevYear = resume.DaysPerYear - resume.DaysRequested;
                        //verificar se o ano é menor do que o ano da validade
                        HolidaysPolicy holidaysPolicy = await holidaysBL.GetPolicyByUserAsync(item.UserId);
                        if (holidaysPolicy != null)
                        {
                            // yearvalidation is last year when MaxValidDateIsCurrentYear is true
                            // and this year when it is false. Viewing any later year forces 0.
                            // Otherwise, once today is past MaxMonthValid/MaxDayValid, the value
                            // is also 0. For example, with a limit of month 3, day 31, and the
                            // flag false, viewing this year in April shows 0, while viewing it on
                            // the 15th of March keeps the leftover.
                            int yearvalidation = DateTime.Today.Year - 1;
                            if (!holidaysPolicy.MaxValidDateIsCurrentYear)
                            {
                                yearvalidation = yearvalidation + 1;
                            }
                            
                            if (selectedDateStart.Year > yearvalidation)
                            {
                                daysprevYear = 0;
                            }
                            else if((DateTime.Today.Month > holidaysPolicy.MaxMonthValid) | (DateTime.Today.Month == holidaysPolicy.MaxMonthValid & DateTime.Today.Day > holidaysPolicy.MaxDayValid))
                            {
                                daysprevYear = 0;
                            }
                        }
                        // The label is still shown when the value has been forced to 0; only a
                        // summary with no leftover hides it.
                        item.TotalHolidaysPrevYear = AppResources.MyCalendarHolidaysPage_PendingHolidayDaysPrevYear + daysprevYear;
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

                // The row is located again by UserId before being reassigned, which raises the
                // replace notification described in MoreInfo.
                ItemsDTO itemNew = Items.FirstOrDefault(f => f.UserId == item.UserId);

                Items[Items.IndexOf(itemNew)] = item;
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
        /// Toggles a user row for any multi-day period. On expand the user's approved days, then
        /// pending days, are each grouped into runs of consecutive days, and each run becomes one
        /// entry. Each entry has a "first - last" label, or a single date for a one-day run. Blue
        /// marks approved entries and purple marks pending ones. The yearly totals below follow the
        /// same rules as the day loader.
        /// </summary>
        private async Task MoreInfoCommandWeek(ItemsDTO item)
        {
            try
            {
                item.IsVisible = !item.IsVisible;

                item.Holidays = null;
                if (item.IsVisible)
                {
                    List<UserDayHolidayStateListDTO> holidayRequest = await holidaysRequestBL.HolidaysRequestAndApprovedByUsersAsync(new List<long> { item.UserId }, selectedDateStart, selectedDateEnd);
                    if (holidayRequest != null && holidayRequest[0].daysState.Count > 0)
                    {
                        item.Holidays = new List<HolidaysDTO>();

                        #region Dia Aprovados
                        // The local FromDate hides the FromDate property inside this method, so
                        // the custom-range popup value is never changed here. In the loop below,
                        // FromDate is the first day of the current run, TodDate the last day
                        // accepted into it, and lastDay the day being examined.
                        DateTime FromDate = DateTime.MinValue;
                        DateTime TodDate = DateTime.MinValue;
                        DateTime lastDay = DateTime.MinValue;
                        List<DateTime> dates = new List<DateTime>();
                        String holidayType = "";
                        // Days are ordered by the dayHoliday text, so the run logic depends on
                        // that text sorting in date order.
                        List<DayHolidayStateDTO> approvedDays = holidayRequest[0].daysState.Where(w=> w.dayHolidayState == EHolidaysRequestStatus.RequestApproved).OrderBy(o=> o.dayHoliday).ToList();
                        foreach (DayHolidayStateDTO day in approvedDays)
                        {

                            // DateTime.Parse throws on unreadable text, which fails the whole row
                            // before any of the TryParse calls below run. Every TryParse here
                            // therefore sees text that Parse has already accepted.
                            dates.Add(DateTime.Parse(day.dayHoliday));
                            if (FromDate == DateTime.MinValue)
                            {
                                DateTime.TryParse(day.dayHoliday, out FromDate);
                                DateTime.TryParse(day.dayHoliday, out TodDate);
                                DateTime.TryParse(day.dayHoliday, out lastDay);
                                holidayType = AppResources.MyCalendarHolidaysPage_HolidaysApproved + FromDate.ToString("dd MMM yyyy") + " - ";
                            }
                            else
                            {

                                DateTime.TryParse(day.dayHoliday, out lastDay);
                                // TimeSpan.Days counts whole days, so 1 means the next calendar
                                // day and keeps the run going. A repeated date gives 0, also stays
                                // in the run, and appears twice in dates.
                                TimeSpan dif = lastDay - TodDate;
                                //Se o total for maior que um não é um intervalo contigo
                                if (dif.Days > 1)
                                {
                                    // Closing a run. For example, approved days on the 3rd, 4th,
                                    // 5th and 9th: the 9th is 4 days after TodDate (the 5th), so
                                    // the entry for the 3rd to the 5th is written, and the 9th
                                    // starts a new run.
                                    dif = TodDate - FromDate;
                                    if (dif.Days == 0)
                                    {
                                        holidayType = AppResources.MyCalendarHolidaysPage_HolidaysApproved + FromDate.ToString("dd MMM yyyy");
                                    }
                                    else
                                    {
                                        holidayType += TodDate.ToString("dd MMM yyyy");
                                    }
                                    // The day just added belongs to the next run, so it is removed
                                    // before this run's list is stored.
                                    dates.RemoveAt(dates.Count - 1);
                                    item.Holidays.Add(new HolidaysDTO
                                    {
                                        UserId = item.UserId,
                                        Dates = dates,
                                        MatchesVisible = false,
                                        HolidayType = holidayType,
                                        HolidayTypeColor = Color.DodgerBlue,
                                        HolidayRequestStatus = EHolidaysRequestStatus.RequestApproved
                                    });
                                    // A new list is created rather than cleared, because the entry
                                    // just added keeps a reference to the old list.
                                    dates = new List<DateTime> { lastDay };
                                    FromDate = lastDay;
                                    TodDate = lastDay;
                                    holidayType = AppResources.MyCalendarHolidaysPage_HolidaysApproved + FromDate.ToString("dd MMM yyyy") + " - ";
                                }
                                DateTime.TryParse(day.dayHoliday, out TodDate);

                            }
                        }
                        // The last run is closed after the loop. In the example above, lastDay and
                        // FromDate are both the 9th, so the entry carries the single-date label.
                        if (approvedDays.Count > 0)
                        {
                            TimeSpan dif = lastDay - FromDate;
                            if (dif.Days == 0)
                            {
                                holidayType = AppResources.MyCalendarHolidaysPage_HolidaysApproved + FromDate.ToString("dd MMM yyyy");
                                
                            }
                            else
                            {
                                holidayType += TodDate.ToString("dd MMM yyyy");
                            }
                            item.Holidays.Add(new HolidaysDTO
                            {
                                UserId = item.UserId,
                                Dates = dates,
                                MatchesVisible = false,
                                HolidayType = holidayType,
                                HolidayTypeColor = Color.DodgerBlue,
                                HolidayRequestStatus = EHolidaysRequestStatus.RequestApproved
                            });
                        }
                        #endregion

                        #region Dias Por Aprovar
                        // The same run-grouping is repeated for pending days, starting from fresh
                        // state so that no approved run leaks into the pending entries.
                        FromDate = DateTime.MinValue;
                        TodDate = DateTime.MinValue;
                        lastDay = DateTime.MinValue;
                        dates = new List<DateTime>();
                        holidayType = "";
                        List<DayHolidayStateDTO> requestedDays = holidayRequest[0].daysState.Where(w=> w.dayHolidayState == EHolidaysRequestStatus.Request).OrderBy(o=>o.dayHoliday).ToList();
                        foreach (DayHolidayStateDTO day in requestedDays)
                        {
                            dates.Add(DateTime.Parse(day.dayHoliday));
                            if (FromDate == DateTime.MinValue)
                            {
                                DateTime.TryParse(day.dayHoliday, out FromDate);
                                DateTime.TryParse(day.dayHoliday, out TodDate);
                                DateTime.TryParse(day.dayHoliday, out lastDay);
                                holidayType = AppResources.MyCalendarHolidaysPage_HolidaysRequested + FromDate.ToString("dd MMM yyyy") + " - ";
                            }
                            else
                            {
                                DateTime.TryParse(day.dayHoliday, out lastDay);
                                TimeSpan dif = lastDay - TodDate;
                                //Se o total for maior que um não é um intervalo contigo
                                if (dif.Days > 1)
                                {
                                    dif = TodDate - FromDate;
                                    if (dif.Days == 0)
                                    {
                                        holidayType = AppResources.MyCalendarHolidaysPage_HolidaysRequested + FromDate.ToString("dd MMM yyyy");
                                    }
                                    else
                                    {
                                        holidayType += TodDate.ToString("dd MMM yyyy");
                                    }
                                    dates.RemoveAt(dates.Count - 1);
                                    item.Holidays.Add(new HolidaysDTO
                                    {
                                        MatchesVisible = false,
                                        UserId = item.UserId,
                                        Dates = dates,
                                        HolidayType = holidayType,
                                        HolidayTypeColor = Color.Purple,
                                        HolidayRequestStatus = EHolidaysRequestStatus.Request
                                    });
                                    dates = new List<DateTime> { lastDay };
                                    FromDate = lastDay;
                                    TodDate = lastDay;
                                    holidayType = AppResources.MyCalendarHolidaysPage_HolidaysRequested + FromDate.ToString("dd MMM yyyy") + " - ";
                                }
                                DateTime.TryParse(day.dayHoliday, out TodDate);

                            }
                        }
                        
                        if (requestedDays.Count > 0)
                        {
                            TimeSpan dif = lastDay - FromDate;
                            if (dif.Days == 0)
                            {
                                holidayType = AppResources.MyCalendarHolidaysPage_HolidaysRequested + FromDate.ToString("dd MMM yyyy");
                            }
                            else
                            {
                                holidayType += TodDate.ToString("dd MMM yyyy");
                            }
                            item.Holidays.Add(new HolidaysDTO
                            {
                                MatchesVisible = false,
                                UserId = item.UserId,
                                Dates = dates,
                                HolidayType = holidayType,
                                HolidayTypeColor = Color.Purple,
                                HolidayRequestStatus = EHolidaysRequestStatus.Request
                            });
                        }
                        #endregion
                    }
                    // Same totals as the day loader, but the approved total uses the
                    // HolidaysApprovedThisYear resource text.
                    HolidaysRequestSummaryDTO resume = await holidaysRequestBL.GetHolidaysRequestSummaryByUserYear(item.UserId, selectedDateStart.Year);

                    if (resume != null)
                    {
                        item.TotalHolidaysApproved = AppResources.MyCalendarHolidaysPage_HolidaysApprovedThisYear + resume.DaysRequested;
                        item.TotalHolidaysRemaining = AppResources.MyCalendarHolidaysPage_PendingHolidayDaysThisYear + (resume.DaysPerYear - resume.DaysRequested);
                    }
                    else
                    {
                        item.TotalHolidaysApproved = "";
                        item.TotalHolidaysRemaining = "";
                    }
                    // Same leftover rules as the day loader: a prior-year remainder above 0 is
                    // shown unless the policy checks force it to 0.
                    resume = await holidaysRequestBL.GetHolidaysRequestSummaryByUserYear(item.UserId, selectedDateStart.Year - 1);
                    int daysprevYear = 0;
                    if (resume != null && (resume.DaysPerYear - resume.DaysRequested) > 0)
                    {
                        daysprevYear = resume.DaysPerYear - resume.DaysRequested;
                        //verificar se o ano é menor do que o ano da validade
                        HolidaysPolicy holidaysPolicy = await holidaysBL.GetPolicyByUserAsync(item.UserId);
                        if (holidaysPolicy != null)
                        {
                            int yearvalidation = DateTime.Today.Year - 1;
                            if (!holidaysPolicy.MaxValidDateIsCurrentYear)
                            {
                                yearvalidation++;
                            }
                            
                            if (selectedDateStart.Year > yearvalidation)
                            {
                                daysprevYear = 0;
                            }
                            else if ((DateTime.Today.Month > holidaysPolicy.MaxMonthValid) | (DateTime.Today.Month == holidaysPolicy.MaxMonthValid & DateTime.Today.Day > holidaysPolicy.MaxDayValid))
                            {
                                daysprevYear = 0;
                            }
                        }
                        item.TotalHolidaysPrevYear = AppResources.MyCalendarHolidaysPage_PendingHolidayDaysPrevYear + daysprevYear;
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

                ItemsDTO itemNew = Items.FirstOrDefault(f => f.UserId == item.UserId);

                Items[Items.IndexOf(itemNew)] = item;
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
        /// Month and year periods use the week loader, whose run grouping does not depend on the
        /// length of the period.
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
        /// Builds the Matches entries. All users in usersIds are queried for the period, and their
        /// day states are grouped by the dayHoliday text. Only dates holding more than one state
        /// are kept, and they are sorted as text. Null is returned when the query gives null or no
        /// date qualifies, which LoadData reads as "no Matches row".
        /// </summary>
        private async Task<List<HolidaysDTO>> GetMatches()
        {
            try
            {
                List<HolidaysDTO> benifits = new List<HolidaysDTO>();

                List<UserDayHolidayStateListDTO> Holidays = await holidaysRequestBL.HolidaysRequestAndApprovedByUsersAsync(usersIds, selectedDateStart, selectedDateEnd);
                if (Holidays != null)
                {
                    List<HolidaysMatchDTO> resultTemp = new List<HolidaysMatchDTO>();
                    foreach (UserDayHolidayStateListDTO user in Holidays)
                    {
                        foreach(DayHolidayStateDTO day in user.daysState)
                        {
                            HolidaysMatchDTO benifit = resultTemp.FirstOrDefault(f => f.dateMatch == day.dayHoliday);
                            if (benifit == null)
                            {
                                benifit = new HolidaysMatchDTO
                                {
                                    dateMatch = day.dayHoliday,
                                    matches = new List<InfoMatchDTO>() {
                                        new InfoMatchDTO() { holidayRequestStatus = day.dayHolidayState, userId = user.userId, user = users.FirstOrDefault(f => f.Id == user.userId) == null ? "" : users.FirstOrDefault(f => f.Id == user.userId).Name }

                                    } 
                                };
                                resultTemp.Add(benifit);
                            }
                            else
                            {
                                resultTemp.FirstOrDefault(f => f.dateMatch == day.dayHoliday).matches.Add(
                                    new InfoMatchDTO() { holidayRequestStatus = day.dayHolidayState, userId = user.userId, user = users.FirstOrDefault(f => f.Id == user.userId) == null ? "" : users.FirstOrDefault(f => f.Id == user.userId).Name });
                            }
                        }                       
                    }

                    // Dates with a single state are dropped here, so for example a day off for one
                    // user alone never appears in the Matches row.
                    List<HolidaysMatchDTO> resultTemp1 = new List<HolidaysMatchDTO>();
                    foreach (HolidaysMatchDTO item in resultTemp)
                    {
                        if (item.matches.Count > 1)
                        {
                            resultTemp1.Add(item);
                        }
                    }
                    resultTemp1 = resultTemp1.OrderBy(o => o.dateMatch).ToList();

                    if (resultTemp1.Count == 0)
                    {
                        return null;
                    }
                    String DateMatchTXT = "";
                    int totalItens = 0;
                    // The entries are flattened one per user and date. For example, date D1 with
                    // users A and B, followed by date D2 with users A, C and D, gives 5 entries.
                    // The first entry of each date carries its short date ("d" pattern), and the
                    // first entry of D2 also shows the separator line, while the very first entry
                    // overall does not.
                    foreach (HolidaysMatchDTO item in resultTemp1)
                    {

                        // TryParse leaves dateTemp at DateTime.MinValue when the text cannot be
                        // read, and that value is then both shown and stored.
                        DateTime.TryParse(item.dateMatch, out DateTime dateTemp);

                        DateMatchTXT = dateTemp.ToString("d");
                        int count = 0;
                        foreach(InfoMatchDTO infomatch in item.matches)
                        {
                            HolidaysDTO benifit = new HolidaysDTO();

                            if (count == 0)
                            {
                                if (totalItens == 0)
                                {

                                    benifit.MatchLineVisible = false;
                                }
                                else
                                {
                                    benifit.MatchLineVisible = true;
                                }

                                benifit.Dates = new List<DateTime> { dateTemp };
                                benifit.DateMatchTXT = DateMatchTXT;
                            }
                            else
                            {
                                benifit.MatchLineVisible = false;
                                benifit.DateMatchTXT = "";
                                benifit.Dates = new List<DateTime> { dateTemp };
                            }
                            benifit.HolidayType = "";
                            benifit.HolidayRequestStatus = infomatch.holidayRequestStatus;
                            // Approved days are shown in blue; any other status is shown in
                            // violet. Only pending requests get the pending-approval suffix after
                            // the name.
                            benifit.MatchColor = infomatch.holidayRequestStatus == EHolidaysRequestStatus.RequestApproved ? Color.DodgerBlue : Color.Violet;
                            benifit.UserId = infomatch.userId;
                            benifit.UserMatch = infomatch.user + (infomatch.holidayRequestStatus == EHolidaysRequestStatus.Request ? AppResources.MyCalendarHolidaysPage_PendingApproval : "");
                            benifit.MatchesVisible = true;
                            benifits.Add(benifit);
                            count++;
                            totalItens++;
                        }
                    }
                    return benifits;
                }
                return null;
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
        /// Used for both the week header and the custom-range header. It shows the current bounds
        /// as day, abbreviated month and year, separated by " - ".
        /// </summary>
        private String GetWeekIntervalTXT()
        {
            return selectedDateStart.ToString("d MMM yyyy") + " - " + selectedDateEnd.ToString("d MMM yyyy");
        }

        /// <summary>
        /// The month number is cast to EMonths and rendered with ToFriendlyString, then followed by
        /// the year.
        /// </summary>
        private String GetMonthTXT()
        {
            return ((EMonths)selectedDate.Month).ToFriendlyString() + " - " + selectedDate.Year.ToString();
        }
        #endregion

        #endregion

    }
}
