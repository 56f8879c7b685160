/*
 * Builds a page bound to a holidays-request list view model, resolved from the service provider or
 * created with null arguments, and adds a toolbar button that runs the model's add command.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.ViewModels;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HolidaysRequestListView : ContentPage
    {
        HolidaysRequestListViewModel viewModel;

        public HolidaysRequestListView()
        {
            InitializeComponent();

            viewModel = Startup.ServiceProvider?.GetService<HolidaysRequestListViewModel>() ?? new HolidaysRequestListViewModel(null, null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;

            // Must follow the view model assignment, since the toolbar item reads AddCommand from
            // it.
            InitializeToolBar();
        }

		void InitializeToolBar()
		{
			ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_add.png",
                Command = viewModel.AddCommand,
                Priority = 0,
            });
		}
    }
}
