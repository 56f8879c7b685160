/*
 * Code-behind page that obtains its view model, hands it the page's Navigation object and makes it
 * the binding context.
 */
using System.Runtime.CompilerServices;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WorkdaysPendingRequestListView : ContentPage
	{
		WorkdaysPendingRequestListViewModel viewModel;

		public WorkdaysPendingRequestListView()
		{
			this.InitializeComponent();

			// Builds the view model directly with null arguments when the service provider is
			// unset or returns no registered instance.
			viewModel = Startup.ServiceProvider?.GetService<WorkdaysPendingRequestListViewModel>() ?? new WorkdaysPendingRequestListViewModel(null, null);
			this.viewModel.Navigation = this.Navigation;
			this.BindingContext = viewModel;
		}
	}
}
