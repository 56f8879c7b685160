/*
 * Builds the page's whole visual tree in code. An absolute layout holds a full-size content stack
 * with a five-button filter bar, a previous/next interval row and a scrolling list bound to Items.
 * Two full-screen dimmed overlays sit on top of it, one for a custom date range and one for
 * picking a date. Every text, color, visibility flag and command is reached by binding path on the
 * inherited BindingContext, so the page keeps no state of its own. Each list item is built by
 * CreateUserProjectsTemplate.
 */
using System.Linq;
using Acr.UserDialogs;
using RalleLia.Behaviors;
using RalleLia.Components;
using RalleLia.i18n;
using RalleLia.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Microsoft.Extensions.Hosting;
using RalleLia.Styles;
using RalleLia.ViewModels;

namespace RalleLia.Views
{
    public partial class MyCalendar_ProjectsView : ContentPage
    {
        private MyCalendar_ProjectsView MyCalendarProjectsView;
        private StackLayout listView;

        /// <summary>
        /// The overlays are added to rootLayout after contentLayout, so they draw above the list
        /// whenever their visibility bindings turn true. The page's Appearing event is forwarded to
        /// OnAppearingCommand.
        /// </summary>
        private void InitializeComponent()
        {
            MyCalendarProjectsView = this;

            var appearingBehavior = new EventToCommandBehavior();
            appearingBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "Appearing");
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "OnAppearingCommand");
            Behaviors.Add(appearingBehavior);

            var rootLayout = new AbsoluteLayout();

