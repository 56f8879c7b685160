/*
 * Exposes bindable properties whose change callbacks copy each new value onto a named element from
 * the markup: the name onto LblName, the delete and edit commands and their parameters onto the
 * two swipe items, and the tap command onto the frame's tap recognizer. A null new value is
 * skipped by every callback except the animation one, so the element keeps whatever it held
 * before. Setting Animation to true starts a background task that posts to the main thread, opens
 * the right-hand swipe items, waits half a second and closes them again.
 */
using System;
using RalleLia.Models;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyCustomerItem : ContentView
    {
        /// <summary>
        /// Only a change to true plays the hint, and the change callback runs only when the value
        /// actually differs. Setting true twice in a row plays it once, so a binding must go back
        /// to false before the hint can replay.
        /// </summary>
        public static readonly BindableProperty AnimationProperty = BindableProperty.Create(
            nameof(Animation),
            typeof(bool),
            typeof(MyCustomerItem),
            default(bool),
            BindingMode.TwoWay,
            null,
            AnimationPropertyChanged);

        /// <summary>
        /// Defaults to an empty string; the callback mirrors each non-null value into LblName's
        /// Text rather than binding the label in markup.
        /// </summary>
        public static readonly BindableProperty MyCustomerNameProperty = BindableProperty.Create(
            nameof(MyCustomerName),
            typeof(string),
            typeof(MyCustomerItem),
            string.Empty,
            BindingMode.TwoWay,
            null,
            MyCustomerNamePropertyChanged);

        //Delete Command
        public static readonly BindableProperty DeleteCommandProperty =
            BindableProperty.Create("DeleteCommand", typeof(Command), typeof(MyCustomerItem), null, BindingMode.OneWay, propertyChanged: DeleteCommandPropertyChanged);

        /// <summary>
        /// Typed GetAllDTO, the same type the edit and tap parameters use, so one bound entry can
        /// be handed to all three commands.
        /// </summary>
        public static readonly BindableProperty DeleteCommandParameterProperty =
            BindableProperty.Create("DeleteCommandParameter", typeof(GetAllDTO), typeof(MyCustomerItem), null, BindingMode.TwoWay, propertyChanged: DeleteCommandParameterPropertyChanged);

        //Edit Command
        public static readonly BindableProperty EditCommandProperty =
            BindableProperty.Create("EditCommand", typeof(Command), typeof(MyCustomerItem), null, BindingMode.OneWay, propertyChanged: EditCommandPropertyChanged);

        public static readonly BindableProperty EditCommandParameterProperty =
            BindableProperty.Create("EditCommandParameter", typeof(GetAllDTO), typeof(MyCustomerItem), null, BindingMode.TwoWay, propertyChanged: EditCommandParameterPropertyChanged);

        //Tap Command
        public static readonly BindableProperty TapCommandProperty =
            BindableProperty.Create("TapCommand", typeof(Command), typeof(MyCustomerItem), null, BindingMode.OneWay, propertyChanged: TapCommandPropertyChanged);

        public static readonly BindableProperty TapCommandParameterProperty =
            BindableProperty.Create("TapCommandParameter", typeof(GetAllDTO), typeof(MyCustomerItem), null, BindingMode.TwoWay, propertyChanged: TapCommandParameterPropertyChanged);

        #region public properties
        public bool Animation
        {
            // The value is boxed as object in the bindable store, so this cast expects the bool
            // the property was created with.
            get => (bool)GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }

        public string MyCustomerName
        {
            get => (string)GetValue(MyCustomerNameProperty);
            set => SetValue(MyCustomerNameProperty, value);
        }

        //Delete Command
        public Command DeleteCommand
        {
            get => (Command)GetValue(DeleteCommandProperty);
            set => SetValue(DeleteCommandProperty, value);
        }

        public GetAllDTO DeleteCommandParameter
        {
            get => (GetAllDTO)GetValue(DeleteCommandParameterProperty);
            set => SetValue(DeleteCommandParameterProperty, value);
        }

        //Edit Command
        public Command EditCommand
        {
            get => (Command)GetValue(EditCommandProperty);
            set => SetValue(EditCommandProperty, value);
        }

        public GetAllDTO EditCommandParameter
        {
            get => (GetAllDTO)GetValue(EditCommandParameterProperty);
            set => SetValue(EditCommandParameterProperty, value);
        }

        //Tap Command
        public Command TapCommand
        {
            get => (Command)GetValue(TapCommandProperty);
            set => SetValue(TapCommandProperty, value);
        }

        public GetAllDTO TapCommandParameter
        {
            get => (GetAllDTO)GetValue(TapCommandParameterProperty);
            set => SetValue(TapCommandParameterProperty, value);
        }
        #endregion public properties

        /// <summary>
        /// InitializeComponent creates LblName, SwipeView and the other named elements, and it must
        /// run before any property callback, because every callback dereferences those fields.
        /// </summary>
        public MyCustomerItem()
        {
            InitializeComponent();
        }

        static void AnimationPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            MyCustomerItem control = (MyCustomerItem)bindable;
            // A change to false is ignored; closing is always done by SwipeAnimationProc itself
            // after its delay, never by this property.
            if ((bool)newValue)
            {
                // The background task only calls SwipeAnimationProc, which posts all of its work
                // back to the main thread anyway.
                Task.Run(() =>
                {
                    SwipeAnimationProc(control);
                });
            }
        }

        static void MyCustomerNamePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            MyCustomerItem control = (MyCustomerItem)bindable;

            // Setting the name to null leaves the label unchanged, so "Ann" followed by null still
            // shows "Ann".
            if (newValue != null)
            {
                control.LblName.Text = (string)newValue;
            }
        }

        //Delete Command
        static void DeleteCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            MyCustomerItem control = (MyCustomerItem)bindable;

            if (newValue != null)
            {
                // A null command never reaches the swipe item, so once one has been set, swiping
                // keeps invoking that earlier command.
                control.SwipeDeleteCommand.Command = (Command)newValue;
            }
        }

        static void DeleteCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            MyCustomerItem control = (MyCustomerItem)bindable;

            if (newValue != null)
            {
                // The parameter is stored independently of the command, so the two may be set in
                // either order.
                control.SwipeDeleteCommand.CommandParameter = (GetAllDTO)newValue;
            }
        }

        //Edit Command
        static void EditCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            MyCustomerItem control = (MyCustomerItem)bindable;

            if (newValue != null)
            {
                control.SwipeEditCommand.Command = (Command)newValue;
            }
        }

        static void EditCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            MyCustomerItem control = (MyCustomerItem)bindable;

            if (newValue != null)
            {
                control.SwipeEditCommand.CommandParameter = (GetAllDTO)newValue;
            }
        }

        //Tap Command
        static void TapCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            MyCustomerItem control = (MyCustomerItem)bindable;

            if (newValue != null)
            {
                // The tap recognizer sits on MainFrame, so only taps on the visible row, not on
                // the revealed swipe items, invoke this command.
                control.GestureTapCommand.Command = (Command)newValue;
            }
        }

        static void TapCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            MyCustomerItem control = (MyCustomerItem)bindable;

            if (newValue != null)
            {
                control.GestureTapCommand.CommandParameter = (GetAllDTO)newValue;
            }
        }

        static void SwipeAnimationProc(MyCustomerItem control)
        {
            // SwipeView may only be changed on the UI thread, and awaiting the delay yields that
            // thread, so the opened items stay visible and the UI responsive for about 500 ms
            // before Close runs.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // RightItems holds the delete and edit items declared in the markup, the only
                // swipe items this view has.
                control.SwipeView.Open(OpenSwipeItem.RightItems);
                await Task.Delay(500);
                control.SwipeView.Close();
            });
        }
    }
}
