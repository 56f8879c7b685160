/*
 * Report page whose view model comes from the service provider, or is built with null arguments
 * when none is resolved; it shares the page's navigation. The toolbar's accept button runs the
 * report command, and focusing the users entry runs the users command.
 */
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkingMonthAndEmployeeByProjectView : ContentPage
    {
        private WorkingMonthAndEmployeeByProjectViewModel viewModel;

        public WorkingMonthAndEmployeeByProjectView()
        {
            InitializeComponent();
            viewModel = (Startup.ServiceProvider?.GetService<WorkingMonthAndEmployeeByProjectViewModel>())
                ?? new WorkingMonthAndEmployeeByProjectViewModel(null, null, null);
            viewModel.Navigation = this.Navigation;
            BindingContext = viewModel;
            // Must follow the view model assignment, because the toolbar item reads
            // GenerateReportCommand from it.
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_accept.png",
                Command = this.viewModel.GenerateReportCommand,
                Priority = 0
            });
        }

        private void HandleUsersFocused(object sender, FocusEventArgs e)
        {
            // Dropping focus lets a later tap raise Focused again.
            EntryUsers.Unfocus();
            // Skips the command when ReportsSelectUsersView is already on top, so repeated focus
            // events don't run it twice.
            if (this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 1] is ReportsSelectUsersView)
                return;
            this.viewModel.UsersFocusedCommand.Execute(null);
        }
    }
}
