/*
 * Builds the leave request list page: it takes its view model from the app's service provider, or
 * else makes one with null arguments, gives it the page's navigation, binds it, and adds a toolbar
 * button.
 */
using RalleLia.Components;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WorkLeavesRequestListView : ContentPage
	{
        WorkLeavesRequestListViewModel viewModel;

        public WorkLeavesRequestListView()
		{
			InitializeComponent();

            viewModel = Startup.ServiceProvider?.GetService<WorkLeavesRequestListViewModel>() ?? new WorkLeavesRequestListViewModel(null, null);
            // The view model gets this page's navigation so its commands can push pages.
            viewModel.Navigation = Navigation;
			
			BindingContext = viewModel;

            InitializeToolBar();
		}

        private void InitializeToolBar()
        {
            // Tapping the icon runs the view model's add command.
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_add.png",
                Command = viewModel.AddCommand,
                Priority = 0
            });
        }
    }
}
