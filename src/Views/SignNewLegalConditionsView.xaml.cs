/*
 * Page code-behind that gets a view model, gives it the page's navigation and the manager flag,
 * runs its init command, then binds the page to it.
 */
using Xamarin.Forms;
using RalleLia.ViewModels;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignNewLegalConditionsView : ContentPage
    {
        SignNewLegalConditionsViewModel viewModel;

        public SignNewLegalConditionsView(bool isManager)
        {
            InitializeComponent();
            // With no service provider, or no registered view model, one is built directly with
            // null arguments.
            viewModel = Startup.ServiceProvider?.GetService<SignNewLegalConditionsViewModel>() ?? new SignNewLegalConditionsViewModel(null, null);
            viewModel.Navigation = this.Navigation;
            viewModel.IsManager = isManager;
            viewModel.ViewModelInitCommand.Execute(null);
            BindingContext = viewModel;
        }
    }
}
