/*
 * Collects a set of users and a date range and asks the reports business layer to build the
 * working and extra hours summary Excel report. Users load on a background task started by the
 * constructor, which does not wait for it. The result fills _users and a default selection of
 * enabled users that the users entry shows as names. Tapping the entry opens
 * ReportsSelectUsersPage, whose event swaps in a new selection. The OK toolbar item runs
 * GenerateReport, which sends the selected ids and dates, then opens ReportGeneratedPage or shows
 * an alert.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Helpers;
using RalleLia.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.ReportsPages
{
    public partial class WorkingAndExtraHoursSummaryPage : ContentPage
    {
        GlobalVariables _gv;
        /// <summary>
        /// Every loaded user, with disabled users sorted after enabled ones; stays null until the
        /// background load is done.
        /// </summary>
        private List<User> _users;
        /// <summary>
        /// Users whose ids are sent to the report; it starts as the enabled users and changes
        /// through the selection page.
        /// </summary>
        private List<User> _selectedusers;
        private DateFilter _dateFilter;

        public WorkingAndExtraHoursSummaryPage()
        {
            InitializeComponent();
            InitializeToolBar();

            _gv = GlobalVariables.Instance;

            // Not awaited: the page appears while users are still loading, and any load error
            // surfaces as an alert marshalled to the main thread.
            Task.Run(async () =>
            {
                try
                {
                    await LoadUsersAsync();
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await DisplayAlert(Resources.AppResources.Alert_Warning, ex.Message, Resources.AppResources.Alert_Ok);
                    });
                }
            });

            CreateDateFilter();
        }

        private void CreateDateFilter()
        {
            _dateFilter = new DateFilter(6, 1);

            StackDateFilter.Children.Add(_dateFilter);
        }

        private async Task LoadUsersAsync()
        {
            _users = await _gv.GetUsersBL().GetAllAsync();
            // Sorting on Disabled lists enabled users (false) before disabled ones (true); the
            // sort is stable within each group.
            _users = _users.OrderBy(o => o.Disabled).ToList();
            // The default selection is the enabled users only.
            _selectedusers = _users.Where(w => w.Disabled == false).ToList().DeepCopy();

            Device.BeginInvokeOnMainThread(() =>
            {
                // After the await this runs on a background thread, hence the switch to the UI
                // thread before setting the entry text.
                EntryUsers.Text = GetUsersNames(_selectedusers);
            });
        }
        
        private void InitializeToolBar()
        {
            var toolbarItemAdd = new ToolbarItem("OK", "", this.GenerateReport);

            this.ToolbarItems.Add(toolbarItemAdd);
        }

        private async void GenerateReport()
        {
            this.Indicator.IsVisible = true;

            try
            {
            // Reading the dates inside the try means a failure in GetDates also ends in the
            // warning alert and hides the indicator.
            var dates = _dateFilter.GetDates();
            var fromDate = dates.Item1;
            var toDate = dates.Item2;

            //Valida usuarios
            var selectedUsersId = new List<long>();
            // A null selection, meaning users have not loaded yet, produces an empty id list
            // rather than an exception.
            if (_selectedusers != null)
            {
                foreach (var user in _selectedusers)
                {
                    selectedUsersId.Add(user.Id);
                }
            }
                        
            await _gv.GetReportsBL().GenerateWorkingAndExtraHoursSummaryReportInExcel(selectedUsersId, fromDate, toDate);

            Device.BeginInvokeOnMainThread(() =>
            {
                Navigation.PushAsync(new ReportGeneratedPage());
            });
            }
            catch (Exception ex)
            {
                // The alert runs on the UI thread because GenerateReport is started by the toolbar
                // tap.
                await DisplayAlert(Resources.AppResources.Alert_Warning, ex.Message, Resources.AppResources.Alert_Ok);
            }
            finally
            {
                this.Indicator.IsVisible = false;
            }
        }

        private void HandleUsersFocused(object sender, FocusEventArgs e)
        {
            // Dropping focus immediately keeps the entry from taking typed input; it only opens
            // the selection page.
            Device.BeginInvokeOnMainThread(() =>
            {
                EntryUsers.Unfocus();
            });

            // Prevents pushing a second selection page when focus is raised again while one is
            // already on top.
            if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1] is ReportsSelectUsersPage)
                return;

            var selectUsersPage = new ReportsSelectUsersPage(_users, _selectedusers);

            selectUsersPage.UsersSelectedModifiedEvent += ViewPage_UsersSelectedModifiedEvent;
            Navigation.PushAsync(selectUsersPage);
        }

        private void ViewPage_UsersSelectedModifiedEvent(List<User> selectedUsers)
        {
            // The display is sorted by name, but _selectedusers keeps the order the selection page
            // passed in.
            EntryUsers.Text = GetUsersNames(selectedUsers.OrderBy(o => o.Name).ToList());
            _selectedusers = selectedUsers;
        }

        /// <summary>
        /// Builds "A, B, C" from the names in order, and returns "" for null or an empty list.
        /// </summary>
        private string GetUsersNames(List<User> users)
        {
            if (users == null)
                return "";

            string selectedUserNames = "";
            foreach (var user in users)
            {
                if (selectedUserNames == "")
                {
                    selectedUserNames = user.Name;
                    continue;
                }
                selectedUserNames += ", " + user.Name;
            }

            return selectedUserNames;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView(nameof(WorkingAndExtraHoursSummaryPage), "reportspages");
        }
    }
}
