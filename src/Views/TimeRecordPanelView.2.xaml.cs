using RalleLia.Classes;
using RalleLia.Classes.Entities;
using RalleLia.Components;
using RalleLia.Services;
using Syncfusion.XForms.ComboBox;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeRecordPanelView : ContentPage
    {
        public TimeRecordPanelView()
        {
            InitializeComponent();
        }
    }
}
