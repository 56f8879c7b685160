/*
 * Drives a calendar screen that shows how much time each visible user spent in projects over a
 * day, a week, a month, a year or a custom range. Filter commands, previous/next commands and the
 * date pickers all move the shared interval fields (selectedDate, selectedDateStart,
 * selectedDateEnd), then call Change_Filter. Change_Filter highlights the active tab, sets the
 * heading and calls LoadData, which rebuilds one row per user and re-expands rows through
 * MoreInfo. MoreInfo picks a flat day list or a grouped customer/project/task summary from the
 * active filter. The user list comes from LoadUsers by role and can be narrowed through the
 * "SelectedUsers" message.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public partial class MyCalendarProjectsViewModel : BaseViewModel
    {
        /// <summary>
        /// Single busy flag shared by every Execute method: each sets it false on entry and back to
        /// true in its finally block, so the UI stays locked until the work ends, even when the
        /// work fails.
        /// </summary>
        private bool canExecute = true;
        public bool CanExecute
        {
            get => canExecute;
            // After storing the value, refreshes the CanExecute state of the eight commands built
            // with the CanExecute predicate. OnAppearingCommand has no predicate, so it is not
            // listed here and stays enabled while busy.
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
            }
        }
        public INavigation Navigation { get; set; }

        /// <summary>
        /// Value bound to the date picker while it is open. It is copied into selectedDate only by
        /// ExecuteAcceptSelectingDateCommand, so cancelling leaves the active interval untouched.
        /// </summary>
        public DateTime SelectingDate
        {
            get => selectingDate;
            set
            {
                SetProperty(ref selectingDate, value);
            }
        }
        public bool SelectingDateVisible
        {
            get => selectingDateVisible;
            set
            {
                SetProperty(ref selectingDateVisible, value);
            }
        }
        /// <summary>
        /// Shows the custom-range picker. It is set when the custom filter is chosen and cleared by
        /// the accept and cancel commands for that picker.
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
        /// Start of the custom range. SelectFilterCommand resets it to today each time the custom
        /// filter is chosen.
        /// </summary>
        public DateTime FromDate
        {
            get => fromDate;
            set
            {
                SetProperty(ref fromDate, value);
            }
        }
        /// <summary>
        /// End of the custom range. Only its year, month and day are used; the end of the interval
        /// is set to 23:59:59 of that day.
        /// </summary>
        public DateTime ToDate
        {
            get => toDate;
            set
            {
                SetProperty(ref toDate, value);
            }
        }

        /// <summary>
        /// Change_Filter sets both arrows visible on every call and hides them only for the custom
        /// filter, which has no previous or next step.
        /// </summary>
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

        /// <summary>
        /// Tab label colours. Change_Filter paints the active filter's tab white and all the others
        /// gray.
        /// </summary>
        private Color dayTextColor;
        public Color DayTextColor
        {
            get => dayTextColor;
            set
            {
                SetProperty(ref dayTextColor, value);
            }
        }
        private Color weekTextColor;
        public Color WeekTextColor
        {
            get => weekTextColor;
            set
            {
                SetProperty(ref weekTextColor, value);
            }
        }
        private Color monthTextColor;
        public Color MonthTextColor
        {
            get => monthTextColor;
            set
            {
                SetProperty(ref monthTextColor, value);
            }
        }
        private Color yearTextColor;
        public Color YearTextColor
        {
            get => yearTextColor;
            set
            {
                SetProperty(ref yearTextColor, value);
            }
        }
        private Color customTextColor;
        public Color CustomTextColor
        {
            get => customTextColor;
            set
            {
                SetProperty(ref customTextColor, value);
            }
        }

        /// <summary>
        /// Heading for the active interval. Its format depends on the filter: a long date for day,
        /// a "start - end" range for week and custom, a month name with the year for month, and the
        /// bare year for year.
        /// </summary>
        public string FilterDateTXT
        {
            get => filterDateTXT;
            set
            {
                SetProperty(ref filterDateTXT, value);
            }
        }

        /// <summary>
        /// Exactly one of the four IsVisible flags is turned on by ExecuteSelectingDateCommand,
        /// which picks the matching picker. The custom filter leaves all four off.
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
        /// Eleven selectable years, from five before to five after the year in which the view model
        /// is built. ExecuteSelectingDateCommand may grow the list when the selected year falls
        /// outside it.
        /// </summary>
        List<int> yearsToSelect = new List<int>() { (DateTime.Today.Year - 5), (DateTime.Today.Year - 4), (DateTime.Today.Year - 3), (DateTime.Today.Year - 2), (DateTime.Today.Year - 1), DateTime.Today.Year, (DateTime.Today.Year + 1), (DateTime.Today.Year + 2), (DateTime.Today.Year + 3), (DateTime.Today.Year + 4), (DateTime.Today.Year + 5) };
        public List<int> YearsToSelect
        {
            get => yearsToSelect;
            set
            {
                SetProperty(ref yearsToSelect, value);
            }
        }

        /// <summary>
        /// An index into YearsToSelect, not a year. For a list that starts five years back, index 5
        /// is the current year; ExecuteAcceptSelectingDateCommand maps it back with ElementAt.
        /// </summary>
        public int SelectedYear
        {
            get => selectedYear;
            set
            {
                SetProperty(ref selectedYear, value);
            }
        }

        /// <summary>
        /// One row per user in users. LoadData replaces the whole collection, and MoreInfo replaces
        /// single rows to refresh them.
        /// </summary>
        public ObservableCollection<ItemsDTO> Items
        {
            get => items;
            set
            {
                SetProperty(ref items, value);
            }
        }

        public Command SelectFilterCommand { get; set; }
        public Command PrevNextIntervalCommand { get; set; }
        public Command MoreInfoCommand { get; set; }
        public Command AcceptSelectCommand { get; set; }
        public Command CancelSelectCommand { get; set; }
        public Command SelectingDateCommand { get; set; }
        public Command AcceptSelectingDateCommand { get; set; }
        public Command CancelSelectingDateCommand { get; set; }
        public Command OnAppearingCommand { get; set; }

        /// <summary>
        /// Dependencies handed to the constructor and kept for the life of the view model;
        /// myProjectsBL supplies the work intervals and usersBL the full user list.
        /// </summary>
        MessagingService messagingService;
        UsersBL usersBL;
        LicencesBL licencesBL;
        MyProjectsBL myProjectsBL;

        /// <summary>
        /// users is the list the screen currently shows. usersCopy keeps the full list from
        /// LoadUsers, so a new selection can be rebuilt from it without fetching again.
        /// </summary>
        List<User> users;
        List<User> usersCopy;

        /// <summary>
        /// Inclusive bounds passed to the work-interval query. selectedDate is the anchor date from
        /// which each filter derives them.
        /// </summary>
        DateTime selectedDateStart;
        DateTime selectedDateEnd;
        DateTime selectedDate;
        DateTime selectingDate;
        bool selectingDateVisible;

        bool selectCustom;
        DateTime fromDate;
        DateTime toDate;

        /// <summary>
        /// Values passed as the SelectFilterCommand parameter. The same values drive every switch
        /// in this class.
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
        /// TypeFilter is the filter applied last by Change_Filter. typefilterBackup is the last
        /// non-custom filter chosen through SelectFilterCommand and starts as day;
        /// ExecuteCancelSelectCommand restores it.
        /// </summary>
        TypeFilterEnum TypeFilter;
        TypeFilterEnum typefilterBackup;
        /// <summary>
        /// Decided when a custom range is accepted: CustomMonth when both ends have the same Month
        /// value, otherwise CustomYear. MoreInfo reads it.
        /// </summary>
        public enum TypeFilterCustomEnum
        {
            CustomYear = 0,
            CustomMonth = 1,
        }
        TypeFilterCustomEnum TypeFilterCustom;

        bool prevTXTVisible;
        bool nextTXTVisible;
        string filterDateTXT;

        bool isVisibleDAY;
        bool isVisibleWEEK;
        bool isVisibleMONTH;
        bool isVisibleYEAR;
        int selectedYear;

        ObservableCollection<ItemsDTO> items;

        /// <summary>
        /// Every dependency is optional and defaults to null; the command handlers and loaders use
        /// them directly.
        /// </summary>
        public MyCalendarProjectsViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, LicencesBL _licencesBL = null, MyProjectsBL _myProjectsBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            licencesBL = _licencesBL;
            myProjectsBL = _myProjectsBL;

            // Runs when the page appears to apply the current filter and publish the user
            // selection list.
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand());

            // Every command except OnAppearingCommand takes the CanExecute predicate, so it is
            // disabled while another handler runs.
            AcceptSelectingDateCommand = new Command(async () => await ExecuteAcceptSelectingDateCommand(), () => CanExecute);
            CancelSelectingDateCommand = new Command(async () => await ExecuteCancelSelectingDateCommand(), () => CanExecute);
            SelectingDateCommand = new Command(async () => await ExecuteSelectingDateCommand(), () => CanExecute);
            AcceptSelectCommand = new Command(async () => await ExecuteAcceptSelectCommand(), () => CanExecute);
            CancelSelectCommand = new Command(async () => await ExecuteCancelSelectCommand(), () => CanExecute);
            // The generic commands take their argument from the binding's CommandParameter: a
            // filter value, the string "Prev" or "Next", or the row that was tapped.
            SelectFilterCommand = new Command<TypeFilterEnum>(async (TypeFilterEnum typefilter) => await ExecuteSelectFilterCommand(typefilter), (TypeFilterEnum typefilter) => CanExecute);
            PrevNextIntervalCommand = new Command<string>(async (string typeclick) => await ExecutePrevNextIntervalCommand(typeclick), (string typeclick) => CanExecute);
            MoreInfoCommand = new Command<ItemsDTO>(async (ItemsDTO item) => await ExecuteMoreInfoCommand(item), (ItemsDTO item) => CanExecute);

            // Starts on the day filter, covering today from 00:00:00 to 23:59:59.
            selectedDateStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 0, 0, 0);
            selectedDateEnd = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 23, 59, 59);
            selectedDate = DateTime.Today;
            TypeFilter = TypeFilterEnum.day;

            // Unsubscribing first keeps this instance from holding two "SelectedUsers" handlers,
            // which would load the data twice for one message.
            MessagingCenter.Unsubscribe<MultiSelectEmployeesViewModel, List<MultiSelectUserItem>>(this, "SelectedUsers");
            MessagingCenter.Subscribe<MultiSelectEmployeesViewModel, List<MultiSelectUserItem>>(this, "SelectedUsers", async (sender, usersSelected) =>
            {
                await LoadAfterSelectUsers(usersSelected);
            });
        }

        /// <summary>
        /// Rebuilds users from the full list, keeping each user the picker did not mark as
        /// unselected, then reloads the rows. Users missing from usersSelected stay visible.
        /// </summary>
        async Task LoadAfterSelectUsers(List<MultiSelectUserItem> usersSelected)
        {
            try
            {
                CanExecute = false;

                // The full list may not exist yet when the message comes before the first load;
                // LoadUsers fills both users and usersCopy.
                if (usersCopy == null)
                {
                    await LoadUsers();
                }
                // Copies usersCopy, so removing from users never shrinks the full list that later
                // selections start from.
                users = usersCopy.ToList();
                foreach (var item in usersSelected)
                {
                    User user = users.FirstOrDefault(f => f.Id == item.UserId);
                    if (user != null)
                    {
                        // Only entries with IsSelected false remove a user; an entry whose UserId
                        // is not in the list is skipped.
                        if (!item.IsSelected)
                            users.Remove(user);
                    }
                }
                await LoadData();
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
        /// Applies the current filter, which loads users and rows on the first call, then sends the
        /// user selection list over "UsersList". Each entry is marked selected when that user is in
        /// the filtered users list.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;
                using (var progress = UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    // Runs before the usersCopy check, because LoadData inside Change_Filter loads
                    // users when none are loaded yet.
                    await Change_Filter(TypeFilter);

                    if (usersCopy == null)
                    {
                        await LoadUsers();
                        usersCopy = users.ToList();
                    }
                    // Each entry's IsSelected reflects the current filter. With five users loaded
                    // and two removed by an earlier selection, three entries are sent as selected
                    // and two as unselected.
                    List<MultiSelectUserItem> usersSelect = new List<MultiSelectUserItem>();
                    foreach (var item in usersCopy)
                    {
                        usersSelect.Add(new MultiSelectUserItem
                        {
                            UserId = item.Id,
                            Name = item.Name,
                            IsSelected = (users.FindIndex(f => f.Id == item.Id) != -1) ? true : false,
                        });
                    }
                    MessagingCenter.Send<object, List<MultiSelectUserItem>>(this, "UsersList", usersSelect);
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
        /// Fills users by role and copies it into usersCopy. Exceptions are rethrown to the calling
        /// command, which shows them.
        /// </summary>
        private async Task LoadUsers()
        {
            try
            {
                // Managers and team leaders get every user from usersBL; employees, and any other
                // role, see only the logged-in user.
                switch (SessionData.LoggedUser.Role)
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
                // Resets the full list to the freshly loaded users, which replaces any earlier
                // usersCopy.
                usersCopy = users.ToList();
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
        /// Opens the date picker for the active filter, seeding it from selectedDate. The filter
        /// and the interval stay unchanged until the picker is accepted.
        /// </summary>
        private async Task ExecuteSelectingDateCommand()
        {
            try
            {
                CanExecute = false;
                using (var progress = UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    // Clears all four flags first, so only the one chosen below is on.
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
                        // The year picker binds to an index. A selected year outside the list, as
                        // after pressing Next more than five years ahead, is added and the list
                        // re-sorted, so FindIndex never returns -1.
                        case TypeFilterEnum.year:
                            IsVisibleYEAR = true;
                            if (!YearsToSelect.Contains(selectedDate.Year))
                            {
                                YearsToSelect = YearsToSelect.Concat(new[] { selectedDate.Year }).OrderBy(o => o).ToList();
                            }
                            SelectedYear = YearsToSelect.FindIndex(f => f == selectedDate.Year);
                            break;
                        // Custom has no picker here. Its range is edited through SelectCustom.
                        case TypeFilterEnum.custom:
                            break;
                        default:
                            break;
                    }
                    // Shown for every filter, custom included.
                    SelectingDateVisible = true;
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
        /// Computes the interval for the chosen filter around selectedDate, records it as the
        /// backup, and applies it. For custom it only opens the range picker; the filter changes on
        /// accept.
        /// </summary>
        private async Task ExecuteSelectFilterCommand(TypeFilterEnum typefilter)
        {
            try
            {
                CanExecute = false;
                using (var progress = UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    switch (typefilter)
                    {
                        // Day covers selectedDate from 00:00:00 to 23:59:59.
                        case TypeFilterEnum.day:
                            typefilterBackup = TypeFilterEnum.day;

                            selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, 0, 0, 0);
                            selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, 23, 59, 59);
                            break;
                        case TypeFilterEnum.week:
                            typefilterBackup = TypeFilterEnum.week;

                            // Week starts on the date DateUtils.StartOfWeek returns for Monday and
                            // ends six days later at 23:59:59, so a Wednesday anchor yields Monday
                            // to Sunday of that week.
                            selectedDateStart = new DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Year, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Month, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).Day, 0, 0, 0);
                            selectedDateEnd = new DateTime(DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Year, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Month, DateUtils.StartOfWeek(selectedDate, DayOfWeek.Monday).AddDays(6).Day, 23, 59, 59);
                            break;
                        case TypeFilterEnum.month:
                            typefilterBackup = TypeFilterEnum.month;

                            // Month runs from the 1st to DaysInMonth of the anchor's month, such
                            // as the 28th or 29th for February.
                            selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, 1, 0, 0, 0);
                            selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);
                            break;
                        case TypeFilterEnum.year:
                            typefilterBackup = TypeFilterEnum.year;

                            selectedDateStart = new DateTime(selectedDate.Year, 1, 1, 0, 0, 0);
                            selectedDateEnd = new DateTime(selectedDate.Year, 12, 31, 23, 59, 59);
                            break;
                        // Resets the picker to today and shows it. typefilterBackup is not
                        // changed, so ExecuteCancelSelectCommand can return to the last real
                        // filter.
                        case TypeFilterEnum.custom:
                            FromDate = DateTime.Today;
                            ToDate = DateTime.Today;

                            SelectCustom = true;
                            break;
                        default:
                            break;
                    }
                    // Custom is applied by ExecuteAcceptSelectCommand once a range is chosen, so
                    // nothing reloads here.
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
        /// Moves the active interval one step back for "Prev" or forward for "Next" and reloads.
        /// Any other string, or the custom filter, does nothing.
        /// </summary>
        async Task ExecutePrevNextIntervalCommand(string typeclick)
        {
            try
            {
                CanExecute = false;
                using (var progress = UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    if (typeclick == "Prev")
                    {
                        switch (TypeFilter)
                        {
                            // Day and week shift the anchor and both bounds by the same amount,
                            // which keeps the week aligned Monday to Sunday.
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
                            // Months differ in length, so the target month is computed and the day
                            // clamped: back from a 31st of March lands on the last day of
                            // February; back from January wraps to December of the previous year.
                            case TypeFilterEnum.month:
                                var yearToCheck = (selectedDate.Month == 1) ? selectedDate.Year - 1 : selectedDate.Year;
                                var monthToCheck = (selectedDate.Month == 1) ? 12 : selectedDate.Month - 1;
                                // Keeps the anchor's day when the target month is long enough,
                                // else uses that month's last day, so the DateTime constructor
                                // never gets an invalid day.
                                var dayToCheck = (DateTime.DaysInMonth(yearToCheck, monthToCheck) < selectedDate.Day) ? DateTime.DaysInMonth(yearToCheck, monthToCheck) : selectedDate.Day;

                                selectedDate = new DateTime(yearToCheck, monthToCheck, dayToCheck);
                                selectedDateStart = new DateTime(selectedDate.Year, selectedDate.Month, 1, 0, 0, 0);
                                selectedDateEnd = new DateTime(selectedDate.Year, selectedDate.Month, DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month), 23, 59, 59);

                                await Change_Filter(TypeFilterEnum.month);
                                break;
                            // AddYears keeps 1 January and 31 December valid for the bounds; a 29
                            // February anchor becomes 28 February in a non-leap year.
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
                    // Mirror of the "Prev" branch; forward from December wraps to January of the
                    // next year.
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
                                var yearToCheck = (selectedDate.Month == 12) ? selectedDate.Year + 1 : selectedDate.Year;
                                var monthToCheck = (selectedDate.Month == 12) ? 1 : selectedDate.Month + 1;
                                // Forward from a 31st of January gives the last day of February,
                                // 28 or 29 depending on the year.
                                var dayToCheck = (DateTime.DaysInMonth(yearToCheck, monthToCheck) < selectedDate.Day) ? DateTime.DaysInMonth(yearToCheck, monthToCheck) : selectedDate.Day;

                                selectedDate = new DateTime(yearToCheck, monthToCheck, dayToCheck);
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
        /// Hides the picker, copies the picked value into selectedDate, recomputes the bounds for
        /// the active filter, and reapplies the filter so rows reload for the new interval.
        /// </summary>
        private async Task ExecuteAcceptSelectingDateCommand()
        {
            try
            {
                CanExecute = false;
                using (var progress = UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    // Hidden before reloading, so the picker closes even when the load fails.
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
                            // The year picker yields an index, mapped back to a year with
                            // ElementAt; the anchor becomes 1 January of that year.
                            selectedDate = new DateTime(yearsToSelect.ElementAt(SelectedYear), 1, 1, 0, 0, 0);

                            selectedDateStart = new DateTime(selectedDate.Year, 1, 1, 0, 0, 0);
                            selectedDateEnd = new DateTime(selectedDate.Year, 12, 31, 23, 59, 59);
                            break;
                        case TypeFilterEnum.custom:
                            break;
                        default:
                            break;
                    }
                    // Called for every filter; custom gets no new bounds here and only reloads its
                    // existing range.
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
        /// Closes the picker without touching SelectingDate's effect on the interval. The bound
        /// value is reseeded the next time the picker opens.
        /// </summary>
        private async Task ExecuteCancelSelectingDateCommand()
        {
            try
            {
                CanExecute = false;
                using (var progress = UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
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
        /// Applies the custom range. The interval runs from FromDate 00:00:00 to ToDate 23:59:59,
        /// and selectedDate becomes FromDate.
        /// </summary>
        private async Task ExecuteAcceptSelectCommand()
        {
            try
            {
                CanExecute = false;
                using (var progress = UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    SelectCustom = false;

                    selectedDate = FromDate;

                    selectedDateStart = new DateTime(FromDate.Year, FromDate.Month, FromDate.Day, 0, 0, 0);
                    selectedDateEnd = new DateTime(ToDate.Year, ToDate.Month, ToDate.Day, 23, 59, 59);
                    // Only the Month values are compared. MoreInfo uses the result, and both
                    // choices end in the grouped summary.
                    if (FromDate.Month == ToDate.Month)
                    {
                        TypeFilterCustom = TypeFilterCustomEnum.CustomMonth;
                    }
                    else
                    {
                        TypeFilterCustom = TypeFilterCustomEnum.CustomYear;
                    }

                    // Set here because Change_Filter does not set a heading for custom. With a
                    // range from the 3rd to the 9th of a month, the text is "3 <month> <year> - 9
                    // <month> <year>".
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
        /// Closes the custom-range picker. When the custom filter is already active, it first
        /// re-runs ExecuteSelectFilterCommand with the last non-custom filter, recomputing that
        /// interval around selectedDate.
        /// </summary>
        private async Task ExecuteCancelSelectCommand()
        {
            try
            {
                CanExecute = false;
                // If custom was only being chosen, TypeFilter still holds the earlier filter,
                // whose data is already on screen, so only the picker is hidden.
                if (TypeFilter == TypeFilterEnum.custom)
                {
                    await ExecuteSelectFilterCommand(typefilterBackup);
                }
                SelectCustom = false;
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
        /// Makes typefilter the active filter, paints the tabs, sets the heading and reloads the
        /// rows. Callers must set selectedDate and the bounds before calling.
        /// </summary>
        async Task Change_Filter(TypeFilterEnum typefilter)
        {
            try
            {
                // Both arrows are reset to visible on every call; only the custom branch hides
                // them again.
                PrevTXTVisible = true;
                NextTXTVisible = true;

                // Assigned before LoadData, because MoreInfo picks its layout from TypeFilter
                // while rebuilding rows.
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
                        FilterDateTXT = this.selectedDate.ToString("D");

                        await LoadData();
                        break;
                    case TypeFilterEnum.week:
                        DayTextColor = Color.Gray;
                        WeekTextColor = Color.White;
                        MonthTextColor = Color.Gray;
                        YearTextColor = Color.Gray;
                        CustomTextColor = Color.Gray;

                        // Uses the start and end bounds, so it shows the Monday and Sunday of the
                        // week.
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
                    // No FilterDateTXT here; ExecuteAcceptSelectCommand sets the custom heading
                    // before calling.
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
        /// Rebuilds one collapsed row per user and re-expands, for the current interval, the rows
        /// that were expanded before. When none were, it expands the first row, so one user's
        /// details are always shown when any users exist.
        /// </summary>
        private async Task LoadData()
        {
            try
            {
                // Loads users on the first call from Change_Filter, before any user selection
                // exists.
                if (users == null)
                {
                    await LoadUsers();
                }

                // Snapshot of the old rows, taken before Items is replaced, so their expanded
                // state can be replayed.
                List<ItemsDTO> itemsCopy = new List<ItemsDTO>();
                if (Items != null)
                {
                    itemsCopy = Items.ToList();
                }

                // A new collection rather than Clear, so bindings see a single replacement of the
                // list.
                Items = new ObservableCollection<ItemsDTO>();
                foreach (User item in users)
                {
                    Items.Add(new ItemsDTO
                    {
                        UserPhoto = item.Replicated.PhotoInfo.UrlHiResPhoto,
                        UserId = item.Id,
                        UserName = item.Name,
                        IsVisible = false,
                        IsSelected = true
                    });
                }
                // On the first load there are no old rows. The new rows, all collapsed, stand in
                // for them, so the check below expands the first row.
                if (itemsCopy.Count == 0)
                {
                    itemsCopy = Items.ToList();
                }
                if (Items.Count > 0)
                {
                    foreach (var item in itemsCopy)
                    {
                        // MoreInfo toggles IsVisible. A new row starts collapsed, so this call
                        // expands it and loads its details for the new interval. Old rows whose
                        // user was removed are skipped.
                        ItemsDTO itemToSkipShow = Items.FirstOrDefault(f => f.UserId == item.UserId);
                        if (itemToSkipShow != null)
                        {
                            if (item.IsVisible)
                            {
                                await MoreInfo(itemToSkipShow);
                            }
                        }
                    }
                    // With users A, B and C where none was expanded, only A gets expanded.
                    if (itemsCopy.Where(w => w.IsVisible).Count() == 0)
                    {
                        await MoreInfo(Items[0]);
                    }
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
        /// Command handler for a row's expand/collapse button; wraps MoreInfo with the busy flag
        /// and the loading dialog.
        /// </summary>
        private async Task ExecuteMoreInfoCommand(ItemsDTO item)
        {
            try
            {
                CanExecute = false;
                using (var progress = UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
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
        /// Picks the row layout from TypeFilter: day gives a flat list of intervals; week, month
        /// and year give the grouped customer summary.
        /// </summary>
        async Task MoreInfo(ItemsDTO item)
        {
            try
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
                    // Both custom choices end in MoreInfoCommandWeek, since the month and year
                    // methods forward to it.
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
        /// Toggles the row. Expanding fetches the user's work intervals between the bounds and
        /// lists each as a line with times, customer, project and task, plus a total. Collapsing
        /// clears the list and total.
        /// </summary>
        async Task MoreInfoCommandDay(ItemsDTO item)
        {
            try
            {
                // The day layout never uses the grouped summary, so it is cleared either way.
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
                    // Queried on every expand, so a re-expanded row always reflects the current
                    // bounds.
                    var workintervals = await myProjectsBL.GetWorkIntervalInAnyProjectSummaryStartDateBetweenAsync(item.UserId, selectedDateStart, selectedDateEnd);
                    foreach (var wi in workintervals.intervals)
                    {
                        // The day suffix appears only when an interval spans at least 24 hours:
                        // 22:00 to 23:30 of the next day gives "22:00 - 23:30(1d)", followed by
                        // the customer label and name.
                        item.Projects.Add(new ProjectsDTO
                        {
                            TaskTypeImage = ((ETaskType?)wi.taskType).GetImageFile(),
                            TimeAndCustomer = wi.startDate.ToString("HH:mm") + " - " + wi.endDate.ToString("HH:mm") + ((wi.endDate - wi.startDate).Days == 0 ? "" : "(" + ((wi.endDate - wi.startDate).Days).ToString() + "d)") + " - " + AppResources.MyCalendarProjectsPage_Customer + wi.myCustomerName,
                            ProjectAndTask = AppResources.MyCalendarProjectsPage_Project + wi.projectName + ", " + AppResources.MyCalendarProjectsPage_Task + ((ETaskType?)wi.taskType).ToFriendlyString()
                        });
                        SecondsInProjects = SecondsInProjects + wi.durationInSeconds;
                    }
                    // With no intervals, Projects is set back to null rather than left as an empty
                    // list.
                    if (workintervals.intervals.Count == 0)
                    {
                        item.Projects = null;
                    }
                    // The total line is hidden when the summed seconds are zero. The text is still
                    // set: 5400 seconds gives "1h30m00s" after the label.
                    item.SummaryVisible = (SecondsInProjects == 0) ? false : true;
                    item.TotalTimeInProjectsTXT = AppResources.MyCalendarProjectsPage_TotalTimeProjects + GetDHMS(SecondsInProjects);
                }

                // Replacing the entry in the ObservableCollection raises a replace notification,
                // so the row redraws. ItemsDTO raises no property-change notices itself. The row's
                // UserId must already be in Items, or IndexOf gives -1 and the assignment throws.
                ItemsDTO itemToChangeVisibility = Items.FirstOrDefault(f => f.UserId == item.UserId);
                Items[Items.IndexOf(itemToChangeVisibility)] = item;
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
        /// Toggles the row. Expanding builds a three-level summary (customer, then project, then
        /// task type) with the total time at each level from the user's intervals between the
        /// bounds.
        /// </summary>
        async Task MoreInfoCommandWeek(ItemsDTO item)
        {
            try
            {
                // The grouped layout never uses the flat day list, so it is cleared either way.
                item.Projects = null;
                item.ProjectsVisible = false;

                item.IsVisible = !item.IsVisible;
                item.SummaryVisible = false;

                // TotalTimeInProjectsTXT and SummaryVisible stay empty in this layout; totals live
                // inside CustomerSummary.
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

                    var workintervals = await myProjectsBL.GetWorkIntervalInAnyProjectSummaryStartDateBetweenAsync(item.UserId, selectedDateStart, selectedDateEnd);
                    string CustomerTemp = "";
                    string ProjectTemp = "";
                    string TaskTypeTemp = "";
                    ETaskType? TaskTypeImageTemp = null;
                    List<ProjectSummaryDTO> projectsum = new List<ProjectSummaryDTO>();
                    List<TaskTypeSummaryDTO> tasksum = new List<TaskTypeSummaryDTO>();
                    long SecondsInCustomer = 0;
                    long SecondsInProjects = 0;
                    long SecondsInTasks = 0;
                    // The single pass below groups by spotting changes between neighbours, so
                    // equal customers, projects and tasks must be adjacent; this sort guarantees
                    // it.
                    workintervals.intervals = workintervals.intervals.OrderBy(o => o.myCustomerName).ThenBy(o => o.projectName).ThenBy(o => o.taskType).ToList();

                    foreach (var wi in workintervals.intervals)
                    {
                        // A new task group starts when the task type, project or customer changes.
                        // Checking task first means the finished task total is already in tasksum
                        // when the project group closes below.
                        if (TaskTypeTemp == "" || TaskTypeTemp != ((ETaskType?)wi.taskType).ToFriendlyString() || ProjectTemp != wi.projectName || CustomerTemp != wi.myCustomerName)
                        {
                            // Flushes the finished task group. Example: sorted intervals
                            // (A,P1,T1,3600), (A,P1,T2,1800), (A,P2,T1,600): the second interval
                            // flushes T1 as "1h00m00s"; the third flushes T2 as "0h30m00s", then
                            // closes project P1 at 5400 seconds.
                            if (TaskTypeTemp != "")
                            {
                                tasksum.Add(new TaskTypeSummaryDTO
                                {
                                    TaskTypeImage = TaskTypeImageTemp.GetImageFile(),
                                    TaskType = TaskTypeTemp,
                                    TotalTime = GetDHMS(SecondsInTasks)
                                });
                            }
                            TaskTypeImageTemp = wi.taskType;
                            TaskTypeTemp = ((ETaskType?)wi.taskType).ToFriendlyString();
                            SecondsInTasks = 0;
                        }

                        // A new project group starts on a change of project or customer. A
                        // customer change also closes the current project, so no project spans two
                        // customers.
                        if (ProjectTemp == "" || ProjectTemp != wi.projectName || CustomerTemp != wi.myCustomerName)
                        {
                            // The finished project takes the current tasksum, which a fresh list
                            // then replaces, so earlier groups keep their own lists.
                            if (ProjectTemp != "")
                            {
                                projectsum.Add(new ProjectSummaryDTO
                                {
                                    Project = ProjectTemp,
                                    TotalTime = GetDHMS(SecondsInProjects),
                                    TaskTypeSummary = tasksum
                                });
                            }
                            ProjectTemp = wi.projectName;
                            SecondsInProjects = 0;
                            SecondsInTasks = 0;
                            tasksum = new List<TaskTypeSummaryDTO>();
                        }

                        // The customer closes last, after its final project has been added to
                        // projectsum.
                        if (CustomerTemp == "" || CustomerTemp != wi.myCustomerName)
                        {
                            if (CustomerTemp != "")
                            {
                                item.CustomerSummary.Add(new CustomerSummaryDTO
                                {
                                    Customer = CustomerTemp,
                                    TotalTime = GetDHMS(SecondsInCustomer),
                                    ProjectSummary = projectsum
                                });
                            }
                            CustomerTemp = wi.myCustomerName;
                            SecondsInCustomer = 0;
                            SecondsInProjects = 0;
                            SecondsInTasks = 0;
                            projectsum = new List<ProjectSummaryDTO>();
                        }

                        // Each interval adds to all three running totals after any resets above.
                        // In the example, customer A reaches 6000 seconds, shown as "1h40m00s".
                        SecondsInCustomer = SecondsInCustomer + wi.durationInSeconds;
                        SecondsInProjects = SecondsInProjects + wi.durationInSeconds;
                        SecondsInTasks = SecondsInTasks + wi.durationInSeconds;
                    }
                    // The loop only flushes a group when the next one starts, so the last task,
                    // project and customer are closed here. With no intervals, there is nothing to
                    // close and the summary is set to null.
                    if (workintervals.intervals.Count == 0)
                    {
                        item.CustomerSummary = null;
                    }
                    else
                    {
                        tasksum.Add(new TaskTypeSummaryDTO
                        {
                            TaskTypeImage = TaskTypeImageTemp.GetImageFile(),
                            TaskType = TaskTypeTemp,
                            TotalTime = GetDHMS(SecondsInTasks)
                        });
                        projectsum.Add(new ProjectSummaryDTO
                        {
                            Project = ProjectTemp,
                            TotalTime = GetDHMS(SecondsInProjects),
                            TaskTypeSummary = tasksum
                        });
                        item.CustomerSummary.Add(new CustomerSummaryDTO
                        {
                            Customer = CustomerTemp,
                            TotalTime = GetDHMS(SecondsInCustomer),
                            ProjectSummary = projectsum
                        });
                    }
                }

                // Same row replacement as in the day layout; the row's UserId must be in Items.
                ItemsDTO itemToChangeVisibility = Items.FirstOrDefault(f => f.UserId == item.UserId);
                Items[Items.IndexOf(itemToChangeVisibility)] = item;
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
        /// Month, year and custom ranges share the weekly layout; only the bounds differ.
        /// </summary>
        async Task MoreInfoCommandMonth(ItemsDTO item)
        {
            await MoreInfoCommandWeek(item);
        }
        async Task MoreInfoCommandYear(ItemsDTO item)
        {
            await MoreInfoCommandWeek(item);
        }

        /// <summary>
        /// Formats the range from both bounds, so week and custom headings show their exact first
        /// and last days.
        /// </summary>
        string GetWeekIntervalTXT()
        {
            return selectedDateStart.ToString("d MMM yyyy") + " - " + selectedDateEnd.ToString("d MMM yyyy");
        }
        /// <summary>
        /// Month name from the EMonths friendly text, then the year.
        /// </summary>
        string GetMonthTXT()
        {
            return ((EMonths)selectedDate.Month).ToFriendlyString() + " - " + selectedDate.Year;
        }
        /// <summary>
        /// Renders seconds as hours, minutes and seconds, with full days folded into hours: 90061
        /// seconds is 1 day 1:01:01, shown as "25h01m01s".
        /// </summary>
        string GetDHMS(long seconds)
        {
            var timeSpan = TimeSpan.FromSeconds(seconds);
            return string.Format("{0:0}h{1:00}m{2:00}s", timeSpan.Days * 24 + timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        }

        /// <summary>
        /// One user's row. Expand state and detail lists are changed in place, and the row is
        /// swapped back into Items to refresh the view.
        /// </summary>
        public class ItemsDTO
        {
            public string UserPhoto { get; set; }
            public long UserId { get; set; }
            public string UserName { get; set; }
            public bool IsVisible { get; set; }
            public bool IsSelected { get; set; }
            /// <summary>
            /// "-" when the row is expanded and "+" when collapsed. It is computed from IsVisible,
            /// so it updates when the row is replaced.
            /// </summary>
            public string MoreInfoBtnTXT
            {
                get
                {
                    if (IsVisible)
                        return "-";
                    else
                        return "+";
                }
            }

            public bool ProjectsVisible { get; set; }
            /// <summary>
            /// Flat list used by the day filter; null when collapsed or when the day has no
            /// intervals.
            /// </summary>
            public List<ProjectsDTO> Projects { get; set; }

            public string TotalTimeInProjectsTXT { get; set; }

            public bool SummaryVisible { get; set; }

            public bool CustomerSummaryVisible { get; set; }
            /// <summary>
            /// Grouped summary used by all other filters; null when collapsed or when the range has
            /// no intervals.
            /// </summary>
            public List<CustomerSummaryDTO> CustomerSummary { get; set; }
        }
        /// <summary>
        /// One line of the day list, with the task icon file, a time-and-customer text, and a
        /// project-and-task text.
        /// </summary>
        public class ProjectsDTO
        {
            public string TaskTypeImage { get; set; }
            public string TimeAndCustomer { get; set; }
            public string ProjectAndTask { get; set; }
        }
        /// <summary>
        /// Top level of the grouped summary. TotalTime is the formatted sum of every interval for
        /// this customer.
        /// </summary>
        public class CustomerSummaryDTO
        {
            public string Customer { get; set; }
            public string TotalTime { get; set; }
            public List<ProjectSummaryDTO> ProjectSummary { get; set; }
        }
        /// <summary>
        /// Middle level, with the project's formatted total and its task-type breakdown.
        /// </summary>
        public class ProjectSummaryDTO
        {
            public string Project { get; set; }
            public string TotalTime { get; set; }
            public List<TaskTypeSummaryDTO> TaskTypeSummary { get; set; }
        }
        public class TaskTypeSummaryDTO
        {
            public string TaskTypeImage { get; set; }
            public string TaskType { get; set; }
            public string TotalTime { get; set; }
        }
    }
}
