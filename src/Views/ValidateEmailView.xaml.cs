/*
 * Gives the view model this page's navigation and the token, then binds it so the XAML's appearing
 * and disappearing behaviors reach its commands.
 */
using RalleLia.ViewModels.Help;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class ValidateEmailView : ContentPage
    {
        private ValidateEmailViewModel viewModel;

        public ValidateEmailView(string token)
        {
            InitializeComponent();
            // With no service provider, or no registered service, it builds one from two null
            // arguments instead.
            viewModel = Startup.ServiceProvider?.GetService<ValidateEmailViewModel>() ?? new ValidateEmailViewModel(null, null);
            viewModel.Navigation = Navigation;
            viewModel.Token = token;
            BindingContext = viewModel;
        }
    }
}
