/*
 * Builds the login page by taking its view model from the service provider, or creating one if
 * none is found, then giving it the page's navigation and making it the binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.ViewModels;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginView : ContentPage
    {
        LoginViewModel viewModel;

        public LoginView()
        {
            InitializeComponent();
            viewModel = Startup.ServiceProvider?.GetService<LoginViewModel>() ?? new LoginViewModel();
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
        }
    }
}
