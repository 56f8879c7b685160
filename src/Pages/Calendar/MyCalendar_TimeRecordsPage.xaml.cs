/*
 * Shows the time record calendar: the page builds and binds its own view model before creating the
 * XAML.
 */
using RalleLia.BL;
using RalleLia.Models;
using RalleLia.ViewModels;
using RalleLia.ViewModels.Calendar;
using Xamarin.Forms;

namespace RalleLia.Pages.Calendar
{
    public partial class MyCalendar_TimeRecordsPage : ContentPage
    {
        public MyCalendar_TimeRecordsPage()
        {
            MyCalendarTimeRecordsViewModel vm = new MyCalendarTimeRecordsViewModel();
            // The view model gets this page's navigation.
            vm.Navigation = Navigation;
            this.BindingContext = vm;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Logs this page name under the calendar label each time the page is shown, including
            // on return from another page.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView($"MyCalendar_TimeRecordsPage", $"calendar");
        }
    }
}
