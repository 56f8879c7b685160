/*
 * Sets a view model as the binding context before loading the XAML, so the tabs and toolbar bind
 * to it, and logs a screen view each time the page appears.
 */
using RalleLia.BL;
using RalleLia.i18n;
using RalleLia.ViewModels.Calendar;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.Calendar
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyCalendarPage : TabbedPage
    {
        public MyCalendarPage()
        {
            BindingContext = new MyCalendarViewModel()
            {
                Navigation = this.Navigation
            };

            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // OnAppearing fires on every appearance, so returning to this page from another one
            // logs the view again.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView(nameof(MyCalendarPage), "calendar");
        }
    }
}
