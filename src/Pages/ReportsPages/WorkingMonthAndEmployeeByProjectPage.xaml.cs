/*
 * Lets the user choose users, a month and a year, then asks the reports business layer for an
 * Excel report of work per project for those employees in that month. The constructor adds the OK
 * toolbar item, starts loading users in the background without awaiting it, and fills the month
 * and year pickers with the current month and year preselected. The loaded users set a default
 * selection of enabled users, shown in the users entry and replaceable through
 * ReportsSelectUsersPage. GenerateReport builds the report only when at least one user is
 * selected, then opens ReportGeneratedPage; errors show an alert.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.ReportsPages
{
    public partial class WorkingMonthAndEmployeeByProjectPage : ContentPage
    {
        GlobalVariables _gv;
        /// <summary>
        /// All users, with enabled users ahead of disabled ones; null until LoadUsersAsync
        /// finishes.
        /// </summary>
        private List<User> _users;
        /// <summary>
        /// Users whose ids are sent to the report, starting as the enabled users.
        /// </summary>
        private List<User> _selectedusers;

        public WorkingMonthAndEmployeeByProjectPage()
        {
            InitializeComponent();
            InitializeToolBar();

            _gv = GlobalVariables.Instance;

            // The constructor does not wait for this task, so the pickers fill and the page shows
            // while users load; errors are alerted on the main thread.
            Task.Run(async () =>
            {
                try
                {
                    await LoadUsersAsync();
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(async () => await DisplayAlert(Resources.AppResources.Alert_Warning, ex.Message, Resources.AppResources.Alert_Ok));
                }
            });

            LoadMonths();
            LoadYears();
        }

        private async Task LoadUsersAsync()
        {
            _users = await _gv.GetUsersBL().GetAllAsync();
            // Ordering by the bool Disabled puts enabled users first, and the stable sort keeps
            // their original relative order.
            _users = _users.OrderBy(o => o.Disabled).ToList();
            _selectedusers = _users.Where(w => w.Disabled == false).ToList().DeepCopy();

            Device.BeginInvokeOnMainThread(() =>
            {
                // Set on the UI thread because this continuation runs on a background thread.
                EntryUsers.Text = GetUsersNames(_selectedusers);
            });
        }

        /// <summary>
        /// The list order must match calendar order, because GenerateReport turns the picked index
        /// into a month number by adding one.
        /// </summary>
        private void LoadMonths()
        {
            var monthsString = new List<string>();
            monthsString.Add(EMonths.JANUARY.ToFriendlyString());
            monthsString.Add(EMonths.FEBRUARY.ToFriendlyString());
            monthsString.Add(EMonths.MARCH.ToFriendlyString());
            monthsString.Add(EMonths.APRIL.ToFriendlyString());
            monthsString.Add(EMonths.MAY.ToFriendlyString());
            monthsString.Add(EMonths.JUNE.ToFriendlyString());
            monthsString.Add(EMonths.JULY.ToFriendlyString());
            monthsString.Add(EMonths.AUGUST.ToFriendlyString());
            monthsString.Add(EMonths.SEPTEMBER.ToFriendlyString());
            monthsString.Add(EMonths.OCTOBER.ToFriendlyString());
            monthsString.Add(EMonths.NOVEMBER.ToFriendlyString());
            monthsString.Add(EMonths.DECEMBER.ToFriendlyString());

            this.PickerMonth.ItemsSource = monthsString;
            // Preselects the current month: in March, Month is 3, so index 2 is selected.
            this.PickerMonth.SelectedIndex = DateTime.Today.Month - 1;
        }

        /// <summary>
        /// Offers three years, oldest first, with the current year at index 2; GenerateReport maps
        /// indexes back using the same offsets.
        /// </summary>
        private void LoadYears()
        {
            var yearsString = new List<int>();
            yearsString.Add(DateTime.Today.Year - 2);
            yearsString.Add(DateTime.Today.Year - 1);
            yearsString.Add(DateTime.Today.Year);

            this.PickerYear.ItemsSource = yearsString;
            // Index 2 is the current year, the last of the three entries.
            this.PickerYear.SelectedIndex = 2;
        }

        private void InitializeToolBar()
        {
            var toolbarItemAdd = new ToolbarItem("OK", "", this.GenerateReport);

            this.ToolbarItems.Add(toolbarItemAdd);
        }
                        
        private async void GenerateReport()
        {
            this.Indicator.IsVisible = true;
            // Everything, including reading the pickers, sits inside the try so any failure
            // becomes a warning alert.
            try
            {
            //Valida usuarios
            var selectedUsersId = new List<long>();
            // Before users finish loading this is null, which leaves the id list empty.
            if (_selectedusers != null)
            {
                foreach (var user in _selectedusers)
                {
                    selectedUsersId.Add(user.Id);
                }
            }

            // With no users selected nothing is generated and no message is shown; the finally
            // block still hides the indicator.
            if (selectedUsersId.Count > 0)
            {
                // The month number is 1-based: index 0 (January) gives 1 and index 11 gives 12.
                var indexMonth = this.PickerMonth.SelectedIndex + 1;
                var year = DateTime.Today.Month;
                // Index 0 maps to two years back, 1 to last year and 2 to the current year,
                // matching the order LoadYears used.
                switch (this.PickerYear.SelectedIndex)
                {
                    case 0:
                        year = DateTime.Today.Year - 2;
                        break;
                    case 1:
                        year = DateTime.Today.Year - 1;
                        break;
                    case 2:
                        year = DateTime.Today.Year;
                        break;
                }
                await _gv.GetReportsBL().GenerateWorkingByMultiEmployeesProjectsPerMonthInExcelAsync(selectedUsersId, indexMonth, year);

                Device.BeginInvokeOnMainThread(() =>
                {
                    Navigation.PushAsync(new ReportGeneratedPage());
                });
            }
            }
            catch (Exception ex)
            {
                await DisplayAlert(Resources.AppResources.Alert_Warning, ex.Message, Resources.AppResources.Alert_Ok);
            }
            finally
            {
                this.Indicator.IsVisible = false;
            }
        }

        private void HandleUsersFocused(object sender, FocusEventArgs e)
        {
            // Dropping focus right away keeps the entry acting as a button that opens the
            // selection page.
            Device.BeginInvokeOnMainThread(() =>
            {
                EntryUsers.Unfocus();
            });

            // Stops a second selection page from being pushed if focus is raised while one is
            // already on top.
            if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1] is ReportsSelectUsersPage)
                return;

            var selectUsersPage = new ReportsSelectUsersPage(_users, _selectedusers);

            // Each new selection page gets its own subscription, so only the page just opened can
            // update this page.
            selectUsersPage.UsersSelectedModifiedEvent += ViewPage_UsersSelectedModifiedEvent;
            Navigation.PushAsync(selectUsersPage);
        }

        private void ViewPage_UsersSelectedModifiedEvent(List<User> selectedUsers)
        {
            // The entry shows names sorted alphabetically, while the stored list keeps the order
            // it was received in.
            EntryUsers.Text = GetUsersNames(selectedUsers.OrderBy(o => o.Name).ToList());
            _selectedusers = selectedUsers;
        }

        /// <summary>
        /// Joins user names with ", ", for example "Ana, Luis"; a null list gives "".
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
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView(nameof(WorkingMonthAndEmployeeByProjectPage), "reportspages");
        }
    }
}
