/*
 * Builds the holidays calendar page in code. The page has a five-way filter bar, a bar for
 * stepping through periods and a scrolling list of users, with two dialog overlays stacked above
 * them in one AbsoluteLayout. InitializeComponent assembles this tree, makes it the page content
 * and turns the Appearing event into OnAppearingCommand. Every path binds against the page's
 * binding context, and the dialogs appear or hide only through boolean properties. Shared helpers
 * build the overlays, labelled rows, date pickers and cancel/accept rows, so both dialogs follow
 * the same layout.
 */
namespace RalleLia.Views
{
    using System.Linq;

    using RalleLia.Behaviors;
    using RalleLia.Components;
    using RalleLia.i18n;
    using RalleLia.ViewModels;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class MyCalendar_HolidaysView : ContentPage
    {
        private MyCalendar_HolidaysView MyCalendarHolidaysView;
        /// <summary>
        /// Holds the main content and both overlays. Children added later are drawn above earlier
        /// ones, so a visible dialog covers the list.
        /// </summary>
        private AbsoluteLayout absLayout;

        /// <summary>
        /// Keeps any StyleId already set. Children are added in a set order: main content first,
        /// then the custom range dialog, then the date selection dialog, so each overlay draws over
        /// the content. The background comes from the backgroundColor resource by key.
        /// </summary>
        private void InitializeComponent()
        {
            if (StyleId == null)
            {
                StyleId = "MyCalendarHolidaysView";
            }
            MyCalendarHolidaysView = this;

            absLayout = new AbsoluteLayout { StyleId = "absLayout" };

            SetDynamicResource(BackgroundColorProperty, "backgroundColor");

            var appearingBehavior = new EventToCommandBehavior();
            appearingBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "Appearing");
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "OnAppearingCommand");
            Behaviors.Add(appearingBehavior);

            absLayout.Children.Add(CreateMainContent());
            absLayout.Children.Add(CreateCustomRangeDialog());
            absLayout.Children.Add(CreateSelectingDateDialog());

