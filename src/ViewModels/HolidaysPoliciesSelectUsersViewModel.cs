/*
 * Backs a page where the user ticks users for a holidays policy, either as approvers or as
 * assigned users depending on whether TitlePage is "Approver". On appearing it loads all users
 * through UsersBL, ticks those already in SelectedUsers and drops ids that no longer match a user.
 * Each selection in the list toggles that user in both the row and SelectedUsers, and disabled
 * users are refused. Save broadcasts SelectedUsers through MessagingCenter under a key chosen by
 * TitlePage and then pops the page. TitlePage and Navigation are read but never assigned here.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

using Xamarin.Forms;
using Acr.UserDialogs;

using RalleLia.Models;
using RalleLia.MessageService;
using RalleLia.BL;


namespace RalleLia.ViewModels
{
    public class HolidaysPoliciesSelectUsersViewModel : BaseViewModel
    {
        // Fields
        private MessagingService messagingService;
        private UsersBL usersBL;

        /// <summary>
        /// Raw users from the last load, reordered so that enabled users come first.
        /// </summary>
        private List<User> users;
        /// <summary>
        /// Row models built from users. ChangeUser looks selections up here by Id, and
        /// UsersListItemsSource is built from this same list.
        /// </summary>
        private List<UserToSelect> usersToSelect;

        private bool stackNoUsersIsVisible;
        private bool usersListIsVisible;
        private ObservableCollection<UserToSelect> usersListItemsSource;
        private UserToSelect usersListSelectedItem;
        private bool canExecute = true;

        // Properties
        public List<Int64> SelectedUsers { get; set; }
        /// <summary>
        /// Compared with the exact string "Approver" to choose the title and the message key; any
        /// other value, including null, means assigned users.
        /// </summary>
        public string TitlePage { get; set; }
        public HolidaysPolicy HolidaysPolicy { get; set; }
        public INavigation Navigation { get; set; }


        /// <summary>
        /// Refreshes only the appearing and save commands; list selection is not guarded by this
        /// flag.
        /// </summary>
        public bool CanExecute
        {
            get
            {
                return canExecute;
            }
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                SaveCommand.ChangeCanExecute();
            }
        }
        public bool StackNoUsersIsVisible
        {
            get
            {
                return stackNoUsersIsVisible;
            }
            set
            {
                SetProperty(ref stackNoUsersIsVisible, value);
            }
        }
        public bool UsersListIsVisible
        {
            get
            {
                return usersListIsVisible;
            }
            set
            {
                SetProperty(ref usersListIsVisible, value);
            }
        }
        public ObservableCollection<UserToSelect> UsersListItemsSource
        {
            get
            {
                return usersListItemsSource;
            }
            set
            {
                SetProperty(ref usersListItemsSource, value);
            }
        }
        /// <summary>
        /// A non-null item toggles that user at once. ChangeUser later sets this back to null,
        /// which re-enters the setter but stops at the null check.
        /// </summary>
        public UserToSelect UsersListSelectedItem
        {
            get
            {
                return usersListSelectedItem;
            }
            set
            {
                SetProperty(ref usersListSelectedItem, value);
                if (value != null)
                {
                    ChangeUser();
                }
            }
        }


        //Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command SaveCommand { get; }

        //Constructor
        public HolidaysPoliciesSelectUsersViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;

            OnAppearingCommand = new Command(
                async () => await ExecuteOnAppearingCommand(),
                () => { return CanExecute; });

            SaveCommand = new Command(
                async () => await ExecuteSaveCommand(),
                () => { return CanExecute; });

            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());

            StackNoUsersIsVisible = false;
        }

        //Methods
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                // A null list becomes empty so that LoadUsers and ChangeUser can call Exists,
                // Contains, Add and Remove on it.
                if (SelectedUsers == null)
                {
                    SelectedUsers = new List<long>();
                }

                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    if (TitlePage == "Approver")
                        Title = Resources.AppResources.HolidaysPoliciesSelectApprovers_Title;
                    else
                        Title = Resources.AppResources.HolidaysPoliciesSelectAssignedUsers_Title;

                    await LoadUsers();
                    
                }
            }
            catch (Exceptions.RentariaException ApiEx)
            {
                await messagingService.ShowMessageAsync(ApiEx);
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

                // Subscribers registered on this key with the same sender type and List<long>
                // argument receive SelectedUsers.
                if (TitlePage == "Approver")
                    MessagingCenter.Send<HolidaysPoliciesSelectUsersViewModel, List<Int64>>(this, "HolidaysPolicies_UpdateApprovers", SelectedUsers);
                else
                    MessagingCenter.Send<HolidaysPoliciesSelectUsersViewModel, List<Int64>>(this, "HolidaysPolicies_UpdateAssignedUsers", SelectedUsers);

                // MessagingCenter.Send runs its subscribers' callbacks synchronously, so they have
                // already received the list when the page pops.
                await Navigation.PopAsync();
            }
            catch (Exceptions.RentariaException ApiEx)
            {
                await messagingService.ShowMessageAsync(ApiEx);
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
        /// Rethrows every failure so that the appearing command's handlers can report it.
        /// </summary>
        private async Task LoadUsers()
        {
            try
            {
                users = await usersBL.GetAllAsync();
                // On null or empty, the empty-state panel is shown and usersToSelect and the items
                // source keep their earlier values.
                if (users == null || users.Count == 0)
                {
                    StackNoUsersIsVisible = true;
                    UsersListIsVisible = false;
                    return;
                }

                // OrderBy on a bool puts false before true, so enabled users come first. OrderBy
                // is stable, so each group keeps the order the service returned.
                users = users.OrderBy(o => o.Disabled).ToList();

                // Disabled users get the Employee_Disabled text appended to their name, and a row
                // starts ticked when its Id is already in SelectedUsers.
                usersToSelect = users.Select(s => new UserToSelect()
                {
                    Id = s.Id,
                    Name = s.Name + (s.Disabled ? Resources.AppResources.Employee_Disabled : ""),
                    Disabled = s.Disabled,
                    IsSelected = SelectedUsers.Exists(e => e == s.Id)
                }).ToList();

                // Drops ids that match no loaded user and reorders the rest to follow the list.
                // For example, SelectedUsers [9, 5] with loaded ids 3, 5 and 7 becomes [5].
                SelectedUsers = usersToSelect.Where(w => SelectedUsers.Contains(w.Id)).Select(s => s.Id).ToList();

                StackNoUsersIsVisible = false;
                UsersListIsVisible = true;
                UsersListItemsSource = new ObservableCollection<UserToSelect>(usersToSelect);
            }
            catch (Exceptions.RentariaException ApiEx)
            {
                throw ApiEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// It is async void because it is started from a property setter; its own catch blocks
        /// report every exception there.
        /// </summary>
        private async void ChangeUser()
        {
            try
            {
                CanExecute = false;
                // Disabled rows are never toggled: a dialog explains why and the method returns.
                if (UsersListSelectedItem.Disabled)
                {
                    await UserDialogs.Instance.ConfirmAsync(Resources.AppResources.Alert_EmployeeDisabledNotSelectable, Resources.AppResources.Alert_EmployeeDisabled, Resources.AppResources.Alert_Ok);
                    return;
                }
                // Looks the row up by Id rather than by reference; an Id that is not found leaves
                // everything unchanged.
                var userToSelect = usersToSelect.Where(x => x.Id == UsersListSelectedItem.Id).FirstOrDefault();
                if (userToSelect != null)
                {
                    // Flips both objects to the same new value. Because UsersListItemsSource wraps
                    // usersToSelect, they are normally one instance.
                    userToSelect.IsSelected = UsersListSelectedItem.IsSelected = !userToSelect.IsSelected;

                    // SelectedUsers follows the flag: ticking adds the Id and unticking removes
                    // its first occurrence.
                    if (userToSelect.IsSelected)
                    {
                        SelectedUsers.Add(userToSelect.Id);
                    }
                    else
                    {
                        SelectedUsers.Remove(userToSelect.Id);
                    }
                }
                UsersListSelectedItem = null;
            }
            catch (Exceptions.RentariaException ApiEx)
            {
                await messagingService.ShowMessageAsync(ApiEx);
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
    }
}
