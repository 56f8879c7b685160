/*
 * Exposes two bindable strings whose change callbacks copy each new value into the matching XAML
 * label, title above note. The callbacks reach those labels through their named fields, so
 * InitializeComponent must already have built them.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HolidaysRequestNoteItem : ContentView
    {
        public HolidaysRequestNoteItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The default is null, and the callback runs only when a value differs from the current
        /// one, so an unset property never touches the label.
        /// </summary>
        public static readonly BindableProperty NoteTitleProperty =
            BindableProperty.Create(nameof(NoteTitle),
                typeof(string),
                typeof(HolidaysRequestNoteItem),
                default(string),
                BindingMode.OneWay,
                propertyChanged: NoteTitlePropertyChanged);

        public static readonly BindableProperty NoteProperty =
           BindableProperty.Create(nameof(Note),
               typeof(string),
               typeof(HolidaysRequestNoteItem),
               default(string),
               BindingMode.OneWay,
               propertyChanged: NotePropertyChanged);

        public string NoteTitle
        {
            get { return (string)GetValue(NoteTitleProperty); }
            set { SetValue(NoteTitleProperty, value); }
        }

        public string Note
        {
            get { return (string)GetValue(NoteProperty); }
            set { SetValue(NoteProperty, value); }
        }

        static void NoteTitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {

            var control = (HolidaysRequestNoteItem)bindable;

            // A null value is skipped, so clearing the binding leaves the previous title shown
            // instead of blanking it.
            if (newValue != null)
            {
                control.LblNoteTitle.Text = (string)newValue;

            }
        }

         static void NotePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {

            var control = (HolidaysRequestNoteItem)bindable;

            // The same null rule applies here: setting Note to null keeps the old text.
            if (newValue != null)
            {
                control.LblNote.Text = (string)newValue;

            }


        }
    }
}
