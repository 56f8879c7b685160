/*
 * Builds the work-summary report for a set of users over a date range. All users are loaded on a
 * background task, and the enabled ones are preselected, with their names shown in EntryUsers.
 * Focusing that entry opens ReportsSelectUsersPage, whose event replaces the selection. The OK
 * toolbar item sends the selected user ids and dates to the reports business logic, then opens
 * ReportGeneratedPage.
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
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.ReportsPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkSummaryParametersPage : ContentPage
    {
        private GlobalVariables _gv;
        /// <summary>
        /// Every user, ordered with enabled users before disabled ones; it is handed to the
        /// selection page as the full choice list.
        /// </summary>
        List<User> _users;
        /// <summary>
        /// The current selection: at first the enabled users, later whatever list the selection
        /// page sends back.
        /// </summary>
        List<User> _selectedusers;
        private DateFilter _dateFilter;
        public WorkSummaryParametersPage()
        {
            InitializeComponent();
            InitializeToolBar();
            _gv = GlobalVariables.Instance;
            // The load is not awaited, so the constructor returns before the user names appear.
            Task.Run(async () => { await LoadUsersAsync(); });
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
            // Sorting on the bool Disabled puts false (enabled) ahead of true. OrderBy is stable,
            // so users keep their fetched order within each group.
            _users = (from o in _users
                      orderby o.Disabled
                      select o).ToList();

            _selectedusers = (from w in _users
                              where w.Disabled == false
                              select w).ToList().DeepCopy<List<User>>();
            Device.BeginInvokeOnMainThread(() =>
            {
                EntryUsers.Text = GetUsersNames(_selectedusers);
            });
        }
        private void InitializeToolBar()
        {
            var okToolbarItem = new ToolbarItem("OK", "", () =>
            {
                GenerateReport();
            });
            ToolbarItems.Add(okToolbarItem);
        }
        private async void GenerateReport()
        {
            this.Indicator.IsVisible = true;
            Tuple<DateTime, DateTime> result = _dateFilter.GetDates();
            DateTime start = result.Item1;
            DateTime end = result.Item2;
            // Built from the current selection; if _selectedusers is still null because the load
            // has not finished, an empty id list is sent.
            List<long> ids = new List<long>();
            if (_selectedusers != null)
            {
                foreach (User o in _selectedusers)
                {
                    ids.Add(o.Id);
                }
            }
            await _gv.GetReportsBL().GenerateWorkSummaryInExcelAsync(ids, start, end);

            Device.BeginInvokeOnMainThread(() =>
            {
                Navigation.PushAsync(new ReportGeneratedPage());
            });
            this.Indicator.IsVisible = false;
        }

        /// <summary>
        /// The entry works as a button: focus is dropped at once. A selection page is pushed only
        /// when one is not already on top of the stack, which blocks duplicate pushes from repeated
        /// focus events.
        /// </summary>
        private void HandleUsersFocused(object sender, FocusEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                this.EntryUsers.Unfocus();
            });
            if (this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 1] is ReportsSelectUsersPage)
            {
                return;
            }

            ReportsSelectUsersPage viewPage = new ReportsSelectUsersPage(_users, _selectedusers);
            viewPage.UsersSelectedModifiedEvent += ViewPage_UsersSelectedModifiedEvent;
            this.Navigation.PushAsync(viewPage);
        }
        void ViewPage_UsersSelectedModifiedEvent(List<User> selectedUsers)
        {
            // The names are displayed sorted by Name, but _selectedusers keeps the list in the
            // order it was received.
            EntryUsers.Text = GetUsersNames(selectedUsers.OrderBy(o => o.Name).ToList());
            _selectedusers = selectedUsers;
        }
        /// <summary>
        /// Joins the names with ", ". For example, Ana and Luis become "Ana, Luis"; a null or empty
        /// list gives "".
        /// </summary>
        string GetUsersNames(List<User> users)
        {
            if (users == null)
            {
                return "";
            }
            string nombres = "";
            foreach (User o in users)
            {
                // An empty accumulator marks the first name, so no leading separator is added.
                if (nombres == "")
                {
                    nombres = o.Name;
                }
                else
                {
                    nombres = nombres + ", " + o.Name;
                }
            }
            return nombres;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Logs the screen view under the "reportspages" category.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView(GetType().Name, "reportspages");
        }
    }
}
