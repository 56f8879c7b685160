/*
 * Lets the user set work summary report parameters: the constructor takes the view model from the
 * service provider or builds one with null dependencies, gives it navigation and a date-filter
 * callback, binds it, and adds a toolbar button for its report command.
 */
using RalleLia.Behaviors;
using RalleLia.Components;
using RalleLia.i18n;
using RalleLia.Styles;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkSummaryParametersView : ContentPage
    {
        private WorkSummaryParametersViewModel viewModel;

        public WorkSummaryParametersView()
        {
            InitializeComponent();

            viewModel =
                Startup.ServiceProvider?.GetService(typeof(WorkSummaryParametersViewModel)) as
                    WorkSummaryParametersViewModel ??
                new WorkSummaryParametersViewModel(null, null, null);

            viewModel.Navigation = Navigation;
            viewModel.AddFilter = (dateFilter) => AddFilter(dateFilter);

            BindingContext = viewModel;
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            ToolbarItems.Add(new ToolbarItem()
            {
                IconImageSource = "toolbar_accept.png",
                Command = viewModel.GenerateReportCommand,
                Priority = 0
            });
        }

        private void AddFilter(DateFilter dateFilter)
        {
            // Clearing first keeps at most one date filter in the stack, replacing any earlier
            // one.
            StackDateFilter.Children.Clear();
            StackDateFilter.Children.Add(dateFilter);
        }

        void HandleUsersFocused(object sender, FocusEventArgs e)
        {
            // Dropping focus right away keeps the entry from being edited and lets the next tap
            // raise Focused again.
            EntryUsers.Unfocus();
            
            // Does nothing when the top page is already ReportsSelectUsersView, so the command is
            // not run again while that page is shown.
            if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1] is ReportsSelectUsersView)
                return;
            
            viewModel.UsersFocusedCommand.Execute(null);
        }
    }
}
