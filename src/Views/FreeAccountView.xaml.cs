/*
 * Creates the page, obtains its view model, shares the page's navigation with it and binds it.
 */
using RalleLia.ViewModels.Subscriptions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FreeAccountView : ContentPage
    {
        FreeAccountViewModel viewModel;
        public FreeAccountView()
        {
            InitializeComponent();
            // Without a provider or a registration, a model is built with null arguments.
            this.viewModel = Startup.ServiceProvider?.GetService<FreeAccountViewModel>() ?? new FreeAccountViewModel(null, null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
            // Pages pushed from here show a blank back title.
            NavigationPage.SetBackButtonTitle(this, " ");
        }
    }
}
