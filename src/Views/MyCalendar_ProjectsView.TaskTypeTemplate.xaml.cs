/*
 * Returns the template for one task-type line under a project: an icon, the task type name and its
 * total time in a three-column grid. The template is bound to TaskTypeSummary items by
 * CreateProjectItemView. The delegate builds new controls for each item, and the left padding of
 * 10 indents these lines below the project header.
 */
using RalleLia.Components;
using Xamarin.Forms;

namespace RalleLia.Views
{
    public partial class MyCalendar_ProjectsView : ContentPage
    {
        private static DataTemplate CreateTaskTypeDataTemplate()
        {
                // Each call returns a new DataTemplate; CreateProjectItemView asks for one per
                // project view.
                return new DataTemplate(() =>
                {
                    StackLayout itemStackLayout = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Padding = new Thickness(10, 0, 0, 0)
                    };

                    // The grid sits inside a horizontal stack, so its width comes from its content
                    // rather than stretching across the row.
                    StackLayout enumsStackLayout = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                    };

                    // A fixed 20-unit column for the 15x15 icon is followed by star columns that
                    // split the remainder 3:1 between name and time.
                    Grid enumsGrid = new Grid();
                    enumsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20) });
                    enumsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                    enumsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                    Image taskTypeImage = new Image() { HeightRequest = 15, WidthRequest = 15 };
                    taskTypeImage.SetBinding(Image.SourceProperty, "TaskTypeImage");
                    // This overload of Children.Add places the view at column 0, row 0.
                    enumsGrid.Children.Add(taskTypeImage, 0, 0);

                    ChronosLabel taskTypeLabel = new ChronosLabel() { FontSize = 12, LineBreakMode = LineBreakMode.TailTruncation, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Start };
                    taskTypeLabel.SetBinding(Label.TextProperty, "TaskType");
                    enumsGrid.Children.Add(taskTypeLabel, 1, 0);

                    Label totalTimeLabel = new Label()
                    {
                        FontSize = 11,
                        LineBreakMode = LineBreakMode.TailTruncation,
                        TextColor = Color.DarkGray,
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.End
                    };
                    // Time text is gray and truncated at the tail when it does not fit.
                    totalTimeLabel.SetBinding(Label.TextProperty, "TotalTime");
                    enumsGrid.Children.Add(totalTimeLabel, 2, 0);

                    enumsStackLayout.Children.Add(enumsGrid);
                    itemStackLayout.Children.Add(enumsStackLayout);
                    return itemStackLayout;
                });
            }
    }
}
