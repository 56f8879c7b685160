/*
 * Creates the calendar page's view model and sets it as the binding context, so the page's busy
 * flag, filter command and filter enablement bind to it.
 */
using RalleLia.i18n;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AndroidSpecificTabbedPage = Xamarin.Forms.PlatformConfiguration.AndroidSpecific.TabbedPage;
using AndroidPlatform = Xamarin.Forms.PlatformConfiguration.Android;
using AndroidSpecific = Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyCalendarView : Xamarin.Forms.TabbedPage
    {
        private MyCalendarViewModel viewModel;

        public MyCalendarView()
        {
            InitializeComponent();

            // Falls back to a directly built view model with null arguments when there is no
            // service provider or it returns no registration.
            viewModel = Startup.ServiceProvider?.GetService<MyCalendarViewModel>() ?? new MyCalendarViewModel(null, null);
            viewModel.Navigation = this.Navigation;
            BindingContext = viewModel;
        }
    }
}
