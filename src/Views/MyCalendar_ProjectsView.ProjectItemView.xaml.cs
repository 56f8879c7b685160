/*
 * Builds the view for one project entry inside a customer group. A header shows the project name
 * and total time, and below it a list of task-type lines is bound to TaskTypeSummary and rendered
 * with CreateTaskTypeDataTemplate. CreateProjectTemplate passes this method as its item factory,
 * so the bindings resolve against each entry of ProjectSummary.
 */
using RalleLia.Components;
using RalleLia.Models;
using RalleLia.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class MyCalendar_ProjectsView : ContentPage
    {
        private View CreateProjectItemView()
        {
            // A 3:1 star split gives the name three quarters of the width, e.g. 300 of 400 units,
            // and the time the remaining 100.
            var headerGrid = new Grid();
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var projectLabel = new ChronosLabel
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = 13
            };
            Grid.SetColumn(projectLabel, 0);
            projectLabel.SetBinding(Label.TextProperty, "Project");
            headerGrid.Children.Add(projectLabel);

            var totalTimeLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                FontSize = 12,
                TextColor = Color.Gray
            };
            Grid.SetColumn(totalTimeLabel, 1);
            totalTimeLabel.SetBinding(Label.TextProperty, "TotalTime");
            headerGrid.Children.Add(totalTimeLabel);

            var taskTypeSummaryLayout = new StackLayout();
            taskTypeSummaryLayout.SetBinding(BindableLayout.ItemsSourceProperty, "TaskTypeSummary");
            // The task-type template is created once per project view and then shared by all of
            // that project's summary rows.
            BindableLayout.SetItemTemplate(taskTypeSummaryLayout, CreateTaskTypeDataTemplate());

            var contentLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };
            contentLayout.Children.Add(headerGrid);
            contentLayout.Children.Add(taskTypeSummaryLayout);

            // The left padding of 10 indents projects under their customer; the task-type rows add
            // another 10 on top of it.
            var rootLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(10, 0, 0, 0)
            };
            rootLayout.Children.Add(contentLayout);

            return rootLayout;
        }
    }
}
