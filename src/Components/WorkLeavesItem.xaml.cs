/*
 * Displays one work leave as a swipeable list card. Each bindable property has a changed callback
 * that copies the new value straight onto a named element of the XAML layout: a label, a swipe
 * item, or the card's tap recognizer. Text values are shown exactly as received. Only IsEnable is
 * interpreted: it switches the enable/disable swipe action between a red "disable" look and a
 * green "enable" look, and its label between Yes and No. The command properties and their
 * WorkLeave parameters are handed to the swipe items and the tap recognizer, so the hosting page
 * supplies all behaviour. Setting Animation to true briefly opens and closes the swipe actions on
 * the UI thread.
 */
using RalleLia.Models;
using RalleLia.Resources;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkLeavesItem : ContentView
    {
        #region Propriétés
        /// <summary>
        /// Drives a one-off "peek" of the right-hand swipe actions. The callback acts only when the
        /// new value is true, so setting it back to false has no visible effect.
        /// </summary>
        public static readonly BindableProperty AnimationProperty = BindableProperty.Create(
                                                        propertyName: "Animation",
                                                        returnType: typeof(bool),
                                                        declaringType: typeof(WorkLeavesItem),
                                                        defaultValue: false,
                                                        defaultBindingMode: BindingMode.OneWay,
                                                        propertyChanged: AnimationPropertyChanged);
        public bool Animation
        {
            get { return (bool)GetValue(AnimationProperty); }
            set { SetValue(AnimationProperty, value); }
        }

        /// <summary>
        /// The display properties from here to IsTimeEditable share one pattern: a string pushed
        /// verbatim into a single label by its changed callback, so any formatting must be done by
        /// the caller. TwoWay is declared, but nothing in this class assigns these properties, so
        /// values only travel from the binding source into the card.
        /// </summary>
        public static readonly BindableProperty NameProperty = BindableProperty.Create(
                                                        propertyName: "Name",
                                                        returnType: typeof(string),
                                                        declaringType: typeof(WorkLeavesItem),
                                                        defaultValue: null,
                                                        defaultBindingMode: BindingMode.TwoWay,
                                                        propertyChanged: NamePropertyChanged);
        public string Name
        {
            get => (string)GetValue(NameProperty);
            set => SetValue(NameProperty, value);
        }

        /// <summary>
        /// Already a display string; the control does no date parsing or culture formatting, it
        /// only copies the value into LblCreationDate.
        /// </summary>
        public static readonly BindableProperty CreationDateProperty = BindableProperty.Create(
                                                        propertyName: "CreationDate",
                                                        returnType: typeof(string),
                                                        declaringType: typeof(WorkLeavesItem),
                                                        defaultValue: null,
                                                        defaultBindingMode: BindingMode.TwoWay,
                                                        propertyChanged: CreationDatePropertyChanged);
        public string CreationDate
        {
            get => (string)GetValue(CreationDateProperty);
            set => SetValue(CreationDateProperty, value);
        }

        /// <summary>
        /// Shown as-is in LblTimeUnit, beside DefaultTime, so the caller decides the unit's
        /// wording.
        /// </summary>
        public static readonly BindableProperty TimeUnitProperty = BindableProperty.Create(
                                                        propertyName: "TimeUnit",
                                                        returnType: typeof(string),
                                                        declaringType: typeof(WorkLeavesItem),
                                                        defaultValue: null,
                                                        defaultBindingMode: BindingMode.TwoWay,
                                                        propertyChanged: TimeUnitPropertyChanged);
        public string TimeUnit
        {
            get => (string)GetValue(TimeUnitProperty);
            set => SetValue(TimeUnitProperty, value);
        }

        /// <summary>
        /// Kept as a string, so a numeric default time must be converted by the caller before
        /// binding; it lands unchanged in LblDefaultTime.
        /// </summary>
        public static readonly BindableProperty DefaultTimeProperty = BindableProperty.Create(
                                                        propertyName: "DefaultTime",
                                                        returnType: typeof(string),
                                                        declaringType: typeof(WorkLeavesItem),
                                                        defaultValue: null,
                                                        defaultBindingMode: BindingMode.TwoWay,
                                                        propertyChanged: DefaultTimePropertyChanged);
        public string DefaultTime
        {
            get => (string)GetValue(DefaultTimeProperty);
            set => SetValue(DefaultTimeProperty, value);
        }

        /// <summary>
        /// Typed as string rather than bool, so the caller chooses the wording of the paid flag.
        /// Contrast IsEnable, a nullable bool that this class itself turns into the localized Yes
        /// or No.
        /// </summary>
        public static readonly BindableProperty IsPaidProperty = BindableProperty.Create(
                                                        propertyName: "IsPaid",
                                                        returnType: typeof(string),
                                                        declaringType: typeof(WorkLeavesItem),
                                                        defaultValue: null,
                                                        defaultBindingMode: BindingMode.TwoWay,
                                                        propertyChanged: IsPaidPropertyChanged);
        public string IsPaid
        {
            get => (string)GetValue(IsPaidProperty);
            set => SetValue(IsPaidProperty, value);
        }

        /// <summary>
        /// Same string convention as IsPaid; the text goes verbatim into LblIsTimeEditable.
        /// </summary>
        public static readonly BindableProperty IsTimeEditableProperty = BindableProperty.Create(
                                                        propertyName: "IsTimeEditable",
                                                        returnType: typeof(string),
                                                        declaringType: typeof(WorkLeavesItem),
                                                        defaultValue: null,
                                                        defaultBindingMode: BindingMode.TwoWay,
                                                        propertyChanged: IsTimeEditablePropertyChanged);
        public string IsTimeEditable
        {
            get => (string)GetValue(IsTimeEditableProperty);
            set => SetValue(IsTimeEditableProperty, value);
        }

        /// <summary>
        /// Nullable on purpose. True and false restyle LblIsEnable and the first swipe action,
        /// while null hides that swipe action (see IsEnablePropertyChanged).
        /// </summary>
        public static readonly BindableProperty IsEnableProperty = BindableProperty.Create(
                                                        propertyName: "IsEnable",
                                                        returnType: typeof(bool?),
                                                        declaringType: typeof(WorkLeavesItem),
                                                        defaultValue: null,
                                                        defaultBindingMode: BindingMode.TwoWay,
                                                        propertyChanged: IsEnablePropertyChanged);
        public bool? IsEnable
        {
            get => (bool?)GetValue(IsEnableProperty);
            set => SetValue(IsEnableProperty, value);
        }

        /// <summary>
        /// Each command below is paired with a WorkLeave parameter property. The callbacks copy
        /// both onto the matching swipe item or the tap recognizer, so a swipe or tap executes the
        /// page's command with the leave the card represents.
        /// </summary>
        public static readonly BindableProperty DeleteCommandProperty = BindableProperty.Create(
                                                         propertyName: nameof(DeleteCommand),
                                                         returnType: typeof(Command),
                                                         declaringType: typeof(WorkLeavesItem),
                                                         defaultValue: null,
                                                         defaultBindingMode: BindingMode.TwoWay,
                                                         propertyChanged: DeleteCommandPropertyChanged);
        public Command DeleteCommand
        {
            get => (Command)GetValue(DeleteCommandProperty);
            set => SetValue(DeleteCommandProperty, value);
        }

        /// <summary>
        /// OneWay, unlike the command itself. The value reaches SwipeDeleteCommand.CommandParameter
        /// only through DeleteCommandParameterPropertyChanged, not through any XAML binding.
        /// </summary>
        public static readonly BindableProperty DeleteCommandParameterProperty = BindableProperty.Create(
                                                        propertyName: nameof(DeleteCommandParameter),
                                                        returnType: typeof(WorkLeave),
                                                        declaringType: typeof(WorkLeavesItem),
                                                        defaultValue: null,
                                                        defaultBindingMode: BindingMode.OneWay,
                                                        propertyChanged: DeleteCommandParameterPropertyChanged);
        public WorkLeave DeleteCommandParameter
        {
            get => (WorkLeave)GetValue(DeleteCommandParameterProperty);
            set => SetValue(DeleteCommandParameterProperty, value);
        }

        /// <summary>
        /// Forwarded to the green, third swipe item (SwipeEditCommand).
        /// </summary>
        public static readonly BindableProperty EditCommandProperty = BindableProperty.Create(
                                                         propertyName: nameof(EditCommand),
                                                         returnType: typeof(Command),
                                                         declaringType: typeof(WorkLeavesItem),
                                                         defaultValue: null,
                                                         defaultBindingMode: BindingMode.TwoWay,
                                                         propertyChanged: EditCommandPropertyChanged);
        public Command EditCommand
        {
            get => (Command)GetValue(EditCommandProperty);
            set => SetValue(EditCommandProperty, value);
        }

        public static readonly BindableProperty EditCommandParameterProperty = BindableProperty.Create(
                                                        propertyName: nameof(EditCommandParameter),
                                                        returnType: typeof(WorkLeave),
                                                        declaringType: typeof(WorkLeavesItem),
                                                        defaultValue: null,
                                                        defaultBindingMode: BindingMode.OneWay,
                                                        propertyChanged: EditCommandParameterPropertyChanged);
        public WorkLeave EditCommandParameter
        {
            get => (WorkLeave)GetValue(EditCommandParameterProperty);
            set => SetValue(EditCommandParameterProperty, value);
        }

        /// <summary>
        /// Forwarded to the TapGestureRecognizer on MainFrame, which fires on a single tap of the
        /// card body; tapping a revealed swipe item runs that item's command instead.
        /// </summary>
        public static readonly BindableProperty TapCommandProperty = BindableProperty.Create(
                                                         propertyName: nameof(TapCommand),
                                                         returnType: typeof(Command),
                                                         declaringType: typeof(WorkLeavesItem),
                                                         defaultValue: null,
                                                         defaultBindingMode: BindingMode.TwoWay,
                                                         propertyChanged: TapCommandPropertyChanged);
        public Command TapCommand
        {
            get => (Command)GetValue(TapCommandProperty);
            set => SetValue(TapCommandProperty, value);
        }

        public static readonly BindableProperty TapCommandParameterProperty = BindableProperty.Create(
                                                        propertyName: nameof(TapCommandParameter),
                                                        returnType: typeof(WorkLeave),
                                                        declaringType: typeof(WorkLeavesItem),
                                                        defaultValue: null,
                                                        defaultBindingMode: BindingMode.OneWay,
                                                        propertyChanged: TapCommandParameterPropertyChanged);
        public WorkLeave TapCommandParameter
        {
            get => (WorkLeave)GetValue(TapCommandParameterProperty);
            set => SetValue(TapCommandParameterProperty, value);
        }

        /// <summary>
        /// Forwarded to the first swipe item, whose look is set by IsEnable. The same command is
        /// attached whether the leave is enabled or not, so the command itself must decide which
        /// way to toggle, typically from its WorkLeave parameter.
        /// </summary>
        public static readonly BindableProperty EnableDisableCommandProperty = BindableProperty.Create(
                                                         propertyName: nameof(EnableDisableCommand),
                                                         returnType: typeof(Command),
                                                         declaringType: typeof(WorkLeavesItem),
                                                         defaultValue: null,
                                                         defaultBindingMode: BindingMode.TwoWay,
                                                         propertyChanged: EnableDisableCommandPropertyChanged);
        public Command EnableDisableCommand
        {
            get => (Command)GetValue(EnableDisableCommandProperty);
            set => SetValue(EnableDisableCommandProperty, value);
        }

        public static readonly BindableProperty EnableDisableCommandParameterProperty = BindableProperty.Create(
                                                         propertyName: nameof(EnableDisableCommandParameter),
                                                         returnType: typeof(WorkLeave),
                                                         declaringType: typeof(WorkLeavesItem),
                                                         defaultValue: null,
                                                         defaultBindingMode: BindingMode.OneWay,
                                                         propertyChanged: EnableDisableCommandParameterPropertyChanged);
        public WorkLeave EnableDisableCommandParameter
        {
            get => (WorkLeave)GetValue(EnableDisableCommandParameterProperty);
            set => SetValue(EnableDisableCommandParameterProperty, value);
        }
        #endregion

        /// <summary>
        /// InitializeComponent builds the XAML tree and assigns the named fields (LblName,
        /// SwipeView, SwipeEnableDisableCommand and the rest) that every static callback below
        /// dereferences through the bindable instance.
        /// </summary>
        public WorkLeavesItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts the swipe peek only for a true value. The work is queued with Task.Run and
        /// SwipeAnimationProc then marshals back to the main thread, so this callback returns at
        /// once instead of waiting for the 500 ms open-and-close.
        /// </summary>
        private static void AnimationPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesItem control = (WorkLeavesItem)bindable;

            // The unboxing cast cannot meet null here because the property is declared with the
            // non-nullable bool type and a false default.
            if ((bool)newValue)
            {
                Task.Run(() =>
                {
                    SwipeAnimationProc(control);
                });
            }
        }

        /// <summary>
        /// Copies a new Name into LblName. A null value is skipped, so clearing the binding leaves
        /// the previous name on screen rather than blanking the label; the text and command
        /// callbacks below follow the same null rule.
        /// </summary>
        private static void NamePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesItem)bindable;
            if (newValue != null)
            {
                control.LblName.Text = (string)newValue;
            }
        }

        /// <summary>
        /// Same null rule as Name: a null CreationDate leaves LblCreationDate showing its last
        /// value, which for a recycled list cell can be another leave's date.
        /// </summary>
        private static void CreationDatePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesItem)bindable;
            if (newValue != null)
            {
                control.LblCreationDate.Text = (string)newValue;
            }
        }

        private static void TimeUnitPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesItem)bindable;
            if (newValue != null)
            {
                control.LblTimeUnit.Text = (string)newValue;
            }
        }

        private static void DefaultTimePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesItem)bindable;
            if (newValue != null)
            {
                control.LblDefaultTime.Text = (string)newValue;
            }
        }

        /// <summary>
        /// The string is shown unchanged; for example a caller passing "Oui" gets "Oui", because no
        /// translation happens here, unlike IsEnable.
        /// </summary>
        private static void IsPaidPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesItem)bindable;
            if (newValue != null)
            {
                control.LblIsPaid.Text = (string)newValue;
            }
        }

        private static void IsTimeEditablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesItem)bindable;
            if (newValue != null)
            {
                control.LblIsTimeEditable.Text = (string)newValue;
            }
        }

        /// <summary>
        /// Restyles the card for the enabled state. True gives LblIsEnable the localized Yes, and
        /// the swipe action reads Disable in red with cancel.png, because the action offered is the
        /// opposite of the current state. False gives No and a green Enable with ok.png.
        /// </summary>
        private static void IsEnablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesItem)bindable;
            // Skips all work when the old and new boxed values are equal, for example when a
            // rebinding delivers true again for an already enabled leave.
            if (!Equals(oldValue, newValue))
            {
                if (newValue != null)
                {
                    control.SwipeEnableDisableCommand.IsVisible = true;
                    if ((bool)newValue)
                    {
                        control.LblIsEnable.Text = AppResources.Yes;

                        // Before IsEnable first receives a non-null value, the XAML leaves this
                        // image empty, the text blank and the frame border white, so the action
                        // shows no icon or caption.
                        control.SwipeEnableDisableImage.Source = "cancel.png";
                        control.SwipeEnableDisableText.Text = AppResources.WorkLeavesListPage_Disable;
                        control.SwipeEnableDisableText.TextColor = Color.Red;
                        control.SwipeEnableDisableFrame.BorderColor = Color.Red;
                    }
                    else
                    {
                        control.LblIsEnable.Text = AppResources.No;

                        control.SwipeEnableDisableImage.Source = "ok.png";
                        control.SwipeEnableDisableText.Text = AppResources.WorkLeavesListPage_Enable;
                        control.SwipeEnableDisableText.TextColor = Color.Green;
                        control.SwipeEnableDisableFrame.BorderColor = Color.Green;
                    }
                }
                else
                {
                    // A null state only hides the enable/disable swipe item. LblIsEnable and the
                    // action's colours keep whatever the last true or false value set, and a
                    // later true or false shows the item again.
                    control.SwipeEnableDisableCommand.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Hands the delete command to the red swipe item. Because null is ignored, a command once
        /// set cannot be removed through this property.
        /// </summary>
        private static void DeleteCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesItem)bindable;
            if (newValue != null)
            {
                control.SwipeDeleteCommand.Command = (Command)newValue;
            }
        }

        /// <summary>
        /// The command and its parameter are applied by separate callbacks, in whatever order the
        /// bindings resolve. The swipe item simply holds the latest non-null parameter, whether or
        /// not a command has arrived yet.
        /// </summary>
        private static void DeleteCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesItem)bindable;
            if (newValue != null)
            {
                control.SwipeDeleteCommand.CommandParameter = (WorkLeave)newValue;
            }
        }

        /// <summary>
        /// Attaches the edit command to SwipeEditCommand; until a non-null command arrives, swiping
        /// and pressing Edit does nothing.
        /// </summary>
        private static void EditCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesItem)bindable;
            if (newValue != null)
            {
                control.SwipeEditCommand.Command = (Command)newValue;
            }
        }

        private static void EditCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesItem)bindable;
            if (newValue != null)
            {
                control.SwipeEditCommand.CommandParameter = (WorkLeave)newValue;
            }
        }

        /// <summary>
        /// Attaches the command to the card's tap recognizer; with no command set, tapping the card
        /// is a no-op.
        /// </summary>
        private static void TapCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesItem)bindable;
            if (newValue != null)
            {
                control.GestureTapCommand.Command = (Command)newValue;
            }
        }

        /// <summary>
        /// The tap recognizer receives the same kind of WorkLeave parameter as the swipe items, so
        /// one page can bind the same leave to all four parameter properties.
        /// </summary>
        private static void TapCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesItem)bindable;
            if (newValue != null)
            {
                control.GestureTapCommand.CommandParameter = (WorkLeave)newValue;
            }
        }

        /// <summary>
        /// Sets the command on the item that IsEnable styles; the command and the styling are
        /// independent, so hiding the item through a null IsEnable also makes this command
        /// unreachable by swipe.
        /// </summary>
        private static void EnableDisableCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesItem)bindable;
            if (newValue != null)
            {
                control.SwipeEnableDisableCommand.Command = (Command)newValue;
            }
        }

        /// <summary>
        /// As with the other parameters, a null value keeps the previous WorkLeave on the swipe
        /// item.
        /// </summary>
        private static void EnableDisableCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesItem)bindable;
            if (newValue != null)
            {
                control.SwipeEnableDisableCommand.CommandParameter = (WorkLeave)newValue;
            }
        }

        /// <summary>
        /// Runs on the main thread because SwipeView is a UI element. It opens the right-hand
        /// items, awaits 500 ms without blocking the UI thread, then closes them.
        /// BeginInvokeOnMainThread only queues the lambda, so the caller never waits for the
        /// animation.
        /// </summary>
        private static void SwipeAnimationProc(WorkLeavesItem control)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                control.SwipeView.Open(OpenSwipeItem.RightItems);
                await Task.Delay(500);
                // Close is called unconditionally after the delay, so the items snap shut even if
                // the user has started interacting with them during those 500 ms.
                control.SwipeView.Close();
            });
        }
    }
}
