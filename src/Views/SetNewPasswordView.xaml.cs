/*
 * Creates the view model, hands it this page's navigation and reset token, then binds it so the
 * XAML commands and fields reach it.
 */
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class SetNewPasswordView : ContentPage
    {
        private SetNewPasswordViewModel viewModel;

        public SetNewPasswordView(string token)
        {
            InitializeComponent();

            // Without a provider or registration, the view model is built directly with null
            // dependencies.
            viewModel = Startup.ServiceProvider?.GetService<SetNewPasswordViewModel>() ?? new SetNewPasswordViewModel(null, null);
            viewModel.Navigation = Navigation;
            viewModel.Token = token;
            BindingContext = viewModel;
        }
    }
}
