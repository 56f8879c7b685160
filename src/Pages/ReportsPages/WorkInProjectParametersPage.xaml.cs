/*
 * Gathers the parameters for the work-done-in-project report: a customer, then one of that
 * customer's projects, then a date range. Choosing a customer reloads the project picker. The OK
 * toolbar item sends the project Id and the dates to the reports business logic to build an Excel
 * report, then opens ReportGeneratedPage. Customers are loaded on a background task while the page
 * is being built.
 */
using RalleLia.BL;
using RalleLia.Models;
using RalleLia.ChronosApi.Models.MyProjects;
using RalleLia.Helpers;
using RalleLia.Components;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.ReportsPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WorkInProjectParametersPage : ContentPage
	{
        private GlobalVariables _gv;
        private DateFilter _dateFilter;
        /// <summary>
        /// The list of customers shown in PickerCustomer.
        /// </summary>
        private List<GetAllDTO> customers;
        /// <summary>
        /// The same list that is set as PickerProject.ItemsSource, so a picker index can be used
        /// directly as an index into it.
        /// </summary>
        private List<GetByMyCustomerDTO> projects;
        public WorkInProjectParametersPage()
        {
            InitializeComponent();
            InitializeToolBar();
            _gv = GlobalVariables.Instance;
            PickerCustomer.SelectedIndexChanged += PickerCustomer_SelectedIndexChanged;
            // The load is not awaited, so the constructor returns before the customer picker is
            // filled.
            Task.Run(async () => { await LoadCustomersAsync(); });
            CreateDateFilter();
        }
        private void CreateDateFilter()
        {
            _dateFilter = new DateFilter(6, 1);
            StackDateFilter.Children.Add(_dateFilter);
        }
        private async Task LoadCustomersAsync()
        {
           
            customers = await _gv.GetMyCustomersBL().GetAllAsync();
            if (customers != null)
            {
                // ItemsSource is assigned on the main thread because the load ran through
                // Task.Run.
                Device.BeginInvokeOnMainThread(() =>
                {
                    this.PickerCustomer.ItemsSource = customers;  
                });
            }
        }
        private void InitializeToolBar()
        {
            // GenerateReport is async void, so the toolbar action returns right away while the
            // report is built.
            var okToolbarItem = new ToolbarItem("OK", "", () =>
            {
                GenerateReport();
            });
            ToolbarItems.Add(okToolbarItem);
        }
        private async void GenerateReport()
        {
            this.Indicator.IsVisible = true;
            // Zero means no project. With SelectedIndex -1, the id stays 0 and the empty-project
            // label is shown; with index 2, the id is projects[2].Id.
            long myprojectid = 0;
            int selecteditem = PickerProject.SelectedIndex;
            if (selecteditem >= 0)
            {
                LabelEmptyProject.IsVisible = false;              
                myprojectid = projects[selecteditem].Id;
            } else
            {
                LabelEmptyProject.IsVisible = true;
            }
            // The report runs only for a positive id; otherwise the indicator is simply hidden
            // again.
            if (myprojectid > 0)
            {
                // Item1 is the start of the range and Item2 is the end, passed in that order to
                // the report call.
                Tuple<DateTime, DateTime> result = _dateFilter.GetDates();
                DateTime start = result.Item1;
                DateTime end = result.Item2;
                await _gv.GetReportsBL().GenerateWorkDoneInProjectInExcel(myprojectid, start, end);
                Device.BeginInvokeOnMainThread(() =>
                {
                    Navigation.PushAsync(new ReportGeneratedPage());
                });
            }
            this.Indicator.IsVisible = false;
        }
        private async void PickerCustomer_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // If SelectedItem is null, reading Id throws, and the catch shows the generic
                // warning instead of loading projects.
                GetAllDTO selectedcustomer = (GetAllDTO)PickerCustomer.SelectedItem;
                await LoadProjects(selectedcustomer.Id);
            }
            catch (Exception ex)
            {
                await DisplayAlert(
                    AppResources.Alert_Warning,
                    AppResources.ErrorException,
                    AppResources.Alert_Ok);
            }
        }

        private async Task LoadProjects(long customer)
        {
            try
            {
                // The list and the picker source are replaced together to keep indexes aligned; if
                // the fetch throws, both keep their previous values.
                projects = await _gv.GetMyProjectsBL().GetByMyCustomerAsync(customer);
                this.PickerProject.ItemsSource = projects;
            }
            catch (Exception ex)
            {
                await DisplayAlert(
                    AppResources.Alert_Warning,
                    AppResources.ErrorException,
                    AppResources.Alert_Ok);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Logs the screen view under the "reportspages" category.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView(GetType().Name, "reportspages");
        }
    }
}
