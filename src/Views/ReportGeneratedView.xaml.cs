/*
 * Code-behind for the report confirmation page: it builds the view model and makes it the binding
 * context, so the XAML button's NewOneCommand comes from that view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.i18n;
using RalleLia.Styles;
using RalleLia.Components;
using RalleLia.ViewModels;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportGeneratedView : ContentPage
    {
        private ReportGeneratedViewModel viewModel;

        public ReportGeneratedView()
        {
            InitializeComponent();

            // If there is no service container, or it returns no view model, one is built directly
            // with a null argument.
            viewModel = Startup.ServiceProvider?.GetService<ReportGeneratedViewModel>() ?? new ReportGeneratedViewModel(null);
            // Hands the page's own navigation to the view model.
            viewModel.Navigation = Navigation;
            BindingContext = viewModel; 
        }
    }
}
