/*
 * Sets up the pause options page by getting a view model, handing it this page's navigation and
 * binding it, then focusing the description entry when the view model calls its overlay callback.
 */
namespace RalleLia.Views
{
    using RalleLia.ViewModels;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PauseOptionsView : ContentPage
    {
        public PauseOptionsView()
        {
            // Creates a fresh view model when no provider is configured or the provider returns
            // none.
            PauseOptionsViewModel vm = Startup.ServiceProvider?.GetService<PauseOptionsViewModel>() ?? new PauseOptionsViewModel(null);
            vm.Navigation = this.Navigation;

            this.BindingContext = vm;

            InitializeComponent();

            // Set after InitializeComponent, which creates EntryDescription.
            vm.OnOverlayIsVisible = (obj) =>
            {
                this.EntryDescription.Focus();
            };
        }
    }
}
