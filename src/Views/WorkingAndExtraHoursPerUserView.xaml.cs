/*
 * Page code-behind that hands a report view model the page's navigation and a callback for showing
 * its date filter, then adds a toolbar button that runs the report command.
 */
namespace RalleLia.Views
{
	using RalleLia.Components;
	using RalleLia.ViewModels;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WorkingAndExtraHoursPerUserView : ContentPage
	{
		private WorkingAndExtraHoursPerUserViewModel viewModel;

		public WorkingAndExtraHoursPerUserView()
		{
			InitializeComponent();

			// When no service provider is set, or it returns nothing, a view model built with null
			// dependencies is used instead.
			this.viewModel = Startup.ServiceProvider?.GetService<WorkingAndExtraHoursPerUserViewModel>() ?? new WorkingAndExtraHoursPerUserViewModel(null, null, null); 
			this.viewModel.Navigation = this.Navigation;
			this.viewModel.AddFilter = (dateFilter) => this.AddFilter(dateFilter);
			this.BindingContext = this.viewModel;
			this.InitializeToolBar();
		}

		private void InitializeToolBar()
		{
			this.ToolbarItems.Add(new ToolbarItem
			{
				IconImageSource = "toolbar_accept.png",
				Command = this.viewModel.GenerateReportCommand,
				Priority = 0
			});
		}

		private void AddFilter(DateFilter dateFilter)
		{
			// Clearing first keeps at most one date filter in the stack.
			this.StackDateFilter.Children.Clear();
			this.StackDateFilter.Children.Add(dateFilter);
		}

		private void HandleUsersFocused(object sender, FocusEventArgs e)
		{
			this.EntryUsers.Unfocus();

			// Returns when a ReportsSelectUsersView is already the top page, so the command runs
			// only while that page isn't shown.
			if (this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 1] is ReportsSelectUsersView)
				return;

			this.viewModel.UsersFocusedCommand.Execute(null);
		}
	}
}
