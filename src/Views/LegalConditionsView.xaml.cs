/*
 * Builds the legal conditions page: it resolves a view model from the service provider or creates
 * one directly, passes it the page's navigation and binds it.
 */
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LegalConditionsView : ContentPage
    {
        private LegalConditionsViewModel viewModel;

        public LegalConditionsView()
        {
            this.InitializeComponent();

            // If the provider is null or has no registration, a view model built with null
            // arguments is used instead, so the page always has one.
            this.viewModel = Startup.ServiceProvider?.GetService<LegalConditionsViewModel>()
                             ?? new LegalConditionsViewModel(null, null);

            this.viewModel.Navigation = this.Navigation;
            this.BindingContext = this.viewModel;
        }
    }
}