            // Main content: filter bar, interval navigation and project list
            var contentLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Spacing = 0,
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };
            AbsoluteLayout.SetLayoutBounds(contentLayout, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(contentLayout, AbsoluteLayoutFlags.All);

            var filterGrid = new Grid
            {
                BackgroundColor = Color.Orange,
                MinimumHeightRequest = 100,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            for (int column = 0; column < 5; column++)
            {
                filterGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            }
            filterGrid.Children.Add(CreateFilterButton("MyCalendarPage_Day", "DayTextColor", MyCalendarProjectsViewModel.TypeFilterEnum.day), 0, 0);
            filterGrid.Children.Add(CreateFilterButton("MyCalendarPage_Week", "WeekTextColor", MyCalendarProjectsViewModel.TypeFilterEnum.week), 1, 0);
            filterGrid.Children.Add(CreateFilterButton("MyCalendarPage_Month", "MonthTextColor", MyCalendarProjectsViewModel.TypeFilterEnum.month), 2, 0);
            filterGrid.Children.Add(CreateFilterButton("MyCalendarPage_Year", "YearTextColor", MyCalendarProjectsViewModel.TypeFilterEnum.year), 3, 0);
            filterGrid.Children.Add(CreateFilterButton("MyCalendarPage_Custom", "CustomTextColor", MyCalendarProjectsViewModel.TypeFilterEnum.custom), 4, 0);
            contentLayout.Children.Add(filterGrid);

            var intervalGrid = new Grid
            {
                BackgroundColor = Color.DimGray,
                MinimumHeightRequest = 100,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            intervalGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            intervalGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
            intervalGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var prevButton = new Button
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                Text = "<",
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 16,
                TextColor = Color.White,
                BackgroundColor = Color.Transparent,
                CommandParameter = "Prev"
            };
            prevButton.SetBinding(VisualElement.IsVisibleProperty, "PrevTXTVisible");
            prevButton.SetBinding(Button.CommandProperty, "PrevNextIntervalCommand");
            Grid.SetColumn(prevButton, 0);
            intervalGrid.Children.Add(prevButton);

            var filterDateLabel = new Label
            {
                Padding = new Thickness(0, 10),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 12,
                TextColor = Color.White,
                BackgroundColor = Color.Transparent
            };
            filterDateLabel.SetBinding(Label.TextProperty, "FilterDateTXT");
            var filterDateTap = new TapGestureRecognizer();
            filterDateTap.SetBinding(TapGestureRecognizer.CommandProperty, "SelectingDateCommand");
            filterDateLabel.GestureRecognizers.Add(filterDateTap);
            Grid.SetColumn(filterDateLabel, 1);
            intervalGrid.Children.Add(filterDateLabel);

            var nextButton = new Button
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                Text = ">",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 16,
                TextColor = Color.White,
                BackgroundColor = Color.Transparent,
                CommandParameter = "Next"
            };
            nextButton.SetBinding(VisualElement.IsVisibleProperty, "NextTXTVisible");
            nextButton.SetBinding(Button.CommandProperty, "PrevNextIntervalCommand");
            Grid.SetColumn(nextButton, 2);
            intervalGrid.Children.Add(nextButton);
            contentLayout.Children.Add(intervalGrid);

            var scrollView = new ScrollView();
            listView = new StackLayout
            {
                BackgroundColor = Color.Transparent
            };
            listView.SetBinding(BindableLayout.ItemsSourceProperty, "Items");
            var templateLoader = new ItemTemplateLoader { root = this };
            var itemTemplate = new DataTemplate(templateLoader.LoadDataTemplate);
            templateLoader.parentValues = new object[] { itemTemplate, listView, scrollView, contentLayout, rootLayout, this };
            BindableLayout.SetItemTemplate(listView, itemTemplate);
            scrollView.Content = listView;
            contentLayout.Children.Add(scrollView);
            rootLayout.Children.Add(contentLayout);

            // Custom range dialog
            var customRangeLayout = new StackLayout
            {
                Padding = new Thickness(20),
                BackgroundColor = Color.FromHex("#80000000")
            };
            customRangeLayout.SetBinding(VisualElement.IsVisibleProperty, "SelectCustom");
            AbsoluteLayout.SetLayoutBounds(customRangeLayout, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(customRangeLayout, AbsoluteLayoutFlags.All);

            var customRangeFrame = new Frame
            {
                CornerRadius = 5,
                BorderColor = Color.Gray,
                Padding = new Thickness(10),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            var customRangeContent = new StackLayout();

            var fromDateGrid = new Grid();
            var fromDateLabel = new Label
            {
                FontSize = 16,
                Text = Translate("MyCalendarProjectsPage_FromDate"),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(fromDateLabel, 0);
            fromDateGrid.Children.Add(fromDateLabel);
            var fromDatePicker = new ChronosDatePicker
            {
                FontSize = 16,
                VerticalOptions = LayoutOptions.Center
            };
            fromDatePicker.SetBinding(DatePicker.DateProperty, "FromDate");
            Grid.SetColumn(fromDatePicker, 1);
            fromDateGrid.Children.Add(fromDatePicker);
            customRangeContent.Children.Add(fromDateGrid);

            var toDateGrid = new Grid();
            var toDateLabel = new Label
            {
                FontSize = 16,
                Text = Translate("MyCalendarProjectsPage_ToDate"),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(toDateLabel, 0);
            toDateGrid.Children.Add(toDateLabel);
            var toDatePicker = new ChronosDatePicker
            {
                FontSize = 16,
                VerticalOptions = LayoutOptions.Center
            };
            toDatePicker.SetBinding(DatePicker.DateProperty, "ToDate");
            Grid.SetColumn(toDatePicker, 1);
            toDateGrid.Children.Add(toDatePicker);
            customRangeContent.Children.Add(toDateGrid);

            customRangeContent.Children.Add(CreateButtonBar("CancelSelectCommand", "AcceptSelectCommand"));
            customRangeFrame.Content = customRangeContent;
            customRangeLayout.Children.Add(customRangeFrame);
            rootLayout.Children.Add(customRangeLayout);

            // Date selection dialog
            var selectDateLayout = new StackLayout
            {
                Padding = new Thickness(20),
                BackgroundColor = Color.FromHex("#80000000")
            };
            selectDateLayout.SetBinding(VisualElement.IsVisibleProperty, "SelectingDateVisible");
            AbsoluteLayout.SetLayoutBounds(selectDateLayout, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(selectDateLayout, AbsoluteLayoutFlags.All);

            var selectDateFrame = new Frame
            {
                CornerRadius = 5,
                BorderColor = Color.Gray,
                Padding = new Thickness(10),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            selectDateFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "backgroundColor");
            var selectDateContent = new StackLayout
            {
                Padding = new Thickness(10)
            };

            var dayGrid = new Grid();
            dayGrid.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleDAY");
            var dayLabel = new ChronosLabel
            {
                Text = Translate("MyCalendarTimerecordsPage_Date"),
                VerticalOptions = LayoutOptions.Center,
                FontSize = 16
            };
            Grid.SetColumn(dayLabel, 0);
            dayGrid.Children.Add(dayLabel);
            var dayPicker = new ChronosDatePicker
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = 16
            };
            dayPicker.SetBinding(DatePicker.DateProperty, "SelectingDate");
            Grid.SetColumn(dayPicker, 1);
            dayGrid.Children.Add(dayPicker);
            selectDateContent.Children.Add(dayGrid);

            var weekGrid = new Grid();
            weekGrid.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleWEEK");
            var weekLabel = new ChronosLabel
            {
                Text = Translate("MyCalendarTimerecordsPage_Week"),
                VerticalOptions = LayoutOptions.Center,
                FontSize = 16
            };
            Grid.SetColumn(weekLabel, 0);
            weekGrid.Children.Add(weekLabel);
            var weekPicker = new ChronosDatePicker
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = 16
            };
            weekPicker.SetBinding(DatePicker.DateProperty, "SelectingDate");
            Grid.SetColumn(weekPicker, 1);
            weekGrid.Children.Add(weekPicker);
            selectDateContent.Children.Add(weekGrid);

            var monthGrid = new Grid();
            monthGrid.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleMONTH");
            var monthLabel = new ChronosLabel
            {
                Text = Translate("MyCalendarTimerecordsPage_Month"),
                VerticalOptions = LayoutOptions.Center,
                FontSize = 16
            };
            Grid.SetColumn(monthLabel, 0);
            monthGrid.Children.Add(monthLabel);
            var monthPicker = new ChronosDatePicker
            {
                Format = "MMMM - yyyy",
                VerticalOptions = LayoutOptions.Center,
                FontSize = 16
            };
            monthPicker.SetBinding(DatePicker.DateProperty, "SelectingDate");
            Grid.SetColumn(monthPicker, 1);
            monthGrid.Children.Add(monthPicker);
            selectDateContent.Children.Add(monthGrid);

            var yearGrid = new Grid();
            yearGrid.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleYEAR");
            var yearLabel = new ChronosLabel
            {
                Text = Translate("MyCalendarTimerecordsPage_Year"),
                VerticalOptions = LayoutOptions.Center,
                FontSize = 16
            };
            Grid.SetColumn(yearLabel, 0);
            yearGrid.Children.Add(yearLabel);
            var yearPicker = new ChronosPicker
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = 16
            };
            yearPicker.SetBinding(Picker.SelectedIndexProperty, "SelectedYear");
            yearPicker.SetBinding(Picker.ItemsSourceProperty, "YearsToSelect");
            Grid.SetColumn(yearPicker, 1);
            yearGrid.Children.Add(yearPicker);
            selectDateContent.Children.Add(yearGrid);

            selectDateContent.Children.Add(CreateButtonBar("CancelSelectingDateCommand", "AcceptSelectingDateCommand"));
            selectDateFrame.Content = selectDateContent;
            selectDateLayout.Children.Add(selectDateFrame);
            rootLayout.Children.Add(selectDateLayout);

            Content = rootLayout;
        }

        /// <summary>
        /// All five buttons share SelectFilterCommand and tell themselves apart only by their enum
        /// parameter. Each button's text color comes from its own property, so the Week button
        /// reads WeekTextColor.
        /// </summary>
        private static Button CreateFilterButton(string textKey, string textColorPath, MyCalendarProjectsViewModel.TypeFilterEnum filter)
        {
            var button = new Button
            {
                Text = Translate(textKey),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                CommandParameter = filter
            };
            button.SetBinding(Button.TextColorProperty, textColorPath);
            button.SetBinding(Button.CommandProperty, "SelectFilterCommand");
            return button;
        }

        /// <summary>
        /// Both commands are bound by path, so the range dialog and the date dialog reuse this bar
        /// with different commands; Cancel is placed left of OK.
        /// </summary>
        private static StackLayout CreateButtonBar(string cancelCommandPath, string acceptCommandPath)
        {
            var buttonBar = new StackLayout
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
            buttonBar.Children.Add(cancelButton);

            var okButton = new ChronosButtonOk
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            okButton.SetBinding(Button.CommandProperty, acceptCommandPath);
            buttonBar.Children.Add(okButton);

            return buttonBar;
        }

        /// <summary>
        /// Resolves a localization key outside XAML, passing no service provider.
        /// </summary>
        private static string Translate(string key)
        {
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }

        /// <summary>
        /// Holds the page in root so the template delegate can build a fresh user block for each
        /// item.
        /// </summary>
        private sealed class ItemTemplateLoader
        {
            internal object[] parentValues;
            internal MyCalendar_ProjectsView root;

            internal object LoadDataTemplate()
            {
                return root.CreateUserProjectsTemplate();
            }
        }
    }
}
