/*
 * Builds the view shown for one user in the holiday list. It has a header with the photo, the name
 * and a round more-info button, then that user's holidays drawn with CreateHolidayTemplate, then a
 * block of totals. The page's template loader calls it once for each user item, so the plain paths
 * here read from that user. Commands are reached through the page's binding context instead.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class MyCalendar_HolidaysView : ContentPage
    {
        private View CreateUserHolidaysTemplate()
        {
            var root = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(0),
                Padding = new Thickness(2),
                Spacing = 0
            };

            var header = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = Color.Gray,
                Padding = new Thickness(5),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var userPhoto = new Image
            {
                HeightRequest = 32,
                WidthRequest = 32,
                VerticalOptions = LayoutOptions.Center
            };
            userPhoto.SetBinding(Image.SourceProperty, "UserPhoto");
            header.Children.Add(userPhoto);

            var userName = new Label
            {
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            userName.SetBinding(Label.TextProperty, "UserName");
            header.Children.Add(userName);

            // A corner radius of 15, half of the 30 by 30 size, makes the button round.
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
            // With the page as the source, the command is found on the view model instead of on
            // the user item, and "." passes that user item as the parameter.
            moreInfoButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.MoreInfoCommand", source: this));
            moreInfoButton.SetBinding(Button.CommandParameterProperty, ".");
            header.Children.Add(moreInfoButton);

            root.Children.Add(header);

            var holidays = new StackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // Each user's Holidays collection feeds a nested bindable layout, and every user view
            // gets its own new holiday template.
            holidays.SetBinding(BindableLayout.ItemsSourceProperty, "Holidays");
            BindableLayout.SetItemTemplate(holidays, CreateHolidayTemplate());
            root.Children.Add(holidays);

            var totals = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(5)
            };
            // The whole block hides through TotalIsVisible, and each line also has its own flag,
            // so a total shows only when both are true.
            totals.SetBinding(VisualElement.IsVisibleProperty, "TotalIsVisible");

            totals.Children.Add(CreateTotalLabel("TotalHolidaysApproved", "TotalHolidaysApprovedVisible"));
            totals.Children.Add(CreateTotalLabel("TotalHolidaysRemaining", "TotalHolidaysRemainingVisible"));
            totals.Children.Add(CreateTotalLabel("TotalHolidaysPrevYear", "TotalHolidaysPrevYearVisible"));

            root.Children.Add(totals);

            return root;
        }

        /// <summary>
        /// Builds a small label whose text and visibility both bind to properties of the current
        /// user item, named by the two paths.
        /// </summary>
        private static Label CreateTotalLabel(string textPath, string visiblePath)
        {
            var label = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 12
            };
            label.SetBinding(Label.TextProperty, textPath);
            label.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
            return label;
        }
    }
}
