/*
 * Sets up the holidays calendar page by applying the app's shared background colour and binding
 * the page to a view model that is resolved from the service provider or built directly.
 */
using RalleLia.Models;
using RalleLia.ViewModels;
using Plugin.Geolocator;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Device = Xamarin.Forms.Device;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyCalendar_HolidaysView : ContentPage
    {
        private MyCalendarHolidaysViewModel viewModel;
        public MyCalendar_HolidaysView()
        {
            InitializeComponent();
            absLayout.BackgroundColor = (Color)Application.Current.Resources["backgroundColor"];
            // Falls back to a view model built with all five constructor arguments null whenever
            // Startup.ServiceProvider is null or returns nothing.
            viewModel = Startup.ServiceProvider?.GetService<MyCalendarHolidaysViewModel>()
               ?? new MyCalendarHolidaysViewModel(null, null,null,null,null);
            // Gives the view model this page's Navigation before it becomes the binding context.
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
        }
    }
}
