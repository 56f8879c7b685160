/*
 * Page for a working and extra hours summary, bound to a view model from the service provider or
 * built with null arguments. The constructor wires navigation and a filter callback into the view
 * model before binding, and adds a toolbar item running GenerateReportCommand.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.ViewModels;
using RalleLia.Components;

namespace RalleLia.Views
{
    public partial class WorkingAndExtraHoursSummaryView : ContentPage
    {

        #region Fields

        private WorkingAndExtraHoursSummaryViewModel viewModel;

        #endregion


        #region Constructors

        public WorkingAndExtraHoursSummaryView()
        {
            this.InitializeComponent();

            this.viewModel = Startup.ServiceProvider?.GetService<WorkingAndExtraHoursSummaryViewModel>() ?? new WorkingAndExtraHoursSummaryViewModel(null, null, null);
            this.viewModel.Navigation = this.Navigation;
            // The view model passes a DateFilter back through this callback so the page can show
            // it.
            this.viewModel.AddFilter = (dateFilter) => this.AddFilter(dateFilter);
            this.BindingContext = this.viewModel;
            // Runs after viewModel is assigned because the toolbar item reads its command.
            this.InitializeToolBar();
        }

        #endregion

        #region Methods

        private void InitializeToolBar()
        {
            this.ToolbarItems.Add(new ToolbarItem()
            {
                IconImageSource = "toolbar_accept.png",
                Command = this.viewModel.GenerateReportCommand,
                Priority = 0
            });
        }

        private void AddFilter(DateFilter dateFilter)
        {
            // Clearing first keeps at most one filter shown, so each call replaces the previous
            // one.
            this.StackDateFilter.Children.Clear();
            this.StackDateFilter.Children.Add(dateFilter);
        }

        #endregion

        #region Event Handlers

        private void HandleUsersFocused(object sender, FocusEventArgs e)
        {
            // Focus only acts as a trigger here, so the entry is released at once.
            this.EntryUsers.Unfocus();
            // Skips the command when ReportsSelectUsersView is already topmost, so repeated focus
            // events don't run it again.
            if  (this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 1] is ReportsSelectUsersView)
                return;
            this.viewModel.UsersFocusedCommand.Execute(null);
        }

        #endregion

    }

}
