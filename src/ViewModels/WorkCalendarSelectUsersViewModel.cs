/*
 * Lets the user pick which users are assigned to a work calendar, starting from a list of user ids
 * given by the caller. On appearing, it loads all users, puts enabled users before disabled ones,
 * marks the ones already chosen and drops chosen ids that no longer match a loaded user. Selecting
 * a row toggles that user in SelectedUsers; disabled users cannot be toggled. On save, any chosen
 * user who already has a different calendar is listed in a confirmation; if there are none or the
 * user proceeds, the ids are sent through MessagingCenter and the page is closed.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class WorkCalendarSelectUsersViewModel : BaseViewModel
    {
        #region Services

        private readonly MessagingService messagingService;
        private readonly UsersBL usersBL;
        private readonly WorkCalendarsBL workCalendarsBL;
        #endregion

        /// <summary>
        /// Placeholder token in the conflict message text that CheckData replaces with the
        /// comma-separated names.
        /// </summary>
        private const string EMPLOYEE = "%EMPLOYEE%";

        #region Properties

        List<User> users;
        List<UserToSelect> usersToSelect;
        private bool canExecute = true;
        private bool stackNoUsersIsVisible;
        private bool usersListIsVisible;
        private ObservableCollection<UserToSelect> usersListItemsSource;
        private UserToSelect usersListSelectedItem;

        public INavigation Navigation { get; set; }

        /// <summary>
        /// Ids of the chosen users; the caller may set it before the page appears, and a null value
        /// is replaced with an empty list.
        /// </summary>
        public List<long> SelectedUsers { get; set; }
        /// <summary>
        /// The calendar being edited, or null; CheckData does not count an assignment to this
        /// calendar as a conflict.
        /// </summary>
        public WorkCalendar WorkCalendar { get; set; }
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                // Refreshes only the two predicate-guarded commands; OnDisappearingCommand has no
                // predicate.
                SetProperty(ref canExecute, value);

                OnAppearingCommand.ChangeCanExecute();
                SaveCommand.ChangeCanExecute();
            }
        }
        public bool StackNoUsersIsVisible
        {
            get { return stackNoUsersIsVisible; }
            set { SetProperty(ref stackNoUsersIsVisible, value); }
        }
        public bool UsersListIsVisible
        {
            get { return usersListIsVisible; }
            set { SetProperty(ref usersListIsVisible, value); }
        }
        public ObservableCollection<UserToSelect> UsersListItemsSource
        {
            get { return usersListItemsSource; }
            set { SetProperty(ref usersListItemsSource, value); }
        }
        public UserToSelect UsersListSelectedItem
        {
            get { return usersListSelectedItem; }
            set
            {
                // Only a non-null selection starts a toggle, so when ChangeUser sets the selection
                // back to null, re-entering this setter does nothing more.
                SetProperty(ref usersListSelectedItem, value);
                if (value != null)
                    ChangeUser();
            }
        }


        #endregion

        #region Commands

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command SaveCommand { get; }


        #endregion

        public WorkCalendarSelectUsersViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, WorkCalendarsBL _workCalendarsBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            workCalendarsBL = _workCalendarsBL;

            Title = AppResources.WorkCalendarSelectPage_Title;
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => { return CanExecute; });
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            SaveCommand = new Command(async () => await ExecuteSaveCommand(), () => { return CanExecute; });
        }

        #region Private Methods

        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                // Ensures LoadUsers and ChangeUser can call Exists, Contains, Add and Remove
                // without a null list.
                if (SelectedUsers == null)
                    SelectedUsers = new List<long>();

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadUsers();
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
        private async Task ExecuteSaveCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    if (await CheckData())
                    {
                        MessagingCenter.Send(this, "WorkCalendar_UpdateAssignedUsers", SelectedUsers);
                        await Navigation.PopAsync();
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



        private async Task LoadUsers()
        {
            try
            {
                users = await usersBL.GetAllAsync();

                // With no users, the empty-state panel is shown and SelectedUsers is left as it
                // was.
                if (users == null || users.Count == 0)
                {
                    StackNoUsersIsVisible = true;
                    UsersListIsVisible = false;
                    return;
                }

                // Ordering by a bool puts false before true, so enabled users come first.
                users = users.OrderBy(o => o.Disabled).ToList();

                // Disabled users get a resource suffix on their name; IsSelected is true when the
                // user's id is already in SelectedUsers.
                usersToSelect = users.Select(s => new UserToSelect()
                {
                    Id = s.Id,
                    Name = s.Name + (s.Disabled ? AppResources.Employee_Disabled : ""),
                    Disabled = s.Disabled,
                    IsSelected = SelectedUsers.Exists(e => e == s.Id)
                }).ToList();

                // Keeps only ids that match a loaded user, in user order; for example,
                // SelectedUsers {9, 3} with loaded users 3 and 5 becomes {3}.
                SelectedUsers = usersToSelect.Where(w => SelectedUsers.Contains(w.Id)).Select(s => s.Id).ToList();

                StackNoUsersIsVisible = false;
                UsersListIsVisible = true;

                UsersListItemsSource = new ObservableCollection<UserToSelect>(usersToSelect);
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
        /// Declared async void because it is started from a property setter, which cannot await it.
        /// </summary>
        private async void ChangeUser()
        {
            try
            {
                CanExecute = false;

                // A disabled user triggers only an informational dialog; the selection set is not
                // changed.
                if (UsersListSelectedItem.Disabled)
                {
                    await UserDialogs.Instance.ConfirmAsync(AppResources.Alert_EmployeeDisabledNotSelectable, AppResources.Alert_EmployeeDisabled, AppResources.Alert_Ok);
                }
                else
                {
                    UserToSelect usersToSelect = this.usersToSelect.Where(x => x.Id == UsersListSelectedItem.Id).FirstOrDefault();
                    if (usersToSelect != null)
                    {
                        // The bound collection was built from usersToSelect and holds the same
                        // object references, so this one flip updates the row. A user going from
                        // false to true is added to SelectedUsers, and from true to false is
                        // removed.
                        usersToSelect.IsSelected = UsersListSelectedItem.IsSelected = !usersToSelect.IsSelected;
                        if (usersToSelect.IsSelected)
                            SelectedUsers.Add(usersToSelect.Id);
                        else
                            SelectedUsers.Remove(usersToSelect.Id);
                    }
                    // Clearing the selection lets the same row be tapped again to toggle it back.
                    UsersListSelectedItem = null;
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
        /// Returns true when saving should go ahead: either no chosen user has another calendar, or
        /// the user confirms the warning.
        /// </summary>
        private async Task<bool> CheckData()
        {

            try
            {
                string userswithcalendarassigned = "";

                bool Result = true;

                foreach (long user in SelectedUsers)
                {
                    // Runs one lookup per chosen id, each awaited in turn.
                    WorkCalendar wc = await workCalendarsBL.GetWorkCalendarAssignedToUserAsync(user);

                    if (wc != null)
                        if (this.WorkCalendar == null || wc.Id != this.WorkCalendar.Id)
                        {

                            User Usuario = users.Where(f => f.Id == user)?.FirstOrDefault() ?? null;

                            // Builds a comma-separated name list; for example, users named A and B
                            // give "A, B".
                            if (userswithcalendarassigned == "")
                            {

                                if (Usuario != null)
                                    userswithcalendarassigned = Usuario.Name;

                            }
                            else
                            {

                                userswithcalendarassigned = userswithcalendarassigned + ", " + Usuario.Name;

                            }
                        }
                }

                if (userswithcalendarassigned != "")
                {
                    // The placeholder in the resource text is replaced with the names; Proceed
                    // returns true and Cancel returns false.
                    if (await UserDialogs.Instance.ConfirmAsync(AppResources.WorkCalendarSelectPage_MoreCalendars.Replace(EMPLOYEE, userswithcalendarassigned), AppResources.Alert_Warning, AppResources.Proceed, AppResources.Cancel))
                    {
                        Result = true;
                    }
                    else
                    {
                        Result = false;
                    }
                }
                else
                {
                    Result = true;
                }
                // Errors from the lookups are rethrown below, so ExecuteSaveCommand shows them and
                // does not navigate.
                return Result;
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

        #endregion
    }
}
