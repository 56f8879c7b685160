/*
 * Backs a workday filter page. On appearing it loads all users into a picker list headed by an
 * "All" entry, then creates a date filter control that the view adds to its layout through a
 * callback. On save it works out the chosen user id and reads the date range from that control. It
 * then broadcasts both through MessagingCenter under "WorkdayListView_UpdateFilter" and pops the
 * page. The appearing command must run before saving, because saving reads the user list and date
 * filter it creates.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Components;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{

    public class FilterWorkdaysViewModel : BaseViewModel
    {

        private bool canExecute = true;
        /// <summary>
        /// Cleared while a command runs and restored in finally; the setter also re-evaluates
        /// SaveFilterCommand so the save button follows the flag.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                SaveFilterCommand.ChangeCanExecute();
            }
        }

        private readonly MessagingService messagingService;
        private readonly UsersBL usersBL;

        /// <summary>
        /// Users as returned by the business layer, sorted with enabled users first; entry i of
        /// this list is shown at picker position i + 1.
        /// </summary>
        List<User> _users;

        private DateFilter _dateFilter;

        private DateTime startDate, endDate;
        private long userId;

        /// <summary>
        /// Set by the view; receives each newly created DateFilter so the view can place it in its
        /// layout.
        /// </summary>
        public Action<DateFilter> AddChildToStacklayout { get; set; }

        public INavigation Navigation { get; set; }
        private ObservableCollection<string> users;
        private int selectedIndexUsers;
        private bool pickerUsersIsVisible;
        private bool labelEmptyUserIsVisible;
        public ObservableCollection<string> Users
        {
            get => users;
            set => SetProperty(ref users, value);
        }
        public int SelectedIndexUsers
        {
            get => selectedIndexUsers;
            set => SetProperty(ref selectedIndexUsers, value);
        }
        public bool PickerUsersIsVisible
        {
            get => pickerUsersIsVisible;
            set => SetProperty(ref pickerUsersIsVisible, value);
        }
        public bool LabelEmptyUserIsVisible
        {
            get => labelEmptyUserIsVisible;
            set => SetProperty(ref labelEmptyUserIsVisible, value);
        }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command SaveFilterCommand { get; }

        public FilterWorkdaysViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;

            Title = Resources.AppResources.FilterWorkdays_Title;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            SaveFilterCommand = new Command(async () => await ExecuteSaveFilterCommand(), () => CanExecute);

            // SessionData.LoggedUser must already be set here. Employees only filter their own
            // workdays, so the user picker is hidden for them and shown for any other role.
            if (SessionData.LoggedUser.Role == Models.Enums.ERole.Employee)
            {
                PickerUsersIsVisible = false;
            }
            else
            {
                PickerUsersIsVisible = true;
            }
        }

        private async Task ExecuteSaveFilterCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    // Zero means no user was resolved: if it is still zero after the branches
                    // below, nothing is sent and the page stays open.
                    userId = 0;

                    if (SessionData.LoggedUser.Role == Models.Enums.ERole.Employee)
                    {
                        userId = SessionData.LoggedUser.Id;
                    }
                    else
                    {
                        // Picker position 0 is the "All" entry, so user entries are shifted by
                        // one, and position 2 maps to _users[1]. A negative position means nothing
                        // is selected, so the hint label is shown and the method returns, with
                        // finally re-enabling the commands.
                        switch (SelectedIndexUsers)
                        {
                            case 0: userId = -1; break; //User -1 = ALL
                            default:
                                if (SelectedIndexUsers >= 1)
                                {
                                    LabelEmptyUserIsVisible = false;
                                    User _user = _users[SelectedIndexUsers - 1];
                                    userId = _user.Id;
                                }
                                else
                                {
                                    LabelEmptyUserIsVisible = true;
                                    return;
                                }
                                break;
                        }
                    }

                    if (userId > 0 || userId == -1)
                    {
                        Tuple<DateTime, DateTime> _dates = _dateFilter.GetDates();
                        startDate = _dates.Item1;
                        endDate = _dates.Item2;

                        // Subscribers receive the range and user id as a dictionary keyed
                        // StartDate, EndDate and UserId; the page is popped only after the message
                        // is sent.
                        MessagingCenter.Send(this, "WorkdayListView_UpdateFilter", new Dictionary<string, object>() { 
                                { "StartDate", startDate},
                                { "EndDate", endDate},
                                { "UserId", userId }});

                        await Navigation.PopAsync();
                    }

                }

            }
            catch (RentariaException bx)
            {
                // Application exceptions are shown as messages and anything else as a warning; in
                // both cases the page stays open.
                await messagingService.ShowMessageAsync(bx);
                return;
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
                return;
            }
            finally
            {
                CanExecute = true;
            }
        }

        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    // Users are loaded before the date filter is created, so a failure while
                    // loading skips creating the filter.
                    await LoadUsersAsync();
                    CreateDateFilter();
                }

            }
            catch (RentariaException bx)
            {
                await messagingService.ShowMessageAsync(bx);
                return;
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
                return;
            }
            finally
            {
                CanExecute = true;
            }
        }

        private void CreateDateFilter()
        {
            // Each call builds a fresh control and hands it over through AddChildToStacklayout,
            // which the view must assign before the page appears.
            _dateFilter = new DateFilter(6, 1);
            AddChildToStacklayout(_dateFilter);
        }

        private void ExecuteOnDisappearingCommand() { }

        private async Task LoadUsersAsync()
        {
            // A new collection replaces the old one; if GetAllAsync returns null it stays empty
            // and the selection is left untouched.
            Users = new ObservableCollection<string>();

            _users = await usersBL.GetAllAsync();
            // OrderBy on the Disabled flag puts false before true while keeping relative order, so
            // [Bo (disabled), Ana] becomes [Ana, Bo].
            _users = _users?.OrderBy(o => o.Disabled).ToList();

            if (_users != null)
            {
                Users.Clear();

                Users.Add(Resources.AppResources.All);

                foreach (var user in _users)
                {
                    if (!user.Disabled)
                    {
                        Users.Add(user.ToString());
                    }
                    else
                    {
                        Users.Add(user.ToString() + Resources.AppResources.Employee_Disabled);
                    }
                }
                // Setting -1 first makes the following assignment of 0 a change even when the
                // index was already 0, so the picker selects "All" again on the new list.
                SelectedIndexUsers = -1;

                //Default Selection = ALL
                SelectedIndexUsers = 0;
            }
        }
    }

}
