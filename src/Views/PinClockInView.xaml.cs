/*
 * Sets up the PIN clock-in page by giving a view model the page's navigation, the optional user
 * and a callback that focuses the note entry, then binding it.
 */
using RalleLia.Behaviors;
using RalleLia.Components;
using RalleLia.i18n;
using RalleLia.Styles;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PinClockInView : ContentPage
    {
        PinClockInViewModel viewModel;

        public PinClockInView(Models.User user = null)
        {
            InitializeComponent();

            // Falls back to a new instance when no service provider is set or it returns none.
            this.viewModel = Startup.ServiceProvider?.GetService<PinClockInViewModel>() ?? new PinClockInViewModel();
            this.viewModel.Navigation = this.Navigation;
            viewModel.User = user;

            viewModel.NoteFocus = () => this.EntryNote.Focus();

            BindingContext = viewModel;
        }
    }
}
