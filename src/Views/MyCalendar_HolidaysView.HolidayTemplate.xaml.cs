/*
 * Supplies the item template for one holiday entry in a user's list. Each entry shows a coloured
 * type button, a separator line and a row pairing a date with a user match. Tapping the button or
 * the user label passes the entry itself to HolidaysApprovalCommand. That command is reached
 * through a binding whose source is the page, because each row's own binding context is the
 * holiday entry rather than the view model.
 */
using RalleLia.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
	[XamlFilePath("Views\\MyCalendar\\MyCalendar_HolidaysView.xaml")]
	public partial class MyCalendar_HolidaysView : ContentPage
	{
		private DataTemplate CreateHolidayTemplate ()
		{
			// The factory lambda runs once for each item, so every holiday gets its own control
			// tree and the plain paths below resolve against that item.
			return new DataTemplate (() =>
			{
				var holidayTypeLayout = new StackLayout ();
				holidayTypeLayout.SetBinding (VisualElement.IsVisibleProperty, "HolidayTypeVisible");

				var holidayTypeButton = new Button
				{
					CornerRadius = 0,
					TextColor = Color.White,
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Padding = new Thickness (5),
					FontSize = 14
				};
				holidayTypeButton.SetBinding (Button.TextProperty, "HolidayType");
				holidayTypeButton.SetBinding (VisualElement.BackgroundColorProperty, "HolidayTypeColor");
				// With the page as the source, the path reaches the command on the page's binding
				// context instead of looking for it on the holiday entry.
				holidayTypeButton.SetBinding (Button.CommandProperty, new Binding ("BindingContext.HolidaysApprovalCommand", source: this));
				// The path "." passes the whole holiday entry as the command argument.
				holidayTypeButton.SetBinding (Button.CommandParameterProperty, ".");
				holidayTypeLayout.Children.Add (holidayTypeButton);

				var matchesLayout = new StackLayout
				{
					Spacing = 0,
					Margin = new Thickness (0)
				};

				var matchLineLayout = new StackLayout
				{
					Padding = new Thickness (10, 5, 10, 5),
					Spacing = 0
				};
				// The separator row appears only while MatchLineVisible is true; the 1-unit-high
				// orange BoxView inside it draws the line.
				matchLineLayout.SetBinding (VisualElement.IsVisibleProperty, "MatchLineVisible");
				matchLineLayout.Children.Add (new BoxView
				{
					HeightRequest = 1,
					BackgroundColor = Color.Orange,
					HorizontalOptions = LayoutOptions.FillAndExpand
				});
				matchesLayout.Children.Add (matchLineLayout);

				var matchGrid = new Grid
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Padding = new Thickness (10, 10, 10, 0)
				};
				matchGrid.SetBinding (VisualElement.IsVisibleProperty, "MatchesVisible");
				// Star widths of 1 and 2 split the width left after padding into thirds: on 270
				// units the date gets 90 and the user gets 180.
				matchGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
				matchGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (2, GridUnitType.Star) });
				matchGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });

				var dateMatchLabel = new ChronosLabel
				{
					Padding = new Thickness (0),
					FontSize = 12,
					VerticalOptions = LayoutOptions.Center
				};
				Grid.SetColumn (dateMatchLabel, 0);
				dateMatchLabel.SetBinding (Label.TextProperty, "DateMatchTXT");
				matchGrid.Children.Add (dateMatchLabel);

				var userMatchLabel = new Label
				{
					Padding = new Thickness (0),
					BackgroundColor = Color.Transparent,
					FontSize = 12,
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Start
				};
				Grid.SetColumn (userMatchLabel, 1);
				userMatchLabel.SetBinding (Label.TextProperty, "UserMatch");
				userMatchLabel.SetBinding (Label.TextColorProperty, "MatchColor");

				// This tap mirrors the type button, so tapping the user name sends the same entry
				// to the same approval command.
				var userMatchTap = new TapGestureRecognizer ();
				userMatchTap.SetBinding (TapGestureRecognizer.CommandProperty, new Binding ("BindingContext.HolidaysApprovalCommand", source: this));
				userMatchTap.SetBinding (TapGestureRecognizer.CommandParameterProperty, ".");
				userMatchLabel.GestureRecognizers.Add (userMatchTap);
				matchGrid.Children.Add (userMatchLabel);

				matchesLayout.Children.Add (matchGrid);

				var root = new StackLayout { Spacing = 0 };
				root.Children.Add (holidayTypeLayout);
				root.Children.Add (matchesLayout);
				return root;
			});
		}
	}
}
