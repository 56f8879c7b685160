/*
 * Shows the project calendar: the view model is built, given page navigation and bound first, then
 * the XAML is created.
 */
using RalleLia.BL;
using RalleLia.Models;
using RalleLia.ViewModels;
using RalleLia.ViewModels.Calendar;
using Xamarin.Forms;

namespace RalleLia.Pages.Calendar
{
    public partial class MyCalendar_ProjectsPage : ContentPage
    {
        public MyCalendar_ProjectsPage()
        {
            MyCalendarProjectsViewModel vm = new MyCalendarProjectsViewModel();
            // Gives the view model this page's navigation so it can push or pop pages.
            vm.Navigation = Navigation;
            this.BindingContext = vm;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Runs on every appearance, not only the first.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView($"MyCalendar_ProjectsPage", $"calendar");
        }
    }
}
