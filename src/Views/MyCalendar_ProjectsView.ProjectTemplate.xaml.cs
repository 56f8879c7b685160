/*
 * Returns the template for one entry of a user's CustomerSummary list. Each entry shows the
 * customer and its total time, then the ProjectSummary entries, each built by
 * CreateProjectItemView, and ends with an orange separator line.
 */
using RalleLia.Components;
using RalleLia.i18n;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class MyCalendar_ProjectsView : ContentPage
    {
        private DataTemplate CreateProjectTemplate()
        {
            // The lambda runs once per bound item, so every customer entry gets its own controls
            // and bindings.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Padding = new Thickness(10)
                };

                // Same 3:1 split as the project header, so customer and project times line up in
                // one right-hand column.
                var grid = new Grid();
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                var customerLabel = new ChronosLabel
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Start,
                    FontSize = 14
                };
                Grid.SetColumn(customerLabel, 0);
                customerLabel.SetBinding(Label.TextProperty, "Customer");
                grid.Children.Add(customerLabel);

                var totalTimeLabel = new ChronosLabel
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    FontSize = 13
                };
                Grid.SetColumn(totalTimeLabel, 1);
                totalTimeLabel.SetBinding(Label.TextProperty, "TotalTime");
                grid.Children.Add(totalTimeLabel);

                layout.Children.Add(grid);

                var summaryLayout = new StackLayout();
                summaryLayout.SetBinding(BindableLayout.ItemsSourceProperty, "ProjectSummary");
                // The method group serves as the factory, so each project entry gets a new view.
                BindableLayout.SetItemTemplate(summaryLayout, new DataTemplate(CreateProjectItemView));
                layout.Children.Add(summaryLayout);

                // A 1-unit-high orange bar separates one customer from the next.
                var separator = new BoxView
                {
                    HeightRequest = 1,
                    BackgroundColor = Color.Orange
                };
                layout.Children.Add(separator);

                return layout;
            });
        }
    }
}
