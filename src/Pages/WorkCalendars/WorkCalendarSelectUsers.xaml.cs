/*
 * Shows all users as a checklist and hands the chosen user ids back to the page that opened it
 * through UsersSelectModifiedEvent. LoadUsersAsync fetches the users and builds UserToSelect rows
 * whose ticks come from _selectedUsers. Taps, handled by HandleItemSelected, toggle a row and keep
 * _selectedUsers in step. The OK toolbar item runs CheckData, which may warn that some chosen
 * users already have a different work calendar; on confirmation it raises the event and closes the
 * page. Pull-to-refresh reloads the users and keeps the ticks of users still present.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.WorkCalendars
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkCalendarSelectUsers : ContentPage
    {
        /// <summary>
        /// Row bound to the list. Only IsSelected raises PropertyChanged, so a toggle redraws the
        /// tick, while the other values are read once when the row is bound.
        /// </summary>
        class UserToSelect : INotifyPropertyChanged
        {
            public long Id { get; set; }
            public string Name { get; set; }
            private bool isSelected;
            public bool IsSelected
            {
                get { return isSelected; }
                set { isSelected = value; OnPropertyChanged("IsSelected"); }
            }

            public bool Disabled { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public delegate void SelectUsersHandler(List<long> SelectedUsers);
        public event SelectUsersHandler UsersSelectModifiedEvent;

        private GlobalVariables _gv;
        private List<User> _users;
        private List<UserToSelect> _userstoselect;
        /// <summary>
        /// Ids of ticked users. After each successful load it holds only ids of loaded users, and
        /// it is the list the event passes on.
        /// </summary>
        private List<long> _selectedUsers;

        private WorkCalendar _workCalendar;
        private string _title;

        /// <summary>
        /// Placeholder in the warning text that is replaced by the joined user names.
        /// </summary>
        private const string EMPLOYEE = "%EMPLOYEE%";

        public WorkCalendarSelectUsers(List<long> selectedusers, WorkCalendar workCalendar)
        {
            InitializeComponent();
            InitializeToolBar();

            this._gv = GlobalVariables.Instance;

            // A null list is treated as no user ticked.
            if (selectedusers == null)
            {
                selectedusers = new List<long>();
            }

            this._selectedUsers = selectedusers;
            this._workCalendar = workCalendar;
                        
            this.UsersList.IsPullToRefreshEnabled = true;
            // Pull-to-refresh reloads without the indicator panel; the load itself clears the
            // list's refreshing state.
            this.UsersList.RefreshCommand = new Command(() => {
                this.LoadUsers(false);
            });

            this.LoadUsers(true);

        }

        private void InitializeToolBar()
        {
            ToolbarItem tbi = new ToolbarItem(AppResources.Ok, "", AddSelectedUsers, ToolbarItemOrder.Default, 0);
            this.ToolbarItems.Add(tbi);
        }

        private async void AddSelectedUsers()
        {
            if (await CheckData())
            {
                if (this.UsersSelectModifiedEvent != null)
                {
                    // Subscribers get the page's current list instance; after a load this is a new
                    // list, not the one passed to the constructor.
                    this.UsersSelectModifiedEvent.Invoke(this._selectedUsers);
                }

                await Navigation.PopAsync();
            }
        }

        private async Task<bool> CheckData()
        {
            // When _title equals "Assigned", the calendar check and its prompt are skipped and the
            // selection is accepted as it is.
            if(this._title == "Assigned")
            {
                return true;
            }

            Device.BeginInvokeOnMainThread(() => {
                IndicatorPanel.IsVisible = true;
                indicator.IsRunning = true;
            });
            var result = await CheckDataAsync();
            Device.BeginInvokeOnMainThread(() => {
                IndicatorPanel.IsVisible = false;
                indicator.IsRunning = false;

            });

            return result;
        }
        private async Task<bool> CheckDataAsync()
        {
            string userswithcalendarassigned = "";
            bool result = true;

            // One awaited lookup per ticked user, in turn. A user counts only if the calendar
            // found is not the one being edited, or if no calendar is being edited.
            foreach (var user in _selectedUsers)
            {
                var workcalendar = await _gv.GetWorkCalendarsBL().GetWorkCalendarAssignedToUserAsync(user);
                if (workcalendar != null)
                {
                    if (this._workCalendar == null || workcalendar.Id != this._workCalendar.Id)
                    {
                        // Users whose id is not in _users add no name. Names are joined with ", ",
                        // so ticked users U1 and U2 that are both on other calendars give "U1,
                        // U2".
                        var employee = this._users?.FirstOrDefault(f => f.Id == user);

                        User usersassigned = employee;

                        if (userswithcalendarassigned == "")
                        {
                            if (usersassigned != null)
                            {
                                userswithcalendarassigned = usersassigned.Name;
                            }
                        }
                        else if (usersassigned != null)
                        {
                            userswithcalendarassigned += ", " + usersassigned.Name;
                        }
                    }
                }
            }
            if (userswithcalendarassigned != "")
            {
                var answer = await DisplayAlert(AppResources.Alert_Warning, AppResources.WorkCalendarSelectPage_MoreCalendars.Replace(EMPLOYEE, userswithcalendarassigned),
                    AppResources.Proceed,
                    AppResources.Cancel);
                // Proceed returns true and Cancel false, so Cancel keeps the page open with the
                // selection unchanged.
                if (answer)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = true;
            }

            return result;
        }

        private async void LoadUsers(Boolean showIndicator)
        {
            Device.BeginInvokeOnMainThread(() => {
                if (showIndicator)
                {
                    IndicatorPanel.IsVisible = true;
                    indicator.IsRunning = true;
                }
            });

            try
            {
                await LoadUsersAsync();
            }
            catch (Exception ex)
            {
                Device.BeginInvokeOnMainThread(() => {
                    this.UsersList.IsRefreshing = false;
                    DisplayAlert(AppResources.Alert_Warning, ex.Message, AppResources.Alert_Ok);
                });
            }

            Device.BeginInvokeOnMainThread(() => {
                if (showIndicator)
                {
                    IndicatorPanel.IsVisible = false;
                    indicator.IsRunning = false;
                }

            });
        }
        private async Task LoadUsersAsync()
        {
            // Detaching first keeps a reload from attaching the handler twice and ignores taps
            // while the list is rebuilt; it is attached again only when users were found.
            this.UsersList.ItemTapped -= HandleItemSelected;

            this._users = await _gv.GetUsersBL().GetAllAsync();

            Device.BeginInvokeOnMainThread(() => {
                if(this._users == null || this._users.Count == 0)
                {
                    this.StackNoUsers.IsVisible = true;
                    this.UsersList.IsVisible = false;
                    this.UsersList.IsRefreshing = false;
                    // With no users, the no-users panel replaces the list and _selectedUsers is
                    // left unchanged.
                    return;
                }

                this._users = this._users.OrderBy(o => o.Disabled).ToList();

                this._userstoselect = this._users.Select(s => new UserToSelect
                {
                    Id = s.Id,
                    Name = s.Name + (s.Disabled ? AppResources.Employee_Disabled : ""),
                    Disabled = s.Disabled,
                    IsSelected = this._selectedUsers.Exists(e => e == s.Id)
                }).ToList();

                // Rebuilds the ticked ids from the loaded rows, dropping ids of users no longer
                // present: ticked [7, 99] with loaded users 3 and 7 gives [7].
                this._selectedUsers = this._userstoselect.Where(w => _selectedUsers.Contains(w.Id)).Select(s => s.Id).ToList();

                this.StackNoUsers.IsVisible = false;
                this.UsersList.IsVisible = true;

                this.UsersList.ItemsSource = this._userstoselect;

                this.UsersList.IsRefreshing = false;
                this.UsersList.ItemTapped += HandleItemSelected;
            });
        }

        /// <summary>
        /// Reads the list's SelectedItem rather than the tapped item from the event arguments.
        /// </summary>
        private void HandleItemSelected(object sender, ItemTappedEventArgs e)
        {
            if (UsersList.SelectedItem == null)
            {
                return;
            }

            UserToSelect itemselected = (UserToSelect)UsersList.SelectedItem;


            // Disabled users only get an alert; their tick and _selectedUsers stay as they are.
            if (itemselected.Disabled)
            {
                DisplayAlert(AppResources.Alert_EmployeeDisabled, AppResources.Alert_EmployeeDisabledNotSelectable, AppResources.Alert_Ok);
                return;
            }


            // Looks the row up in _userstoselect by id, so the field's row and the bound row get
            // the same toggled value.
            var item = this._userstoselect.Where(x => x.Id == itemselected.Id).FirstOrDefault();

            if (item != null)
            {

                // Flips the tick and then adds or removes the id, so _selectedUsers follows what
                // the list shows.
                item.IsSelected = itemselected.IsSelected = !item.IsSelected;

                if (item.IsSelected)
                {
                    _selectedUsers.Add(item.Id);
                }
                else
                {
                    _selectedUsers.Remove(item.Id);
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("WorkCalendarSelectUsers", "workcalendars");
        }
    }
}
