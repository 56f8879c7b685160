/*
 * Lets the user tick and untick employees from a list the caller supplies, then sends the result
 * back to the page that opened it. The caller sets Users, SelectedUsers and Navigation before the
 * page appears. On appearing, Users is reordered and wrapped as UserToSelect rows, and each row
 * whose Id is already in SelectedUsers is pre-marked. Each tap on a row goes through the
 * selected-item setter into ChangeUser, which flips that row and adds or removes the matching User
 * in SelectedUsers in place. AddSelectedUsersCommand then broadcasts SelectedUsers under
 * "Update_Users" and pops the page.
 */
using RalleLia.Exceptions;
using RalleLia.MessageService;
using RalleLia.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using RalleLia.Resources;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class ReportsSelectUsersViewModel : BaseViewModel
    {
        /// <summary>
        /// Busy flag shared by the gated commands. Each command clears it at the start and restores
        /// it in finally, and the CanExecute setter makes the bound controls re-query it.
        /// </summary>
        private bool canExecute = true;

        private MessagingService messagingService;

        /// <summary>
        /// Holds the rows, rebuilt on every appearance. ChangeUser finds rows here by Id, and
        /// UsersListItemsSource is built from this list.
        /// </summary>
        private List<UserToSelect> usersToSelect;

        /// <summary>
        /// Always assigned together with UsersListIsVisible as an opposite pair, so only one of the
        /// empty-state stack and the list is shown at a time.
        /// </summary>
        private bool stackNoUsersIsVisible;
        public bool StackNoUsersIsVisible
        {
            get { return stackNoUsersIsVisible; }
            set { SetProperty(ref stackNoUsersIsVisible, value); }
        }

        private bool usersListIsVisible;
        public bool UsersListIsVisible
        {
            get { return usersListIsVisible; }
            set { SetProperty(ref usersListIsVisible, value); }
        }

        private bool usersListIsRefreshing;
        public bool UsersListIsRefreshing
        {
            get { return usersListIsRefreshing; }
            set { SetProperty(ref usersListIsRefreshing, value); }
        }

        private ObservableCollection<UserToSelect> usersListItemsSource;
        public ObservableCollection<UserToSelect> UsersListItemsSource
        {
            get { return usersListItemsSource; }
            set { SetProperty(ref usersListItemsSource, value); }
        }

        private UserToSelect usersListSelectedItem;
        public UserToSelect UsersListSelectedItem
        {
            get { return usersListSelectedItem; }
            set
            {
                // The return value of SetProperty is ignored, so ChangeUser runs on every non-null
                // assignment. Assigning null, which clears the selection, toggles nothing.
                SetProperty(ref usersListSelectedItem, value);
                // Check if if is not substitution of null
                if (value != null)
                {
                    // The user has select one element
                    ChangeUser();
                }
            }
        }

        public INavigation Navigation { get; set; }

        /// <summary>
        /// Supplied by the caller. Rows are built from it, and ChangeUser copies users from it into
        /// SelectedUsers by Id.
        /// </summary>
        public List<User> Users { get; set; }

        /// <summary>
        /// The caller's list, edited in place by ChangeUser and sent back by
        /// AddSelectedUsersCommand. LoadUsers and ChangeUser both read it, so it must be set before
        /// the page appears.
        /// </summary>
        public List<User> SelectedUsers { get; set; }

        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                // Calling ChangeCanExecute on both gated commands greys out their bound controls
                // while work runs. OnDisappearingCommand has no predicate and is not refreshed
                // here.
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                AddSelectedUsersCommand.ChangeCanExecute();
            }
        }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command AddSelectedUsersCommand { get; }

        public ReportsSelectUsersViewModel(MessagingService _messagingService = null)
        {
            #region Injection of dependencies
            // Used only to report exceptions caught in the command handlers and in ChangeUser.
            this.messagingService = _messagingService;
            #endregion

            this.Title = "";

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => { return CanExecute; });
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            AddSelectedUsersCommand = new Command(async () => await ExecuteAddSelectedUsersCommand(), () => { return CanExecute; });

            // The list starts visible, and LoadUsers switches to the empty-state stack when there
            // are no users.
            this.StackNoUsersIsVisible = false;
            this.UsersListIsVisible = true;
        }

        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                // Get Users in Company
                if (Users == null)
                {
                    Users = new List<User>();
                }
                else
                {
                    // OrderBy on a bool puts false before true and keeps the original order within
                    // each group, so enabled users come first. For example, [A disabled, B, C
                    // disabled] becomes [B, A, C].
                    Users = Users.OrderBy(o => o.Disabled).ToList();
                }

                // A fresh list on every appearance keeps rows from being added twice when the page
                // is shown again.
                usersToSelect = new List<UserToSelect>();

                LoadUsers();
            }
            catch (RentariaException rentariaEx)
            {
                await messagingService.ShowMessageAsync(rentariaEx);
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

        private async Task ExecuteAddSelectedUsersCommand()
        {
            try
            {
                CanExecute = false;

                // Sent before PopAsync, with this view model as sender and a List<User> argument.
                // A subscriber receives it only when it subscribes with the same key, sender type
                // and argument type.
                MessagingCenter.Send(this, "Update_Users", SelectedUsers);

                await Navigation.PopAsync();
            }
            catch (RentariaException rentariaEx)
            {
                await messagingService.ShowMessageAsync(rentariaEx);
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

        private void LoadUsers()
        {
            try
            {
                // When Users is null or empty, only the visible panels are swapped. No rows are
                // built, and UsersListItemsSource keeps its previous value.
                if (this.Users == null || this.Users.Count == 0)
                {
                    this.StackNoUsersIsVisible = true;
                    this.UsersListIsVisible = false;
                }
                else
                {
                    foreach (var item in Users)
                    {
                        this.usersToSelect.Add(new UserToSelect
                        {
                            Id = item.Id,
                            IsSelected = false,
                            Disabled = item.Disabled,
                            Name = item.Name + (item.Disabled ? AppResources.Employee_Disabled : "")
                        });
                    }

                    // Pre-marks each row whose Id matches a user that is already selected, so
                    // reopening the page shows earlier choices ticked.
                    foreach (var user in SelectedUsers)
                    {
                        var userSelected = usersToSelect.FirstOrDefault(f => f.Id == user.Id);
                        userSelected.IsSelected = true;
                    }

                    this.StackNoUsersIsVisible = false;
                    this.UsersListIsVisible = true;
                    this.UsersListItemsSource = new ObservableCollection<UserToSelect>(this.usersToSelect);
                    // Ends any pull-to-refresh indicator once the new rows are in place.
                    this.UsersListIsRefreshing = false;
                }
            }
            catch (RentariaException rentariaEx)
            {
                throw rentariaEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Toggles one row. The row with the tapped item's Id is found in usersToSelect, IsSelected
        /// is flipped on both that row and the tapped item, and then SelectedUsers is updated to
        /// match. For example, tapping Id 5 while it is unticked sets it true and appends the User
        /// with Id 5 from Users. Tapping it again sets it false and removes the first SelectedUsers
        /// entry with Id 5.
        /// </summary>
        private async void ChangeUser()
        {
            try
            {
                CanExecute = false;

                var user = usersToSelect.Where(x => x.Id == UsersListSelectedItem.Id).FirstOrDefault();
                if (user != null)
                {
                    // The chained assignment gives the found row and the tapped item the same new
                    // value, even if they are different objects.
                    user.IsSelected = UsersListSelectedItem.IsSelected = !user.IsSelected;

                    if (user.IsSelected)
                    {
                        SelectedUsers.Add(Users.FirstOrDefault(f => f.Id == user.Id));
                    }
                    else
                    {
                        SelectedUsers.RemoveAt(SelectedUsers.FindIndex(f => f.Id == user.Id));
                    }
                }
            }
            catch (RentariaException rentariaEx)
            {
                await messagingService.ShowMessageAsync(rentariaEx);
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
