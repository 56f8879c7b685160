/*
 * Page that gets its view model from the service provider, or builds one with a null argument when
 * none resolves, binds it, and sends back-button presses to its go-back command.
 */
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectCompanyOrEmployeeView : ContentPage
    {
        private SelectCompanyOrEmployeeViewModel viewModel;

        public SelectCompanyOrEmployeeView()
        {
            InitializeComponent();
            viewModel = Startup.ServiceProvider?.GetService<SelectCompanyOrEmployeeViewModel>() ?? new SelectCompanyOrEmployeeViewModel(null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
        }

        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            viewModel.OnGoBackCommand.Execute(null);
            // Returning true marks the press as handled, so the page does not pop itself and the
            // command decides navigation.
            return true;
        }
    }
}
