using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Pages.Projects;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.MyCustomers
{
    public partial class MyCustomersSelectPage : ContentPage
    {
        GlobalVariables _gv;
        private ViewCell lastCell;
        ChronosApi.Models.User _user;

        // Event to return the selected customer to the parent
        public event EventHandler CustomerSelectedEvent;

        public MyCustomersSelectPage(ChronosApi.Models.User user)
        {
            InitializeComponent();

            _gv = GlobalVariables.Instance;
            _user = user;

            InitializeToolBar();

            MyCustomersList.IsPullToRefreshEnabled = true;
            MyCustomersList.RefreshCommand = new Xamarin.Forms.Command(() => {

                LoadMyCustomers(false);
            });

            LoadMyCustomers(true);
        }

        /// <summary>
        /// Initializes toolbar
        /// </summary>
        private void InitializeToolBar()
        {
            if (this._user != null && this._user.Role == ERole.Manager )
            {
                ToolbarItem navigationButton = new ToolbarItem("", "add.png", AddMyCustomerAsync);
                ToolbarItems.Add(navigationButton);
            }
        }

        /// <summary>
        /// Loads the list of customers
        /// </summary>
        private async void LoadMyCustomers(bool showIndicator)
        {
            // Show indicator
            Device.BeginInvokeOnMainThread(() =>
            {
                if (showIndicator)
                {
                    IndicatorPanel.IsVisible = true;
                    indicator.IsRunning = true;
                }
            });

            try
            {
                await Task.Run(async () => { await LoadMyCustomersAsync(); });
            }
            catch (Exception ex)
            {
                await DisplayAlert(RalleLia.Resources.AppResources.Alert_Warning, ex.Message, RalleLia.Resources.AppResources.Alert_Ok);
            }

            // Hide indicator
            Device.BeginInvokeOnMainThread(() =>
            {
                MyCustomersList.IsRefreshing = false;
                if (showIndicator)
                {
                    IndicatorPanel.IsVisible = false;
                    indicator.IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Loads the list of customers
        /// </summary>
        /// <returns></returns>
        private async Task LoadMyCustomersAsync()
        {
            // Disusbscribe event
            MyCustomersList.ItemTapped -= HandleItemSelected;

            // Brings all items
            var customers = await _gv.GetMyCustomersBL().GetAllAsync();

            // Check if there are customers
            if (customers == null || customers.Count == 0)
            {
                if (_user.Role == ERole.Manager)
                {
                    // If manager, create first project
                    MyFirstProjectPage page = new MyFirstProjectPage();
                    page.MyFirstProjectCreatedEvent += MyFirstProjectPage_MyFirstProjectCreatedEvent;
                    
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Navigation.PushAsync(page);
                    });

                }
                else
                {
                    // If it is an empty employee, display warning
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        MyCustomersList.IsVisible = false;
                        StackNoCustomers.IsVisible = true;
                    });
                }
            }
            else
            {
                // Show data in the list
                Device.BeginInvokeOnMainThread(() =>
                {
                    MyCustomersList.ItemsSource = customers;
                    MyCustomersList.IsRefreshing = false;
                    MyCustomersList.ItemTapped += HandleItemSelected;
                });
            }
        }

        /// <summary>
        /// A new customer has been created and a project created, reload data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void MyFirstProjectPage_MyFirstProjectCreatedEvent(object sender, EventArgs e)
        {
            await LoadMyCustomersAsync();
        }

        /// <summary>
        /// Handles the choice of the item
        /// </summary>
        private void HandleItemSelected(object sender, ItemTappedEventArgs e)
        {
            // Display projects page for this customer
            SelectProjectPage selectProjectPage = new SelectProjectPage(
                ((GetAllDTO)MyCustomersList.SelectedItem).Id,
                _user);
            selectProjectPage.ProjectSelectedEvent += SelectProjectPage_ProjectSelectedEvent;

            Navigation.PushAsync(selectProjectPage);
        }

        /// <summary>
        /// Handles the choice of a project, take it back up and end this page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectProjectPage_ProjectSelectedEvent(object sender, EventArgs e)
        {
            // Send event to return filled project
            CustomerSelectedEvent?.Invoke(this, EventArgs.Empty);

            // Back to start page
            Navigation.PopAsync();
        }

        /// <summary>
        /// Handles edition from the view page
        /// </summary>
        private void ViewPage_MyCustomerModifiedEvent(object sender, EventArgs e)
        {
            LoadMyCustomers(false);
        }

        /// <summary>
        /// Navigates to the page to add another customer
        /// </summary>
        private async void AddMyCustomerAsync()
        {
            MyCustomersPage myCustomersPage = new MyCustomersPage();
            myCustomersPage.MyCustomerModifiedEvent += ViewPage_MyCustomerModifiedEvent;

            await Navigation.PushAsync(myCustomersPage);
        }

        /// <summary>
        /// Event when a cell is tapped
        /// </summary>
        private void ViewCell_Tapped(object sender, EventArgs e)
        {
            if (lastCell != null)
                lastCell.View.BackgroundColor = Color.Transparent;

            var viewCell = (ViewCell)sender;
            if (viewCell.View != null)
            {
                viewCell.View.SetDynamicResource(BackgroundColorProperty, "ListViewSelectedColor");
            }
            lastCell = viewCell;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("MyCustomersSelectPage", "mycustomers");
        }
    }
}
