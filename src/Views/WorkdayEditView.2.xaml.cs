using Xamarin.Forms;

namespace RalleLia.Views
{
    public partial class WorkdayEditView : ContentPage
    {
        public WorkdayEditView ()
        {
            InitializeComponent();
        }
    }
}
