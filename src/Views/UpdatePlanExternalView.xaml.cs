/*
 * Builds a page that shows a licence through a view model taken from the service container, hands
 * that model the page's navigation and the licence, then binds to it.
 */
using RalleLia.Models;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class UpdatePlanExternalView : ContentPage
    {
        private UpdatePlanExternalViewModel viewModel;

        public UpdatePlanExternalView(Licence actualLicence)
        {
            InitializeComponent();

            // Falls back to a view model built with four null arguments when no service provider
            // exists or it has none registered.
            viewModel = Startup.ServiceProvider?.GetService<UpdatePlanExternalViewModel>() ?? new UpdatePlanExternalViewModel(null, null, null, null);
            viewModel.Navigation = Navigation;
            viewModel.Licence = actualLicence;
            // Set after the model's properties, so the first binding pass already reads them.
            BindingContext = viewModel;
            NavigationPage.SetBackButtonTitle(this, " ");
        }
    }
}
