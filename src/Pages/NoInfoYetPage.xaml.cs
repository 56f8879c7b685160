/*
 * Placeholder shown when there are no work days or time records yet. The type chooses which
 * description and hint labels appear, and the employees option is visible only to managers. Both
 * buttons push their target page and then remove this page, so back skips the placeholder.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models.Enums;
using RalleLia.Components;

namespace RalleLia.Pages
{
    public partial class NoInfoYetPage : ContentPage
    {
        public NoInfoYetPage(NoInfoYetType type)
        {
            InitializeComponent();
            InitializePage(type);
        }

        private void InitializePage(NoInfoYetType type)
        {
            // Only the two listed values set visibility; any other value leaves the labels as
            // defined in XAML.
            switch (type)
            {
                case NoInfoYetType.WORKDAYS:
                    NoWorkDaysDescription.IsVisible = true;
                    NoTimeRecordsDescription.IsVisible = false;
                    GoToTimeRecordsForWorkDayDescription.IsVisible = true;
                    GoToTimeRecordsForTimeRecordsDescription.IsVisible = false;
                    break;
                case NoInfoYetType.TIMERECORDS:
                    NoWorkDaysDescription.IsVisible = false;
                    NoTimeRecordsDescription.IsVisible = true;
                    GoToTimeRecordsForWorkDayDescription.IsVisible = false;
                    GoToTimeRecordsForTimeRecordsDescription.IsVisible = true;
                    break;
            }
            GlobalVariables gv = GlobalVariables.Instance;
            // LoggedUser must already be set, as the login flow does; a null user throws here.
            StackOptionsEmployees.IsVisible = gv.LoggedUser.Role == ERole.Manager;
        }

        private async void TimeRecords_Clicked(object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new TimeRecordPanelPage());
            // Removed only after the push finishes, so the stack is never left without a visible
            // page and back from the new page skips this one.
            Navigation.RemovePage(this);
        }

        private async void Employees_Clicked(object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new EmployeesZonePage());
            Navigation.RemovePage(this);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("NoInfoYetPage", "root");
        }
    }
}
