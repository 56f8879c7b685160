/*
 * Shows one leave request as a list card whose left swipe reveals delete and edit actions. A list
 * page binds the bindable properties below, and each property's change callback writes the new
 * value straight onto a named element of the XAML layout. Text and colour properties go to labels,
 * and command and parameter pairs go to the two swipe items and the frame's tap recognizer.
 * Nothing in the class reads these properties back, so the callbacks are the only path from
 * binding to screen. Setting Animation to true starts a hint that opens the swipe actions on the
 * UI thread and closes them after half a second.
 */
using System.Threading.Tasks;

using RalleLia.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Components
{
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class WorkLeavesRequestItem : ContentView
{

    /// <summary>
    /// TwoWay with a false default; the callback acts only when the stored value actually changes,
    /// so a bound value that stays true never replays the hint and must drop to false and rise
    /// again.
    /// </summary>
    public static readonly BindableProperty AnimationProperty =
        BindableProperty.Create(nameof(Animation), typeof(bool), typeof(WorkLeavesRequestItem), false, propertyChanged: AnimationPropertyChanged, defaultBindingMode: BindingMode.TwoWay);

    /// <summary>
    /// Every string property defaults to an empty string, and Xamarin.Forms raises the change
    /// callback only when a different value is stored, so binding an empty string leaves the label
    /// untouched.
    /// </summary>
    public static readonly BindableProperty RequestTypeProperty =
        BindableProperty.Create(nameof(RequestType), typeof(string), typeof(WorkLeavesRequestItem), string.Empty, propertyChanged: RequestTypePropertyChanged, defaultBindingMode: BindingMode.OneWay);

    public static readonly BindableProperty RequestNameProperty =
        BindableProperty.Create(nameof(RequestName), typeof(string), typeof(WorkLeavesRequestItem), string.Empty, propertyChanged: RequestNamePropertyChanged, defaultBindingMode: BindingMode.OneWay);

    public static readonly BindableProperty DateRangeRequestedProperty =
        BindableProperty.Create(nameof(DateRangeRequested), typeof(string), typeof(WorkLeavesRequestItem), string.Empty, propertyChanged: DateRangeRequestedPropertyChanged, defaultBindingMode: BindingMode.OneWay);

    public static readonly BindableProperty DaysRequestedProperty =
        BindableProperty.Create(nameof(DaysRequested), typeof(string), typeof(WorkLeavesRequestItem), string.Empty, propertyChanged: DaysRequestedPropertyChanged, defaultBindingMode: BindingMode.OneWay);

    public static readonly BindableProperty RequestingDateProperty =
        BindableProperty.Create(nameof(RequestingDate), typeof(string), typeof(WorkLeavesRequestItem), string.Empty, propertyChanged: RequestingDatePropertyChanged, defaultBindingMode: BindingMode.OneWay);

    public static readonly BindableProperty RequestStatusDescriptionProperty =
        BindableProperty.Create(nameof(RequestStatusDescription), typeof(string), typeof(WorkLeavesRequestItem), string.Empty, propertyChanged: RequestStatusDescriptionPropertyChanged, defaultBindingMode: BindingMode.OneWay);

    public static readonly BindableProperty JustificationSubmittedProperty =
        BindableProperty.Create(nameof(JustificationSubmitted), typeof(string), typeof(WorkLeavesRequestItem), string.Empty, propertyChanged: JustificationSubmittedPropertyChanged, defaultBindingMode: BindingMode.OneWay);

    /// <summary>
    /// Typed as a string rather than a bool, so whatever text the binding supplies is shown in the
    /// paid label as it is.
    /// </summary>
    public static readonly BindableProperty IsPaidProperty =
        BindableProperty.Create(nameof(IsPaid), typeof(string), typeof(WorkLeavesRequestItem), string.Empty, propertyChanged: IsPaidPropertyChanged, defaultBindingMode: BindingMode.OneWay);

    /// <summary>
    /// Colour properties default to black, so an explicitly bound black raises no callback and the
    /// label keeps the colour it was created with.
    /// </summary>
    public static readonly BindableProperty IsPaidColorProperty =
        BindableProperty.Create(nameof(IsPaidColor), typeof(Color), typeof(WorkLeavesRequestItem), Color.Black, propertyChanged: IsPaidColorPropertyChanged, defaultBindingMode: BindingMode.OneWay);

    public static readonly BindableProperty RequestStatusColorProperty =
        BindableProperty.Create(nameof(RequestStatusColor), typeof(Color), typeof(WorkLeavesRequestItem), Color.Black, propertyChanged: RequestStatusColorPropertyChanged, defaultBindingMode: BindingMode.OneWay);

    /// <summary>
    /// Declared with the concrete Command type, and the value is copied to the delete swipe item,
    /// which runs it when the user taps that item.
    /// </summary>
    public static readonly BindableProperty DeleteCommandProperty =
        BindableProperty.Create(nameof(DeleteCommand), typeof(Command), typeof(WorkLeavesRequestItem), null, propertyChanged: DeleteCommandPropertyChanged, defaultBindingMode: BindingMode.OneWay);

    /// <summary>
    /// The delete parameter travels separately from the command, so the two can be bound in either
    /// order and each callback updates only its own half on the swipe item.
    /// </summary>
    public static readonly BindableProperty DeleteCommandParameterProperty =
        BindableProperty.Create(nameof(DeleteCommandParameter), typeof(GetWorkLeavesRequestDTO), typeof(WorkLeavesRequestItem), null, propertyChanged: DeleteCommandParameterPropertyChanged, defaultBindingMode: BindingMode.TwoWay);

    public static readonly BindableProperty EditCommandProperty =
        BindableProperty.Create(nameof(EditCommand), typeof(Command), typeof(WorkLeavesRequestItem), null, propertyChanged: EditCommandPropertyChanged, defaultBindingMode: BindingMode.OneWay);

    public static readonly BindableProperty EditCommandParameterProperty =
        BindableProperty.Create(nameof(EditCommandParameter), typeof(GetWorkLeavesRequestDTO), typeof(WorkLeavesRequestItem), null, propertyChanged: EditCommandParameterPropertyChanged, defaultBindingMode: BindingMode.TwoWay);

    /// <summary>
    /// Goes to the single-tap recognizer on the main frame, so only taps on the bordered card body,
    /// not on the revealed swipe items, run this command.
    /// </summary>
    public static readonly BindableProperty TapCommandProperty =
        BindableProperty.Create(nameof(TapCommand), typeof(Command), typeof(WorkLeavesRequestItem), null, propertyChanged: TapCommandPropertyChanged, defaultBindingMode: BindingMode.OneWay);

    public static readonly BindableProperty TapCommandParameterProperty =
        BindableProperty.Create(nameof(TapCommandParameter), typeof(GetWorkLeavesRequestDTO), typeof(WorkLeavesRequestItem), null, propertyChanged: TapCommandParameterPropertyChanged, defaultBindingMode: BindingMode.TwoWay);

    public bool Animation
    {
        get { return (bool)GetValue(AnimationProperty); }
        set { SetValue(AnimationProperty, value); }
    }

    public string RequestType
    {
        get { return (string)GetValue(RequestTypeProperty); }
        set { SetValue(RequestTypeProperty, value); }
    }

    public string RequestName
    {
        get { return (string)GetValue(RequestNameProperty); }
        set { SetValue(RequestNameProperty, value); }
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

    public string JustificationSubmitted
    {
        get { return (string)GetValue(JustificationSubmittedProperty); }
        set { SetValue(JustificationSubmittedProperty, value); }
    }

    public string IsPaid
    {
        get { return (string)GetValue(IsPaidProperty); }
        set { SetValue(IsPaidProperty, value); }
    }

    public Color IsPaidColor
    {
        get { return (Color)GetValue(IsPaidColorProperty); }
        set { SetValue(IsPaidColorProperty, value); }
    }

    public Color RequestStatusColor
    {
        get { return (Color)GetValue(RequestStatusColorProperty); }
        set { SetValue(RequestStatusColorProperty, value); }
    }

    public Command DeleteCommand
    {
        get { return (Command)GetValue(DeleteCommandProperty); }
        set { SetValue(DeleteCommandProperty, value); }
    }

    public GetWorkLeavesRequestDTO DeleteCommandParameter
    {
        get { return (GetWorkLeavesRequestDTO)GetValue(DeleteCommandParameterProperty); }
        set { SetValue(DeleteCommandParameterProperty, value); }
    }
    public Command EditCommand
    {
        get { return (Command)GetValue(EditCommandProperty); }
        set { SetValue(EditCommandProperty, value); }
    }

    public GetWorkLeavesRequestDTO EditCommandParameter
    {
        get { return (GetWorkLeavesRequestDTO)GetValue(EditCommandParameterProperty); }
        set { SetValue(EditCommandParameterProperty, value); }
    }

    public Command TapCommand
    {
        get { return (Command)GetValue(TapCommandProperty); }
        set { SetValue(TapCommandProperty, value); }
    }

    public GetWorkLeavesRequestDTO TapCommandParameter
    {
        get { return (GetWorkLeavesRequestDTO)GetValue(TapCommandParameterProperty); }
        set { SetValue(TapCommandParameterProperty, value); }
    }

    /// <summary>
    /// Builds the named elements that every change callback writes to; bindings set later rely on
    /// these fields already existing.
    /// </summary>
    public WorkLeavesRequestItem()
    {
        InitializeComponent();
    }

    private static void AnimationPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // The cast holds because the property was registered with this class as its declaring
        // type.
        var control = (WorkLeavesRequestItem)bindable;

        bool IsAnimationEnabled = (bool)newValue;

        // Only a change to true starts the hint; a change to false does nothing and does not stop
        // a hint that is already running.
        if (IsAnimationEnabled)
        {
            // Hands the work to a thread-pool task that immediately posts back to the main thread,
            // so the callback returns at once and the swipe happens later on the UI thread.
            Task.Run(() => SwipeAnimationProc(control));
        }
    }

    private static void RequestTypePropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        WorkLeavesRequestItem control = (WorkLeavesRequestItem)bindable;

        // A null value fails the type pattern, so clearing a property leaves the label showing its
        // previous text; the same holds in every callback below.
        if (newValue is string typeRequest)
        {
            control.LblRequestType.Text = typeRequest;
        }
    }

    private static void RequestNamePropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        WorkLeavesRequestItem control = (WorkLeavesRequestItem)bindable;

        if (newValue is string name)
        {
            control.LblRequestName.Text = name;
        }
    }

    private static void DateRangeRequestedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        WorkLeavesRequestItem control = (WorkLeavesRequestItem)bindable;

        if (newValue is string dateRangeRequested)
        {
            control.LblDateRangeRequested.Text = dateRangeRequested;
        }
    }

    private static void DaysRequestedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        WorkLeavesRequestItem control = (WorkLeavesRequestItem)bindable;

        if (newValue is string daysRequested)
        {
            control.LblDaysRequested.Text = daysRequested;
        }
    }

    private static void RequestingDatePropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        WorkLeavesRequestItem control = (WorkLeavesRequestItem)bindable;

        if (newValue is string requestingDate)
        {
            control.LblRequestingDate.Text = requestingDate;
        }
    }

    private static void RequestStatusDescriptionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        WorkLeavesRequestItem control = (WorkLeavesRequestItem)bindable;

        // Fills the same label whose text colour RequestStatusColor sets, so status text and
        // status colour are supplied independently.
        if (newValue is string requestStatusDescription)
        {
            control.LblRequestStatusDescription.Text = requestStatusDescription;
        }
    }

    private static void JustificationSubmittedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        WorkLeavesRequestItem control = (WorkLeavesRequestItem)bindable;

        if (newValue is string justificationSubmitted)
        {
            control.LblJustificationSubmitted.Text = justificationSubmitted;
        }
    }

    private static void IsPaidPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        WorkLeavesRequestItem control = (WorkLeavesRequestItem)bindable;

        if (newValue is string isPaid)
        {
            // The paid text and IsPaidColor both target this one label, one setting its text and
            // the other its colour.
            control.LblIsPaid.Text = isPaid;
        }
    }

    private static void IsPaidColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        WorkLeavesRequestItem control = (WorkLeavesRequestItem)bindable;

        if (newValue is Color isPaidColor)
        {
            control.LblIsPaid.TextColor = isPaidColor;
        }
    }

    private static void RequestStatusColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        WorkLeavesRequestItem control = (WorkLeavesRequestItem)bindable;

        if (newValue is Color requestStatusColor)
        {
            // Recolours only the status label; the paid label is coloured through IsPaidColor.
            control.LblRequestStatusDescription.TextColor = requestStatusColor;
        }
    }

    private static void DeleteCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        WorkLeavesRequestItem control = (WorkLeavesRequestItem)bindable;

        if (newValue is Command deleteCommand)
        {
            // The delete item is a SwipeItemView, so the command runs when the revealed red panel
            // is tapped.
            control.SwipeDeleteCommand.Command = deleteCommand;
        }
    }

    private static void DeleteCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        WorkLeavesRequestItem control = (WorkLeavesRequestItem)bindable;

        if (newValue is GetWorkLeavesRequestDTO deleteCommandParameter)
        {
            // A later swipe of the same card passes whatever DTO was last stored here; a null
            // update keeps the earlier DTO.
            control.SwipeDeleteCommand.CommandParameter = deleteCommandParameter;
        }
    }

    private static void EditCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        WorkLeavesRequestItem control = (WorkLeavesRequestItem)bindable;

        if (newValue is Command editCommand)
        {
            // The green edit panel gets its command the same way as delete, with no check that the
            // command can execute.
            control.SwipeEditCommand.Command = editCommand;
        }
    }

    private static void EditCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        WorkLeavesRequestItem control = (WorkLeavesRequestItem)bindable;

        if (newValue is GetWorkLeavesRequestDTO editCommandParameter)
        {
            control.SwipeEditCommand.CommandParameter = editCommandParameter;
        }
    }

    private static void TapCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        WorkLeavesRequestItem control = (WorkLeavesRequestItem)bindable;

        if (newValue is Command tapCommand)
        {
            // Attaches the command to the frame's recognizer, which needs exactly one tap to fire.
            control.GestureTapCommand.Command = tapCommand;
        }
    }

    private static void TapCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        WorkLeavesRequestItem control = (WorkLeavesRequestItem)bindable;

        if (newValue is GetWorkLeavesRequestDTO tapCommandParameter)
        {
            // The DTO given here is passed to the tap command when the frame is tapped; delete,
            // edit and tap each keep their own parameter, even if all three are bound to the same
            // item.
            control.GestureTapCommand.CommandParameter = tapCommandParameter;
        }
    }

    //Swipe to edit and delete
    private static void SwipeAnimationProc(WorkLeavesRequestItem control)
    {
        // Runs on a thread-pool thread from Task.Run, so the SwipeView is touched only inside this
        // posted delegate on the main thread; the call queues the work and returns at once.
        Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
        {
            // Reveals the right-hand items, delete and edit, the same way a user's swipe would.
            control.SwipeView.Open(OpenSwipeItem.RightItems);
            // Keeps the actions visible for about 500 ms so the user sees that the card can be
            // swiped.
            await Task.Delay(500);
            // Close runs even if the user touched the card during the delay, so any open swipe is
            // shut at the end of the hint.
            control.SwipeView.Close();
        });
    }
}
}
