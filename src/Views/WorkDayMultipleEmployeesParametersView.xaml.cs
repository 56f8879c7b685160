/*
 * Code-behind for a report-parameters page that gets its view model from the service provider or
 * builds one, gives it the page's navigation and a callback to swap the shown date filter, and
 * binds it; a toolbar button runs the report command and focusing the users entry runs the users
 * command.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RalleLia.Components;
using RalleLia.ViewModels;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkDayMultipleEmployeesParametersView
    {
        private readonly WorkDayMultipleEmployeesParametersViewModel viewModel;

        public WorkDayMultipleEmployeesParametersView()
        {
            InitializeComponent();
            // When there is no service provider, or it returns nothing, a view model with null
            // dependencies is built instead.
            this.viewModel = Startup.ServiceProvider?.GetService<WorkDayMultipleEmployeesParametersViewModel>() ?? new WorkDayMultipleEmployeesParametersViewModel(null, null, null);
            this.viewModel.Navigation = this.Navigation;
            this.viewModel.AddFilter = (DateFilter dateFilter) => AddFilter(dateFilter);
            BindingContext = viewModel;
            InitializeToolBar();
        }

        private void InitializeToolBar() 
        {
            ToolbarItems.Add(new ToolbarItem { IconImageSource = "toolbar_accept.png", Command = viewModel.GenerateReportCommand, Priority = 0 });
        }

        private void AddFilter(DateFilter dateFilter)
        {
            // Clearing first keeps at most one date filter on screen.
            StackDateFilter.Children.Clear();
            StackDateFilter.Children.Add(dateFilter);
        }

        private void HandleUsersFocused(object sender, FocusEventArgs e)
        {
            EntryUsers.Unfocus();
            // Returns early when the top page is already a ReportsSelectUsersView, so the command
            // does not run again.
            if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1] is ReportsSelectUsersView) return;
            viewModel.UsersFocusedCommand.Execute(null);
        }
    }
}
