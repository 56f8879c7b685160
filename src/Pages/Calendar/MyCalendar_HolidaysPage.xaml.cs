/*
 * Shows the holiday calendar: a new view model gets this page's navigation and becomes the binding
 * context before the XAML loads, and each appearance logs a screen view.
 */
using RalleLia.BL;
using RalleLia.Models;
using RalleLia.ViewModels;
using RalleLia.ViewModels.Calendar;
using Xamarin.Forms;

namespace RalleLia.Pages.Calendar
{
    public partial class MyCalendar_HolidaysPage : ContentPage
    {
        public MyCalendar_HolidaysPage()
        {
            MyCalendarHolidaysViewModel vm = new MyCalendarHolidaysViewModel();
            vm.Navigation = Navigation;
            // Set before InitializeComponent so the XAML bindings resolve against this view model.
            this.BindingContext = vm;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView($"MyCalendar_HolidaysPage", $"calendar");
        }
    }
}
