/*
 * Builds the block for one user item in the page list. A gray header holds the photo, the name and
 * a round button. Below it are the project entries with an empty message and a total-time line,
 * and then a customer summary list. Bound flags (IsSelected, ProjectsVisible, SummaryVisible,
 * CustomerSummaryVisible) let the view model decide which parts are shown. The return type is
 * object so that ItemTemplateLoader can hand the method to a DataTemplate as its factory.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class MyCalendar_ProjectsView : ContentPage
    {
        private object CreateUserProjectsTemplate()
        {
            var userLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(0),
                Padding = new Thickness(2)
            };
            // When IsSelected is false the whole user block is hidden, though it stays in the
            // list.
            userLayout.SetBinding(VisualElement.IsVisibleProperty, "IsSelected");

            var headerLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = Color.Gray,
                Padding = new Thickness(5),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var userPhoto = new Image
            {
                HeightRequest = 30,
                WidthRequest = 30,
                VerticalOptions = LayoutOptions.Center
            };
            userPhoto.SetBinding(Image.SourceProperty, "UserPhoto");
            headerLayout.Children.Add(userPhoto);

            var userName = new Label
            {
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            userName.SetBinding(Label.TextProperty, "UserName");
            headerLayout.Children.Add(userName);

            var moreInfoButton = new Button
            {
                HeightRequest = 30,
                WidthRequest = 30,
                CornerRadius = 15,
                FontSize = 16,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                BorderColor = Color.DimGray,
                BorderWidth = 1,
                BackgroundColor = Color.DarkGray,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            moreInfoButton.SetBinding(Button.TextProperty, "MoreInfoBtnTXT");
            // The source is the page, so the command comes from the page's view model rather than
            // from the user item. The parameter "." passes the item itself, which tells the
            // command which user was tapped.
            moreInfoButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.MoreInfoCommand", source: this));
            moreInfoButton.SetBinding(Button.CommandParameterProperty, ".");
            headerLayout.Children.Add(moreInfoButton);

            userLayout.Children.Add(headerLayout);

            var projectsLayout = new StackLayout();
            projectsLayout.SetBinding(VisualElement.IsVisibleProperty, "ProjectsVisible");

            var projectsList = new StackLayout
            {
                Padding = new Thickness(10)
            };
            projectsList.SetBinding(BindableLayout.ItemsSourceProperty, "Projects");
            // With an empty Projects list, the red message is shown in place of the entries.
            BindableLayout.SetEmptyViewTemplate(projectsList, CreateNoProjectsTemplate());
            BindableLayout.SetItemTemplate(projectsList, CreateProjectItemTemplate());
            projectsLayout.Children.Add(projectsList);

            var summaryLayout = new StackLayout
            {
                Padding = new Thickness(10, 0, 10, 10)
            };
            // The total-time line sits inside projectsLayout, so hiding the projects also hides
            // it, whatever the value of SummaryVisible.
            summaryLayout.SetBinding(VisualElement.IsVisibleProperty, "SummaryVisible");

            var totalTimeLabel = new Label
            {
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center
            };
            totalTimeLabel.SetBinding(Label.TextProperty, "TotalTimeInProjectsTXT");
            summaryLayout.Children.Add(totalTimeLabel);

            projectsLayout.Children.Add(summaryLayout);
            userLayout.Children.Add(projectsLayout);

            var customerSummaryLayout = new StackLayout
            {
                Padding = new Thickness(10)
            };
            customerSummaryLayout.SetBinding(BindableLayout.ItemsSourceProperty, "CustomerSummary");
            customerSummaryLayout.SetBinding(VisualElement.IsVisibleProperty, "CustomerSummaryVisible");
            // The customer list reuses the same empty message and gets its entries from
            // CreateProjectTemplate.
            BindableLayout.SetEmptyViewTemplate(customerSummaryLayout, CreateNoProjectsTemplate());
            BindableLayout.SetItemTemplate(customerSummaryLayout, CreateProjectTemplate());
            userLayout.Children.Add(customerSummaryLayout);

            return userLayout;
        }
    }
}
