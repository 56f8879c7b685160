using RalleLia.Models;
using RalleLia.Models.Flow;
using RalleLia.Models.Gallery;
using RalleLia.Models.Leaves;
using RalleLia.OvertimesService;
using RalleLia.Services.APIAccess;
using RalleLia.Services.APIAccess.Users;
using RalleLia.Services.Overtimes;
using RalleLia.ViewModels;
using RalleLia.ViewModels.Approver;
using RalleLia.ViewModels.Leaves;
using RalleLia.ViewModels.Overtimes;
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
            viewModel = Startup.ServiceProvider?.GetService<MyCalendarHolidaysViewModel>()
               ?? new MyCalendarHolidaysViewModel(null, null,null,null,null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
        }
    }
}
