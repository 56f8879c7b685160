/*
 * Builds the XAML page and binds it to a view model from the service container, which receives
 * this page's Navigation.
 */
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class CalendarScheduleTemplateView : ContentPage
    {
        private CalendarScheduleTemplateViewModel viewModel;

        public CalendarScheduleTemplateView()
        {
            InitializeComponent();

            // Without a container or a registration, a view model is built with a null argument
            // instead.
            viewModel = Startup.ServiceProvider?.GetService<CalendarScheduleTemplateViewModel>()
            ?? new CalendarScheduleTemplateViewModel(null);
            viewModel.Navigation = Navigation;

            BindingContext = viewModel;
        }
    }
}
