/*
 * Shows the legal conditions page and forwards each completed navigation of its Browser control to
 * the view model's NavigatedCommand.
 */
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LegalConditionsDocView : ContentPage
    {
        LegalConditionsDocViewModel viewModel;

        public LegalConditionsDocView()
        {
            InitializeComponent();

            // autowired
            viewModel = Startup.ServiceProvider?.GetService<LegalConditionsDocViewModel>()
                ?? new LegalConditionsDocViewModel(null, null);

            // initialize
            viewModel.Navigation = Navigation;

            // bind to the context
            BindingContext = viewModel;

            // Subscribed only after viewModel is assigned, so the handler never finds it null.
            Browser.Navigated += Browser_Navigated;
        }

        private void Browser_Navigated(object sender, WebNavigatedEventArgs e)
        {
            // Passes null, so the command gets no navigation details such as the address.
            viewModel.NavigatedCommand.Execute(null);
        }
    }
}
