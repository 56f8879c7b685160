/*
 * Builds the page's view model, hands it this page's navigation and sets it as the binding
 * context.
 */
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmailNotValidatedView : ContentPage
    {
        EmailNotValidatedViewModel viewModel;

        public EmailNotValidatedView()
        {
            InitializeComponent();

            // Without a service provider, or when it yields nothing, falls back to a view model
            // built with three null arguments.
            viewModel = Startup.ServiceProvider?.GetService<EmailNotValidatedViewModel>() ?? new EmailNotValidatedViewModel(null, null, null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
        }
    }
}
