/*
 * Shows one row as a swipeable card whose bindable properties push their values into named XAML
 * elements: three labels, the delete and edit swipe item views, and a tap recognizer. Each
 * property has a static change callback that casts the bindable to this control and copies the new
 * value onto its element. The named elements come from InitializeComponent in the constructor, and
 * the callbacks rely on them existing. Setting Animation to true opens the right-hand swipe items
 * briefly, then closes them on the main thread.
 */
using System;
using System.Threading.Tasks;
using RalleLia.i18n;
using RalleLia.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HolidaysPolicyItem : ContentView
    {
        #region "BindableProperty"

        /// <summary>
        /// Animation defaults to false and its callback acts only when the new value is true, so
        /// setting it to false cancels nothing already queued. Change callbacks fire only when the
        /// value actually changes, so replaying the hint needs false and then true again.
        /// </summary>
        public static readonly BindableProperty AnimationProperty = BindableProperty.Create("Animation", typeof(bool), typeof(HolidaysPolicyItem), false, BindingMode.TwoWay, null, AnimationPropertyChanged);
        public bool Animation
        {
            get => (bool)GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }

        /// <summary>
        /// The default empty string does not raise the callback, so the label keeps its XAML text
        /// until a different value arrives.
        /// </summary>
        public static readonly BindableProperty PolicyNameProperty = BindableProperty.Create("PolicyName", typeof(string), typeof(HolidaysPolicyItem), string.Empty, BindingMode.TwoWay, null, PolicyNamePropertyChanged);
        public string PolicyName
        {
            get => (string)GetValue(PolicyNameProperty);
            set => SetValue(PolicyNameProperty, value);
        }

        /// <summary>
        /// Held as a string and shown exactly as given, with no number formatting or unit added
        /// here.
        /// </summary>
        public static readonly BindableProperty DaysPerYearProperty = BindableProperty.Create("DaysPerYear", typeof(string), typeof(HolidaysPolicyItem), string.Empty, BindingMode.TwoWay, null, DaysPerYearPropertyChanged);
        public string DaysPerYear
        {
            get => (string)GetValue(DaysPerYearProperty);
            set => SetValue(DaysPerYearProperty, value);
        }

        public static readonly BindableProperty HolidaysTypeNameProperty = BindableProperty.Create("HolidaysTypeName", typeof(string), typeof(HolidaysPolicyItem), string.Empty, BindingMode.TwoWay, null, HolidaysTypeNamePropertyChanged);
        public string HolidaysTypeName
        {
            get => (string)GetValue(HolidaysTypeNameProperty);
            set => SetValue(HolidaysTypeNameProperty, value);
        }

        /// <summary>
        /// Typed as the concrete Command and forwarded unchanged to the delete swipe item view,
        /// which invokes it when the user taps that action.
        /// </summary>
        public static readonly BindableProperty DeleteCommandProperty = BindableProperty.Create("DeleteCommand", typeof(Command), typeof(HolidaysPolicyItem), null, BindingMode.OneWay, null, DeleteCommandPropertyChanged);
        public Command DeleteCommand
        {
            get => (Command)GetValue(DeleteCommandProperty);
            set => SetValue(DeleteCommandProperty, value);
        }

        /// <summary>
        /// The HolidaysPolicy handed to DeleteCommand as its parameter; the control never reads it
        /// itself.
        /// </summary>
        public static readonly BindableProperty DeleteCommandParameterProperty = BindableProperty.Create("DeleteCommandParameter", typeof(HolidaysPolicy), typeof(HolidaysPolicyItem), null, BindingMode.TwoWay, null, DeleteCommandParameterPropertyChanged);
        public HolidaysPolicy DeleteCommandParameter
        {
            get => (HolidaysPolicy)GetValue(DeleteCommandParameterProperty);
            set => SetValue(DeleteCommandParameterProperty, value);
        }

        public static readonly BindableProperty EditCommandProperty = BindableProperty.Create("EditCommand", typeof(Command), typeof(HolidaysPolicyItem), null, BindingMode.OneWay, null, EditCommandPropertyChanged);
        public Command EditCommand
        {
            get => (Command)GetValue(EditCommandProperty);
            set => SetValue(EditCommandProperty, value);
        }

        public static readonly BindableProperty EditCommandParameterProperty = BindableProperty.Create("EditCommandParameter", typeof(HolidaysPolicy), typeof(HolidaysPolicyItem), null, BindingMode.TwoWay, null, EditCommandParameterPropertyChanged);
        public HolidaysPolicy EditCommandParameter
        {
            get => (HolidaysPolicy)GetValue(EditCommandParameterProperty);
            set => SetValue(EditCommandParameterProperty, value);
        }

        public static readonly BindableProperty TapCommandProperty = BindableProperty.Create("TapCommand", typeof(Command), typeof(HolidaysPolicyItem), null, BindingMode.OneWay, null, TapCommandPropertyChanged);
        public Command TapCommand
        {
            get => (Command)GetValue(TapCommandProperty);
            set => SetValue(TapCommandProperty, value);
        }

        public static readonly BindableProperty TapCommandParameterProperty = BindableProperty.Create("TapCommandParameter", typeof(HolidaysPolicy), typeof(HolidaysPolicyItem), null, BindingMode.TwoWay, null, TapCommandParameterPropertyChanged);
        public HolidaysPolicy TapCommandParameter
        {
            get => (HolidaysPolicy)GetValue(TapCommandParameterProperty);
            set => SetValue(TapCommandParameterProperty, value);
        }

        #endregion

        #region "ctor"

        /// <summary>
        /// Builds the named elements that every change callback below writes to.
        /// </summary>
        public HolidaysPolicyItem()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Reacts only to a true value; the hint runs once per change from false to true.
        /// </summary>
        static void AnimationPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            HolidaysPolicyItem control = (HolidaysPolicyItem)bindable;

            if ((bool)newValue == true)
            {
                // The pool thread does no work itself; SwipeAnimationProc immediately queues the
                // open-and-close back onto the main thread.
                Task.Run(() => { SwipeAnimationProc(control); });
            }
        }
        static void PolicyNamePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            HolidaysPolicyItem control = (HolidaysPolicyItem)bindable;

            // A null value is skipped, so the label keeps its previous text rather than being
            // cleared.
            if (newValue != null)
            {
                control.LblPolicyName.Text = (string)newValue;
            }
        }
        static void DaysPerYearPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            HolidaysPolicyItem control = (HolidaysPolicyItem)bindable;

            if (newValue != null)
            {
                control.LblTotalDaysPerYear.Text = (string)newValue;
            }
        }
        static void HolidaysTypeNamePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            HolidaysPolicyItem control = (HolidaysPolicyItem)bindable;

            if (newValue != null)
            {
                control.LblHolidaysTypeName.Text = (string)newValue;
            }
        }
        static void DeleteCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            HolidaysPolicyItem control = (HolidaysPolicyItem)bindable;

            // A null command is not forwarded, so unbinding DeleteCommand leaves the swipe item
            // wired to the last command it received.
            if (newValue != null)
            {
                control.SwipeDeleteCommand.Command = (Command)newValue;
            }
        }

        static void DeleteCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            HolidaysPolicyItem control = (HolidaysPolicyItem)bindable;

            // Only the swipe item's parameter changes; the command already assigned stays in place
            // and receives this policy on its next invocation.
            if (newValue != null)
            {
                control.SwipeDeleteCommand.CommandParameter = (HolidaysPolicy)newValue;
            }
        }
        static void EditCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            HolidaysPolicyItem control = (HolidaysPolicyItem)bindable;

            // Same null rule as the delete command: the edit swipe item keeps its last command
            // when the property is cleared.
            if (newValue != null)
            {
                control.SwipeEditCommand.Command = (Command)newValue;
            }
        }
        static void EditCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            HolidaysPolicyItem control = (HolidaysPolicyItem)bindable;

            if (newValue != null)
            {
                control.SwipeEditCommand.CommandParameter = (HolidaysPolicy)newValue;
            }
        }
        static void TapCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            HolidaysPolicyItem control = (HolidaysPolicyItem)bindable;

            // The tap recognizer sits on MainFrame, so taps on the card body run this command,
            // while taps on the revealed swipe actions run their own commands.
            if (newValue != null)
            {
                control.GestureTapCommand.Command = (Command)newValue;
            }
        }
        static void TapCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            HolidaysPolicyItem control = (HolidaysPolicyItem)bindable;

            if (newValue != null)
            {
                // Null is ignored here too, so a recycled row keeps the previous policy until a
                // non-null one is set.
                control.GestureTapCommand.CommandParameter = (HolidaysPolicy)newValue;
            }
        }

        //Animation Swipe
        static void SwipeAnimationProc(HolidaysPolicyItem control)
        {
            // SwipeView.Open and Close must run on the UI thread, which is why the work is
            // marshalled here.
            Device.BeginInvokeOnMainThread(async () =>
            {
                control.SwipeView.Open(OpenSwipeItem.RightItems);
                // The await frees the UI thread, so the open items render before Close runs; for
                // example, they stay visible for about 500 ms, then close.
                await Task.Delay(500);
                control.SwipeView.Close();
            });
        }

    }
}
