/*
 * Builds the premium-account page, binds it to a view model taken from the service container, and
 * passes the page's navigation to that model.
 */
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PremiumAccountView : ContentPage
    {
        private PremiumAccountViewModel viewModel;

        public PremiumAccountView()
        {
            InitializeComponent();

            // Creates a bare view model with null dependencies when there is no container or no
            // registration.
            viewModel = Startup.ServiceProvider?.GetService<PremiumAccountViewModel>() ?? new PremiumAccountViewModel(null, null, null);

            viewModel.Navigation = this.Navigation;
            this.BindingContext = viewModel;

            // Sets the back-button title that pages pushed on top of this one show.
            NavigationPage.SetBackButtonTitle(this, " ");
        }
    }
}
