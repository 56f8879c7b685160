/*
 * Lets the user choose which users are assigned to one schedule. On appearing, it loads every user
 * and the ids already assigned to ScheduleId, and builds one selectable row per user. On save, it
 * assigns or unassigns each enabled user to match that row's Selected flag and then pops the page.
 * The rows are kept in usersVM and also exposed to the view as UsersListItemsSource; both hold the
 * same row objects, so toggles made through the view are what save reads. ScheduleId, ScheduleName
 * and Navigation are set from outside, and one CanExecute flag is cleared for the length of each
 * command.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Models;
using RalleLia.MessageService;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class AssignUserScheduleViewModel : BaseViewModel
    {
        MessagingService messagingService;

        UsersBL usersBL;
        UsersSchedulesBL usersSchedulesBL;

        /// <summary>
        /// One row per user. LoadUsers always sets IsEnabled to the inverse of Disabled. Rows with
        /// Disabled set are skipped by save.
        /// </summary>
        public class AssignUserViewModel
        {
            public string Name { get; set; }
            public long UserId { get; set; }
            public bool Selected { get; set; }
            public bool Disabled { get; set; }
            public bool IsEnabled { get; set; }
        }

        bool canExecute = true;
        /// <summary>
        /// ChangeCanExecute on both guarded commands makes them re-query this flag, so controls
        /// bound to OnAppearingCommand or SaveCommand are disabled while a command runs.
        /// </summary>
        public bool CanExecute { get => canExecute; set { SetProperty(ref canExecute, value); OnAppearingCommand.ChangeCanExecute(); SaveCommand.ChangeCanExecute();} }

        /// <summary>
        /// Replaced by each load and iterated by ExecuteSaveCommand.
        /// </summary>
        List<AssignUserViewModel> usersVM;

        public INavigation Navigation { get; set; }

        public long ScheduleId { get; set; }
        public string ScheduleName { get; set; }

        string headerTitleText;
        public string HeaderTitleText { get => headerTitleText; set { SetProperty(ref headerTitleText, value); } }

        ObservableCollection<AssignUserViewModel> usersListItemsSource;
        public ObservableCollection<AssignUserViewModel> UsersListItemsSource { get => usersListItemsSource; set { SetProperty(ref usersListItemsSource, value); } }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }

        public Command SaveCommand { get; }

        /// <summary>
        /// Dependencies are optional parameters stored exactly as given, with no fallback instance;
        /// the commands call into them directly.
        /// </summary>
        public AssignUserScheduleViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, UsersSchedulesBL _usersSchedulesBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            usersSchedulesBL = _usersSchedulesBL;

            Title = AppResources.AssignSchedules_Title;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => { return CanExecute; });
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());

            SaveCommand = new Command(async () => await ExecuteSaveCommand(), () => { return CanExecute; });
        }

        /// <summary>
        /// Writes the selection back one user at a time, awaiting each call in order, and then
        /// leaves the page. If a call throws, the loop stops at that user and earlier changes stay
        /// applied. In that case the page is not popped and the error is shown; the finally
        /// re-enables the commands in every case.
        /// </summary>
        async Task ExecuteSaveCommand()
        {
            try
            {
                CanExecute = false;

                // The loading overlay is disposed when the using block exits, including on an
                // exception, before the catch shows the message.
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    foreach (AssignUserViewModel user in usersVM)
                    {
                        if (!user.Disabled)
                        {
                            // Every enabled user gets a call, whether or not their state changed
                            // since loading: selected users are assigned and unselected ones
                            // unassigned.
                            if (user.Selected)
                                await usersSchedulesBL.AssignUserToScheduleAsync(user.UserId, ScheduleId);
                            else
                                await usersSchedulesBL.UnassignUserToScheduleAsync(user.UserId, ScheduleId);
                        }
                    }

                    await Navigation.PopAsync();
                }
            }
            catch (RentariaException ex)
            {
                // RentariaException goes to ShowMessageAsync, and any other exception goes to
                // ShowWarningAsync.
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
        /// The header is taken from ScheduleName, then rows are rebuilt from stored data on every
        /// appearance, so unsaved toggles are discarded.
        /// </summary>
        async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                HeaderTitleText = ScheduleName;

                await LoadUsers();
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

        void ExecuteOnDisappearingCommand()
        {

        }

        /// <summary>
        /// Builds the rows from two lookups: all users, and the ids assigned to ScheduleId. A null
        /// from either lookup is treated as an empty list. Exceptions are rethrown to the caller,
        /// which shows them.
        /// </summary>
        async Task LoadUsers()
        {
            try
            {
                List<User> users = await usersBL.GetAllAsync();
                if (users != null)
                {
                    // Ordering by the bool puts false before true, so enabled users come first.
                    // OrderBy is stable, so users keep the order from GetAllAsync within each
                    // group.
                    users = users.OrderBy(o => o.Disabled).ToList();
                }
                else
                {
                    users = new List<User>();
                }

                List<long> usersAssigned = await usersSchedulesBL.GetUsersAssignedToScheduleAsync(ScheduleId);
                if(usersAssigned == null)
                {
                    usersAssigned = new List<long>();
                }

                usersVM = new List<AssignUserViewModel>();
                foreach (User user in users)
                {
                    // Membership test by position. For example, with assigned ids [7, 12], user 12
                    // gives pos 1 and is selected, while user 9 gives -1 and is not.
                    int pos = usersAssigned.IndexOf(user.Id);
                    AssignUserViewModel userVM = new AssignUserViewModel();
                    // Disabled users get the disabled suffix appended to their displayed name.
                    userVM.Name = user.Name + (user.Disabled ? AppResources.Employee_Disabled : "");
                    userVM.UserId = user.Id;
                    userVM.Selected = pos >= 0;
                    userVM.Disabled = user.Disabled;
                    userVM.IsEnabled = !user.Disabled;
                    usersVM.Add(userVM);
                }
                // Assigning a new collection goes through the property setter, so the view is
                // notified of the replaced list.
                UsersListItemsSource = new ObservableCollection<AssignUserViewModel>(usersVM);
            }
            catch (RentariaException bex)
            {
                throw bex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
