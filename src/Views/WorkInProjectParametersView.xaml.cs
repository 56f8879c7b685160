/*
 * Sets up a page bound to a parameters view model taken from the app's service provider, or built
 * with null arguments when none is found. The view model gets the page's navigation and a callback
 * that shows a date filter, and a toolbar button runs its report command.
 */
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkInProjectParametersView : ContentPage
    {
        private WorkInProjectParametersViewModel viewModel;

        public WorkInProjectParametersView()
        {
            InitializeComponent();

            viewModel = Startup.ServiceProvider?.GetService<WorkInProjectParametersViewModel>() ?? new WorkInProjectParametersViewModel(null, null, null, null, null);
            viewModel.Navigation = Navigation;
            viewModel.AddFilter = (RalleLia.Components.DateFilter dateFilter) =>
            {
                AddFilter(dateFilter);
            };
            BindingContext = viewModel;

            // This must run after viewModel is assigned, because the toolbar item reads
            // GenerateReportCommand from it.
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            this.ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_accept.png",
                Command = viewModel.GenerateReportCommand,
                Priority = 0,
            });
        }

        private void AddFilter(RalleLia.Components.DateFilter dateFilter)
        {
            // Clearing first means each call replaces the previous filter, so at most one is
            // shown.
            StackDateFilter.Children.Clear();
            StackDateFilter.Children.Add(dateFilter);
        }
    }
}
