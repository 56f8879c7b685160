/*
 * Exposes bindable properties on a project row and forwards each new value to a named element of
 * its XAML. The name goes to the label, the tap command and parameter go to the frame's tap
 * recognizer, and the delete and edit commands and parameters go to the two right-hand swipe
 * items. Each forward happens in a static property-changed callback that casts the bindable back
 * to the row and reaches the named elements, which exist only after InitializeComponent has run in
 * the constructor. Switching the Animation flag on queues a short open-and-close of the swipe
 * items, which runs on the main thread.
 */
using RalleLia.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyProjectItem : ContentView
    {
        /// <summary>
        /// Only a false-to-true change starts the swipe hint, and setting false does nothing.
        /// Nothing here resets the value, and setting true while it is already true raises no
        /// change, so the hint does not repeat until the flag has gone back to false.
        /// </summary>
        public static readonly BindableProperty AnimationProperty =
           BindableProperty.Create(
           propertyName: "Animation",
           returnType: typeof(bool),
           declaringType: typeof(MyProjectItem),
           defaultValue: default(bool),
           defaultBindingMode: BindingMode.TwoWay,
           propertyChanged: AnimationPropertyChanged);

        /// <summary>
        /// The empty-string default raises no change callback, so the label keeps whatever text the
        /// XAML gives it until a value is set.
        /// </summary>
        public static readonly BindableProperty MyProjectNameProperty =
            BindableProperty.Create(
            propertyName: "MyProjectName",
            returnType: typeof(string),
            declaringType: typeof(MyProjectItem),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: MyProjectNamePropertyChanged);

        /// <summary>
        /// The command properties give no binding mode, so they use the one-way default, while the
        /// name, flag and parameter properties are two-way.
        /// </summary>
        public static readonly BindableProperty DeleteCommandProperty =
            BindableProperty.Create(
            propertyName: "DeleteCommand",
            returnType: typeof(Command),
            declaringType: typeof(MyProjectItem),
            defaultValue: null,
            propertyChanged: DeleteCommandPropertyChanged);

        /// <summary>
        /// The value is handed to the swipe item's CommandParameter, which the item passes to its
        /// command when the item is tapped.
        /// </summary>
        public static readonly BindableProperty DeleteCommandParameterProperty =
            BindableProperty.Create(
            propertyName: "DeleteCommandParameter",
            returnType: typeof(GetByMyCustomerDTO),
            declaringType: typeof(MyProjectItem),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: DeleteCommandParameterPropertyChanged);

        public static readonly BindableProperty EditCommandProperty =
            BindableProperty.Create(
            propertyName: "EditCommand",
            returnType: typeof(Command),
            declaringType: typeof(MyProjectItem),
            defaultValue: null,
            propertyChanged: EditCommandPropertyChanged);

        public static readonly BindableProperty EditCommandParameterProperty =
            BindableProperty.Create(
            propertyName: "EditCommandParameter",
            returnType: typeof(GetByMyCustomerDTO),
            declaringType: typeof(MyProjectItem),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: EditCommandParameterPropertyChanged);

        public static readonly BindableProperty TapCommandProperty =
            BindableProperty.Create(
            propertyName: "TapCommand",
            returnType: typeof(Command),
            declaringType: typeof(MyProjectItem),
            defaultValue: null,
            propertyChanged: TapCommandPropertyChanged);

        public static readonly BindableProperty TapCommandParameterProperty =
            BindableProperty.Create(
            propertyName: "TapCommandParameter",
            returnType: typeof(GetByMyCustomerDTO),
            declaringType: typeof(MyProjectItem),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: TapCommandParameterPropertyChanged);

        public bool Animation
        {
            get { return (bool)GetValue(AnimationProperty); }
            set { SetValue(AnimationProperty, value); }
        }
        public string MyProjectName
        {
            get { return (string)GetValue(MyProjectNameProperty); }
            set { SetValue(MyProjectNameProperty, value); }
        }

        public Command DeleteCommand
        {
            get { return (Command)GetValue(DeleteCommandProperty); }
            set { SetValue(DeleteCommandProperty, value); }
        }

        public GetByMyCustomerDTO DeleteCommandParameter
        {
            get { return (GetByMyCustomerDTO)GetValue(DeleteCommandParameterProperty); }
            set { SetValue(DeleteCommandParameterProperty, value); }
        }

        public Command EditCommand
        {
            get { return (Command)GetValue(EditCommandProperty); }
            set { SetValue(EditCommandProperty, value); }
        }

        public GetByMyCustomerDTO EditCommandParameter
        {
            get { return (GetByMyCustomerDTO)GetValue(EditCommandParameterProperty); }
            set { SetValue(EditCommandParameterProperty, value); }
        }

        public Command TapCommand
        {
            get { return (Command)GetValue(TapCommandProperty); }
            set { SetValue(TapCommandProperty, value); }
        }

        public GetByMyCustomerDTO TapCommandParameter
        {
            get { return (GetByMyCustomerDTO)GetValue(TapCommandParameterProperty); }
            set { SetValue(TapCommandParameterProperty, value); }
        }

        /// <summary>
        /// InitializeComponent builds the XAML tree and assigns the named fields (LblName,
        /// SwipeView, the swipe items and the tap recognizer) that every callback below
        /// dereferences.
        /// </summary>
        public MyProjectItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Task.Run moves the call off the setter's thread, and SwipeAnimationProc posts the UI
        /// work back to the main thread, so the setter returns at once.
        /// </summary>
        static void AnimationPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (MyProjectItem)bindable;
            if ((bool)newValue)
            {
                System.Threading.Tasks.Task.Run(() =>
                    {
                        SwipeAnimationProc(control);
                    });
            }
        }
        /// <summary>
        /// A null name is ignored, so clearing the property leaves the last text on the label.
        /// </summary>
        static void MyProjectNamePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (MyProjectItem)bindable;
            if (newValue != null)
            {
                control.LblName.Text = (string)newValue;
            }
        }

        /// <summary>
        /// Null is ignored here and in the other command and parameter callbacks. Unbinding a
        /// command therefore leaves the previously set command attached to its swipe item or tap
        /// recognizer.
        /// </summary>
        static void DeleteCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (MyProjectItem)bindable;
            if (newValue != null)
            {
                control.SwipeDeleteCommand.Command = (Command)newValue;
            }
        }
        static void DeleteCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (MyProjectItem)bindable;
            if (newValue != null)
            {
                control.SwipeDeleteCommand.CommandParameter = (GetByMyCustomerDTO)newValue;
            }
        }

        static void EditCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (MyProjectItem)bindable;
            if (newValue != null)
            {
                control.SwipeEditCommand.Command = (Command)newValue;
            }
        }
        static void EditCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (MyProjectItem)bindable;
            if (newValue != null)
            {
                control.SwipeEditCommand.CommandParameter = (GetByMyCustomerDTO)newValue;
            }
        }

        /// <summary>
        /// The recognizer sits on the row's main frame, so a single tap anywhere on the frame runs
        /// this command with the current tap parameter.
        /// </summary>
        static void TapCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (MyProjectItem)bindable;
            if (newValue != null)
            {
                control.GestureTapCommand.Command = (Command)newValue;
            }
        }
        static void TapCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (MyProjectItem)bindable;
            if (newValue != null)
            {
                control.GestureTapCommand.CommandParameter = (GetByMyCustomerDTO)newValue;
            }
        }

        /// <summary>
        /// The whole sequence runs inside BeginInvokeOnMainThread because the SwipeView is a UI
        /// element. The await releases the main thread during the pause instead of blocking it.
        /// </summary>
        static void SwipeAnimationProc(MyProjectItem control)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Opens the right items, Delete then Edit, as a hint. It is called with no
                // animation argument, so the call uses the control's default animated open.
                control.SwipeView.Open(OpenSwipeItem.RightItems);
                // The items stay visible for 500 ms before closing. If the user taps or swipes
                // during this pause, Close still runs afterwards.
                await System.Threading.Tasks.Task.Delay(500);
                control.SwipeView.Close();
            });
        }
    }
}
