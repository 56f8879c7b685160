using Xamarin.Forms;

namespace RalleLia.Views
{
    public partial class MyCalendar_HolidaysView : ContentPage
    {
        public MyCalendar_HolidaysView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            MyCalendarHolidaysView = this;
            absLayout = new AbsoluteLayout();
            Content = absLayout;
        }
    }
}
