/*
 * Builds a view model, hands it this page's navigation, binds it as the page's context, then adds
 * a toolbar button that runs its add command.
 */
using RalleLia.Behaviors;
using RalleLia.Components;
using RalleLia.i18n;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HolidaysPoliciesListView : ContentPage
	{
		private HolidaysPoliciesListViewModel viewModel;

		public HolidaysPoliciesListView()
		{
			InitializeComponent();
			// Falls back to a view model built with two null arguments when no service provider is
			// set or it returns none.
			viewModel = Startup.ServiceProvider?.GetService<HolidaysPoliciesListViewModel>() ?? new HolidaysPoliciesListViewModel(null, null);
			viewModel.Navigation = Navigation;
			BindingContext = viewModel;
			// Runs last because the toolbar reads viewModel.AddCommand.
			InitializeToolBar();
		}

		private void InitializeToolBar()
		{
			ToolbarItem addToolBarItem = new ToolbarItem();
			addToolBarItem.IconImageSource = "toolbar_add.png";
			addToolBarItem.Command = viewModel.AddCommand;
			addToolBarItem.Priority = 0;
			ToolbarItems.Add(addToolBarItem);
		}
	}
}
