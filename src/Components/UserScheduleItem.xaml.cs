/*
 * Shows one schedule as a card and wires its actions to commands supplied from outside. Each
 * bindable property has a static change callback that casts the bindable to this control and
 * copies the new value onto a named element from the XAML: the frame border, the two labels, the
 * delete and edit swipe items, the assign button or the tap gesture. Every callback skips null, so
 * clearing a property leaves the element's previous value in place. Setting Animation to true
 * queues a short open-and-close of the right swipe items on the main thread.
 */
using System.Threading.Tasks;
using RalleLia.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserScheduleItem : ContentView
    {
        //Animation
        public static readonly BindableProperty AnimationProperty =
            BindableProperty.Create(nameof(Animation), typeof(bool), typeof(UserScheduleItem),
                propertyChanged: AnimationPropertyChanged, defaultValue: false, defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Only a change to true starts the hint, because the callback fires on changes alone. To
        /// replay it, the value must go back to false first. Binding it again to true while it is
        /// already true does nothing.
        /// </summary>
        public bool Animation
        {
            get => (bool)GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }

        //BorderColor
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(UserScheduleItem),
                propertyChanged: BorderColorPropertyChanged, defaultValue: Color.Orange, defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// The default of Orange matches the BorderColor already set on MainFrame in the XAML. The
        /// frame therefore looks right even though the callback never runs for the default value.
        /// </summary>
        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        //Schedulename
        public static readonly BindableProperty ScheduleNameProperty =
            BindableProperty.Create(nameof(ScheduleName), typeof(string), typeof(UserScheduleItem),
                propertyChanged: ScheduleNamePropertyChanged, defaultValue: string.Empty, defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// Defaults to an empty string. The callback does not run for that default, so the label
        /// keeps whatever text the XAML gives it until a different value arrives.
        /// </summary>
        public string ScheduleName
        {
            get => (string)GetValue(ScheduleNameProperty);
            set => SetValue(ScheduleNameProperty, value);
        }

        //Scheduletype
        public static readonly BindableProperty ScheduleTypeProperty =
            BindableProperty.Create(nameof(ScheduleType), typeof(string), typeof(UserScheduleItem),
                propertyChanged: ScheduleTypePropertyChanged, defaultValue: string.Empty, defaultBindingMode: BindingMode.TwoWay);
        public string ScheduleType
        {
            get => (string)GetValue(ScheduleTypeProperty);
            set => SetValue(ScheduleTypeProperty, value);
        }

        //DeleteCommand
        public static readonly BindableProperty DeleteCommandProperty =
            BindableProperty.Create(nameof(DeleteCommand), typeof(Command), typeof(UserScheduleItem),
                propertyChanged: DeleteCommandPropertyChanged);
        /// <summary>
        /// Forwarded to the delete swipe item when set. A null value is ignored, so the item keeps
        /// its last command rather than losing it.
        /// </summary>
        public Command DeleteCommand
        {
            get => (Command)GetValue(DeleteCommandProperty);
            set => SetValue(DeleteCommandProperty, value);
        }

        //DeleteCommandParameter
        public static readonly BindableProperty DeleteCommandParameterProperty =
            BindableProperty.Create(nameof(DeleteCommandParameter), typeof(GetAllSchedulesByCustomerRecordDTO), typeof(UserScheduleItem),
                propertyChanged: DeleteCommandParameterPropertyChanged, defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// Passed to the delete swipe item as its CommandParameter, the object the delete command
        /// receives when it executes.
        /// </summary>
        public GetAllSchedulesByCustomerRecordDTO DeleteCommandParameter
        {
            get => (GetAllSchedulesByCustomerRecordDTO)GetValue(DeleteCommandParameterProperty);
            set => SetValue(DeleteCommandParameterProperty, value);
        }

        //EditCommand
        public static readonly BindableProperty EditCommandProperty =
            BindableProperty.Create(nameof(EditCommand), typeof(Command), typeof(UserScheduleItem),
                propertyChanged: EditCommandPropertyChanged);
        public Command EditCommand
        {
            get => (Command)GetValue(EditCommandProperty);
            set => SetValue(EditCommandProperty, value);
        }

        //EditCommandParameter
        public static readonly BindableProperty EditCommandParameterProperty =
            BindableProperty.Create(nameof(EditCommandParameter), typeof(GetAllSchedulesByCustomerRecordDTO), typeof(UserScheduleItem),
                propertyChanged: EditCommandParameterPropertyChanged, defaultBindingMode: BindingMode.TwoWay);
        public GetAllSchedulesByCustomerRecordDTO EditCommandParameter
        {
            get => (GetAllSchedulesByCustomerRecordDTO)GetValue(EditCommandParameterProperty);
            set => SetValue(EditCommandParameterProperty, value);
        }

        //AssignCommand
        public static readonly BindableProperty AssignCommandProperty =
            BindableProperty.Create(nameof(AssignCommand), typeof(Command), typeof(UserScheduleItem),
                propertyChanged: AssignCommandPropertyChanged);
        /// <summary>
        /// Forwarded to BtnAssign, so pressing the button runs this command with
        /// AssignCommandParameter.
        /// </summary>
        public Command AssignCommand
        {
            get => (Command)GetValue(AssignCommandProperty);
            set => SetValue(AssignCommandProperty, value);
        }

        //AssignCommandParameter
        public static readonly BindableProperty AssignCommandParameterProperty =
            BindableProperty.Create(nameof(AssignCommandParameter), typeof(GetAllSchedulesByCustomerRecordDTO), typeof(UserScheduleItem),
                propertyChanged: AssignCommandParameterPropertyChanged, defaultBindingMode: BindingMode.TwoWay);
        public GetAllSchedulesByCustomerRecordDTO AssignCommandParameter
        {
            get => (GetAllSchedulesByCustomerRecordDTO)GetValue(AssignCommandParameterProperty);
            set => SetValue(AssignCommandParameterProperty, value);
        }

        //TapCommand
        public static readonly BindableProperty TapCommandProperty =
            BindableProperty.Create(nameof(TapCommand), typeof(Command), typeof(UserScheduleItem),
                propertyChanged: TapCommandPropertyChanged);
        /// <summary>
        /// Forwarded to the TapGestureRecognizer on MainFrame. A single tap anywhere on the card
        /// runs it. Taps on the swipe items or the assign button go to their own commands instead.
        /// </summary>
        public Command TapCommand
        {
            get => (Command)GetValue(TapCommandProperty);
            set => SetValue(TapCommandProperty, value);
        }

        //TapCommandParameter
        public static readonly BindableProperty TapCommandParameterProperty =
            BindableProperty.Create(nameof(TapCommandParameter), typeof(GetAllSchedulesByCustomerRecordDTO), typeof(UserScheduleItem),
                propertyChanged: TapCommandParameterPropertyChanged, defaultBindingMode: BindingMode.TwoWay);
        public GetAllSchedulesByCustomerRecordDTO TapCommandParameter
        {
            get => (GetAllSchedulesByCustomerRecordDTO)GetValue(TapCommandParameterProperty);
            set => SetValue(TapCommandParameterProperty, value);
        }

        /// <summary>
        /// The named elements such as MainFrame and SwipeView are only assigned inside
        /// InitializeComponent. Every change callback below dereferences them, so the callbacks
        /// depend on this call having run first.
        /// </summary>
        public UserScheduleItem()
        {
            InitializeComponent();
        }

        private static void AnimationPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (UserScheduleItem)bindable;
            // False, and any later change back to false, is ignored here. The animation is never
            // cancelled, only started.
            if ((bool)newValue)
            {
                // Task.Run returns at once, so the property setter does not wait for the
                // animation. SwipeAnimationProc then posts the actual UI work back to the main
                // thread.
                Task.Run(delegate
                {
                    SwipeAnimationProc(control);
                });
            }
        }

        private static void BorderColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (UserScheduleItem)bindable;
            // A null value leaves the current border colour unchanged.
            if (newValue != null)
            {
                control.MainFrame.BorderColor = (Color)newValue;
            }
        }

        private static void ScheduleNamePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (UserScheduleItem)bindable;
            if (newValue != null)
            {
                // Null is skipped, so the name shown stays as it was. To blank the label, set an
                // empty string instead of null.
                control.scheduleName.Text = (string)newValue;
            }
        }

        private static void ScheduleTypePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (UserScheduleItem)bindable;
            if (newValue != null)
            {
                control.scheduleType.Text = (string)newValue;
            }
        }

        private static void DeleteCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (UserScheduleItem)bindable;

            if (newValue != null)
            {
                // SwipeItemView executes this command when the revealed delete item is tapped. The
                // parameter is set by a separate property, so the two can arrive in either order.
                control.SwipeDeleteCommand.Command = (Command)newValue;
            }
        }

        private static void DeleteCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (UserScheduleItem)bindable;
            if (newValue != null)
            {
                // The cast is the declared property type, so only a
                // GetAllSchedulesByCustomerRecordDTO or null reaches here through the property
                // system.
                control.SwipeDeleteCommand.CommandParameter = (GetAllSchedulesByCustomerRecordDTO)newValue;
            }
        }

        private static void EditCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (UserScheduleItem)bindable;

            if (newValue != null)
            {
                // Same pattern as delete: the edit swipe item runs this command with
                // EditCommandParameter.
                control.SwipeEditCommand.Command = (Command)newValue;
            }
        }

        private static void EditCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (UserScheduleItem)bindable;
            if (newValue != null)
            {
                control.SwipeEditCommand.CommandParameter = (GetAllSchedulesByCustomerRecordDTO)newValue;
            }
        }

        private static void AssignCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (UserScheduleItem)bindable;

            if (newValue != null)
            {
                control.BtnAssign.Command = (Command)newValue;
            }
        }

        private static void AssignCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (UserScheduleItem)bindable;
            if (newValue != null)
            {
                control.BtnAssign.CommandParameter = (GetAllSchedulesByCustomerRecordDTO)newValue;
            }
        }

        private static void TapCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (UserScheduleItem)bindable;

            if (newValue != null)
            {
                // Replacing the command on the existing recognizer keeps the same gesture attached
                // to MainFrame. No new recognizer is added per assignment.
                control.GestureTapCommand.Command = (Command)newValue;
            }
        }

        private static void TapCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (UserScheduleItem)bindable;
            if (newValue != null)
            {
                control.GestureTapCommand.CommandParameter = (GetAllSchedulesByCustomerRecordDTO)newValue;
            }
        }

        /// <summary>
        /// SwipeView is a UI element, so opening and closing it happens inside
        /// BeginInvokeOnMainThread. Awaiting Task.Delay yields the main thread during the pause
        /// instead of blocking it, so the app stays responsive while the items are shown.
        /// </summary>
        private static void SwipeAnimationProc(UserScheduleItem control)
        {
            Device.BeginInvokeOnMainThread(async delegate
            {
                // Opens the right items, delete and edit, with the animated flag set to true, so
                // the user sees them slide in.
                control.SwipeView.Open(OpenSwipeItem.RightItems, true);

                // The items stay open for 500 milliseconds before closing. If the user is swiping
                // during this window, the Close below still runs and closes the view.
                await Task.Delay(500);

                // Close always follows Open, so the hint leaves the row closed unless the user
                // opens it again.
                control.SwipeView.Close();
            });
        }
    }
}
