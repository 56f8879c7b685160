/*
 * Builds a page whose view model comes from the service provider or is created directly, then
 * receives the navigation, an optional customer id and two callbacks before being bound. The page
 * adds a save toolbar item itself, and the view model can call back to add a delete item or focus
 * the name field.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RalleLia.ViewModels;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyCustomersView : ContentPage
    {
        MyCustomersViewModel viewModel;

        public MyCustomersView(long? customerId = null)
        {
            InitializeComponent();

			// When ServiceProvider is null or returns nothing, a new view model is constructed
			// instead.
			viewModel = Startup.ServiceProvider?.GetService<MyCustomersViewModel>() ?? new MyCustomersViewModel();
            viewModel.Navigation = Navigation;
            viewModel.CustomerId = customerId;
			// These callbacks let the view model change toolbar and focus without holding a
			// reference to the page.
			viewModel.ShowDeleteToolbar = () => { ShowDelete(); };
            viewModel.NameFocus = () => { NameText.Focus(); };


            BindingContext = viewModel;

            //Save new customer on the toolbar
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = ImageSource.FromFile("toolbar_accept.png"),
                Command = viewModel.SaveCommand,
                Priority = 1
            });
        }

		/// <summary>
		/// Priority 0 orders this item ahead of the save item, which has Priority 1.
		/// </summary>
		void ShowDelete()
		{
			//Delete the customer on the toolbar
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = ImageSource.FromFile("toolbar_trash.png"),
                Command = viewModel.DeleteCommand,
                Priority = 0
            });
		}
    }
}
