/*
 * Builds a page whose view model comes from the service provider, gives it the page's navigation,
 * binds to it, and hides the navigation bar.
 */
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PinView : ContentPage
    {
        private PinViewModel viewModel;

        public PinView()
        {
            InitializeComponent();
            // Falls back to a view model built with three null arguments when the provider is
            // unset or returns null.
            this.viewModel = Startup.ServiceProvider?.GetService<PinViewModel>()
                ?? new PinViewModel(null, null, null);
            viewModel.Navigation = this.Navigation;

            this.BindingContext = viewModel;
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