            Content = absLayout;
        }

        /// <summary>
        /// Stacks the filter bar, the navigation bar and the scrolling list vertically; SetFullSize
        /// stretches the stack across the whole absolute layout.
        /// </summary>
        private View CreateMainContent()
        {
            var mainLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Spacing = 0,
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };
            SetFullSize(mainLayout);

            var filterGrid = new Grid
            {
                BackgroundColor = Color.Orange,
                MinimumHeightRequest = 100,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            // Five equal star columns, one per filter; the AddFilterButton calls below use column
            // indexes 0 to 4, one each.
            for (int column = 0; column < 5; column++)
            {
                filterGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            }
            // Each button sends its TypeFilterEnum value to SelectFilterCommand. Its text colour
            // binds to a separate property for each filter, so the view model can colour every
            // filter on its own.
            AddFilterButton(filterGrid, 0, "MyCalendarPage_Day", "DayTextColor", MyCalendarHolidaysViewModel.TypeFilterEnum.day);
            AddFilterButton(filterGrid, 1, "MyCalendarPage_Week", "WeekTextColor", MyCalendarHolidaysViewModel.TypeFilterEnum.week);
            AddFilterButton(filterGrid, 2, "MyCalendarPage_Month", "MonthTextColor", MyCalendarHolidaysViewModel.TypeFilterEnum.month);
            AddFilterButton(filterGrid, 3, "MyCalendarPage_Year", "YearTextColor", MyCalendarHolidaysViewModel.TypeFilterEnum.year);
            AddFilterButton(filterGrid, 4, "MyCalendarPage_Custom", "CustomTextColor", MyCalendarHolidaysViewModel.TypeFilterEnum.custom);
            mainLayout.Children.Add(filterGrid);

            var navigationGrid = new Grid
            {
                BackgroundColor = Color.DimGray,
                MinimumHeightRequest = 100,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            // Ratios of 1:4:1 give each arrow a sixth of the width and the period label four
            // sixths; on 360 units that is 60, 240 and 60.
            navigationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            navigationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
            navigationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var previousButton = new Button
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                Text = "<",
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 16,
                TextColor = Color.White,
                BackgroundColor = Color.Transparent
            };
            previousButton.SetBinding(VisualElement.IsVisibleProperty, "PrevTXTVisible");
            // Both arrows share PrevNextIntervalCommand and differ only by the fixed string
            // parameter "Prev" or "Next".
            previousButton.SetBinding(Button.CommandProperty, "PrevNextIntervalCommand");
            previousButton.CommandParameter = "Prev";
            Grid.SetColumn(previousButton, 0);
            navigationGrid.Children.Add(previousButton);

            var periodLabel = new Label
            {
                Padding = new Thickness(0, 10),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 12,
                TextColor = Color.White,
                BackgroundColor = Color.Transparent
            };
            periodLabel.SetBinding(Label.TextProperty, "FilterDateTXT");
            var periodTap = new TapGestureRecognizer();
            periodTap.SetBinding(TapGestureRecognizer.CommandProperty, "SelectingDateCommand");
            periodLabel.GestureRecognizers.Add(periodTap);
            Grid.SetColumn(periodLabel, 1);
            navigationGrid.Children.Add(periodLabel);

            var nextButton = new Button
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                Text = ">",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 16,
                TextColor = Color.White,
                BackgroundColor = Color.Transparent
            };
            nextButton.SetBinding(VisualElement.IsVisibleProperty, "NextTXTVisible");
            nextButton.SetBinding(Button.CommandProperty, "PrevNextIntervalCommand");
            nextButton.CommandParameter = "Next";
            Grid.SetColumn(nextButton, 2);
            navigationGrid.Children.Add(nextButton);

            mainLayout.Children.Add(navigationGrid);

            var scrollView = new ScrollView();
            var itemsLayout = new StackLayout { BackgroundColor = Color.Transparent };
            // The bindable layout creates a view for every entry in Items at once, and the
            // ScrollView scrolls the whole stack as one.
            itemsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "Items");
            // LoadDataTemplate becomes the template factory, so each user item gets its view from
            // CreateUserHolidaysTemplate; root is set here, before any item is rendered.
            var templateLoader = new ItemTemplateLoader { root = this };
            var itemTemplate = new DataTemplate(templateLoader.LoadDataTemplate);
            templateLoader.parentValues = new object[] { itemTemplate, itemsLayout, scrollView, mainLayout, absLayout, this };
            BindableLayout.SetItemTemplate(itemsLayout, itemTemplate);
            scrollView.Content = itemsLayout;
            mainLayout.Children.Add(scrollView);

            return mainLayout;
        }

        /// <summary>
        /// The text is translated once, when the button is built, so it stays fixed afterwards. The
        /// filter value is a constant command parameter.
        /// </summary>
        private static void AddFilterButton(Grid grid, int column, string textKey, string textColorPath, MyCalendarHolidaysViewModel.TypeFilterEnum filter)
        {
            var button = new Button
            {
                Text = Translate(textKey),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent
            };
            button.SetBinding(Button.TextColorProperty, textColorPath);
            button.SetBinding(Button.CommandProperty, "SelectFilterCommand");
            button.CommandParameter = filter;
            Grid.SetColumn(button, column);
            grid.Children.Add(button);
        }

        /// <summary>
        /// Dialog for a custom date range, shown while SelectCustom is true. The From and To
        /// pickers bind to FromDate and ToDate, and the bottom row runs the cancel and accept
        /// commands.
        /// </summary>
        private View CreateCustomRangeDialog()
        {
            var overlay = CreateOverlay("SelectCustom");

            var dialogContent = new StackLayout();
            dialogContent.Children.Add(CreateRow(new Label(), "MyCalendarHolidaysPage_FromDate", CreateDatePicker("FromDate", null)));
            dialogContent.Children.Add(CreateRow(new Label(), "MyCalendarHolidaysPage_ToDate", CreateDatePicker("ToDate", null)));
            dialogContent.Children.Add(CreateButtonsRow("CancelSelectCommand", "AcceptSelectCommand"));

            overlay.Children.Add(CreateDialogFrame(dialogContent));
            return overlay;
        }

        /// <summary>
        /// Dialog for choosing a period. All four rows always exist, and their IsVisible flags
        /// decide which appear. The day, week and month rows all bind the same SelectingDate; only
        /// the month row formats it as month and year.
        /// </summary>
        private View CreateSelectingDateDialog()
        {
            var overlay = CreateOverlay("SelectingDateVisible");

            var dialogContent = new StackLayout { Padding = new Thickness(10) };

            var dayRow = CreateRow(new ChronosLabel(), "MyCalendarTimerecordsPage_Date", CreateDatePicker("SelectingDate", null));
            dayRow.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleDAY");
            dialogContent.Children.Add(dayRow);

            var weekRow = CreateRow(new ChronosLabel(), "MyCalendarTimerecordsPage_Week", CreateDatePicker("SelectingDate", null));
            weekRow.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleWEEK");
            dialogContent.Children.Add(weekRow);

            var monthRow = CreateRow(new ChronosLabel(), "MyCalendarTimerecordsPage_Month", CreateDatePicker("SelectingDate", "MMMM - yyyy"));
            monthRow.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleMONTH");
            dialogContent.Children.Add(monthRow);

            var yearPicker = new ChronosPicker
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = 16
            };
            // SelectedYear is a position in YearsToSelect, not the year itself: index 0 means the
            // first entry in that list.
            yearPicker.SetBinding(Picker.SelectedIndexProperty, "SelectedYear");
            yearPicker.SetBinding(Picker.ItemsSourceProperty, "YearsToSelect");
            var yearRow = CreateRow(new ChronosLabel(), "MyCalendarTimerecordsPage_Year", yearPicker);
            yearRow.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleYEAR");
            dialogContent.Children.Add(yearRow);

            dialogContent.Children.Add(CreateButtonsRow("CancelSelectingDateCommand", "AcceptSelectingDateCommand"));

            overlay.Children.Add(CreateDialogFrame(dialogContent));
            return overlay;
        }

        /// <summary>
        /// Backdrop that fills the page whose visibility follows visiblePath; its translucent black
        /// colour dims the content underneath while the dialog is open.
        /// </summary>
        private static StackLayout CreateOverlay(string visiblePath)
        {
            var overlay = new StackLayout
            {
                Padding = new Thickness(20),
                BackgroundColor = new Color(0, 0, 0, 0.501960813999176)
            };
            overlay.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
            SetFullSize(overlay);
            return overlay;
        }

        /// <summary>
        /// Centred card with a border; its background follows the same backgroundColor resource as
        /// the page, so it matches the page.
        /// </summary>
        private static Frame CreateDialogFrame(View content)
        {
            var frame = new Frame
            {
                CornerRadius = 5,
                BorderColor = Color.Gray,
                Padding = new Thickness(10),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "backgroundColor");
            frame.Content = content;
            return frame;
        }

        /// <summary>
        /// The caller chooses the label type, either ChronosLabel or plain Label, and this method
        /// sets its font size, translated text and alignment. The label goes in column 0 and the
        /// input in column 1.
        /// </summary>
        private static Grid CreateRow(Label label, string textKey, View input)
        {
            var row = new Grid();

            label.FontSize = 16;
            label.Text = Translate(textKey);
            label.VerticalOptions = LayoutOptions.Center;
            Grid.SetColumn(label, 0);
            row.Children.Add(label);

            Grid.SetColumn(input, 1);
            row.Children.Add(input);

            return row;
        }

        /// <summary>
        /// A null format leaves the picker's default format. Of the calls in this page, only the
        /// month row passes a format.
        /// </summary>
        private static ChronosDatePicker CreateDatePicker(string datePath, string format)
        {
            var datePicker = new ChronosDatePicker
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = 16
            };
            if (format != null)
            {
                datePicker.Format = format;
            }
            datePicker.SetBinding(DatePicker.DateProperty, datePath);
            return datePicker;
        }

        /// <summary>
        /// Cancel is placed left of accept, and both buttons expand to share the spare width of the
        /// row.
        /// </summary>
        private static StackLayout CreateButtonsRow(string cancelCommandPath, string acceptCommandPath)
        {
            var buttonsRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                MinimumHeightRequest = 40,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent,
                Spacing = 10,
                Margin = new Thickness(10)
            };

            var cancelButton = new ChronosButtonCancel
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            cancelButton.SetBinding(Button.CommandProperty, cancelCommandPath);
            buttonsRow.Children.Add(cancelButton);

            var acceptButton = new ChronosButtonOk
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            acceptButton.SetBinding(Button.CommandProperty, acceptCommandPath);
            buttonsRow.Children.Add(acceptButton);

            return buttonsRow;
        }

        /// <summary>
        /// Proportional bounds of (0, 0, 1, 1) with All flags place the view at the origin and size
        /// it to the full width and height of the AbsoluteLayout.
        /// </summary>
        private static void SetFullSize(View view)
        {
            AbsoluteLayout.SetLayoutBounds(view, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(view, AbsoluteLayoutFlags.All);
        }

        /// <summary>
        /// Calls the translation markup extension directly without a service provider and casts its
        /// result to a string.
        /// </summary>
        private static string Translate(string key)
        {
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }

        /// <summary>
        /// Carries the page reference that the item template factory needs in order to call back
        /// into the page.
        /// </summary>
        private sealed class ItemTemplateLoader
        {
            internal object[] parentValues;
            internal MyCalendar_HolidaysView root;

            internal object LoadDataTemplate()
            {
                return root.CreateUserHolidaysTemplate();
            }
        }
    }
}
