/*
 * Builds a swipeable list row whose content and actions come entirely from bindable properties.
 * Each property's change callback copies the new value into the matching named element from the
 * XAML: the name and year go to the two labels, the delete and edit commands and their parameters
 * go to the two swipe items, and the tap command and its parameter go to the card's tap
 * recognizer. The property wrappers only read and write the bindable store, so every side effect
 * happens in these callbacks. Setting Animation to true briefly opens the right-hand swipe actions
 * on the UI thread and then closes them again.
 */
using RalleLia.Models;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkCalendarItem : ContentView
    {
        #region Atributtes
        /// <summary>
        /// Defaults to false, so a row shows the swipe hint only once its binding changes the value
        /// to true.
        /// </summary>
        public static readonly BindableProperty AnimationProperty = BindableProperty.Create("Animation", typeof(bool), typeof(WorkCalendarItem), false, BindingMode.OneWay, null, AnimationPropertyChanged);
       
        /// <summary>
        /// Name and year default to an empty string and are shown as plain text in LblCalendarName
        /// and LblCalendarYear.
        /// </summary>
        public static readonly BindableProperty CalendarNameProperty = BindableProperty.Create("CalendarName", typeof(string), typeof(WorkCalendarItem), string.Empty, BindingMode.OneWay, null, CalendarNamePropertyChanged);

        public static readonly BindableProperty CalendarYearProperty = BindableProperty.Create("CalendarYear", typeof(string), typeof(WorkCalendarItem), string.Empty, BindingMode.OneWay, null, CalendarYearPropertyChanged);

        /// <summary>
        /// The three command properties default to null and use TwoWay binding; their callbacks
        /// hand each command to the SwipeItemView or TapGestureRecognizer of the same role.
        /// </summary>
        public static readonly BindableProperty DeleteCommandProperty = BindableProperty.Create("DeleteCommand", typeof(Command), typeof(WorkCalendarItem), null, BindingMode.TwoWay, null, DeleteCommandPropertyChanged);

        /// <summary>
        /// The three parameter properties are declared as WorkCalendar, and their callbacks cast
        /// the new value to WorkCalendar before passing it on as the CommandParameter.
        /// </summary>
        public static readonly BindableProperty DeleteCommandParameterProperty = BindableProperty.Create("DeleteCommandParameter", typeof(WorkCalendar), typeof(WorkCalendarItem), null, BindingMode.OneWay, null, DeleteCommandParameterPropertyChanged);

        public static readonly BindableProperty EditCommandProperty = BindableProperty.Create("EditCommand", typeof(Command), typeof(WorkCalendarItem), null, BindingMode.TwoWay, null, EditCommandPropertyChanged);

        public static readonly BindableProperty EditCommandParameterProperty = BindableProperty.Create("EditCommandParameter", typeof(WorkCalendar), typeof(WorkCalendarItem), null, BindingMode.OneWay, null, EditCommandParameterPropertyChanged);

        public static readonly BindableProperty TapCommandProperty = BindableProperty.Create("TapCommand", typeof(Command), typeof(WorkCalendarItem), null, BindingMode.TwoWay, null, TapCommandPropertyChanged);
       
        public static readonly BindableProperty TapCommandParameterProperty = BindableProperty.Create("TapCommandParameter", typeof(WorkCalendar), typeof(WorkCalendarItem), null, BindingMode.OneWay, null, TapCommandParameterPropertyChanged);
        #endregion

        #region Methods       
        /// <summary>
        /// Each wrapper goes through GetValue and SetValue, so a value set in code and a value set
        /// by a binding both reach the same change callback.
        /// </summary>
        public bool Animation
        {
            get { return (bool)GetValue(AnimationProperty); }
            set { SetValue(AnimationProperty, value); }
        }
        
        public string CalendarName
        {
            get { return (string)GetValue(CalendarNameProperty); }
            set { SetValue(CalendarNameProperty, value); }
        }
        
        public string CalendarYear
        {
            get { return (string)GetValue(CalendarYearProperty); }
            set { SetValue(CalendarYearProperty, value); }
        }

        public Command DeleteCommand
        {
            get { return (Command)GetValue(DeleteCommandProperty); }
            set { SetValue(DeleteCommandProperty, value); }
        }

        public WorkCalendar DeleteCommandParameter
        {
            get { return (WorkCalendar)GetValue(DeleteCommandParameterProperty); }
            set { SetValue(DeleteCommandParameterProperty, value); }
        }

        public Command EditCommand
        {
            get { return (Command)GetValue(EditCommandProperty); }
            set { SetValue(EditCommandProperty, value); }
        }

        public WorkCalendar EditCommandParameter
        {
            get { return (WorkCalendar)GetValue(EditCommandParameterProperty); }
            set { SetValue(EditCommandParameterProperty, value); }
        }
       
        public Command TapCommand
        {
            get { return (Command)GetValue(TapCommandProperty); }
            set { SetValue(TapCommandProperty, value); }
        }
       
        public WorkCalendar TapCommandParameter
        {
            get { return (WorkCalendar)GetValue(TapCommandParameterProperty); }
            set { SetValue(TapCommandParameterProperty, value); }
        }

        /// <summary>
        /// InitializeComponent creates the named elements (SwipeView, labels, swipe items, tap
        /// recognizer) that every change callback writes into.
        /// </summary>
        public WorkCalendarItem()
        {            
            InitializeComponent();
        }
       
        private static void AnimationPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkCalendarItem)bindable;
            // False is ignored, and the callback runs only when the value actually changes, so
            // showing the hint again means setting false and then true.
            if ((bool)newValue)
            {
                // The background task only schedules SwipeAnimationProc, which moves the SwipeView
                // work back to the main thread.
                Task.Run(() =>
                {
                    SwipeAnimationProc(control);
                });
            }
        }
        
        private static void CalendarNamePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkCalendarItem)bindable;
            // A null value leaves the label's current text as it is, so a cleared binding does not
            // blank the label.
            if (newValue != null)
            {
                control.LblCalendarName.Text = (string)newValue;
            }
        }
        
        private static void CalendarYearPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkCalendarItem)bindable;
            if (newValue != null)
            {
                control.LblCalendarYear.Text = (string)newValue;
            }
        }

        private static void DeleteCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkCalendarItem)bindable;
            // A null command is ignored, so the delete swipe item keeps whatever command it was
            // given last.
            if (newValue != null)
            {
                control.SwipeDeleteCommand.Command = (Command)newValue;
            }
        }

        private static void DeleteCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkCalendarItem)bindable;
            if (newValue != null)
            {
                // The parameter is stored separately from the command, so the two can be bound in
                // either order.
                control.SwipeDeleteCommand.CommandParameter = (WorkCalendar)newValue;
            }
        }

        private static void EditCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkCalendarItem)bindable;
            if (newValue != null)
            {
                control.SwipeEditCommand.Command = (Command)newValue;
            }
        }

        private static void EditCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkCalendarItem)bindable;
            if (newValue != null)
            {
                control.SwipeEditCommand.CommandParameter = (WorkCalendar)newValue;
            }
        }
        
        private static void TapCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkCalendarItem)bindable;
            if (newValue != null)
            {
                // The recognizer is attached to MainFrame, so only taps on the card itself run
                // this command; the swipe items run their own commands.
                control.GestureTapCommand.Command = (Command)newValue;
            }
        }
        
        private static void TapCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkCalendarItem)bindable;
            if (newValue != null)
            {
                control.GestureTapCommand.CommandParameter = (WorkCalendar)newValue;
            }
        }
        
        /// <summary>
        /// Runs the hint in this order: open, wait 500 ms, close. The async lambda returns control
        /// to the UI loop during the delay instead of blocking it.
        /// </summary>
        private static void SwipeAnimationProc(WorkCalendarItem control)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Shows the right-hand items, which are the delete and edit actions.
                control.SwipeView.Open(OpenSwipeItem.RightItems);
                await Task.Delay(500);
                // Closes the row whether or not the user touched it during the 500 ms delay.
                control.SwipeView.Close();
            });
        }
        #endregion
    }
}
