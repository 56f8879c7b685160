/*
 * Backs a request card whose bindable properties are copied into named XAML children by static
 * change callbacks rather than by XAML bindings. The three text properties set label text, the
 * edit command and its parameter go to the swipe item, and the tap command and its parameter go to
 * the frame's tap recognizer. Setting Animation to true briefly opens the right swipe items as a
 * hint. Each callback ignores null, so clearing a property leaves the last non-null value on the
 * child, and callbacks fire only when a value actually changes.
 */
using RalleLia.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;

namespace RalleLia.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkdaysApprovalsItem : ContentView
    {
        

        /// <summary>
        /// Default false; only a change to true starts the hint, and setting true again while it is
        /// already true does nothing because the value is unchanged, so replaying the hint needs a
        /// false then true.
        /// </summary>
        public static readonly BindableProperty AnimationProperty =
          BindableProperty.Create("Animation", typeof(bool), typeof(WorkdaysApprovalsItem),
          false, BindingMode.OneWay, null, AnimationPropertyChanged);

        public static readonly BindableProperty UserNameProperty =
            BindableProperty.Create("UserName", typeof(string), typeof(WorkdaysApprovalsItem),
                string.Empty, BindingMode.OneWay, null, UserNamePropertyChanged);

        public static readonly BindableProperty RequestingDateProperty =
            BindableProperty.Create("RequestingDate", typeof(string), typeof(WorkdaysApprovalsItem),
            string.Empty, BindingMode.TwoWay, null, RequestingDatePropertyChanged);

        public static readonly BindableProperty RequestStatusDescriptionProperty =
            BindableProperty.Create("RequestStatusDescription", typeof(string), typeof(WorkdaysApprovalsItem),
            string.Empty, BindingMode.TwoWay, null, RequestStatusDescriptionPropertyChanged);

        public static readonly BindableProperty EditCommandProperty =
            BindableProperty.Create(nameof(EditCommand), typeof(Command), typeof(WorkdaysApprovalsItem), null, BindingMode.TwoWay, propertyChanged: EditCommandPropertyChanged);

        /// <summary>
        /// The parameter is typed as the request model and cast back to it in the callback; the
        /// same request is normally bound here and to TapCommandParameter.
        /// </summary>
        public static readonly BindableProperty EditCommandParameterProperty =
            BindableProperty.Create(nameof(EditCommandParameter), typeof(TimeRecordPendingRequest), typeof(WorkdaysApprovalsItem), null, BindingMode.OneWay, null, EditCommandParameterPropertyChanged);

        public static readonly BindableProperty TapCommandProperty =
            BindableProperty.Create(nameof(TapCommand), typeof(Command), typeof(WorkdaysApprovalsItem), null, BindingMode.TwoWay, null, TapCommandPropertyChanged);

        public static readonly BindableProperty TapCommandParameterProperty =
            BindableProperty.Create(nameof(TapCommandParameter), typeof(TimeRecordPendingRequest), typeof(WorkdaysApprovalsItem), null, BindingMode.OneWay, null, TapCommandParameterPropertyChanged);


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
        public Command EditCommand
        {
            get { return (Command)GetValue(EditCommandProperty); }
            set { SetValue(EditCommandProperty, value); }
        }

        public TimeRecordPendingRequest EditCommandParameter
        {
            get { return (TimeRecordPendingRequest)GetValue(EditCommandParameterProperty); }
            set { SetValue(EditCommandParameterProperty, value); }

        }

        public Command TapCommand
        {
            get { return (Command)GetValue(TapCommandProperty); }
            set { SetValue(TapCommandProperty, value); }
        }

        public TimeRecordPendingRequest TapCommandParameter
        {
            get { return (TimeRecordPendingRequest)GetValue(TapCommandParameterProperty); }
            set { SetValue(TapCommandParameterProperty, value); }
        }

        /// <summary>
        /// Creates the named children that every property callback writes to, so it must run before
        /// any callback touches them.
        /// </summary>
        public WorkdaysApprovalsItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands the hint to a thread-pool task that is not awaited, so the property setter returns
        /// at once; the task only queues the real work back onto the main thread.
        /// </summary>
        private static void AnimationPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkdaysApprovalsItem)bindable;
            var animate = (bool)newValue;

            if (animate)
            {
                Task.Run(() =>
                {
                    SwipeAnimationProc(control);
                });

            }

        }
        /// <summary>
        /// A null value is skipped, so the label keeps its earlier text instead of being cleared;
        /// an empty string does clear it.
        /// </summary>
        private static void UserNamePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkdaysApprovalsItem)bindable;

            if (newValue != null)
            {
                control.LblUserName.Text = (string)newValue;
            }

        }
        /// <summary>
        /// Same pattern as the user name: writes straight into the label text, skipping null.
        /// </summary>
        private static void RequestingDatePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkdaysApprovalsItem)bindable;

            if (newValue != null)
            {
                control.LblRequestingDate.Text = (string)newValue;
            }

        }
        /// <summary>
        /// Same pattern as the user name: writes straight into the label text, skipping null.
        /// </summary>
        private static void RequestStatusDescriptionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkdaysApprovalsItem)bindable;

            if (newValue != null)
            {
                control.LblRequestStatusDescription.Text = (string)newValue;
            }

        }
        /// <summary>
        /// Command and parameter are written to separate properties of the swipe item, so the order
        /// in which a binding sets them does not matter.
        /// </summary>
        private static void EditCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkdaysApprovalsItem)bindable;

            if (newValue != null)
            {
                control.SwipeEditCommand.Command = (Command)newValue;
            }
        }
        /// <summary>
        /// The parameter is assigned on its own, so a null parameter leaves the previous request
        /// attached to the swipe item.
        /// </summary>
        private static void EditCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkdaysApprovalsItem)bindable;

            if (newValue != null)
            {
                control.SwipeEditCommand.CommandParameter = (TimeRecordPendingRequest)newValue;
            }

        }
        /// <summary>
        /// Routes single taps on the card frame to the bound command.
        /// </summary>
        private static void TapCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkdaysApprovalsItem)bindable;

            if (newValue != null)
            {
                control.GestureTapCommand.Command = (Command)newValue;
            }

        }

        /// <summary>
        /// A null parameter is skipped, so the tap recognizer keeps the previous request.
        /// </summary>
        private static void TapCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkdaysApprovalsItem)bindable;

            if (newValue != null)
            {
                control.GestureTapCommand.CommandParameter = (TimeRecordPendingRequest)newValue;
            }

        }

        /// <summary>
        /// The swipe view must be driven on the UI thread, so the open, wait and close sequence is
        /// queued there; the method returns before the animation has finished.
        /// </summary>
        private static void SwipeAnimationProc(WorkdaysApprovalsItem control)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                control.SwipeView.Open(OpenSwipeItem.RightItems);
                // Awaiting the 500 ms delay keeps the card open for half a second without blocking
                // the UI thread, then closes it.
                await Task.Delay(500);
                control.SwipeView.Close();
            });
        }
    }
}
