/*
 * Builds a page that gets its view model from the service provider, or constructs one with null
 * arguments, gives it the page's navigation and binds to it. The view model hands date filter
 * controls back through a callback, and a toolbar button runs its report command.
 */
using RalleLia.Components;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkInAnyProjectByUserParametersView : ContentPage
    {
        private readonly WorkInAnyProjectByUserParametersViewModel viewModel;

        public WorkInAnyProjectByUserParametersView()
        {
            InitializeComponent();

            viewModel = Startup.ServiceProvider?.GetService<WorkInAnyProjectByUserParametersViewModel>() ?? new WorkInAnyProjectByUserParametersViewModel(null, null, null);
            viewModel.Navigation = Navigation;
            viewModel.AddFilter = (dateFilter) =>
            {
                AddFilter(dateFilter);
            };
            BindingContext = viewModel;

            // Must run after the view model is set, because the toolbar item reads
            // GenerateReportCommand when it is created.
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            //create save toolbaritem
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_accept.png",
                Command = viewModel.GenerateReportCommand,
                Priority = 0
            });
        }

        private void AddFilter(DateFilter dateFilter)
        {
            // Clearing first keeps only one filter in the stack, so each call replaces the
            // previous one.
            StackDateFilter.Children.Clear();
            StackDateFilter.Children.Add(dateFilter);
        }
    }
}
