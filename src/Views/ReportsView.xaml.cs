/*
 * Builds the reports page, gets its view model from the service provider or constructs one
 * directly, and binds the page to it.
 */
using RalleLia.ViewModels;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class ReportsView
    {
        ReportsViewModel viewModel;

        public ReportsView()
        {
            InitializeComponent();
            // Falls back to a view model constructed with two null arguments when there is no
            // provider or it returns nothing.
            viewModel = Startup.ServiceProvider?.GetService<ReportsViewModel>() ?? new ReportsViewModel(null, null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;

            // Sets the back button title that pages pushed on top of this one show to a single
            // space.
            Xamarin.Forms.NavigationPage.SetBackButtonTitle(this, " ");
        }
    }
}
