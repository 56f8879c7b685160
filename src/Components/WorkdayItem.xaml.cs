/*
 * A swipeable list cell for one workday record. Each bindable property registers a static change
 * callback that casts the bindable object back to this control and copies the new value onto a
 * named element from the markup: labels, the main frame's border, the pause icon and label, the
 * two swipe items, and the frame's tap recognizer. A null new value is skipped, so the element
 * keeps whatever it last showed. Callbacks run only when a value actually changes, so the markup's
 * initial state must match each property's default. Setting Animation to true opens the right-hand
 * swipe items briefly on the main thread and then closes them.
 */
using RalleLia.Models;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkdayItem : ContentView
        {
            /// <summary>
            /// Only a change to true starts the hint. Because the callback fires only on a change,
            /// true followed by true plays it once; the value must go back to false (here or
            /// through the two-way binding) before another true plays it again.
            /// </summary>
            public static readonly BindableProperty AnimationProperty = BindableProperty.Create(nameof(Animation), typeof(bool), typeof(WorkdayItem), default(bool), defaultBindingMode: BindingMode.TwoWay, propertyChanged: AnimationPropertyChanged);

            /// <summary>
            /// The default is Orange, the same as MainFrame's markup border, so an unbound item
            /// still shows that color even though no callback runs for the default.
            /// </summary>
            public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(WorkdayItem), propertyChanged: BorderColorPropertyChanged, defaultValue: Color.Orange, defaultBindingMode: BindingMode.TwoWay);

            public static readonly BindableProperty UserNameProperty = BindableProperty.Create(nameof(UserName), typeof(string), typeof(WorkdayItem), propertyChanged: UserNamePropertyChanged, defaultValue: string.Empty, defaultBindingMode: BindingMode.TwoWay);

            /// <summary>
            /// This and the next two text properties are one-way and have public getters only, so
            /// they receive values through a binding or a SetValue call on the property field.
            /// </summary>
            public static readonly BindableProperty DurationInTextProperty = BindableProperty.Create(nameof(DurationInText), typeof(string), typeof(WorkdayItem), propertyChanged: DurationInTextPropertyChanged, defaultValue: string.Empty, defaultBindingMode: BindingMode.OneWay);

            public static readonly BindableProperty WorkDurationInTextProperty = BindableProperty.Create(nameof(WorkDurationInText), typeof(string), typeof(WorkdayItem), propertyChanged: WorkDurationInTextPropertyChanged, defaultValue: string.Empty, defaultBindingMode: BindingMode.OneWay);

            public static readonly BindableProperty PauseDurationInTextProperty = BindableProperty.Create(nameof(PauseDurationInText), typeof(string), typeof(WorkdayItem), propertyChanged: PauseDurationInTextPropertyChanged, defaultValue: string.Empty, defaultBindingMode: BindingMode.OneWay);

            /// <summary>
            /// The default is true because the pause icon and label start visible in the markup,
            /// and no callback runs until the value changes to false.
            /// </summary>
            public static readonly BindableProperty PauseIsVisibleProperty = BindableProperty.Create(nameof(PauseIsVisible), typeof(bool), typeof(WorkdayItem), propertyChanged: PauseIsVisiblePropertyChanged, defaultValue: true, defaultBindingMode: BindingMode.TwoWay);

            public static readonly BindableProperty DeleteCommandProperty = BindableProperty.Create(nameof(DeleteCommand), typeof(Command), typeof(WorkdayItem), propertyChanged: DeleteCommandPropertyChanged, defaultValue: null, defaultBindingMode: BindingMode.OneWay);

            /// <summary>
            /// There is no default value, so this starts as null, and the callback forwards only
            /// non-null records to the delete swipe item.
            /// </summary>
            public static readonly BindableProperty DeleteCommandParameterProperty = BindableProperty.Create(nameof(DeleteCommandParameter), typeof(TimeRecordWorkDay), typeof(WorkdayItem), propertyChanged: DeleteCommandParameterPropertyChanged, defaultBindingMode: BindingMode.TwoWay);

            public static readonly BindableProperty EditCommandProperty = BindableProperty.Create(nameof(EditCommand), typeof(Command), typeof(WorkdayItem), propertyChanged: EditCommandPropertyChanged, defaultValue: null, defaultBindingMode: BindingMode.OneWay);

            public static readonly BindableProperty EditCommandParameterProperty = BindableProperty.Create(nameof(EditCommandParameter), typeof(TimeRecordWorkDay), typeof(WorkdayItem), propertyChanged: EditCommandParameterPropertyChanged, defaultBindingMode: BindingMode.TwoWay);

            public static readonly BindableProperty TapCommandProperty = BindableProperty.Create(nameof(TapCommand), typeof(Command), typeof(WorkdayItem), propertyChanged: TapCommandPropertyChanged, defaultValue: null, defaultBindingMode: BindingMode.OneWay);

            public static readonly BindableProperty TapCommandParameterProperty = BindableProperty.Create(nameof(TapCommandParameter), typeof(TimeRecordWorkDay), typeof(WorkdayItem), propertyChanged: TapCommandParameterPropertyChanged, defaultBindingMode: BindingMode.TwoWay);

            public bool Animation
            {
                get => (bool)GetValue(AnimationProperty);
                set => SetValue(AnimationProperty, value);
            }

            public Color BorderColor
            {
                get => (Color)GetValue(BorderColorProperty);
                set => SetValue(BorderColorProperty, value);
            }

            public string UserName
            {
                get => (string)GetValue(UserNameProperty);
                set => SetValue(UserNameProperty, value);
            }

            public string DurationInText
            {
                get => (string)GetValue(DurationInTextProperty);
            }

            public string WorkDurationInText
            {
                get => (string)GetValue(WorkDurationInTextProperty);
            }

         

            public bool PauseIsVisible
            {
                get => (bool)GetValue(PauseIsVisibleProperty);
                set => SetValue(PauseIsVisibleProperty, value);
            }


            public string PauseDurationInText
            {
                get => (string)GetValue(PauseDurationInTextProperty);
            }

            public Command DeleteCommand
            {
                get => (Command)GetValue(DeleteCommandProperty);
            }

            public TimeRecordWorkDay DeleteCommandParameter
            {
                get => (TimeRecordWorkDay)GetValue(DeleteCommandParameterProperty);
                set => SetValue(DeleteCommandParameterProperty, value);
            }

            public Command EditCommand
            {
                get => (Command)GetValue(EditCommandProperty);
            }

            public TimeRecordWorkDay EditCommandParameter
            {
                get => (TimeRecordWorkDay)GetValue(EditCommandParameterProperty);
                set => SetValue(EditCommandParameterProperty, value);
            }

            public Command TapCommand
            {
                get => (Command)GetValue(TapCommandProperty);
            }

            public TimeRecordWorkDay TapCommandParameter
            {
                get => (TimeRecordWorkDay)GetValue(TapCommandParameterProperty);
                set => SetValue(TapCommandParameterProperty, value);
            }

            /// <summary>
            /// This builds the named child elements that every change callback writes to, so a
            /// callback can only run after this call.
            /// </summary>
            public WorkdayItem()
            {
                InitializeComponent();
            }

            /// <summary>
            /// Call PropertyChanged var call a method To simulate a SwipeView on Command Method from SwipeView
            /// </summary>
            private static void AnimationPropertyChanged(BindableObject bindable, object oldValue, object newValue)
            {
                // The cast holds because this callback is registered only for properties owned by
                // WorkdayItem.
                var control = (WorkdayItem)bindable;

                if ((bool)newValue)
                {
                    // The property setter returns right away; the queued task hands the work to
                    // the main thread, where the swipe view is actually moved.
                    Task.Run(() => SwipeAnimationProc(control));
                }
            }

            private static void BorderColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
            {
                var control = (WorkdayItem)bindable;

                if (newValue is not null)
                {
                    // The frame border follows the value directly, for example a bound Color.Red
                    // replaces the markup's Orange.
                    control.MainFrame.BorderColor = (Color)newValue;
                }
            }

            private static void UserNamePropertyChanged(BindableObject bindable, object oldValue, object newValue)
            {
                var control = (WorkdayItem)bindable;
                // A null name leaves the label unchanged. If the name was "Anna" and then becomes
                // null, the label still reads "Anna" and is not cleared.
                if (newValue is not null)
                {
                    control.userName.Text = (string)newValue;
                }
            }

            private static void DurationInTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
            {
                var control = (WorkdayItem)bindable;
                // As with the name, a null duration keeps the previous text. An empty string does
                // replace it.
                if (newValue is not null)
                {
                    control.durationInText.Text = (string)newValue;
                }
            }

            private static void WorkDurationInTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
            {
                var control = (WorkdayItem)bindable;
                if (newValue is not null)
                {
                    control.workDurationInText.Text = (string)newValue;
                }
            }

            /// <summary>
            /// The icon and the label are switched together from one value, while their stackPause
            /// row stays in the layout with its own margins.
            /// </summary>
            private static void PauseIsVisiblePropertyChanged(BindableObject bindable, object oldValue, object newValue)
            {
                var control = (WorkdayItem)bindable;
                if (newValue is not null)
                {
                    // The boxed value cast here is the bool that this property always stores.
                    control.imgPause.IsVisible = (bool)newValue;
                    control.pauseDurationInText.IsVisible = (bool)newValue;
                }
            }

            private static void PauseDurationInTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
            {
                var control = (WorkdayItem)bindable;
                if (newValue is not null)
                {
                    control.pauseDurationInText.Text = (string)newValue;
                }
            }

            /// <summary>
            /// The Command is copied onto the SwipeItemView, which runs it with its
            /// CommandParameter when the user taps the revealed Delete item.
            /// </summary>
            private static void DeleteCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
            {
                var control = (WorkdayItem)bindable;
                if (newValue is not null)
                {
                    control.SwipeDeleteCommand.Command = (Command)newValue;
                }
            }

            /// <summary>
            /// Command and parameter are written to the swipe item separately, so either binding
            /// can arrive first. Each callback touches only its own member.
            /// </summary>
            private static void DeleteCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
            {
                var control = (WorkdayItem)bindable;
                if (newValue is not null)
                {
                    control.SwipeDeleteCommand.CommandParameter = (TimeRecordWorkDay)newValue;
                }
            }

            /// <summary>
            /// This wires the green Edit swipe item the same way the delete pair wires the red one.
            /// </summary>
            private static void EditCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
            {
                var control = (WorkdayItem)bindable;
                if (newValue is not null)
                {
                    control.SwipeEditCommand.Command = (Command)newValue;
                }
            }

            private static void EditCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
            {
                var control = (WorkdayItem)bindable;
                if (newValue is not null)
                {
                    control.SwipeEditCommand.CommandParameter = (TimeRecordWorkDay)newValue;
                }
            }

            /// <summary>
            /// The recognizer sits on MainFrame, so a single tap anywhere on the card's frame runs
            /// this command.
            /// </summary>
            private static void TapCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
            {
                var control = (WorkdayItem)bindable;
                if (newValue is not null)
                {
                    control.GestureTapCommand.Command = (Command)newValue;
                }
            }

            /// <summary>
            /// The record passed here reaches the tap command as its parameter. A null record
            /// leaves any earlier parameter in place.
            /// </summary>
            private static void TapCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
            {
                var control = (WorkdayItem)bindable;
                if (newValue is not null)
                {
                    control.GestureTapCommand.CommandParameter = (TimeRecordWorkDay)newValue;
                }
            }

            /// <summary>
            /// Runs on a pool thread from Task.Run. Its only job is to post the open–wait–close
            /// sequence to the UI thread, because the swipe view must be driven there.
            /// </summary>
            private static void SwipeAnimationProc(WorkdayItem control)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Reveals the Delete and Edit items, which are the right-hand items defined in
                    // the markup.
                    control.SwipeView.Open(OpenSwipeItem.RightItems);
                    // Because the lambda is async, this 500 ms pause yields the main thread rather
                    // than blocking it, so the list stays responsive while the items are shown.
                    await Task.Delay(500);
                    // Closing puts the cell back to its resting position, so the animation leaves
                    // no swipe item open.
                    control.SwipeView.Close();
                });
            }
        }
}
