/*
 * Shows one leave request as a swipeable card, copying each bindable property into a named control
 * from the XAML whenever its value changes. Text properties go into labels, the colour goes into
 * the status label's text colour, and each command and its DTO parameter go to the delete swipe
 * item, the edit swipe item or the frame's tap recognizer. Each property has its own static
 * callback, and each one only pushes a value outward; nothing is read back from the child
 * controls. Setting Animation to true plays a one-shot hint that opens the right-hand swipe items
 * and closes them again on the main thread.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RalleLia.Models;

namespace RalleLia.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HolidaysRequestItem : ContentView
    {
        /// <summary>
        /// Two-way and false by default; the callback reacts only when the new value is true.
        /// Xamarin.Forms raises propertyChanged only when the value actually changes, so setting
        /// true twice in a row plays the hint once. To replay it, the value must go back to false
        /// first.
        /// </summary>
        public static readonly BindableProperty AnimationProperty =
        BindableProperty.Create(nameof(Animation), typeof(Boolean), typeof(HolidaysRequestItem), false, BindingMode.TwoWay, propertyChanged: AnimationPropertyChanged);

        /// <summary>
        /// The text properties default to an empty string, and their callbacks run only when a
        /// different value is set. Until then the labels keep whatever text the XAML gives them,
        /// which is none for these named labels.
        /// </summary>
        public static readonly BindableProperty DateRangeRequestedProperty =
        BindableProperty.Create(nameof(DateRangeRequested), typeof(string), typeof(HolidaysRequestItem), string.Empty, BindingMode.OneWay, propertyChanged: DateRangeRequestedPropertyChanged);

        public static readonly BindableProperty DaysRequestedProperty =
        BindableProperty.Create(nameof(DaysRequested), typeof(string), typeof(HolidaysRequestItem), string.Empty, BindingMode.OneWay, propertyChanged: DaysRequestedPropertyChanged);

        public static readonly BindableProperty RequestingDateProperty =
        BindableProperty.Create(nameof(RequestingDate), typeof(string), typeof(HolidaysRequestItem), string.Empty, BindingMode.OneWay, propertyChanged: RequestingDatePropertyChanged);

        public static readonly BindableProperty RequestStatusDescriptionProperty =
        BindableProperty.Create(nameof(RequestStatusDescription), typeof(string), typeof(HolidaysRequestItem), string.Empty, BindingMode.OneWay, propertyChanged: RequestStatusDescriptionPropertyChanged);

        /// <summary>
        /// Because the default is Black, the callback does not run until some other colour is set.
        /// Until then the status label keeps its XAML text colour.
        /// </summary>
        public static readonly BindableProperty RequestStatusColorProperty =
        BindableProperty.Create(nameof(RequestStatusColor), typeof(Color), typeof(HolidaysRequestItem), Color.Black, BindingMode.OneWay, propertyChanged: RequestStatusColorPropertyChanged);

        /// <summary>
        /// The property type is Command rather than ICommand, so the bound value must be a Command
        /// instance. The callback hands it to SwipeDeleteCommand, which runs it when the user taps
        /// the revealed delete item.
        /// </summary>
        public static readonly BindableProperty DeleteCommandProperty =
        BindableProperty.Create(nameof(DeleteCommand), typeof(Command), typeof(HolidaysRequestItem), null, BindingMode.OneWay, propertyChanged: DeleteCommandPropertyChanged);

        /// <summary>
        /// The delete action hands this DTO to DeleteCommand, so a page can delete the exact
        /// request behind this row without looking it up by position.
        /// </summary>
        public static readonly BindableProperty DeleteCommandParameterProperty =
        BindableProperty.Create(nameof(DeleteCommandParameter), typeof(GetHolidaysRequestDTO), typeof(HolidaysRequestItem), null, BindingMode.TwoWay, propertyChanged: DeleteCommandParameterPropertyChanged);

        public static readonly BindableProperty EditCommandProperty =
        BindableProperty.Create(nameof(EditCommand), typeof(Command), typeof(HolidaysRequestItem), null, BindingMode.OneWay, propertyChanged: EditCommandPropertyChanged);

        public static readonly BindableProperty EditCommandParameterProperty =
        BindableProperty.Create(nameof(EditCommandParameter), typeof(GetHolidaysRequestDTO), typeof(HolidaysRequestItem), null, BindingMode.TwoWay, propertyChanged: EditCommandParameterPropertyChanged);

        /// <summary>
        /// Bound to the TapGestureRecognizer on MainFrame, which fires on a single tap of the card
        /// body but not on the swipe items.
        /// </summary>
        public static readonly BindableProperty TapCommandProperty =
        BindableProperty.Create(nameof(TapCommand), typeof(Command), typeof(HolidaysRequestItem), null, BindingMode.OneWay, propertyChanged: TapCommandPropertyChanged);

        public static readonly BindableProperty TapCommandParameterProperty =
        BindableProperty.Create(nameof(TapCommandParameter), typeof(GetHolidaysRequestDTO), typeof(HolidaysRequestItem), null, BindingMode.TwoWay, propertyChanged: TapCommandParameterPropertyChanged);

        public bool Animation
        {
            get => (bool)GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }

        public string DateRangeRequested
        {
            get => (string)GetValue(DateRangeRequestedProperty);
            set => SetValue(DateRangeRequestedProperty, value);
        }

        public string DaysRequested
        {
            get => (string)GetValue(DaysRequestedProperty);
            set => SetValue(DaysRequestedProperty, value);
        }

        public string RequestingDate
        {
            get => (string)GetValue(RequestingDateProperty);
            set => SetValue(RequestingDateProperty, value);
        }

        public string RequestStatusDescription
        {
            get => (string)GetValue(RequestStatusDescriptionProperty);
            set => SetValue(RequestStatusDescriptionProperty, value);
        }
        public Color RequestStatusColor
        {
            get => (Color)GetValue(RequestStatusColorProperty);
            set => SetValue(RequestStatusColorProperty, value);
        }

        public Command DeleteCommand
        {
            get => (Command)GetValue(DeleteCommandProperty);
            set => SetValue(DeleteCommandProperty, value);
        }
        public GetHolidaysRequestDTO DeleteCommandParameter
        {
            get => (GetHolidaysRequestDTO)GetValue(DeleteCommandParameterProperty);
            set => SetValue(DeleteCommandParameterProperty, value);
        }

        public Command EditCommand
        {
            get => (Command)GetValue(EditCommandProperty);
            set => SetValue(EditCommandProperty, value);
        }
        public GetHolidaysRequestDTO EditCommandParameter
        {
            get => (GetHolidaysRequestDTO)GetValue(EditCommandParameterProperty);
            set => SetValue(EditCommandParameterProperty, value);
        }

        public Command TapCommand
        {
            get => (Command)GetValue(TapCommandProperty);
            set => SetValue(TapCommandProperty, value);
        }

        public GetHolidaysRequestDTO TapCommandParameter
        {
            get => (GetHolidaysRequestDTO)GetValue(TapCommandParameterProperty);
            set => SetValue(TapCommandParameterProperty, value);
        }

        /// <summary>
        /// InitializeComponent creates the named controls that every property callback writes to.
        /// It must run before any property is set to a non-default value, or the callbacks would
        /// dereference null fields.
        /// </summary>
        public HolidaysRequestItem()
        {
            InitializeComponent();
        }

        private static void AnimationPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as HolidaysRequestItem;
            bool value = (bool)newValue;

            if(value)
            {
                // Task.Run lets the callback return at once. SwipeAnimationProc then queues its
                // work back onto the main thread, so the hint starts after the current property
                // change has finished.
                Task.Run(() => { SwipeAnimationProc(control); });
            }
        }

        private static void DateRangeRequestedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as HolidaysRequestItem;
            var value = (string)newValue;

            // A null value is ignored rather than written, so setting the property to null leaves
            // the label's previous text on screen. The other callbacks follow the same pattern for
            // their own targets.
            if(value != null)
            {
                control.LblDateRangeRequested.Text = value;
            }
        }

        private static void DaysRequestedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as HolidaysRequestItem;
            var value = (string)newValue;

            if (value != null)
            {
                // For example, a binding that sets "3" places that text straight into
                // LblDaysRequested, which sits beside the date range on the first line of the
                // card.
                control.LblDaysRequested.Text = value;
            }
        }

        private static void RequestingDatePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as HolidaysRequestItem;
            var value = (string)newValue;

            if (value != null)
            {
                control.LblRequestingDate.Text = value;
            }
        }

        private static void RequestStatusDescriptionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as HolidaysRequestItem;
            var value = (string)newValue;

            if (value != null)
            {
                control.LblRequestStatusDescription.Text = value;
            }
        }

        private static void RequestStatusColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as HolidaysRequestItem;
            Color value = (Color)newValue;

            if (value != null)
            {
                // Only the status description label takes this colour; the fixed caption label
                // next to it keeps its own.
                control.LblRequestStatusDescription.TextColor = value;
            }
        }

        private static void DeleteCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as HolidaysRequestItem;
            Command value = (Command)newValue;

            if (value != null)
            {
                // The command becomes the Command of the delete SwipeItemView, so it runs only
                // after the user swipes and taps the red item.
                control.SwipeDeleteCommand.Command = value;
            }
        }

        private static void DeleteCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as HolidaysRequestItem;
            GetHolidaysRequestDTO value = (GetHolidaysRequestDTO)newValue;

            if (value != null)
            {
                // If the bound value is an item's GetHolidaysRequestDTO, that same object reaches
                // DeleteCommand's execute delegate as its parameter.
                control.SwipeDeleteCommand.CommandParameter = value;
            }
        }

        private static void EditCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as HolidaysRequestItem;
            Command value = (Command)newValue;

            if (value != null)
            {
                // Connects the green edit swipe item to the page's command, the same way the
                // delete wiring does.
                control.SwipeEditCommand.Command = value;
            }
        }

        private static void EditCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as HolidaysRequestItem;
            GetHolidaysRequestDTO value = (GetHolidaysRequestDTO)newValue;

            if (value != null)
            {
                // The edit and delete parameters are separate properties, so each action can
                // receive a different object, though both are typed as the same DTO.
                control.SwipeEditCommand.CommandParameter = value;
            }
        }

        private static void TapCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as HolidaysRequestItem;
            Command value = (Command)newValue;

            if (value != null)
            {
                // Assigned to the frame's recognizer, so tapping anywhere on the card body, but
                // not the swipe area, runs the command.
                control.GestureTapCommand.Command = value;
            }
        }

        private static void TapCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as HolidaysRequestItem;
            GetHolidaysRequestDTO value = (GetHolidaysRequestDTO)newValue;

            if (value != null)
            {
                // Passes the DTO with the tap command so the tap handler knows which request was
                // chosen.
                control.GestureTapCommand.CommandParameter = value;
            }
        }

        private static void SwipeAnimationProc(HolidaysRequestItem control)
        {
            // SwipeView.Open and Close affect the UI, so they are queued onto the main thread. The
            // async lambda lets the wait between them pass without blocking that thread.
            Device.BeginInvokeOnMainThread(async () =>
            {
                control.SwipeView.Open(OpenSwipeItem.RightItems, animated: true);
                // The right-hand items stay open for about half a second, plus the opening
                // animation, before Close slides the card back. The result is a brief visual hint
                // that swipe actions exist.
                await Task.Delay(500);

                control.SwipeView.Close(animated: true);
            });
        }
    }
}
