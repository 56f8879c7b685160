/*
 * Shows one list row whose icon, three text labels, two swipe actions and tap handler are all fed
 * from bindable properties. Each property's changed callback copies a non-null new value straight
 * onto the matching named element from the markup, so those elements hold the only state. A
 * command and its parameter reach the target through separate callbacks, so they can be bound in
 * either order and the target keeps whichever values arrived last. Turning Animation to true
 * queues a brief open-then-close of the right-side swipe actions as a hint.
 */
using RalleLia.Models;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PauseItem : ContentView
    {
        public PauseItem()
        {
            // Must run before any property callback, because every callback below writes to named
            // elements that this call creates and assigns.
            InitializeComponent();
        }

        /// <summary>
        /// Defaults to false and the callback fires only on a change, so replaying the hint needs
        /// the value to go back to false and then to true again.
        /// </summary>
        public static readonly BindableProperty AnimationProperty =
            BindableProperty.Create("Animation", typeof(bool), typeof(PauseItem), false, BindingMode.OneWay, null, AnimationPropertyChanged);

        public bool Animation
        {
            get { return (bool)GetValue(AnimationProperty); }
            set { SetValue(AnimationProperty, value); }
        }

        public static readonly BindableProperty ImagePauseTypeProperty =
            BindableProperty.Create("ImagePauseType", typeof(string), typeof(PauseItem), string.Empty, BindingMode.OneWay, propertyChanged: ImagePauseTypePropertyChanged);

        public string ImagePauseType
        {
            get { return (string)GetValue(ImagePauseTypeProperty); }
            set { SetValue(ImagePauseTypeProperty, value); }
        }

        public static readonly BindableProperty DateStartStringProperty =
            BindableProperty.Create("DateStartString", typeof(string), typeof(PauseItem), string.Empty, BindingMode.TwoWay, propertyChanged: DateStartStringPropertyChanged);

        public string DateStartString
        {
            get { return (string)GetValue(DateStartStringProperty); }
            set { SetValue(DateStartStringProperty, value); }
        }

        public static readonly BindableProperty DateEndStringProperty =
            BindableProperty.Create("DateEndString", typeof(string), typeof(PauseItem), string.Empty, BindingMode.TwoWay, propertyChanged: DateEndStringPropertyChanged);

        public string DateEndString
        {
            get { return (string)GetValue(DateEndStringProperty); }
            set { SetValue(DateEndStringProperty, value); }
        }

        public static readonly BindableProperty DurationProperty =
            BindableProperty.Create("Duration", typeof(string), typeof(PauseItem), string.Empty, BindingMode.TwoWay, propertyChanged: DurationPropertyChanged);

        public string Duration
        {
            get { return (string)GetValue(DurationProperty); }
            set { SetValue(DurationProperty, value); }
        }

        /// <summary>
        /// The property type is Command, not ICommand, so the bound value must be a Command
        /// instance to be accepted.
        /// </summary>
        public static readonly BindableProperty DeleteCommandProperty =
            BindableProperty.Create("DeleteCommand", typeof(Command), typeof(PauseItem), null, BindingMode.TwoWay, propertyChanged: DeleteCommandPropertyChanged);

        public Command DeleteCommand
        {
            get { return (Command)GetValue(DeleteCommandProperty); }
            set { SetValue(DeleteCommandProperty, value); }
        }

        /// <summary>
        /// Typed as PauseEditItem, so the delete action receives the edit item itself as its
        /// parameter.
        /// </summary>
        public static readonly BindableProperty DeleteCommandParameterProperty =
            BindableProperty.Create("DeleteCommandParameter", typeof(PauseEditItem), typeof(PauseItem), null, BindingMode.OneWay, propertyChanged: DeleteCommandParameterPropertyChanged);

        public PauseEditItem DeleteCommandParameter
        {
            get { return (PauseEditItem)GetValue(DeleteCommandParameterProperty); }
            set { SetValue(DeleteCommandParameterProperty, value); }
        }

        public static readonly BindableProperty EditCommandProperty =
            BindableProperty.Create("EditCommand", typeof(Command), typeof(PauseItem), null, BindingMode.TwoWay, propertyChanged: EditCommandPropertyChanged);

        public Command EditCommand
        {
            get { return (Command)GetValue(EditCommandProperty); }
            set { SetValue(EditCommandProperty, value); }
        }

        public static readonly BindableProperty EditCommandParameterProperty =
           BindableProperty.Create("EditCommandParameter", typeof(PauseEditItem), typeof(PauseItem), null, BindingMode.OneWay, propertyChanged: EditCommandParameterPropertyChanged);

        public PauseEditItem EditCommandParameter
        {
            get { return (PauseEditItem)GetValue(EditCommandParameterProperty); }
            set { SetValue(EditCommandParameterProperty, value); }
        }

        public static readonly BindableProperty TapCommandProperty =
          BindableProperty.Create("TapCommand", typeof(Command), typeof(PauseItem), null, BindingMode.TwoWay, propertyChanged: TapCommandPropertyChanged);

        public Command TapCommand
        {
            get { return (Command)GetValue(TapCommandProperty); }
            set { SetValue(TapCommandProperty, value); }
        }

        public static readonly BindableProperty TapCommandParameterProperty =
           BindableProperty.Create("TapCommandParameter", typeof(PauseEditItem), typeof(PauseItem), null, BindingMode.OneWay, propertyChanged: TapCommandParameterPropertyChanged);

        public PauseEditItem TapCommandParameter
        {
            get { return (PauseEditItem)GetValue(TapCommandParameterProperty); }
            set { SetValue(TapCommandParameterProperty, value); }
        }

        /// <summary>
        /// Starts the swipe hint only on a change to true. A change to false does nothing and does
        /// not close a hint that is already running.
        /// </summary>
        private static void AnimationPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PauseItem)bindable;

            if ((bool)newValue)
            {
                // Hands the hint off and returns at once. The callback never waits for the
                // animation, and the thread-pool task only posts the work back to the main thread.
                Task.Run(() => SwipeAnimationProc(control));
            }
        }

        private static void ImagePauseTypePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PauseItem)bindable;

            // A null new value is ignored, so the image keeps its previous source instead of being
            // cleared. The text, command and parameter callbacks below follow the same rule.
            if (newValue != null)
            {
                control.ImgPauseType.Source = (string)newValue;
            }
        }
       
        private static void DateStartStringPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PauseItem)bindable;

            // Only the label text changes. The fixed "-" label between the start and end times
            // comes from the markup.
            if (newValue != null)
            {
                control.LblDateStartInString.Text = (string)newValue;
            }
        }

        private static void DateEndStringPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PauseItem)bindable;

            if (newValue != null)
            {
                control.LblDateEndInString.Text = (string)newValue;
            }
        }

        private static void DurationPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PauseItem)bindable;

            if (newValue != null)
            {
                control.LblDuration.Text = (string)newValue;
            }
        }

        private static void DeleteCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PauseItem)bindable;

            // Only the command is set here. Its parameter arrives through
            // DeleteCommandParameterPropertyChanged, and the swipe item uses whichever pair was
            // last assigned.
            if (newValue != null)
            {
                control.SwipeDeleteCommand.Command = (Command)newValue;
            }
        }

        private static void DeleteCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PauseItem)bindable;

            if (newValue != null)
            {
                control.SwipeDeleteCommand.CommandParameter = (PauseEditItem)newValue;
            }
        }

        private static void EditCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PauseItem)bindable;

            // The edit action is the second of the right-side swipe items. It is wired the same
            // way as delete, through its own command and parameter callbacks.
            if (newValue != null)
            {
                control.SwipeEditCommand.Command = (Command)newValue;
            }
        }
        
        private static void EditCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PauseItem)bindable;

            if (newValue != null)
            {
                control.SwipeEditCommand.CommandParameter = (PauseEditItem)newValue;
            }
        }

        private static void TapCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PauseItem)bindable;

            // The tap recognizer sits on the row's frame, so tapping the visible row runs this
            // command with the value set by TapCommandParameterPropertyChanged.
            if (newValue != null)
            {
                control.GestureTapCommand.Command = (Command)newValue;
            }
        }

        private static void TapCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PauseItem)bindable;

            if (newValue != null)
            {
                control.GestureTapCommand.CommandParameter = (PauseEditItem)newValue;
            }
        }

        /// <summary>
        /// Opening and closing touch the SwipeView, so both run through BeginInvokeOnMainThread.
        /// Awaiting inside the posted lambda pauses without blocking the UI thread, and the
        /// continuation resumes on the main thread. Timeline: the actions slide open at 0 ms, stay
        /// visible for 500 ms, then close.
        /// </summary>
        private static void SwipeAnimationProc(PauseItem control)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Opens the right-side items, which are the delete and edit actions, with
                // animation enabled so the user sees them slide in.
                control.SwipeView.Open(OpenSwipeItem.RightItems, true);

                await Task.Delay(500);

                // Close runs even if the user touched the row during the delay, so the hint always
                // ends with the row shut.
                control.SwipeView.Close();
            });
        }
    }
}
