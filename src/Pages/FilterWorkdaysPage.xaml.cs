/*
 * Lets the user choose one employee or all employees, plus a date range for the absences view, and
 * hands the result back to the page that opened it. Managers and team leaders get a picker loaded
 * in the background whose first entry is AppResources.All. Other roles have the picker hidden and
 * filter to themselves. Pressing OK stores UserId, StartDate and EndDate on the page, raises
 * FilterApplied so the caller can read them, and pops the page.
 */
using RalleLia.BL;
using RalleLia.ChronosApi;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Components;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.Pages
{
    public partial class FilterWorkdaysPage : ContentPage
    {
        GlobalVariables _gv;
        List<User> _users;

        DateFilter _dateFilter;

        public event EventHandler FilterApplied;
        /// <summary>
        /// -1 stands for all users and 0 for no valid choice; positive values are user ids.
        /// </summary>
        public long UserId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public FilterWorkdaysPage()
        {
            InitializeComponent();
            InitializeToolBar();

            _gv = GlobalVariables.Instance;

            if (_gv.LoggedUser.Role == ERole.Manager)
            {
                // LoadUsersAsync runs on a worker thread and posts its picker changes to the main
                // thread.
                System.Threading.Tasks.Task.Run(async () => await LoadUsersAsync());
            }
            else if (_gv.LoggedUser.Role == ERole.TeamLeader)
            {
                System.Threading.Tasks.Task.Run(async () => await LoadUsersAsync());
            }
            else
            {
                PickerUsers.IsVisible = false;
            }

            CreateDateFilter();
        }

        private void CreateDateFilter()
        {
            _dateFilter = new DateFilter(DateFilter.EFilterType.Absences, DateFilter.EDefaultSelectedFilter.CurrentWeek);
            StackDateFilter.Children.Add(_dateFilter);
        }

        private async System.Threading.Tasks.Task LoadUsersAsync()
        {
            _users = await _gv.GetUsersBL().GetAllAsync();
            // Puts active users first; the picker mirrors this order after the leading All entry.
            _users = _users?.OrderBy(o => o.Disabled).ToList();
            if (_users != null)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    PickerUsers.Items.Clear();
                    PickerUsers.Items.Add(AppResources.All);
                    foreach (var user in _users)
                    {
                        if (!user.Disabled)
                        {
                            PickerUsers.Items.Add(user.ToString());
                        }
                        else
                        {
                            PickerUsers.Items.Add(user.ToString() + AppResources.Employee_Disabled);
                        }
                    }

                    // Preselects All.
                    PickerUsers.SelectedIndex = 0;
                });
            }
        }

        private void InitializeToolBar()
        {
            var toolbarItemOK = new ToolbarItem("OK", "", SaveFilterAsync);
            ToolbarItems.Add(toolbarItemOK);
        }

        private async void SaveFilterAsync()
        {
            UserId = 0;

            if (_gv.LoggedUser.Role == ERole.Worker)
            {
                UserId = _gv.LoggedUser.Id;
            }
            else
            {
                var pos = PickerUsers.SelectedIndex;
                if (pos == 0)
                {
                    UserId = -1; //-1 is all
                }

                if (pos >= 1)
                {
                    LabelEmptyUser.IsVisible = false;
                    // The picker is shifted by one because of the All entry: index 3 maps to
                    // _users[2].
                    var user = _users[pos - 1];
                    UserId = user.Id;
                }
                else
                {
                    LabelEmptyUser.IsVisible = true;
                }
            }

            // Neither case holds when nothing is selected, so the page stays open.
            if (UserId > 0 || UserId == -1)
            {
                var dates = _dateFilter.GetDates();
                StartDate = dates.Item1;
                EndDate = dates.Item2;

                // Handlers run before the page is popped and read UserId, StartDate and EndDate
                // from the sender.
                FilterApplied?.Invoke(this, null);
                Navigation.PopAsync();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("FilterWorkdaysPage", "root");
        }
    }
}
