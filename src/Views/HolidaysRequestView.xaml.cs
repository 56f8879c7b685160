/*
 * Code-behind for a holiday-request page: the constructor gets a view model, hands it the request,
 * the summary and navigation, and gives it a callback that puts a calendar into the page. It then
 * binds the view model and adds a toolbar button wired to its save command.
 */
using RalleLia.Components;
using RalleLia.Models;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HolidaysRequestView : ContentPage
    {
        HolidaysRequestViewModel viewModel;
        public HolidaysRequestView(GetHolidaysRequestDTO holidaysRequest, HolidaysRequestSummaryDTO holidaysRequestSummary)
        {
            InitializeComponent();
            // If there is no service provider, or it returns no view model, one is built with null
            // dependencies.
            viewModel = Startup.ServiceProvider?.GetService<HolidaysRequestViewModel>() ?? new HolidaysRequestViewModel(null, null, null, null);
            viewModel.Navigation = Navigation;
            viewModel.HolidaysRequest = holidaysRequest;
            viewModel.HolidaysRequestSummary = holidaysRequestSummary;
            viewModel.AddCalendarControl = (calendar) => AddCalendarControl(calendar);
            BindingContext = viewModel;
            InitializeToolbar();
        }

        void InitializeToolbar()
        {
            ToolbarItems.Add(new ToolbarItem {IconImageSource = "toolbar_accept.png", Command = viewModel.SaveCommand, Priority = 0 });
        }
        
        void AddCalendarControl(ChronosCalendar calendar)
        {
            // Clearing first leaves only the most recently supplied calendar on screen.
            CalendarContainer.Children.Clear();
            CalendarContainer.Children.Add(calendar);
        }
    }
}
