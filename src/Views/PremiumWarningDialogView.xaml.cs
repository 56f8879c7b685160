/*
 * Builds this page's binding context from a view model taken from the service provider or created
 * directly, and gives it the page's navigation.
 */
using RalleLia.ViewModels;
using Xamarin.Forms;

namespace RalleLia.Views
{
    public partial class PremiumWarningDialogView : ContentPage
    {
        PremiumWarningDialogViewModel viewModel;

        public PremiumWarningDialogView()
        {
            InitializeComponent();
            // Falls back to direct construction when ServiceProvider is null or resolution returns
            // nothing.
            viewModel = Startup.ServiceProvider?.GetService(typeof(PremiumWarningDialogViewModel)) as PremiumWarningDialogViewModel
                ?? new PremiumWarningDialogViewModel(null);
            viewModel.Navigation = this.Navigation;
            BindingContext = viewModel;
        }
    }
}
