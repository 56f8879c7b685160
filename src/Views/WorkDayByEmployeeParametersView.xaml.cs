/*
 * A page that gets its view model from the service provider, hands it the page's navigation and a
 * callback for showing a date filter, and binds to it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.ViewModels;
using RalleLia.Components;

namespace RalleLia.Views
{
    public partial class WorkDayByEmployeeParametersView : ContentPage
    {
        WorkDayByEmployeeParametersViewModel viewModel;

        public WorkDayByEmployeeParametersView()
        {
            InitializeComponent();

            // If there is no provider or no registered service, a view model is built directly
            // with null arguments.
            viewModel = Startup.ServiceProvider?.GetService<WorkDayByEmployeeParametersViewModel>() ?? new WorkDayByEmployeeParametersViewModel(null, null, null, null);
            viewModel.Navigation = Navigation;
            viewModel.AddFilter = (dateFilter) => AddFilter(dateFilter);

            BindingContext = viewModel;
            // Runs after the view model is assigned, because the toolbar button binds its command.
            InitializeToolBar();
        }

        void InitializeToolBar()
        {
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_accept.png",
                Command = viewModel.GenerateReportCommand,
                Priority = 0
            });
        }

        void AddFilter(DateFilter dateFilter)
        {
            // Clearing first keeps only the latest filter shown.
            StackDateFilter.Children.Clear();
            StackDateFilter.Children.Add(dateFilter);
        }
    }
}
