/*
 * Builds the purchase summary page, taking its view model from the app's service provider when one
 * is set and otherwise constructing one. The second constructor also copies a purchase's interval,
 * product, licence count, price, new-purchase flag and token onto the view model before binding it
 * to the page.
 */
using RalleLia.Models.Enums;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResumeView : ContentPage
    {
        private ResumeViewModel viewModel;

        public ResumeView()
        {
            InitializeComponent();

            // If the service provider is null or has no ResumeViewModel registered, the expression
            // gives null and a view model built with two null arguments is used.
            viewModel = Startup.ServiceProvider?.GetService<ResumeViewModel>() ?? new ResumeViewModel(null, null);
            viewModel.Navigation = this.Navigation;

            BindingContext = viewModel;

            NavigationPage.SetBackButtonTitle(this, " ");
        }

        public ResumeView(ELicenceInterval interval, string productId, int numberLicences, string price, bool isNewPurchase, string purchaseToken)
        {
            InitializeComponent();

            viewModel = Startup.ServiceProvider?.GetService<ResumeViewModel>() ?? new ResumeViewModel(null, null);
            viewModel.Navigation = this.Navigation;
            // The purchase values are set before BindingContext is assigned, so the bindings
            // already see them when they are first read.
            viewModel.Interval = interval;
            viewModel.ProductId = productId;
            viewModel.NumberLicences = numberLicences;
            viewModel.Price = price;
            viewModel.IsNewPurchase = isNewPurchase;
            viewModel.PurchaseToken = purchaseToken;

            BindingContext = viewModel;

            // The single-space title leaves the back button on pages pushed from here with no
            // visible text.
            NavigationPage.SetBackButtonTitle(this, " ");
        }
    }
}
