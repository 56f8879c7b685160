/*
 * Provides the two templates for a user's Projects list. The first is an empty view with a red
 * localized message. The second is an entry with a task-type icon and two lines of text. Both
 * methods are static, and their delegates build new controls every time a template is applied. The
 * empty template also serves the customer summary list.
 */
using RalleLia.Components;
using RalleLia.i18n;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views {

    public partial class MyCalendar_ProjectsView : ContentPage {
        /// <summary>
        /// The list shows this only while its bound source has no items.
        /// </summary>
        private static DataTemplate CreateNoProjectsTemplate() {
            return new DataTemplate(() => {
                var layout = new StackLayout();
                // The text is resolved once, when the view is created, and is not bound, so it
                // keeps the language that was active at that moment.
                var label = new Label {
                    Text = (string)new TranslateExtension { Text = "MyCalendarProjectsPage_NoProjects" }.ProvideValue(null),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Start,
                    FontSize = 14d,
                    TextColor = Color.Red
                };
                layout.Children.Add(label);
                return layout;
            });
        }

        private static DataTemplate CreateProjectItemTemplate() {
            return new DataTemplate(() => {
                var outer = new StackLayout { Orientation = StackOrientation.Vertical };
                var inner = new StackLayout();

                var grid = new Grid();
                // A fixed 35-unit column holds the 30x30 icon with about 5 units to spare; the
                // text takes all the rest.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(35) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var image = new Image {
                    HeightRequest = 30d,
                    WidthRequest = 30d
                };
                Grid.SetColumn(image, 0);
                Grid.SetRow(image, 0);
                image.SetBinding(Image.SourceProperty, "TaskTypeImage");
                grid.Children.Add(image);

                // Time with customer and project with task stack in the second column, with 5
                // units of horizontal padding.
                var texts = new StackLayout {
                    Padding = new Thickness(5d, 0d),
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(texts, 1);
                Grid.SetRow(texts, 0);

                var timeAndCustomer = new ChronosLabel {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Start,
                    FontSize = 14d
                };
                timeAndCustomer.SetBinding(Label.TextProperty, "TimeAndCustomer");
                texts.Children.Add(timeAndCustomer);

                var projectAndTask = new Label {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Start,
                    FontSize = 13d,
                    TextColor = Color.Gray
                };
                projectAndTask.SetBinding(Label.TextProperty, "ProjectAndTask");
                texts.Children.Add(projectAndTask);

                grid.Children.Add(texts);
                inner.Children.Add(grid);

                // The divider is placed in inner below the grid, so every entry ends with a thin
                // orange line.
                var divider = new BoxView {
                    HeightRequest = 1d,
                    BackgroundColor = Color.Orange,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                inner.Children.Add(divider);

                outer.Children.Add(inner);
                return outer;
            });
        }
    }
}
