/*
 * Shows one leave request as a swipeable card. Each bindable property's value is copied into a
 * named label, image or swipe item from the XAML layout, rather than those elements being bound
 * directly. Every property has a static changed handler that casts the bindable object back to the
 * card and writes the new value onto its element. Most handlers ignore null, so clearing a
 * property leaves the previous text or command in place. RequestStatus and JustificationSubmitted
 * both set which swipe actions are visible, so whichever changes last decides the justification
 * item. Commands and their GetWorkLeavesRequestDTO parameters are passed on to the swipe items and
 * to the card's tap recognizer, and Animation plays a short open-and-close hint of the swipe
 * actions.
 */
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkLeavesRequestManageItem : ContentView
    {
        #region Animation Property

        /// <summary>
        /// Defaults to false. Xamarin.Forms only calls the changed handler when the value actually
        /// changes, so the hint plays on a change from false to true. Setting true twice in a row
        /// plays it once; to play it again, set false first.
        /// </summary>
        public static readonly BindableProperty AnimationProperty = BindableProperty.Create(
            "Animation",
            typeof(bool),
            typeof(WorkLeavesRequestManageItem),
            false,
            BindingMode.OneWay,
            null,
            propertyChanged: AnimationPropertyChanged);

        public bool Animation
        {
            get
            {
                return (bool)GetValue(AnimationProperty);
            }
            set
            {
                SetValue(AnimationProperty, value);
            }
        }

        
        #endregion

        #region UserName Property

        /// <summary>
        /// Name of the person the leave is for, shown at the top left of the card. It is compared
        /// with RequestUserName to decide whether the "requested by" part is shown. The null
        /// default never reaches the handler, so the label stays empty until a name is set.
        /// </summary>
        public static readonly BindableProperty UserNameProperty = BindableProperty.Create(
            "UserName",
            typeof(string),
            typeof(WorkLeavesRequestManageItem),
            null,
            BindingMode.TwoWay,
            null,
            propertyChanged: UserNamePropertyChanged);

        public string UserName
        {
            get
            {
                return (string)GetValue(UserNameProperty);
            }
            set
            {
                SetValue(UserNameProperty, value);
            }
        }


        #endregion

        #region Request UserName Property

        /// <summary>
        /// Name of the person who filed the request. It is shown after the translated "requested
        /// by" caption at the right of the first row, unless it matches UserName.
        /// </summary>
        public static readonly BindableProperty RequestUserNameProperty = BindableProperty.Create(
            "RequestUserName",
            typeof(string),
            typeof(WorkLeavesRequestManageItem),
            null,
            BindingMode.TwoWay,
            null,
            propertyChanged: RequestUserNamePropertyChanged);

        public string RequestUserName
        {
            get
            {
                return (string)GetValue(RequestUserNameProperty);
            }
            set
            {
                SetValue(RequestUserNameProperty, value);
            }
        }


        #endregion

        #region RequestType Property

        /// <summary>
        /// Leave type, shown in bold on its own row. The empty-string default is never written to
        /// the label, because the handler only runs on a change.
        /// </summary>
        public static readonly BindableProperty RequestTypeProperty = BindableProperty.Create(
            "RequestType",
            typeof(string),
            typeof(WorkLeavesRequestManageItem),
            string.Empty,
            BindingMode.TwoWay,
            null,
            propertyChanged: RequestTypePropertyChanged);

        public string RequestType
        {
            get
            {
                return (string)GetValue(RequestTypeProperty);
            }
            set
            {
                SetValue(RequestTypeProperty, value);
            }
        }


        #endregion

        #region RequestName Property

        /// <summary>
        /// Leave name, shown in a smaller font under the type. The row's bottom padding separates
        /// it from the dates row.
        /// </summary>
        public static readonly BindableProperty RequestNameProperty = BindableProperty.Create(
            "RequestName",
            typeof(string),
            typeof(WorkLeavesRequestManageItem),
            string.Empty,
            BindingMode.TwoWay,
            null,
            propertyChanged: RequestNamePropertyChanged);

        public string RequestName
        {
            get
            {
                return (string)GetValue(RequestNameProperty);
            }
            set
            {
                SetValue(RequestNameProperty, value);
            }
        }


        #endregion

        #region DateRangeRequested Property

        /// <summary>
        /// Date range as ready-made text. The card does no date parsing or formatting; it only
        /// copies the string.
        /// </summary>
        public static readonly BindableProperty DateRangeRequestedProperty = BindableProperty.Create(
            "DateRangeRequested",
            typeof(string),
            typeof(WorkLeavesRequestManageItem),
            string.Empty,
            BindingMode.TwoWay,
            null,
            propertyChanged: DateRangeRequestedPropertyChanged);

        public string DateRangeRequested
        {
            get
            {
                return (string)GetValue(DateRangeRequestedProperty);
            }
            set
            {
                SetValue(DateRangeRequestedProperty, value);
            }
        }


        #endregion

        #region DaysRequested Property

        /// <summary>
        /// Day count as text, shown right after the date range in the same row. Any separator or
        /// unit has to be part of the string itself.
        /// </summary>
        public static readonly BindableProperty DaysRequestedProperty = BindableProperty.Create(
            "DaysRequested",
            typeof(string),
            typeof(WorkLeavesRequestManageItem),
            string.Empty,
            BindingMode.TwoWay,
            null,
            propertyChanged: DaysRequestedPropertyChanged);

        public string DaysRequested
        {
            get
            {
                return (string)GetValue(DaysRequestedProperty);
            }
            set
            {
                SetValue(DaysRequestedProperty, value);
            }
        }


        #endregion        

        #region RequestingDate Property

        /// <summary>
        /// Request date as ready-made text, placed after the translated "requested date" caption
        /// and before the paid status in the same row.
        /// </summary>
        public static readonly BindableProperty RequestingDateProperty = BindableProperty.Create(
            "RequestingDate",
            typeof(string),
            typeof(WorkLeavesRequestManageItem),
            string.Empty,
            BindingMode.TwoWay,
            null,
            propertyChanged: RequestingDatePropertyChanged);

        public string RequestingDate
        {
            get
            {
                return (string)GetValue(RequestingDateProperty);
            }
            set
            {
                SetValue(RequestingDateProperty, value);
            }
        }


        #endregion

        #region RequestStatus Property

        /// <summary>
        /// Nullable so a card can be shown without a status. Null hides Delete and Restore, shows
        /// the justification item and blanks the status description.
        /// </summary>
        public static readonly BindableProperty RequestStatusProperty = BindableProperty.Create(
            "RequestStatus",
            typeof(EWorkLeaveRequestStatus?),
            typeof(WorkLeavesRequestManageItem),
            null,
            BindingMode.TwoWay,
            null,
            propertyChanged: RequestStatusPropertyChanged);

        public EWorkLeaveRequestStatus? RequestStatus
        {
            get
            {
                return (EWorkLeaveRequestStatus?)GetValue(RequestStatusProperty);
            }
            set
            {
                SetValue(RequestStatusProperty, value);
            }
        }


        #endregion

        #region JustificationSubmitted Property

        /// <summary>
        /// Has three states. True and false choose which justification action the swipe item
        /// offers, while null hides that swipe item. The null default never runs the handler, so an
        /// unbound card keeps the XAML state: the item starts hidden, with an empty image and empty
        /// text.
        /// </summary>
        public static readonly BindableProperty JustificationSubmittedProperty = BindableProperty.Create(
            "JustificationSubmitted",
            typeof(bool?),
            typeof(WorkLeavesRequestManageItem),
            null,
            BindingMode.TwoWay,
            null,
            propertyChanged: JustificationSubmittedPropertyChanged);

        public bool? JustificationSubmitted
        {
            get
            {
                return (bool?)GetValue(JustificationSubmittedProperty);
            }
            set
            {
                SetValue(JustificationSubmittedProperty, value);
            }
        }


        #endregion

        #region IsPaid Property

        /// <summary>
        /// Paid status as display text, not a boolean. The caller supplies the words and sets their
        /// color through IsPaidColor.
        /// </summary>
        public static readonly BindableProperty IsPaidProperty = BindableProperty.Create(
            "IsPaid",
            typeof(string),
            typeof(WorkLeavesRequestManageItem),
            string.Empty,
            BindingMode.TwoWay,
            null,
            propertyChanged: IsPaidPropertyChanged);

        public string IsPaid
        {
            get
            {
                return (string)GetValue(IsPaidProperty);
            }
            set
            {
                SetValue(IsPaidProperty, value);
            }
        }


        #endregion

        #region IsPaidColor Property

        /// <summary>
        /// Text color for the paid status label. The handler does not apply the Black default to
        /// the label. Black only reaches the label when it is set after some other color, because
        /// setting the current value again is not a change.
        /// </summary>
        public static readonly BindableProperty IsPaidColorProperty = BindableProperty.Create(
            "IsPaidColor",
            typeof(Color),
            typeof(WorkLeavesRequestManageItem),
            Color.Black,
            BindingMode.TwoWay,
            null,
            propertyChanged: IsPaidColorPropertyChanged);

        public Color IsPaidColor
        {
            get
            {
                return (Color)GetValue(IsPaidColorProperty);
            }
            set
            {
                SetValue(IsPaidColorProperty, value);
            }
        }


        #endregion

        #region RequestStatusColor Property

        /// <summary>
        /// Text color for the status description at the right of the last row. The default behaves
        /// the same way as for IsPaidColor.
        /// </summary>
        public static readonly BindableProperty RequestStatusColorProperty = BindableProperty.Create(
            "RequestStatusColor",
            typeof(Color),
            typeof(WorkLeavesRequestManageItem),
            Color.Black,
            BindingMode.TwoWay,
            null,
            propertyChanged: RequestStatusColorPropertyChanged);

        public Color RequestStatusColor
        {
            get
            {
                return (Color)GetValue(RequestStatusColorProperty);
            }
            set
            {
                SetValue(RequestStatusColorProperty, value);
            }
        }


        #endregion

        #region DeleteCommand Property

        /// <summary>
        /// Command run by the red Delete swipe item, which RequestStatus shows only for deleted
        /// requests. The property is typed as Command, so the bound value must be a Command or a
        /// subclass of it for the handler's cast to work.
        /// </summary>
        public static readonly BindableProperty DeleteCommandProperty = BindableProperty.Create(
            "DeleteCommand",
            typeof(Command),
            typeof(WorkLeavesRequestManageItem),
            null,
            BindingMode.TwoWay,
            null,
            propertyChanged: DeleteCommandPropertyChanged);

        public Command DeleteCommand
        {
            get
            {
                return (Command)GetValue(DeleteCommandProperty);
            }
            set
            {
                SetValue(DeleteCommandProperty, value);
            }
        }


        #endregion

        #region DeleteCommandParameter Property

        /// <summary>
        /// Request passed to DeleteCommand. These parameter properties are OneWay, while the
        /// command properties are TwoWay.
        /// </summary>
        public static readonly BindableProperty DeleteCommandParameterProperty = BindableProperty.Create(
            "DeleteCommandParameter",
            typeof(GetWorkLeavesRequestDTO),
            typeof(WorkLeavesRequestManageItem),
            null,
            BindingMode.OneWay,
            null,
            propertyChanged: DeleteCommandParameterPropertyChanged);

        public GetWorkLeavesRequestDTO DeleteCommandParameter
        {
            get
            {
                return (GetWorkLeavesRequestDTO)GetValue(DeleteCommandParameterProperty);
            }
            set
            {
                SetValue(DeleteCommandParameterProperty, value);
            }
        }
        #endregion

        #region EditCommand Property

        /// <summary>
        /// Command for the green Manage swipe item. Neither RequestStatus nor
        /// JustificationSubmitted ever hides that item, so it is offered for every status.
        /// </summary>
        public static readonly BindableProperty EditCommandProperty = BindableProperty.Create(
            "EditCommand",
            typeof(Command),
            typeof(WorkLeavesRequestManageItem),
            null,
            BindingMode.TwoWay,
            null,
            propertyChanged: EditCommandPropertyChanged);

        public Command EditCommand
        {
            get
            {
                return (Command)GetValue(EditCommandProperty);
            }
            set
            {
                SetValue(EditCommandProperty, value);
            }
        }


        #endregion

        #region EditCommandParameter Property

        /// <summary>
        /// Request passed to EditCommand when the Manage action is used.
        /// </summary>
        public static readonly BindableProperty EditCommandParameterProperty = BindableProperty.Create(
            "EditCommandParameter",
            typeof(GetWorkLeavesRequestDTO),
            typeof(WorkLeavesRequestManageItem),
            null,
            BindingMode.OneWay,
            null,
            propertyChanged: EditCommandParameterPropertyChanged);

        public GetWorkLeavesRequestDTO EditCommandParameter
        {
            get
            {
                return (GetWorkLeavesRequestDTO)GetValue(EditCommandParameterProperty);
            }
            set
            {
                SetValue(EditCommandParameterProperty, value);
            }
        }
        #endregion

        #region TapCommand Property

        /// <summary>
        /// Command for a single tap on the card's main frame, separate from the swipe actions.
        /// </summary>
        public static readonly BindableProperty TapCommandProperty = BindableProperty.Create(
            "TapCommand",
            typeof(Command),
            typeof(WorkLeavesRequestManageItem),
            null,
            BindingMode.TwoWay,
            null,
            propertyChanged: TapCommandPropertyChanged);

        public Command TapCommand
        {
            get
            {
                return (Command)GetValue(TapCommandProperty);
            }
            set
            {
                SetValue(TapCommandProperty, value);
            }
        }


        #endregion

        #region TapCommandParameter Property

        /// <summary>
        /// Request passed to TapCommand when the card is tapped.
        /// </summary>
        public static readonly BindableProperty TapCommandParameterProperty = BindableProperty.Create(
            "TapCommandParameter",
            typeof(GetWorkLeavesRequestDTO),
            typeof(WorkLeavesRequestManageItem),
            null,
            BindingMode.OneWay,
            null,
            propertyChanged: TapCommandParameterPropertyChanged);

        public GetWorkLeavesRequestDTO TapCommandParameter
        {
            get
            {
                return (GetWorkLeavesRequestDTO)GetValue(TapCommandParameterProperty);
            }
            set
            {
                SetValue(TapCommandParameterProperty, value);
            }
        }
        #endregion

        #region JustificationCommand Property

        /// <summary>
        /// Command for the justification swipe item. The item's icon and text change with
        /// JustificationSubmitted, but the command does not, so this one command receives both the
        /// justify and the not-justify case.
        /// </summary>
        public static readonly BindableProperty JustificationCommandProperty = BindableProperty.Create(
            "JustificationCommand",
            typeof(Command),
            typeof(WorkLeavesRequestManageItem),
            null,
            BindingMode.TwoWay,
            null,
            propertyChanged: JustificationCommandPropertyChanged);

        public Command JustificationCommand
        {
            get
            {
                return (Command)GetValue(JustificationCommandProperty);
            }
            set
            {
                SetValue(JustificationCommandProperty, value);
            }
        }


        #endregion

        #region JustificationCommandParameter Property

        /// <summary>
        /// Request passed to JustificationCommand.
        /// </summary>
        public static readonly BindableProperty JustificationCommandParameterProperty = BindableProperty.Create(
            "JustificationCommandParameter",
            typeof(GetWorkLeavesRequestDTO),
            typeof(WorkLeavesRequestManageItem),
            null,
            BindingMode.OneWay,
            null,
            propertyChanged: JustificationCommandParameterPropertyChanged);

        public GetWorkLeavesRequestDTO JustificationCommandParameter
        {
            get
            {
                return (GetWorkLeavesRequestDTO)GetValue(JustificationCommandParameterProperty);
            }
            set
            {
                SetValue(JustificationCommandParameterProperty, value);
            }
        }
        #endregion

        #region RestoreCommand Property

        /// <summary>
        /// Command for the blue Restore swipe item, which is visible only while RequestStatus is
        /// the deleted status.
        /// </summary>
        public static readonly BindableProperty RestoreCommandProperty = BindableProperty.Create(
            "RestoreCommand",
            typeof(Command),
            typeof(WorkLeavesRequestManageItem),
            null,
            BindingMode.TwoWay,
            null,
            propertyChanged: RestoreCommandPropertyChanged);

        public Command RestoreCommand
        {
            get
            {
                return (Command)GetValue(RestoreCommandProperty);
            }
            set
            {
                SetValue(RestoreCommandProperty, value);
            }
        }


        #endregion

        #region RestoreCommandParameter Property

        /// <summary>
        /// Request passed to RestoreCommand.
        /// </summary>
        public static readonly BindableProperty RestoreCommandParameterProperty = BindableProperty.Create(
            "RestoreCommandParameter",
            typeof(GetWorkLeavesRequestDTO),
            typeof(WorkLeavesRequestManageItem),
            null,
            BindingMode.OneWay,
            null,
            propertyChanged: RestoreCommandParameterPropertyChanged);

        public GetWorkLeavesRequestDTO RestoreCommandParameter
        {
            get
            {
                return (GetWorkLeavesRequestDTO)GetValue(RestoreCommandParameterProperty);
            }
            set
            {
                SetValue(RestoreCommandParameterProperty, value);
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent creates the named elements that every changed handler writes to.
        /// Values bound after construction are copied onto those elements by the handlers.
        /// </summary>
        public WorkLeavesRequestManageItem()
        {
            InitializeComponent();
        }

        #endregion
        
        #region AnimationProperty Changed
        /// <summary>
        /// Only the true case does anything. Setting false is how the property is reset so that the
        /// next true runs the hint again.
        /// </summary>
        private static void AnimationPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WorkLeavesRequestManageItem)bindable;
            if ((bool)newValue)
            {
                // The work is queued off the caller's thread, and SwipeAnimationProc then moves
                // back to the main thread for the UI calls, so the property setter returns at
                // once.
                Task.Run(() =>
                {
                    SwipeAnimationProc(control);
                });
            }           
        }
        #endregion

        #region UserNameProperty Changed
        /// <summary>
        /// Shows the person the leave is for. Both name handlers compare the two labels, so the
        /// result is the same whichever name is bound first. For example, with UserName "Ana" and
        /// then RequestUserName "Ana", the second handler hides the requester; with the order
        /// reversed, this handler does it.
        /// </summary>
        private static void UserNamePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                control.LblUserName.Text = (string)newValue;
                // Equal text means the person filed the request for themselves, so the "requested
                // by" caption and name are hidden. Different text shows them again.
                control.LblRequestUserName.IsVisible = control.LblRequestUserName.Text != control.LblUserName.Text;
                control.LblRequestUserNameTitle.IsVisible = control.LblRequestUserName.IsVisible;
            }
        }
        #endregion

        #region RequestUserNameProperty Changed
        /// <summary>
        /// Copies the requester's name, then repeats the same self-request check as
        /// UserNamePropertyChanged.
        /// </summary>
        private static void RequestUserNamePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                control.LblRequestUserName.Text = (string)newValue;
                control.LblRequestUserName.IsVisible = control.LblRequestUserName.Text != control.LblUserName.Text;
                control.LblRequestUserNameTitle.IsVisible = control.LblRequestUserName.IsVisible;
            }
        }
        #endregion

        #region RequestTypeProperty Changed
        /// <summary>
        /// A null value is ignored and the label keeps the previous type. The plain text handlers
        /// below follow the same pattern.
        /// </summary>
        private static void RequestTypePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                control.LblRequestType.Text = (string)newValue;
            }
        }
        #endregion

        #region RequestNameProperty Changed
        /// <summary>
        /// Copies the leave name; a null value keeps the previous text.
        /// </summary>
        private static void RequestNamePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                control.LblRequestName.Text = (string)newValue;
            }
        }
        #endregion

        #region DateRangeRequestedProperty Changed
        /// <summary>
        /// Copies the date range text unchanged onto its label.
        /// </summary>
        private static void DateRangeRequestedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                control.LblDateRangeRequested.Text = (string)newValue;
            }
        }
        #endregion

        #region DaysRequestedProperty Changed
        /// <summary>
        /// Copies the day count onto the label next to the date range.
        /// </summary>
        private static void DaysRequestedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                control.LblDaysRequested.Text = (string)newValue;
            }
        }
        #endregion

        #region RequestingDateProperty Changed
        /// <summary>
        /// Copies the request date after its translated caption.
        /// </summary>
        private static void RequestingDatePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                control.LblRequestingDate.Text = (string)newValue;
            }
        }

        #endregion        

        #region RequestStatusProperty Changed
        /// <summary>
        /// Chooses the swipe actions from the status. A deleted request can be deleted or restored
        /// but not justified. Any other status, or no status, can be justified but not deleted or
        /// restored. Manage is never touched here and stays visible in every case.
        /// </summary>
        private static void RequestStatusPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                var requestStatus = (EWorkLeaveRequestStatus)newValue;
                // Only the deleted status is handled on its own; every other value of the enum
                // falls into the else branch.
                if(requestStatus == EWorkLeaveRequestStatus.WorkLeaveRequestDeleted)
                {
                    control.SwipeDeleteCommand.IsVisible = true;
                    control.SwipeRestoreCommand.IsVisible = true;
                    control.SwipeJustificationCommand.IsVisible = false;
                }
                else
                {
                    control.SwipeDeleteCommand.IsVisible = false;
                    control.SwipeRestoreCommand.IsVisible = false;
                    // This makes the justification item visible again even if
                    // JustificationSubmitted hid it for a null value. The final visibility
                    // therefore depends on which of the two properties changed last.
                    control.SwipeJustificationCommand.IsVisible = true;
                }               

                // The description text comes from GetLocalizedOption on the enum value. Its color
                // is set separately through RequestStatusColor.
                control.LblRequestStatusDescription.Text = requestStatus.GetLocalizedOption();
            }
            else
            {
                // A null status is treated like a non-deleted one for the swipe items. The
                // description is blanked so that text from an earlier status does not remain.
                control.SwipeDeleteCommand.IsVisible = false;
                control.SwipeRestoreCommand.IsVisible = false;
                control.SwipeJustificationCommand.IsVisible = true;

                control.LblRequestStatusDescription.Text = "";
            }
        }
        #endregion

        #region JustificationSubmittedProperty Changed
        /// <summary>
        /// Sets up the justification swipe item to offer the action opposite to the current state.
        /// When a justification is submitted, the item shows the cancel icon and the NotJustify
        /// text in red. Otherwise it shows the ok icon and the Justify text in green.
        /// </summary>
        private static void JustificationSubmittedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            // Null hides the whole justification item but leaves the icon and text from the last
            // non-null value. A later change to a non-deleted RequestStatus makes the item visible
            // again.
            if (newValue != null)
            {
                control.SwipeJustificationCommand.IsVisible = control.RequestStatus != EWorkLeaveRequestStatus.WorkLeaveRequestDeleted;
                if ((bool)newValue)
                {
                    // The Yes or No text goes into the card body, while the swipe item's icon,
                    // text color and border color change together.
                    control.LblJustificationSubmitted.Text = AppResources.Yes;
                    control.SwipeJustificationImage.Source = "cancel.png";
                    control.SwipeJustificationText.Text = AppResources.WorkLeavesRequestManageListPage_NotJustify;
                    control.SwipeJustificationText.TextColor = Color.Red;
                    control.SwipeJustificationFrame.BorderColor = Color.Red;
                }
                else
                {
                    // The text and the border share one color, so the white frame from the XAML
                    // looks like an outlined button in either state.
                    control.LblJustificationSubmitted.Text = AppResources.No;
                    control.SwipeJustificationImage.Source = "ok.png";
                    control.SwipeJustificationText.Text = AppResources.WorkLeavesRequestManageListPage_Justify;
                    control.SwipeJustificationText.TextColor = Color.Green;
                    control.SwipeJustificationFrame.BorderColor = Color.Green;
                }
            }
            else
                control.SwipeJustificationCommand.IsVisible = false;
        }
        #endregion

        #region IsPaidProperty Changed
        /// <summary>
        /// Copies the paid status text. Its color comes only from IsPaidColor.
        /// </summary>
        private static void IsPaidPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                control.LblIsPaid.Text = (string)newValue;
            }
        }
        #endregion

        #region IsPaidColorProperty Changed
        /// <summary>
        /// Color is a value type, so the boxed new value is never null here and every change
        /// reaches the label.
        /// </summary>
        private static void IsPaidColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                control.LblIsPaid.TextColor = (Color)newValue;
            }
        }
        #endregion

        #region RequestStatusColorProperty Changed
        /// <summary>
        /// Colors the status description that RequestStatusPropertyChanged writes. The text and the
        /// color can be set in either order.
        /// </summary>
        private static void RequestStatusColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                control.LblRequestStatusDescription.TextColor = (Color)newValue;
            }
        }
        #endregion

        #region DeleteCommandProperty Changed
        /// <summary>
        /// Hands the command to the Delete swipe item. A null value leaves the previously assigned
        /// command attached.
        /// </summary>
        private static void DeleteCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                control.SwipeDeleteCommand.Command = (Command)newValue;
            }
        }
        #endregion

        #region DeleteCommandParameterProperty Changed
        /// <summary>
        /// The parameter is passed on separately from the command, so the item runs the command
        /// with whichever request was set last.
        /// </summary>
        private static void DeleteCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                control.SwipeDeleteCommand.CommandParameter = (GetWorkLeavesRequestDTO)newValue;
            }
        }
        #endregion

        #region EditCommandProperty Changed
        /// <summary>
        /// Attaches the command to the Manage swipe item, which is always visible.
        /// </summary>
        private static void EditCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                control.SwipeEditCommand.Command = (Command)newValue;
            }
        }
        #endregion

        #region EditCommandParameterProperty Changed
        /// <summary>
        /// Sets the request that the Manage item passes to its command.
        /// </summary>
        private static void EditCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                control.SwipeEditCommand.CommandParameter = (GetWorkLeavesRequestDTO)newValue;
            }
        }
        #endregion

        #region TapCommandProperty Changed
        /// <summary>
        /// Attaches the command to the tap recognizer on MainFrame, which fires on a single tap.
        /// </summary>
        private static void TapCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                control.GestureTapCommand.Command = (Command)newValue;
            }
        }
        #endregion

        #region TapCommandParameterProperty Changed
        /// <summary>
        /// Sets the request that the tap recognizer passes to TapCommand.
        /// </summary>
        private static void TapCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                control.GestureTapCommand.CommandParameter = (GetWorkLeavesRequestDTO)newValue;
            }
        }
        #endregion

        #region JustificationCommandProperty Changed
        /// <summary>
        /// Attaches the command to the justification item. While JustificationSubmitted or
        /// RequestStatus keeps that item hidden, it is not shown, so the command is not reachable.
        /// </summary>
        private static void JustificationCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                control.SwipeJustificationCommand.Command = (Command)newValue;
            }
        }
        #endregion

        #region JustificationCommandParameterProperty Changed
        /// <summary>
        /// Sets the request passed to the justification command, whichever variant the item is
        /// showing.
        /// </summary>
        private static void JustificationCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                control.SwipeJustificationCommand.CommandParameter = (GetWorkLeavesRequestDTO)newValue;
            }
        }
        #endregion

        #region RestoreCommandProperty Changed
        /// <summary>
        /// Attaches the command to the Restore item, which is shown only for deleted requests.
        /// </summary>
        private static void RestoreCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                control.SwipeRestoreCommand.Command = (Command)newValue;
            }
        }
        #endregion

        #region RestoreCommandParameterProperty Changed
        /// <summary>
        /// Sets the request that the Restore item passes to its command.
        /// </summary>
        private static void RestoreCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WorkLeavesRequestManageItem control = (WorkLeavesRequestManageItem)bindable;
            if (newValue != null)
            {
                control.SwipeRestoreCommand.CommandParameter = (GetWorkLeavesRequestDTO)newValue;
            }
        }
        #endregion
        
        #region Private Methods
        /// <summary>
        /// Plays the swipe hint: it opens the right-hand actions with animation, holds them for
        /// half a second, then closes them again.
        /// </summary>
        private static void SwipeAnimationProc(WorkLeavesRequestManageItem control)
        {
            // SwipeView.Open and Close change native views, so they run on the main thread. The
            // lambda is async so the delay waits without blocking that thread.
            Device.BeginInvokeOnMainThread(async () => {
                control.SwipeView.Open(OpenSwipeItem.RightItems, true);
                // The actions stay open for 500 milliseconds, counted from the start of the open
                // call.
                await Task.Delay(500);
                // Closing with animation returns the card to its resting position, so the hint
                // leaves the swipe view as it was before.
                control.SwipeView.Close(true);
            });
        }
        #endregion
    }
}
