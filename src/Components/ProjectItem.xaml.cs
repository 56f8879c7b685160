/*
 * Presents one recorded session as a swipeable card whose content is pushed in from bindable
 * properties rather than bound inside the XAML. Each property has a static change callback that
 * casts the bindable back to this control and copies the new value into a named child from the
 * XAML: the type image, the date, duration, customer and project labels, or the Command and
 * CommandParameter of the two swipe items and the tap recognizer. Animation works differently: it
 * starts a short open-then-close of the right swipe items. The properties are independent, so a
 * command and its parameter may be set in either order.
 */
using System;
using System.Threading.Tasks;
using RalleLia.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Components {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProjectItem : ContentView {
		/// <summary>
		/// Builds the named children that every change callback writes to, so it has to run before
		/// any property is assigned.
		/// </summary>
		public ProjectItem() {
			InitializeComponent();
		}

    /// <summary>
    /// Defaults to false, and the callback acts only on a change to true. Xamarin.Forms skips the
    /// callback when the value does not change, so a second hint needs the value to go back to
    /// false first. Nothing in this control resets it.
    /// </summary>
    public static readonly BindableProperty AnimationProperty =
      BindableProperty.Create("Animation", typeof(bool), typeof(ProjectItem), false,
        BindingMode.TwoWay, propertyChanged: AnimationPropertyChanged);

    public bool Animation {
      get => (bool)GetValue(AnimationProperty);
      set => SetValue(AnimationProperty, value);
    }

    /// <summary>
    /// The callback assigns the value to the image's Source; Xamarin.Forms converts a string to an
    /// image source, for example from a file name. The default null fires no callback, so
    /// the image starts blank.
    /// </summary>
    public static readonly BindableProperty ImageProjectTypeProperty =
      BindableProperty.Create("ImageProjectType", typeof(ImageSource), typeof(ProjectItem), null,
        BindingMode.TwoWay, propertyChanged: ImageProjectTypePropertyChanged);

    public ImageSource ImageProjectType {
      get => (ImageSource)GetValue(ImageProjectTypeProperty);
      set => SetValue(ImageProjectTypeProperty, value);
    }

    /// <summary>
    /// The date, duration, customer and project properties share one pattern. Each callback writes
    /// the string into its label and ignores null, so a null keeps the previous text on screen
    /// instead of clearing it.
    /// </summary>
    public static readonly BindableProperty DateStartStringProperty =
      BindableProperty.Create("DateStartString", typeof(string), typeof(ProjectItem), string.Empty,
        BindingMode.OneWay, propertyChanged: DateStartStringPropertyChanged);

    public string DateStartString {
      get => (string)GetValue(DateStartStringProperty);
      set => SetValue(DateStartStringProperty, value);
    }

    public static readonly BindableProperty DateEndStringProperty =
      BindableProperty.Create("DateEndString", typeof(string), typeof(ProjectItem), string.Empty,
        BindingMode.OneWay, propertyChanged: DateEndStringPropertyChanged);

    public string DateEndString {
      get => (string)GetValue(DateEndStringProperty);
      set => SetValue(DateEndStringProperty, value);
    }

    public static readonly BindableProperty DurationProperty =
      BindableProperty.Create("Duration", typeof(string), typeof(ProjectItem), string.Empty,
        BindingMode.OneWay, propertyChanged: DurationPropertyChanged);

    public string Duration {
      get => (string)GetValue(DurationProperty);
      set => SetValue(DurationProperty, value);
    }

    public static readonly BindableProperty CustomerProperty =
      BindableProperty.Create("Customer", typeof(string), typeof(ProjectItem), string.Empty,
        BindingMode.TwoWay, propertyChanged: CustomerPropertyChanged);

    public string Customer {
      get => (string)GetValue(CustomerProperty);
      set => SetValue(CustomerProperty, value);
    }

    public static readonly BindableProperty ProjectProperty =
      BindableProperty.Create("Project", typeof(string), typeof(ProjectItem), string.Empty,
        BindingMode.TwoWay, propertyChanged: ProjectPropertyChanged);

    public string Project {
      get => (string)GetValue(ProjectProperty);
      set => SetValue(ProjectProperty, value);
    }

    /// <summary>
    /// Forwarded to the SwipeItemView named SwipeDeleteCommand, the red item of the right swipe
    /// group.
    /// </summary>
    public static readonly BindableProperty DeleteCommandProperty =
      BindableProperty.Create("DeleteCommand", typeof(Xamarin.Forms.Command), typeof(ProjectItem), default(Xamarin.Forms.Command),
        BindingMode.OneWay, propertyChanged: DeleteCommandPropertyChanged);

    public Xamarin.Forms.Command DeleteCommand {
      get => (Xamarin.Forms.Command)GetValue(DeleteCommandProperty);
      set => SetValue(DeleteCommandProperty, value);
    }

    /// <summary>
    /// Copied to the delete item's CommandParameter and handed to the command when the item is
    /// invoked. It is kept separate from the command, so binding order does not matter.
    /// </summary>
    public static readonly BindableProperty DeleteCommandParameterProperty =
      BindableProperty.Create("DeleteCommandParameter", typeof(ProjectEditItem), typeof(ProjectItem), default(ProjectEditItem),
        BindingMode.TwoWay, propertyChanged: DeleteCommandParameterPropertyChanged);

    public ProjectEditItem DeleteCommandParameter {
      get => (ProjectEditItem)GetValue(DeleteCommandParameterProperty);
      set => SetValue(DeleteCommandParameterProperty, value);
    }

    /// <summary>
    /// Forwarded to SwipeEditCommand, the green item that sits beside the delete item in the same
    /// right group.
    /// </summary>
    public static readonly BindableProperty EditCommandProperty =
      BindableProperty.Create("EditCommand", typeof(Xamarin.Forms.Command), typeof(ProjectItem), default(Xamarin.Forms.Command),
        BindingMode.OneWay, propertyChanged: EditCommandPropertyChanged);

    public Xamarin.Forms.Command EditCommand {
      get => (Xamarin.Forms.Command)GetValue(EditCommandProperty);
      set => SetValue(EditCommandProperty, value);
    }

    public static readonly BindableProperty EditCommandParameterProperty =
      BindableProperty.Create("EditCommandParameter", typeof(ProjectEditItem), typeof(ProjectItem), default(ProjectEditItem),
        BindingMode.TwoWay, propertyChanged: EditCommandParameterPropertyChanged);

    public ProjectEditItem EditCommandParameter {
      get => (ProjectEditItem)GetValue(EditCommandParameterProperty);
      set => SetValue(EditCommandParameterProperty, value);
    }

    /// <summary>
    /// Forwarded to the single-tap recognizer on the card's main frame. Taps land only on that
    /// frame, not on the swipe items.
    /// </summary>
    public static readonly BindableProperty TapCommandProperty =
      BindableProperty.Create("TapCommand", typeof(Xamarin.Forms.Command), typeof(ProjectItem), default(Xamarin.Forms.Command),
        BindingMode.OneWay, propertyChanged: TapCommandPropertyChanged);

    public Xamarin.Forms.Command TapCommand {
      get => (Xamarin.Forms.Command)GetValue(TapCommandProperty);
      set => SetValue(TapCommandProperty, value);
    }

    /// <summary>
    /// The recognizer reads its parameter when a tap happens, so a later change here alters what
    /// the next tap sends.
    /// </summary>
    public static readonly BindableProperty TapCommandParameterProperty =
      BindableProperty.Create("TapCommandParameter", typeof(ProjectEditItem), typeof(ProjectItem), default(ProjectEditItem),
        BindingMode.TwoWay, propertyChanged: TapCommandParameterPropertyChanged);

    public ProjectEditItem TapCommandParameter {
      get => (ProjectEditItem)GetValue(TapCommandParameterProperty);
      set => SetValue(TapCommandParameterProperty, value);
    }

    /// <summary>
    /// A false value does nothing, so this callback never closes an open hint. Task.Run only moves
    /// the start off the caller, because SwipeAnimationProc at once posts its work back to the main
    /// thread.
    /// </summary>
    private static void AnimationPropertyChanged(BindableObject bindable, object oldValue, object newValue) {
      var control = (ProjectItem)bindable;
      if ((bool)newValue) {
        Task.Run(() => SwipeAnimationProc(control));
      }
    }

    /// <summary>
    /// The child is updated only when the new value is non-null. A null value leaves whatever was
    /// shown before in place.
    /// </summary>
    private static void ImageProjectTypePropertyChanged(BindableObject bindable, object oldValue, object newValue) {
      var control = (ProjectItem)bindable;
      if (!(newValue is null)) {
        control.ImgProjectType.Source = (ImageSource)newValue;
      }
    }

    private static void DateStartStringPropertyChanged(BindableObject bindable, object oldValue, object newValue) {
      var control = (ProjectItem)bindable;
      if (!(newValue is null)) {
        control.LblStartDateInString.Text = (string)newValue;
      }
    }

    private static void DateEndStringPropertyChanged(BindableObject bindable, object oldValue, object newValue) {
      var control = (ProjectItem)bindable;
      if (!(newValue is null)) {
        control.LblEndDateInString.Text = (string)newValue;
      }
    }

    private static void DurationPropertyChanged(BindableObject bindable, object oldValue, object newValue) {
      var control = (ProjectItem)bindable;
      if (!(newValue is null)) {
        control.LblDuration.Text = (string)newValue;
      }
    }

    private static void CustomerPropertyChanged(BindableObject bindable, object oldValue, object newValue) {
      var control = (ProjectItem)bindable;
      if (!(newValue is null)) {
        control.LblCustomerName.Text = (string)newValue;
      }
    }

    private static void ProjectPropertyChanged(BindableObject bindable, object oldValue, object newValue) {
      var control = (ProjectItem)bindable;
      if (!(newValue is null)) {
        control.LblProjectName.Text = (string)newValue;
      }
    }

    /// <summary>
    /// The command and parameter callbacks skip null in the same way. Clearing a binding therefore
    /// leaves the last command or parameter attached to its swipe item or recognizer.
    /// </summary>
    private static void DeleteCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue) {
      var control = (ProjectItem)bindable;
      if (!(newValue is null)) {
        control.SwipeDeleteCommand.Command = (Xamarin.Forms.Command)newValue;
      }
    }

    private static void DeleteCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue) {
      var control = (ProjectItem)bindable;
      if (!(newValue is null)) {
        control.SwipeDeleteCommand.CommandParameter = (ProjectEditItem)newValue;
      }
    }

    private static void EditCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue) {
      var control = (ProjectItem)bindable;
      if (!(newValue is null)) {
        control.SwipeEditCommand.Command = (Xamarin.Forms.Command)newValue;
      }
    }

    private static void EditCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue) {
      var control = (ProjectItem)bindable;
      if (!(newValue is null)) {
        control.SwipeEditCommand.CommandParameter = (ProjectEditItem)newValue;
      }
    }

    private static void TapCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue) {
      var control = (ProjectItem)bindable;
      if (!(newValue is null)) {
        control.GestureTapCommand.Command = (Xamarin.Forms.Command)newValue;
      }
    }

    private static void TapCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue) {
      var control = (ProjectItem)bindable;
      if (!(newValue is null)) {
        control.GestureTapCommand.CommandParameter = (ProjectEditItem)newValue;
      }
    }

    /// <summary>
    /// Open and Close change the view, so they must run on the main thread. The async lambda awaits
    /// the 500 ms delay there without blocking it. As a result, the delete and edit items slide
    /// into view, stay for half a second, and slide back, both moves animated.
    /// </summary>
    private static void SwipeAnimationProc(ProjectItem control) {
      Device.BeginInvokeOnMainThread(async () => {
        control.SwipeView.Open(OpenSwipeItem.RightItems, true);

        await Task.Delay(500);

        control.SwipeView.Close(true);
      });
    }
	}
}
