/*
 * Edits a single work leave, or creates one when WorkLeave is null. When the page appears, it
 * loads the enabled users and either fills every field from the existing leave or sets defaults
 * for a new one. Save validates the entries, converts the days/hours and minutes text into
 * seconds, collects the selected users' Ids, and inserts or updates through WorkLeavesBL before
 * popping the page. Choosing a time unit retitles the amount field and shows the minutes field
 * only for hours. All commands share the CanExecute flag and route RentariaException to a message
 * and other errors to a warning.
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
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class WorkLeavesViewModel : BaseViewModel
    {
        MessagingService messagingService;
        UsersBL usersBL;
        WorkLeavesBL workLeavesBL;

        /// <summary>
        /// Null means a new leave. Save fills in a new instance, and OnAppearing uses the same test
        /// to pick edit mode.
        /// </summary>
        public WorkLeave WorkLeave { get; set; }

        private bool canExecute = true;

        public INavigation Navigation { get; set; }

        public Action NameFocus { get; set; }

        /// <summary>
        /// Re-evaluates the appearing, save and delete commands, so their controls are disabled
        /// together while any of them runs.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                SaveCommand.ChangeCanExecute();
                DeleteCommand.ChangeCanExecute();
            }
        }

        private string nameEntry;

        /// <summary>
        /// The page must assign this before OnAppearing runs in edit mode, because it is invoked
        /// without a null check.
        /// </summary>
        public Action ShowDeleteToolbar { get; set; }

        public string NameEntry
        {
            get { return nameEntry; }
            set
            {
                SetProperty(ref nameEntry, value);
            }
        }

        private string descriptionEntry;

        public string DescriptionEntry
        {
            get { return descriptionEntry; }
            set
            {
                SetProperty(ref descriptionEntry, value);
            }
        }

        private bool isPaidSwitch;

        public bool IsPaidSwitch
        {
            get { return isPaidSwitch; }
            set
            {
                SetProperty(ref isPaidSwitch, value);
            }
        }

        private bool isPaidEnable;

        public bool IsPaidEnable
        {
            get { return isPaidEnable; }
            set
            {
                SetProperty(ref isPaidEnable, value);
            }
        }

        private bool employeeCanEditSwitch;

        public bool EmployeeCanEditSwitch
        {
            get { return employeeCanEditSwitch; }
            set
            {
                SetProperty(ref employeeCanEditSwitch, value);
            }
        }

        private bool canBeApprovedByOneApproverSwitch;

        public bool CanBeApprovedByOneApproverSwitch
        {
            get { return canBeApprovedByOneApproverSwitch; }
            set
            {
                SetProperty(ref canBeApprovedByOneApproverSwitch, value);
            }
        }

        List<string> timeUnitsItemsSource;

        public List<string> TimeUnitsItemsSource
        {
            get { return timeUnitsItemsSource; }
            set
            {
                SetProperty(ref timeUnitsItemsSource, value);
            }
        }

        string timeUnitsSelectedItem;

        /// <summary>
        /// Holds one of the two localised titles placed in TimeUnitsItemsSource. Other methods
        /// compare it by value against those exact strings to decide between hours and days.
        /// </summary>
        public string TimeUnitsSelectedItem
        {
            get { return timeUnitsSelectedItem; }
            set
            {
                SetProperty(ref timeUnitsSelectedItem, value);
                // Changing the unit updates the amount title and minutes visibility at once; a
                // null or empty selection leaves both unchanged.
                if (!string.IsNullOrEmpty(value))
                    ChangeTimeUnits();
            }
        }

        private bool timeUnitsIsEnable;

        public bool TimeUnitsIsEnable
        {
            get { return timeUnitsIsEnable; }
            set
            {
                SetProperty(ref timeUnitsIsEnable, value);
            }
        }

        private string daysHoursEntry;

        public string DaysHoursEntry
        {
            get { return daysHoursEntry; }
            set
            {
                SetProperty(ref daysHoursEntry, value);
            }
        }

        private string daysHoursTitle;

        public string DaysHoursTitle
        {
            get { return daysHoursTitle; }
            set
            {
                SetProperty(ref daysHoursTitle, value);
            }
        }

        private string minutesEntry;

        public string MinutesEntry
        {
            get { return minutesEntry; }
            set
            {
                SetProperty(ref minutesEntry, value);
            }
        }

        private bool minutesIsVisible;

        public bool MinutesIsVisible
        {
            get { return minutesIsVisible; }
            set
            {
                SetProperty(ref minutesIsVisible, value);
            }
        }

        ObservableCollection<User> workleavesUsers;

        public ObservableCollection<User> WorkleavesUsers
        {
            get { return workleavesUsers; }
            set
            {
                SetProperty(ref workleavesUsers, value);
            }
        }

        /// <summary>
        /// The selected User objects typed as object. Save converts them to Ids through
        /// WorkleavesUsersList, so each element must be a User.
        /// </summary>
        ObservableCollection<object> selectedWorkleavesUsers;

        public ObservableCollection<object> SelectedWorkleavesUsers
        {
            get { return selectedWorkleavesUsers; }
            set
            {
                SetProperty(ref selectedWorkleavesUsers, value);
            }
        }

        /// <summary>
        /// OnAppearing assigns a List&lt;int&gt; of positions in WorkleavesUsers to preselect a
        /// leave's requesters.
        /// </summary>
        object selectedIndicesWorkleavesUsers;

        public object SelectedIndicesWorkleavesUsers
        {
            get { return selectedIndicesWorkleavesUsers; }
            set
            {
                SetProperty(ref selectedIndicesWorkleavesUsers, value);
            }
        }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command SaveCommand { get; }
        public Command DeleteCommand { get; }

        /// <summary>
        /// All three services default to null and are used without checks, so the creator must
        /// supply them.
        /// </summary>
        public WorkLeavesViewModel(MessagingService _messagingService = null, WorkLeavesBL _workLeavesBL = null, UsersBL _usersBL = null)
        {
            messagingService = _messagingService;
            workLeavesBL = _workLeavesBL;
            usersBL = _usersBL;

            Title = AppResources.WorkLeavesEditPage_Title;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            SaveCommand = new Command(async () => await ExecuteSaveCommand(), () => CanExecute);
            DeleteCommand = new Command(async () => await ExecuteDeleteCommand(), () => CanExecute);
        }

        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                // Hours comes first. TimeInSeconds and the save logic match these exact resource
                // strings, so a different label would fall through to the days branch in the save
                // logic and to the hours arithmetic in TimeInSeconds.
                TimeUnitsItemsSource = new List<string>()
                {
                    AppResources.DateUtils_HoursTitle,
                    AppResources.DateUtils_DaysTitle
                };

                var workleavesUsers = await usersBL.GetAllAsync();
                // Only users whose Disabled flag is false can be offered and selected. The local
                // list shadows the field and is reused below for index lookups.
                workleavesUsers = workleavesUsers.Where(w => w.Disabled == false).ToList();
                WorkleavesUsers = new ObservableCollection<User>(workleavesUsers);

                // Edit mode: the paid flag and time unit are locked, so only new leaves can choose
                // them.
                if (WorkLeave != null)
                {
                    ShowDeleteToolbar.Invoke();

                    NameEntry = WorkLeave.Name;
                    DescriptionEntry = WorkLeave.Description;
                    IsPaidSwitch = WorkLeave.IsPaid;
                    IsPaidEnable = false;
                    EmployeeCanEditSwitch = WorkLeave.EmployeeCanEdit;
                    CanBeApprovedByOneApproverSwitch = WorkLeave.CanBeApprovedByOneApprover;
                    TimeUnitsIsEnable = false;
                    // Setting the unit here also runs ChangeTimeUnits through the property setter,
                    // so the amount title and minutes visibility follow the stored IsPerHours.
                    TimeUnitsSelectedItem = WorkLeave.IsPerHours ? AppResources.DateUtils_HoursTitle : AppResources.DateUtils_DaysTitle;
                    DaysHoursEntry = WorkLeave.DefaultTimeInDaysHours.ToString();
                    MinutesEntry = WorkLeave.DefaultTimeInMinutes.ToString();

                    var indices = new List<int>();

                    // Each stored requester Id is mapped to its position in the enabled-user list.
                    // Ids with no match, such as disabled users, are skipped. For example, Ids 7
                    // and 9 against a list [5, 7, 8] yield indices [1].
                    foreach (long userId in WorkLeave.RequesterUsersId)
                    {
                        var user = workleavesUsers.FirstOrDefault(f => f.Id == userId);

                        if (user != null)
                            indices.Add(workleavesUsers.IndexOf(user));
                    }

                    SelectedIndicesWorkleavesUsers = indices;

                    // Returning here skips the new-leave defaults below; the finally block still
                    // re-enables the commands.
                    return;
                }

                // New leave: hours is the default unit, and both the unit picker and the paid
                // switch stay editable.
                TimeUnitsSelectedItem = AppResources.DateUtils_HoursTitle;
                TimeUnitsIsEnable = true;
                IsPaidEnable = true;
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

        private async Task ExecuteSaveCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // The three validations run in order and stop at the first failure after
                    // showing a warning. The loading dialog closes when the using block exits on
                    // return.
                    if (String.IsNullOrEmpty(NameEntry))
                    {
                        await messagingService.ShowWarningAsync(AppResources.WorkLeavesEditPage_NameError);
                        return;
                    }

                    // A non-numeric amount is accepted only when EmployeeCanEditSwitch is on. In
                    // that case TimeInSeconds still rejects non-empty non-numeric text and treats
                    // empty text as 0.
                    if (!int.TryParse(DaysHoursEntry, out int daysHours) && !EmployeeCanEditSwitch)
                    {
                        await messagingService.ShowWarningAsync(AppResources.WorkLeavesEditPage_DaysHoursError);
                        return;
                    }

                    if (SelectedWorkleavesUsers == null || SelectedWorkleavesUsers.Count == 0)
                    {
                        await messagingService.ShowWarningAsync(AppResources.WorkLeavesEditPage_UsersError);
                        return;
                    }

                    // A fresh leave starts enabled, stamped with the local time as a 14-digit
                    // yyyyMMddHHmmss string and owned by the logged-in user's customer.
                    if (WorkLeave == null)
                    {
                        WorkLeave = new WorkLeave();
                        WorkLeave.Enabled = true;
                        WorkLeave.Created = DateTime.Now.ToString("yyyyMMddHHmmss");
                        WorkLeave.CustomerId = SessionData.LoggedUser.CustomerId;
                    }

                    WorkLeave.Name = NameEntry;
                    WorkLeave.Description = DescriptionEntry;
                    WorkLeave.IsPaid = IsPaidSwitch;
                    // True only when the selected title equals the hours resource string; any
                    // other value counts as days.
                    WorkLeave.IsPerHours = TimeUnitsSelectedItem == AppResources.DateUtils_HoursTitle ? true : false;
                    WorkLeave.EmployeeCanEdit = EmployeeCanEditSwitch;
                    // May throw RentariaException for bad amount or minutes text. That exception
                    // skips the insert or update and the pop, and is shown as a message by the
                    // outer catch.
                    WorkLeave.DefaultTimeInSeconds = TimeInSeconds();
                    WorkLeave.IsPaid = IsPaidSwitch;
                    WorkLeave.CanBeApprovedByOneApprover = CanBeApprovedByOneApproverSwitch;
                    WorkLeave.RequesterUsersId = WorkleavesUsersList(SelectedWorkleavesUsers);

                    // An Id of 0 means the leave has not been stored yet and is inserted; any
                    // other Id is updated.
                    if (WorkLeave.Id == 0)
                    {
                        await workLeavesBL.InsertWorkLeaveAsync(WorkLeave);
                    }
                    else
                    {
                        await workLeavesBL.UpdateWorkLeaveAsync(WorkLeave);
                    }

                    // The page is closed only after the insert or update succeeds; on failure the
                    // user stays on the page with the entries intact.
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

        private async Task ExecuteDeleteCommand()
        {
            try
            {
                CanExecute = false;

                // Uses the same confirmation texts as the list page's delete.
                var confirm = await UserDialogs.Instance.ConfirmAsync(AppResources.WorkLeavesListPage_DeleteConfirmation, AppResources.WorkLeavesListPage_DeleteConfirmationTitle, AppResources.Delete, AppResources.Cancel);

                if (confirm)
                {
                    using (UserDialogs.Instance.Loading(AppResources.Loading))
                    {
                        // A new, unsaved leave has no WorkLeave, so confirming does nothing and
                        // the page stays open.
                        if (WorkLeave != null)
                        {
                            await workLeavesBL.DeleteWorkLeaveAsync(WorkLeave.Id);
                            await Navigation.PopAsync();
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
        /// Called from the TimeUnitsSelectedItem setter without awaiting. The catch blocks report
        /// any error through MessagingService rather than letting it reach the setter.
        /// </summary>
        private async Task ChangeTimeUnits()
        {
            try
            {
                if (TimeUnitsSelectedItem == AppResources.DateUtils_HoursTitle)
                {
                    TimeUnitsState(true);
                    return;
                }
                TimeUnitsState(false);
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
        }


        /// <summary>
        /// True titles the amount field as hours and shows minutes; false titles it as days and
        /// hides minutes.
        /// </summary>
        private void TimeUnitsState(bool isPerHours)
        {
            try
            {
                if (isPerHours)
                {
                    DaysHoursTitle = AppResources.DateUtils_HoursTitle;
                    MinutesIsVisible = true;
                }
                else
                {
                    DaysHoursTitle = AppResources.DateUtils_DaysTitle;
                    MinutesIsVisible = false;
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
        /// Converts the amount and minutes text into seconds. Empty text counts as 0, and other
        /// unparsable text throws RentariaException with a warning tailored to the selected unit.
        /// Minutes must parse and be at most 59 unless the text is empty.
        /// </summary>
        private long TimeInSeconds()
        {
            try
            {
                long timeInSeconds = 0;

                if (!int.TryParse(DaysHoursEntry, out int daysHoursSeconds) && !String.IsNullOrEmpty(DaysHoursEntry))
                {
                    if (TimeUnitsSelectedItem == AppResources.DateUtils_DaysTitle)
                    {
                        throw new RentariaException(AppResources.WorkLeavesEditPage_DaysError, EMessageType.Warning);
                    }
                    else
                    {
                        throw new RentariaException(AppResources.WorkLeavesEditPage_HoursError, EMessageType.Warning);
                    }
                }
                // Minutes are validated even in days mode, although only the hours branch uses
                // them.
                if (!int.TryParse(MinutesEntry, out int minutesSeconds) || minutesSeconds > 59)
                {
                    if (!String.IsNullOrEmpty(MinutesEntry))
                    {
                        throw new RentariaException(AppResources.WorkLeavesEditPage_MinutesError, EMessageType.Warning);
                    }
                }
                if (TimeUnitsSelectedItem == AppResources.DateUtils_DaysTitle)
                {
                    // Days mode: for example, "3" gives 3 × 86400 = 259200 seconds, and minutes
                    // are ignored.
                    timeInSeconds = daysHoursSeconds * 86400;
                }
                else
                {
                    // Hours mode: for example, "2" hours and "30" minutes give 2 × 3600 + 30 × 60
                    // = 9000 seconds.
                    timeInSeconds = daysHoursSeconds * 3600;
                    timeInSeconds += minutesSeconds * 60;
                }
                return timeInSeconds;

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
        /// Turns the selected items into a list of User Ids in selection order. A null collection
        /// yields an empty list.
        /// </summary>
        private List<long> WorkleavesUsersList(ObservableCollection<object> workleavesUsers)
        {
            try
            {
                List<long> workleavesUserList = new List<long>();

                if (workleavesUsers != null)
                {
                    // The foreach casts each object to User, so any element of another type throws
                    // InvalidCastException, which is rethrown to the save handler.
                    foreach (User workleavesUser in workleavesUsers)
                    {
                        workleavesUserList.Add(workleavesUser.Id);
                    }
                }
                return workleavesUserList;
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
