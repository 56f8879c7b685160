/*
 * Builds the plan selection page and binds it to a view model, taken from the service provider
 * when one exists or else built with four null dependencies.
 */
using RalleLia.Behaviors;
using RalleLia.Styles;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class SelectPlanView : ContentPage
    {
        private SelectPlanViewModel viewModel;

        public SelectPlanView()
        {
            InitializeComponent();

            viewModel = Startup.ServiceProvider?.GetService<SelectPlanViewModel>() ?? new SelectPlanViewModel(null, null, null, null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
        }

        public SelectPlanView(bool closeOnPurchase)
        {
            InitializeComponent();

            // A single-space title leaves the back button on pages pushed after this one without
            // visible text.
            NavigationPage.SetBackButtonTitle(this, " ");

            viewModel = Startup.ServiceProvider?.GetService<SelectPlanViewModel>() ?? new SelectPlanViewModel(null, null, null, null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
        }
    }
}
