/*
 * Page code-behind that gets its view model, passes it the page's navigation, binds it, and chains
 * email-to-password focus.
 */
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PinUnlockPinModeView : ContentPage
    {
        private PinUnlockPinModeViewModel viewModel;

        public PinUnlockPinModeView()
        {
            InitializeComponent();
            // With no service provider, or no registered view model, it falls back to one built
            // with four null arguments.
            viewModel = Startup.ServiceProvider?.GetService<PinUnlockPinModeViewModel>() ??
                        new PinUnlockPinModeViewModel(null, null, null, null);
            viewModel.Navigation   = Navigation;
            BindingContext         = viewModel;
            // Pressing Return in the email entry moves focus to the password entry.
            EntryEmail.Completed  += (sender, e) => { EntryPassword.Focus(); };
        }

    }
}
