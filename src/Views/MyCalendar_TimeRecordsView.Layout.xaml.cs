/*
 * Builds the time-records calendar page in code. An AbsoluteLayout holds a vertical stack of a
 * five-way period filter bar, a previous/label/next interval bar and a scrollable list of records,
 * plus two full-size dimmed overlays: one for a custom range and one for choosing a date. Every
 * control takes its text, colors, visibility and commands from bindings against the page's
 * BindingContext, so the view model decides which period is active and which dialog shows. Small
 * static factories produce the repeated pieces, and list rows are parsed from an embedded XAML
 * resource each time a row is created.
 */
using System.IO;
using System.Linq;
using RalleLia.Behaviors;
using RalleLia.Components;
using RalleLia.i18n;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
namespace RalleLia.Views
{
    public partial class MyCalendar_TimeRecordsView : ContentPage
    {
        /// <summary>
        /// Must run before anything reads Content. It registers the page in a name scope under its
        /// own name, sets StyleId only when none is set, and ends by assigning the finished
        /// AbsoluteLayout as the page content.
        /// </summary>
        private void InitializeComponent ()
        {
            // Reuses a name scope already attached to the page, otherwise creates one, so
            // registering the name does not replace a scope set elsewhere.
            var nameScope = NameScope.GetNameScope (this) ?? new NameScope ();
            NameScope.SetNameScope (this, nameScope);
            nameScope.RegisterName ("MyCalendarTimeRecordsView", this);
            if (StyleId == null)
                StyleId = "MyCalendarTimeRecordsView";

            // Forwards the page's Appearing event to OnAppearingCommand, which is resolved by path
            // against the BindingContext.
            var appearingBehavior = new EventToCommandBehavior ();
            appearingBehavior.SetValue (EventToCommandBehavior.EventNameProperty, "Appearing");
            appearingBehavior.SetBinding (EventToCommandBehavior.CommandProperty, "OnAppearingCommand");
            this.Behaviors.Add (appearingBehavior);

            // Children added later are drawn above earlier ones, so the two overlays appended
            // after mainLayout cover it when visible.
            var rootLayout = new AbsoluteLayout ();

            // Main content: filter bar, interval navigation and the list of records
            var mainLayout = new StackLayout {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Spacing = 0,
                Margin = new Thickness (0),
                Padding = new Thickness (0)
            };
            // With flags All the rectangle is proportional: x and y of 0 and width and height of 1
            // mean the whole AbsoluteLayout.
            AbsoluteLayout.SetLayoutBounds (mainLayout, new Rectangle (0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags (mainLayout, AbsoluteLayoutFlags.All);

            var filterGrid = new Grid {
                BackgroundColor = Color.Orange,
                MinimumHeightRequest = 100,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness (0),
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            // Five equal star columns, one per filter, each taking a fifth of the width.
            // CreateFilterButton places its button by the column index passed in, so that index
            // has to stay below 5.
            for (int column = 0; column < 5; column++)
                filterGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
            // Each button sends its TypeFilterEnum value as the parameter of the shared
            // SelectFilterCommand. Each also takes its text color from its own view-model
            // property, which lets the view model color every button separately.
            filterGrid.Children.Add (CreateFilterButton (0, "MyCalendarPage_Day", "DayTextColor", MyCalendarTimeRecordsViewModel.TypeFilterEnum.day));
            filterGrid.Children.Add (CreateFilterButton (1, "MyCalendarPage_Week", "WeekTextColor", MyCalendarTimeRecordsViewModel.TypeFilterEnum.week));
            filterGrid.Children.Add (CreateFilterButton (2, "MyCalendarPage_Month", "MonthTextColor", MyCalendarTimeRecordsViewModel.TypeFilterEnum.month));
            filterGrid.Children.Add (CreateFilterButton (3, "MyCalendarPage_Year", "YearTextColor", MyCalendarTimeRecordsViewModel.TypeFilterEnum.year));
            filterGrid.Children.Add (CreateFilterButton (4, "MyCalendarPage_Custom", "CustomTextColor", MyCalendarTimeRecordsViewModel.TypeFilterEnum.custom));
            mainLayout.Children.Add (filterGrid);

            var intervalGrid = new Grid {
                BackgroundColor = Color.DimGray,
                MinimumHeightRequest = 100,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness (0),
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            // Star weights 1:4:1 out of a total of 6. On a bar 360 units wide, each arrow gets 60
            // and the date label gets 240.
            intervalGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
            intervalGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (4, GridUnitType.Star) });
            intervalGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });

            // Prev and Next share PrevNextIntervalCommand and differ only by the string parameter
            // "Prev" or "Next". Each arrow hides through its own visibility property.
            var prevButton = new Button {
                Margin = new Thickness (0),
                Padding = new Thickness (0),
                Text = "<",
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 16,
                TextColor = Color.White,
                BackgroundColor = Color.Transparent,
                CommandParameter = "Prev"
            };
            Grid.SetColumn (prevButton, 0);
            prevButton.SetBinding (VisualElement.IsVisibleProperty, "PrevTXTVisible");
            prevButton.SetBinding (Button.CommandProperty, "PrevNextIntervalCommand");
            intervalGrid.Children.Add (prevButton);

            var filterDateLabel = new Label {
                Padding = new Thickness (0, 10),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 12,
                TextColor = Color.White,
                BackgroundColor = Color.Transparent
            };
            Grid.SetColumn (filterDateLabel, 1);
            filterDateLabel.SetBinding (Label.TextProperty, "FilterDateTXT");
            // Tapping the date text runs SelectingDateCommand. A Label has no command of its own,
            // so this gesture recognizer is what makes it respond to taps.
            var filterDateTap = new TapGestureRecognizer ();
            filterDateTap.SetBinding (TapGestureRecognizer.CommandProperty, "SelectingDateCommand");
            filterDateLabel.GestureRecognizers.Add (filterDateTap);
            intervalGrid.Children.Add (filterDateLabel);

            var nextButton = new Button {
                Margin = new Thickness (0),
                Padding = new Thickness (0),
                Text = ">",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 16,
                TextColor = Color.White,
                BackgroundColor = Color.Transparent,
                CommandParameter = "Next"
            };
            Grid.SetColumn (nextButton, 2);
            nextButton.SetBinding (VisualElement.IsVisibleProperty, "NextTXTVisible");
            nextButton.SetBinding (Button.CommandProperty, "PrevNextIntervalCommand");
            intervalGrid.Children.Add (nextButton);
            mainLayout.Children.Add (intervalGrid);

            var itemsScrollView = new ScrollView ();
            var itemsLayout = new StackLayout {
                BackgroundColor = Color.Transparent
            };
            // Rows come from the Items collection. BindableLayout creates one template instance
            // per item inside this StackLayout, and the StackLayout is the ScrollView's content.
            itemsLayout.SetBinding (BindableLayout.ItemsSourceProperty, "Items");
            var itemTemplateLoader = new ItemTemplateLoader ();
            // The template wraps a factory method, so each row gets its own view tree from
            // LoadDataTemplate rather than sharing one instance.
            var itemTemplate = new DataTemplate (itemTemplateLoader.LoadDataTemplate);
            // The loader receives the template, its ancestors and the page before the template is
            // attached to itemsLayout.
            itemTemplateLoader.parentValues = new object[] { itemTemplate, itemsLayout, itemsScrollView, mainLayout, rootLayout, this };
            itemTemplateLoader.root = this;
            BindableLayout.SetItemTemplate (itemsLayout, itemTemplate);
            itemsScrollView.Content = itemsLayout;
            mainLayout.Children.Add (itemsScrollView);
            rootLayout.Children.Add (mainLayout);

            // Custom range dialog
            var customOverlay = CreateOverlay ("SelectCustom");
            // Custom range dialog, shown while SelectCustom is true. It edits FromDate, ToDate and
            // the CustomDetail switch, and offers cancel and accept commands.
            var customFrame = CreateDialogFrame ();
            var customContent = new StackLayout ();

            var fromDateGrid = new Grid ();
            fromDateGrid.Children.Add (CreateFieldLabel ("MyCalendarTimerecordsPage_FromDate"));
            fromDateGrid.Children.Add (CreateDatePicker ("FromDate"));
            customContent.Children.Add (fromDateGrid);

            var toDateGrid = new Grid ();
            toDateGrid.Children.Add (CreateFieldLabel ("MyCalendarTimerecordsPage_ToDate"));
            toDateGrid.Children.Add (CreateDatePicker ("ToDate"));
            customContent.Children.Add (toDateGrid);

            var detailGrid = new Grid ();
            var detailLabel = new ChronosLabel {
                Text = Translate ("MyCalendarTimerecordsPage_ShowDetail"),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn (detailLabel, 0);
            detailGrid.Children.Add (detailLabel);
            var detailSwitch = new ChronosSwitch {
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn (detailSwitch, 1);
            // Binds through the SfSwitch IsOn property, so CustomDetail receives the switch's on
            // state.
            detailSwitch.SetBinding (Syncfusion.XForms.Buttons.SfSwitch.IsOnProperty, "CustomDetail");
            detailGrid.Children.Add (detailSwitch);
            customContent.Children.Add (detailGrid);

            customContent.Children.Add (CreateDialogButtons ("CancelSelectCommand", "AcceptSelectCommand"));
            customFrame.Content = customContent;
            customOverlay.Children.Add (customFrame);
            rootLayout.Children.Add (customOverlay);

            // Date selection dialog
            var dateOverlay = CreateOverlay ("SelectingDateVisible");
            // Date dialog, shown while SelectingDateVisible is true. Its four rows bind their
            // visibility to IsVisibleDAY, IsVisibleWEEK, IsVisibleMONTH and IsVisibleYEAR, so the
            // view model picks which editor appears.
            var dateFrame = CreateDialogFrame ();
            var dateContent = new StackLayout {
                Padding = new Thickness (10)
            };

            // The day, week and month pickers all bind the same SelectingDate property. Whichever
            // row is visible edits that one value, and the others show the same date.
            var dayGrid = new Grid ();
            dayGrid.SetBinding (VisualElement.IsVisibleProperty, "IsVisibleDAY");
            dayGrid.Children.Add (CreateFieldLabel ("MyCalendarTimerecordsPage_Date"));
            dayGrid.Children.Add (CreateDatePicker ("SelectingDate"));
            dateContent.Children.Add (dayGrid);

            var weekGrid = new Grid ();
            weekGrid.SetBinding (VisualElement.IsVisibleProperty, "IsVisibleWEEK");
            weekGrid.Children.Add (CreateFieldLabel ("MyCalendarTimerecordsPage_Week"));
            weekGrid.Children.Add (CreateDatePicker ("SelectingDate"));
            dateContent.Children.Add (weekGrid);

            var monthGrid = new Grid ();
            monthGrid.SetBinding (VisualElement.IsVisibleProperty, "IsVisibleMONTH");
            monthGrid.Children.Add (CreateFieldLabel ("MyCalendarTimerecordsPage_Month"));
            var monthPicker = CreateDatePicker ("SelectingDate");
            // The custom format shows only the month name and four-digit year, so the row reads as
            // a month even though the bound value is a full date.
            monthPicker.Format = "MMMM - yyyy";
            monthGrid.Children.Add (monthPicker);
            dateContent.Children.Add (monthGrid);

            var yearGrid = new Grid ();
            yearGrid.SetBinding (VisualElement.IsVisibleProperty, "IsVisibleYEAR");
            yearGrid.Children.Add (CreateFieldLabel ("MyCalendarTimerecordsPage_Year"));
            var yearPicker = new ChronosPicker {
                VerticalOptions = LayoutOptions.Center,
                FontSize = 16
            };
            Grid.SetColumn (yearPicker, 1);
            // SelectedYear is bound to SelectedIndex, so it holds a position in YearsToSelect, not
            // a year number. For example, with three entries in YearsToSelect, index 2 selects the
            // third.
            yearPicker.SetBinding (Picker.SelectedIndexProperty, "SelectedYear");
            yearPicker.SetBinding (Picker.ItemsSourceProperty, "YearsToSelect");
            yearGrid.Children.Add (yearPicker);
            dateContent.Children.Add (yearGrid);

            dateContent.Children.Add (CreateDialogButtons ("CancelSelectingDateCommand", "AcceptSelectingDateCommand"));
            dateFrame.Content = dateContent;
            dateOverlay.Children.Add (dateFrame);
            rootLayout.Children.Add (dateOverlay);

            // Assigned last so the page receives the complete tree. The iOS branch of the
            // constructor reads this Content in order to wrap it.
            Content = rootLayout;
        }

        /// <summary>
        /// Resolves a translation key outside XAML by calling the markup extension directly, with
        /// no service provider, and casting its result to string.
        /// </summary>
        private static string Translate (string key)
        {
            return (string)new TranslateExtension { Text = key }.ProvideValue (null);
        }

        /// <summary>
        /// Grid.SetColumn only tags the button. The caller adds it to the grid whose column
        /// definitions give that column its width.
        /// </summary>
        private static Button CreateFilterButton (int column, string textKey, string textColorPath, MyCalendarTimeRecordsViewModel.TypeFilterEnum filter)
        {
            var button = new Button {
                Text = Translate (textKey),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                CommandParameter = filter
            };
            Grid.SetColumn (button, column);
            button.SetBinding (Button.TextColorProperty, textColorPath);
            button.SetBinding (Button.CommandProperty, "SelectFilterCommand");
            return button;
        }

        /// <summary>
        /// Builds a dimmed full-page backdrop. FromRgba with integer arguments takes alpha on a
        /// 0–255 scale, so 128 is about 50% opaque black. The proportional bounds 0,0,1,1 make it
        /// cover the whole AbsoluteLayout while the bound flag is true.
        /// </summary>
        private static StackLayout CreateOverlay (string isVisiblePath)
        {
            var overlay = new StackLayout {
                Padding = new Thickness (20),
                BackgroundColor = Color.FromRgba (0, 0, 0, 128)
            };
            overlay.SetBinding (VisualElement.IsVisibleProperty, isVisiblePath);
            AbsoluteLayout.SetLayoutBounds (overlay, new Rectangle (0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags (overlay, AbsoluteLayoutFlags.All);
            return overlay;
        }

        /// <summary>
        /// A centered, rounded card that holds a dialog's fields; the caller sets its Content.
        /// </summary>
        private static Frame CreateDialogFrame ()
        {
            return new Frame {
                CornerRadius = 5f,
                BorderColor = Color.Gray,
                Padding = new Thickness (10),
                HasShadow = false,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
        }

        /// <summary>
        /// Label and picker helpers pair up in one row: the label goes to column 0 and the picker
        /// from CreateDatePicker goes to column 1 of the same Grid.
        /// </summary>
        private static ChronosLabel CreateFieldLabel (string textKey)
        {
            var label = new ChronosLabel {
                Text = Translate (textKey),
                VerticalOptions = LayoutOptions.Center,
                FontSize = 16
            };
            Grid.SetColumn (label, 0);
            return label;
        }

        /// <summary>
        /// DatePicker.Date binds two-way by default, so a date picked here is written back to the
        /// property named by datePath.
        /// </summary>
        private static ChronosDatePicker CreateDatePicker (string datePath)
        {
            var picker = new ChronosDatePicker {
                VerticalOptions = LayoutOptions.Center,
                FontSize = 16
            };
            Grid.SetColumn (picker, 1);
            picker.SetBinding (DatePicker.DateProperty, datePath);
            return picker;
        }

        /// <summary>
        /// Cancel is added before OK, so it comes first in the row. Both buttons fill and expand to
        /// share the row, with 10 units of spacing between them.
        /// </summary>
        private static StackLayout CreateDialogButtons (string cancelCommandPath, string okCommandPath)
        {
            var buttons = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                MinimumHeightRequest = 40,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent,
                Spacing = 10,
                Margin = new Thickness (10)
            };
            var cancelButton = new ChronosButtonCancel {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            cancelButton.SetBinding (Button.CommandProperty, cancelCommandPath);
            buttons.Children.Add (cancelButton);
            var okButton = new ChronosButtonOk {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            okButton.SetBinding (Button.CommandProperty, okCommandPath);
            buttons.Children.Add (okButton);
            return buttons;
        }

        /// <summary>
        /// Supplies row content for the records list. LoadDataTemplate reads only the embedded
        /// resource, while parentValues and root hold the page and its ancestors handed over in
        /// InitializeComponent.
        /// </summary>
        private sealed class ItemTemplateLoader
        {
            internal object[] parentValues;
            internal MyCalendar_TimeRecordsView root;

            internal object LoadDataTemplate ()
            {
                // Reads the whole embedded XAML on each call and loads it onto a fresh
                // StackLayout, so every row is parsed anew. If the resource name does not match,
                // GetManifestResourceStream returns null and the StreamReader constructor throws
                // ArgumentNullException.
                using (var reader = new StreamReader (typeof (MyCalendar_TimeRecordsView).Assembly.GetManifestResourceStream ("RalleLia.Views.MyCalendar_TimeRecordsView.UserTimeRecordsTemplate.xaml")))
                    return new StackLayout ().LoadFromXaml (reader.ReadToEnd ());
            }
        }
    }
}
