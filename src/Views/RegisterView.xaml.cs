/*
 * Registration page: resolves RegisterViewModel from the service provider, or creates one when
 * none is available, gives it the page's Navigation, and binds to it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.ViewModels;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterView : ContentPage
    {
        RegisterViewModel viewModel;

        public RegisterView()
        {
            InitializeComponent();
            viewModel = Startup.ServiceProvider?.GetService<RegisterViewModel>() ?? new RegisterViewModel();
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
        }
    }
}
