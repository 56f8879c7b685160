/*
 * Page code-behind that gets its view model, gives it the page's navigation and binds to it.
 */
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class PremiumReturnToFreeReasonView : ContentPage
    {
        private PremiumReturnToFreeReasonViewModel viewModel;

        public PremiumReturnToFreeReasonView()
        {
            InitializeComponent();
            // Falls back to a new view model with null arguments when no service provider exists
            // or it returns none.
            viewModel = Startup.ServiceProvider?.GetService<PremiumReturnToFreeReasonViewModel>() ?? new PremiumReturnToFreeReasonViewModel(null, null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
        }
    }
}
