/*
 * Sets up a page whose bindings target a calendar time-records view model, which is resolved from
 * the startup service provider and handed the page's navigation.
 */
using Xamarin.Forms;
using RalleLia.ViewModels;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class MyCalendar_TimeRecordsView : ContentPage
    {
        MyCalendarTimeRecordsViewModel viewModel;

        public MyCalendar_TimeRecordsView()
        {
            InitializeComponent();
            // When the provider is null or resolves nothing, the view model is built directly with
            // all eight constructor arguments null.
            viewModel = Startup.ServiceProvider?.GetService<MyCalendarTimeRecordsViewModel>() ?? new MyCalendarTimeRecordsViewModel(null, null, null, null, null, null, null, null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
        }
    }
}
