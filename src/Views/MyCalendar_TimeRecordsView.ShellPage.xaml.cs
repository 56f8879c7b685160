/*
 * Completes the calendar time-records page. The constructor builds the control tree through
 * InitializeComponent and, on iOS only, wraps it beneath a shadow image. Each appearance asks the
 * bound view model to refresh, and the back button is redirected to an absolute Shell route. The
 * class also holds a code-built row template whose tap command reaches back to the page's view
 * model.
 */
using System;
using System.Collections.Generic;
using RalleLia.i18n;
using RalleLia.Models;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Views\\MyCalendar\\MyCalendar_TimeRecordsView.xaml")]
    public partial class MyCalendar_TimeRecordsView : ContentPage
    {
        public MyCalendar_TimeRecordsView()
        {
            // Must come first, because the iOS branch below moves the Content that
            // InitializeComponent assigns.
            InitializeComponent();

            if (Device.RuntimePlatform == Device.iOS)
            {
                StackLayout stackLayout = new StackLayout();

                stackLayout.Padding = new Thickness(30);
                stackLayout.VerticalOptions = LayoutOptions.Center;

                Image image = new Image { Source = "form_shadow.png", Margin = 0 };
                stackLayout.Children.Add(image);
                                

                View pageContent = Content;
                // Detaches the existing content from the page before adding it to the new stack,
                // so the view has only one parent at a time. The image ends up above the original
                // content, and the stack is inset 30 units from each edge.
                Content = null;
                stackLayout.Children.Add(pageContent);

                Content = stackLayout;
            }
        }

        /// <summary>
        /// Casts BindingContext to TimeRecordsViewModel and passes true to RefreshCommand. A
        /// context of another type throws InvalidCastException, and a null context throws
        /// NullReferenceException.
        /// </summary>
        protected override void OnAppearing()
        {
            ((TimeRecordsViewModel)BindingContext).RefreshCommand.Execute(true);
        }

        /// <summary>
        /// Returning true cancels the platform's default back navigation. Instead, the page
        /// navigates on the main thread to the absolute Shell route "///timerecordsview", and the
        /// method returns without waiting for that navigation to finish.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Device.InvokeOnMainThreadAsync(async () =>
            {
                await Shell.Current.GoToAsync("///timerecordsview");
            });

            return true;
        }

        /// <summary>
        /// Builds row views in code: one grid per record with four star columns of 3.5, 0.5, 2.2
        /// and 1, totalling 7.2. The label spanning the first two columns takes about 56% of the
        /// width, the time about 31% and the days difference about 14%.
        /// </summary>
        private DataTemplate CreateTimeRecordTemplate()
        {
            return new DataTemplate(() =>
            {
                Grid grid = new Grid
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                TapGestureRecognizer tapGesture = new TapGestureRecognizer();
                // Each row's BindingContext is its record, so the command is looked up on the
                // page's BindingContext by using this as the source. The "." binding passes the
                // record itself as the command parameter.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SelectedTimeRecordCommand", source: this));
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                grid.GestureRecognizers.Add(tapGesture);

                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3.5, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2.2, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                Label preLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    FontSize = 12,
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                preLabel.SetBinding(Label.TextProperty, "PreLabel");
                preLabel.SetBinding(Label.TextColorProperty, "TimeColor");
                Grid.SetColumn(preLabel, 0);
                Grid.SetRow(preLabel, 0);
                Grid.SetColumnSpan(preLabel, 2);
                grid.Children.Add(preLabel);

                Image timeIcon = new Image
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    HeightRequest = 12,
                    WidthRequest = 12
                };
                timeIcon.SetBinding(Image.SourceProperty, "TimeIcon");
                // The icon sits in column 1, which preLabel also spans, so the two share that
                // column.
                Grid.SetColumn(timeIcon, 1);
                Grid.SetRow(timeIcon, 0);
                grid.Children.Add(timeIcon);

                Label timeLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Start,
                    FontSize = 12
                };
                timeLabel.SetBinding(Label.TextProperty, "Time");
                timeLabel.SetBinding(Label.TextColorProperty, "TimeColor");
                Grid.SetColumn(timeLabel, 2);
                Grid.SetRow(timeLabel, 0);
                grid.Children.Add(timeLabel);

                Label daysDiffLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Start,
                    FontSize = 8
                };
                daysDiffLabel.SetBinding(Label.TextProperty, "DaysDiff");
                daysDiffLabel.SetBinding(Label.TextColorProperty, "TimeColor");
                Grid.SetColumn(daysDiffLabel, 3);
                Grid.SetRow(daysDiffLabel, 0);
                grid.Children.Add(daysDiffLabel);

                return grid;
            });
        }
    }
}
