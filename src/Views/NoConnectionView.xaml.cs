/*
 * Shows a page whose view model, taken from the service provider when possible, receives the
 * page's navigation and optional error text before becoming its binding context.
 */
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class NoConnectionView : ContentPage
    {
        private NoConnectionViewModel viewModel;

        public NoConnectionView (string errorDescription = null)
		{
			InitializeComponent ();

			// If there is no provider, or it returns null, a view model is built directly instead.
			viewModel = Startup.ServiceProvider?.GetService<NoConnectionViewModel>() ?? new NoConnectionViewModel(null, null);
			viewModel.Navigation = Navigation;
			viewModel.ErrorDescription = errorDescription;
			BindingContext = viewModel;
		}
	}
}
