/*
 * Password-recovery page that takes its view model from the service provider, or builds one with
 * null dependencies, and sends the back button to the view model's login command.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.ViewModels;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecoverPasswordView : ContentPage
    {
        private RecoverPasswordViewModel viewModel;

        public RecoverPasswordView()
        {
            InitializeComponent();

            viewModel = Startup.ServiceProvider?.GetService<RecoverPasswordViewModel>() ?? new RecoverPasswordViewModel(null,null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
        }

        protected override bool OnBackButtonPressed()
        {
            viewModel.GoToLoginCommand.Execute(null);
            // Returning true stops the default back navigation from also running.
            return true;
        }
    }
}
