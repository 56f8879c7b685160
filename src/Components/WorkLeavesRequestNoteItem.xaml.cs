/*
 * Shows one note as a row with three parts: a round avatar, a column holding two lines of text,
 * and a status label on the right. Five bindable properties take their values from outside. Each
 * property's change callback copies the new value straight onto the named child view that the XAML
 * creates, so the control keeps no state beyond those properties. Every callback ignores null, so
 * clearing a property leaves the last shown value on screen.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.AvatarView;

namespace RalleLia.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkLeavesRequestNoteItem : ContentView
    {
        /// <summary>
        /// The binding is OneWay and has a change callback, so the avatar changes only when a
        /// non-null value arrives.
        /// </summary>
        public static readonly BindableProperty RequestUserPhotoProperty = BindableProperty.Create("RequestUserPhoto", typeof(string), typeof(WorkLeavesRequestNoteItem), null, BindingMode.OneWay, null, RequestUserPhotoPropertyChanged);
        public string RequestUserPhoto { get { return (string)GetValue(RequestUserPhotoProperty); } set { SetValue(RequestUserPhotoProperty, value); } }

        public static readonly BindableProperty RequestDateAndUserProperty = BindableProperty.Create("RequestDateAndUser", typeof(string), typeof(WorkLeavesRequestNoteItem), null, BindingMode.OneWay, null, RequestDateAndUserPropertyChanged);
        public string RequestDateAndUser { get { return (string)GetValue(RequestDateAndUserProperty); } set { SetValue(RequestDateAndUserProperty, value); } }

        public static readonly BindableProperty RequestNoteProperty = BindableProperty.Create("RequestNote", typeof(string), typeof(WorkLeavesRequestNoteItem), null, BindingMode.OneWay, null, RequestNotePropertyChanged);
        public string RequestNote { get { return (string)GetValue(RequestNoteProperty); } set { SetValue(RequestNoteProperty, value); } }

        public static readonly BindableProperty RequestNoteStatusDescriptionProperty = BindableProperty.Create("RequestNoteStatusDescription", typeof(string), typeof(WorkLeavesRequestNoteItem), null, BindingMode.OneWay, null, RequestNoteStatusDescriptionPropertyChanged);
        public string RequestNoteStatusDescription { get { return (string)GetValue(RequestNoteStatusDescriptionProperty); } set { SetValue(RequestNoteStatusDescriptionProperty, value); } }

        /// <summary>
        /// Xamarin.Forms does not run the change callback for the default of black. Until a colour
        /// is set, the status label keeps the colour it starts with.
        /// </summary>
        public static readonly BindableProperty RequestNoteStatusColorProperty = BindableProperty.Create("RequestNoteStatusColor", typeof(Color), typeof(WorkLeavesRequestNoteItem), Color.Black, BindingMode.OneWay, null, RequestNoteStatusColorPropertyChanged);
        public string RequestNoteStatusColor { get { return ((Color)GetValue(RequestNoteStatusColorProperty)).ToHex(); } set { SetValue(RequestNoteStatusColorProperty, new ColorTypeConverter().ConvertFromInvariantString(value)); } }

        private static void RequestUserPhotoPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesRequestNoteItem)bindable;
            if (newValue != null)
                control.ImgRequestUserPhoto.ImageSource = (string)newValue;
        }

        private static void RequestDateAndUserPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesRequestNoteItem)bindable;
            if (newValue != null)
                control.LblRequestDateUser.Text = (string)newValue;
        }

        private static void RequestNotePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesRequestNoteItem)bindable;
            if (newValue != null)
                control.LblRequestNote.Text = (string)newValue;
        }

        private static void RequestNoteStatusDescriptionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesRequestNoteItem)bindable;
            // The status text and its colour go to the same label, but they are set separately, so
            // one can change without the other.
            if (newValue != null)
                control.LblRequestNoteStatus.Text = (string)newValue;
        }

        private static void RequestNoteStatusColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesRequestNoteItem)bindable;
            if (newValue != null)
                control.LblRequestNoteStatus.TextColor = (Color)newValue;
        }

        public WorkLeavesRequestNoteItem()
        {
            // Builds the XAML tree and fills the ImgRequestUserPhoto and label fields that every
            // change callback writes to, so it must run before any of those callbacks fires.
            InitializeComponent();
        }
    }
}
