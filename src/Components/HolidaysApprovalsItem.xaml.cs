/*
 * Code-behind for a swipeable list card that shows one holiday request. Each bindable property has
 * a changed callback that copies the new value onto a named element from the XAML: labels get text
 * or colour, and the swipe item and the tap recognizer get their commands and parameters. Nothing
 * is read back from those elements, so the screen tracks the properties only through these
 * callbacks. Setting Animation to true opens and closes the right-hand swipe items once as a hint.
 */
using RalleLia.Models;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace RalleLia.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HolidaysApprovalsItem : ContentView
    {
        /// <summary>
        /// Xamarin.Forms calls a changed callback only when the stored value actually changes.
        /// Setting Animation to true again while it is already true does not replay the hint; it
        /// must go back to false first.
        /// </summary>
        public static readonly BindableProperty AnimationProperty = BindableProperty.Create("Animation", typeof(bool), typeof(HolidaysApprovalsItem), false, BindingMode.OneWay, null, AnimationPropertyChanged);
        /// <summary>
        /// Defaults such as string.Empty never reach the callbacks. A label stays as the XAML left
        /// it until a non-default value is set.
        /// </summary>
        public static readonly BindableProperty UserNameProperty = BindableProperty.Create("UserName", typeof(string), typeof(HolidaysApprovalsItem), string.Empty, BindingMode.OneWay, null, UserNamePropertyChanged);
        public static readonly BindableProperty DateRangeRequestedProperty = BindableProperty.Create("DateRangeRequested", typeof(string), typeof(HolidaysApprovalsItem), string.Empty, BindingMode.TwoWay, null, DateRangeRequestedPropertyChanged);
        public static readonly BindableProperty DaysRequestedProperty = BindableProperty.Create("DaysRequested", typeof(string), typeof(HolidaysApprovalsItem), string.Empty, BindingMode.TwoWay, null, DaysRequestedPropertyChanged);
        public static readonly BindableProperty RequestingDateProperty = BindableProperty.Create("RequestingDate", typeof(string), typeof(HolidaysApprovalsItem), string.Empty, BindingMode.TwoWay, null, RequestingDatePropertyChanged);
        public static readonly BindableProperty RequestStatusDescriptionProperty = BindableProperty.Create("RequestStatusDescription", typeof(string), typeof(HolidaysApprovalsItem), string.Empty, BindingMode.TwoWay, null, RequestStatusDescriptionPropertyChanged);
        /// <summary>
        /// The Color.Black default is never pushed through the callback, so the status label keeps
        /// its XAML text colour until a different colour is assigned.
        /// </summary>
        public static readonly BindableProperty RequestStatusColorProperty = BindableProperty.Create("RequestStatusColor", typeof(Color), typeof(HolidaysApprovalsItem), Color.Black, BindingMode.TwoWay, null, RequestStatusColorPropertyChanged);
        /// <summary>
        /// The property type is Command rather than ICommand, so only a Command or a subclass can
        /// be stored here.
        /// </summary>
        public static readonly BindableProperty EditCommandProperty = BindableProperty.Create("EditCommand", typeof(Command), typeof(HolidaysApprovalsItem), null, BindingMode.TwoWay, null, EditCommandPropertyChanged);
        /// <summary>
        /// Whatever request object is bound here is handed unchanged to the swipe item as its
        /// command parameter.
        /// </summary>
        public static readonly BindableProperty EditCommandParameterProperty = BindableProperty.Create("EditCommandParameter", typeof(GetHolidaysRequestDTO), typeof(HolidaysApprovalsItem), null, BindingMode.OneWay, null, EditCommandParameterPropertyChanged);
        public static readonly BindableProperty TapCommandProperty = BindableProperty.Create("TapCommand", typeof(Command), typeof(HolidaysApprovalsItem), null, BindingMode.TwoWay, null, TapCommandPropertyChanged);
        /// <summary>
        /// Kept separate from EditCommandParameter, so a tap and a swipe may carry different
        /// request objects.
        /// </summary>
        public static readonly BindableProperty TapCommandParameterProperty = BindableProperty.Create("TapCommandParameter", typeof(GetHolidaysRequestDTO), typeof(HolidaysApprovalsItem), null, BindingMode.OneWay, null, TapCommandParameterPropertyChanged);

        public bool Animation
        {
            get { return (bool)GetValue(AnimationProperty); }
            set { SetValue(AnimationProperty, value); }
        }

        public string UserName
        {
            get { return (string)GetValue(UserNameProperty); }
            set { SetValue(UserNameProperty, value); }
        }

        public string DateRangeRequested
        {
            get { return (string)GetValue(DateRangeRequestedProperty); }
            set { SetValue(DateRangeRequestedProperty, value); }
        }

        public string DaysRequested
        {
            get { return (string)GetValue(DaysRequestedProperty); }
            set { SetValue(DaysRequestedProperty, value); }
        }

        public string RequestingDate
        {
            get { return (string)GetValue(RequestingDateProperty); }
            set { SetValue(RequestingDateProperty, value); }
        }

        public string RequestStatusDescription
        {
            get { return (string)GetValue(RequestStatusDescriptionProperty); }
            set { SetValue(RequestStatusDescriptionProperty, value); }
        }

        public Color RequestStatusColor
        {
            get { return (Color)GetValue(RequestStatusColorProperty); }
            set { SetValue(RequestStatusColorProperty, value); }
        }

        public Command EditCommand
        {
            get { return (Command)GetValue(EditCommandProperty); }
            set { SetValue(EditCommandProperty, value); }
        }

        public GetHolidaysRequestDTO EditCommandParameter
        {
            get { return (GetHolidaysRequestDTO)GetValue(EditCommandParameterProperty); }
            set { SetValue(EditCommandParameterProperty, value); }
        }

        public Command TapCommand
        {
            get { return (Command)GetValue(TapCommandProperty); }
            set { SetValue(TapCommandProperty, value); }
        }

        public GetHolidaysRequestDTO TapCommandParameter
        {
            get { return (GetHolidaysRequestDTO)GetValue(TapCommandParameterProperty); }
            set { SetValue(TapCommandParameterProperty, value); }
        }

        /// <summary>
        /// The named elements (labels, SwipeView, SwipeEditCommand, GestureTapCommand) exist only
        /// after this call, and every changed callback below dereferences them.
        /// </summary>
        public HolidaysApprovalsItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only a change to true reacts. Setting false neither cancels a pending hint nor closes
        /// the swipe view.
        /// </summary>
        static void AnimationPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HolidaysApprovalsItem)bindable;
            if ((bool)newValue)
            {
                // Task.Run moves the call off the current thread. SwipeAnimationProc then queues
                // the actual animation back onto the main thread.
                Task.Run(() => { SwipeAnimationProc(control); });
            }
        }

        /// <summary>
        /// A null value is ignored, so the label keeps its previous text instead of being cleared.
        /// The same holds for every string callback below.
        /// </summary>
        static void UserNamePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HolidaysApprovalsItem)bindable;
            if (newValue != null)
            {
                control.LblUserName.Text = (string)newValue;
            }
        }

        static void DateRangeRequestedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HolidaysApprovalsItem)bindable;
            if (newValue != null)
            {
                control.LblDateRangeRequested.Text = (string)newValue;
            }
        }

        static void DaysRequestedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HolidaysApprovalsItem)bindable;
            if (newValue != null)
            {
                control.LblDaysRequested.Text = (string)newValue;
            }
        }

        static void RequestingDatePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HolidaysApprovalsItem)bindable;
            if (newValue != null)
            {
                control.LblRequestingDate.Text = (string)newValue;
            }
        }

        static void RequestStatusDescriptionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HolidaysApprovalsItem)bindable;
            if (newValue != null)
            {
                control.LblRequestStatusDescription.Text = (string)newValue;
            }
        }

        /// <summary>
        /// Color is a value type, so newValue arrives boxed and is not null for any colour that is
        /// assigned; only the label's TextColor changes.
        /// </summary>
        static void RequestStatusColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HolidaysApprovalsItem)bindable;
            if (newValue != null)
            {
                control.LblRequestStatusDescription.TextColor = (Color)newValue;
            }
        }

        /// <summary>
        /// The command goes to the SwipeItemView in the right-hand items, so it runs when the user
        /// invokes the revealed Manage item. A null command leaves the previous one attached.
        /// </summary>
        static void EditCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HolidaysApprovalsItem)bindable;
            if (newValue != null)
            {
                control.SwipeEditCommand.Command = (Command)newValue;
            }
        }

        /// <summary>
        /// This is kept apart from EditCommandPropertyChanged because either property may change
        /// first. Each callback writes only its own member of the swipe item.
        /// </summary>
        static void EditCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HolidaysApprovalsItem)bindable;
            if (newValue != null)
            {
                control.SwipeEditCommand.CommandParameter = (GetHolidaysRequestDTO)newValue;
            }
        }

        /// <summary>
        /// The recognizer sits on MainFrame, so a single tap anywhere on the card body runs this
        /// command; the swipe item area is outside it.
        /// </summary>
        static void TapCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HolidaysApprovalsItem)bindable;
            if (newValue != null)
            {
                control.GestureTapCommand.Command = (Command)newValue;
            }
        }

        /// <summary>
        /// A null parameter leaves the previous parameter on the recognizer, so a tap still sends
        /// the earlier request object.
        /// </summary>
        static void TapCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (HolidaysApprovalsItem)bindable;
            if (newValue != null)
            {
                control.GestureTapCommand.CommandParameter = (GetHolidaysRequestDTO)newValue;
            }
        }

        /// <summary>
        /// SwipeView must be changed on the main thread, hence BeginInvokeOnMainThread. Inside it,
        /// awaiting the 500 ms delay yields to the UI loop so the animated open can play before the
        /// animated close starts. Each call queues its own open-wait-close sequence independently.
        /// </summary>
        private static void SwipeAnimationProc(HolidaysApprovalsItem control)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                control.SwipeView.Open(OpenSwipeItem.RightItems, true);
                await Task.Delay(500);
                control.SwipeView.Close(true);
            });
        }


    }
}
