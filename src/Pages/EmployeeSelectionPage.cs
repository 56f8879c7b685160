/*
 * Lets the user pick several users from a list. It loads all users from the users layer into view
 * models, pre-marking those whose ids appear in the initial selection. Pull-to-refresh reloads the
 * list without the overlay indicator. The OK toolbar item appends the ids of all ticked rows to
 * _usersSelected, pops the page and raises EmployeesSelectedEvent. Handlers then read the ids
 * through GetSelected.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.Pages
{
    public partial class EmployeeSelectionPage : ContentPage
    {
        private GlobalVariables _gv;
        public event EventHandler EmployeesSelectedEvent;

        /// <summary>
        /// Filled only by SelectEmployees and returned by GetSelected.
        /// </summary>
        private List<long> _usersSelected;
        private List<long> _initialSelection;

        public EmployeeSelectionPage(List<long> initialSelection)
        {
            this.InitializeComponent();
            _gv = GlobalVariables.Instance;

            this.EmployeeList.IsPullToRefreshEnabled = true;
            this.EmployeeList.RefreshCommand = new Command(() =>
            {
                // Pull-to-refresh uses the list's own spinner, which LoadEmployeesAsync stops by
                // clearing IsRefreshing.
                LoadEmployees(false);
            });
            LoadEmployees(true);
            InitializeToolBar();

            _usersSelected = new List<long>();
            _initialSelection = initialSelection;
        }

        private void InitializeToolBar()
        {
            ToolbarItem okButtom = new ToolbarItem(AppResources.Ok, "", () =>
            {
                SelectEmployees();
            }, ToolbarItemOrder.Default, 0);

            this.ToolbarItems.Add(okButtom);
        }

        private void SelectEmployees()
        {
            // If no load has finished yet, ItemsSource is null, so nothing is selected.
            foreach (UsersVM user in this.EmployeeList.ItemsSource ?? new List<UsersVM>())
            {
                if (user.IsSelected)
                {
                    // Ids are added in list order.
                    _usersSelected.Add(user.Id);
                }
            }
            Navigation.PopAsync();
            if (EmployeesSelectedEvent != null)
            {
                // Handlers receive null event args, and they run after PopAsync has started.
                EmployeesSelectedEvent(this, null);
            }
        }

        private void LoadEmployees(bool showIndicator)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (showIndicator)
                {
                    IndicatorPanel.IsVisible = true;
                    indicator.IsRunning = true;
                }
            });

            // The finally block hides the overlay even when loading throws.
            Task.Run(async () =>
            {
                try
                {
                    await LoadEmployeesAsync();
                }
                finally
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (showIndicator)
                        {
                            IndicatorPanel.IsVisible = false;
                            indicator.IsRunning = false;
                        }
                    });
                }
            });
        }

        private async Task LoadEmployeesAsync()
        {
            List<ChronosApi.Models.User> listUsers = await _gv.GetUsersBL().GetAllAsync();
            List<UsersVM> usersViewModel = new List<UsersVM>();

            // A null result leaves an empty list on screen.
            if (listUsers != null)
            {
                foreach (User user in listUsers)
                {
                    UsersVM vm = new UsersVM(user);

                    if (_initialSelection != null)
                    {
                        // The OR keeps any selection set by the UsersVM constructor. IndexOf >= 0
                        // means the id is present. For an initial selection of [5, 9], the user
                        // with Id 9 becomes selected.
                        vm.IsSelected = vm.IsSelected || (_initialSelection.IndexOf(user.Id) >= 0);
                    }
                    usersViewModel.Add(vm);
                }
            }
            Device.BeginInvokeOnMainThread(() =>
            {
                this.EmployeeList.ItemsSource = usersViewModel;
                this.EmployeeList.IsRefreshing = false;
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            RalleLia.BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("EmployeeSelectionPage", "root");
        }

        public List<long> GetSelected()
        {
            // Returns the field itself rather than a copy, so callers share the same list.
            return _usersSelected;
        }
    }
}
