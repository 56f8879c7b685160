/*
 * Shows a holiday request for approval: the constructor gets a view model, hands it the
 * navigation, the request and a callback that places a calendar, then binds it and adds approve
 * and reject toolbar buttons tied to its commands.
 */
using RalleLia.Components;
using RalleLia.Models;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HolidaysApprovalsView : ContentPage
    {
        HolidaysApprovalsViewModel viewModel;
        public HolidaysApprovalsView(GetHolidaysRequestDTO holidaysRequest)
        {
            InitializeComponent();
            // If no service provider is set, or it returns null, a view model is built with all
            // four dependencies null.
            this.viewModel = Startup.ServiceProvider?.GetService<HolidaysApprovalsViewModel>()
                ?? new HolidaysApprovalsViewModel(null, null, null, null);
            viewModel.Navigation = Navigation;
            viewModel.HolidaysRequest = holidaysRequest;
            viewModel.AddCalendarControl = (calendar) => AddCalendarControl(calendar);
            BindingContext = viewModel;
            this.InitializeToolbar();
        }

        void InitializeToolbar()
        {
            ToolbarItems.Add(new ToolbarItem() { IconImageSource = "toolbar_approved.png", Command = viewModel.ApprovalCommand, Priority = 1 });
            ToolbarItems.Add(new ToolbarItem() { IconImageSource = "toolbar_denied.png", Command = viewModel.RejectCommand, Priority = 0 });
        }

        private void AddCalendarControl(ChronosCalendar calendar)
        {
            // Clearing first means a repeated callback replaces the shown calendar instead of
            // stacking a second one.
            CalendarContainer.Children.Clear();
            CalendarContainer.Children.Add(calendar);
        }
    }
}
