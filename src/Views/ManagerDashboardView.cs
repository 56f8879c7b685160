using System;

using Syncfusion.SfComboBox.XForms;
using RalleLia.ViewModels;

using RalleLia.i18n;
using RalleLia.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ManagerDashboardView : CarouselPage
	{
		ManagerDashboardViewModel viewModel;
		public ManagerDashboardView()
		{
            InitializeComponent();
            // Uses the registered view model when the service provider exists and resolves one;
            // otherwise it builds one with all four dependencies null.
            this.viewModel = Startup.ServiceProvider?.GetService<ManagerDashboardViewModel>() ?? new ManagerDashboardViewModel(null, null, null, null);
			// Passes this page's navigation to the view model.
			this.viewModel.Navigation = this.Navigation;
			this.BindingContext = this.viewModel;

            this.CurrentPageChanged += (sender, e) => 
			{ 
				// Mirrors the carousel position as a zero-based index, so swiping to the second
				// page sets 1.
				this.viewModel.CurrentPage = Children.IndexOf(CurrentPage); 
			};
		}
	}
}
