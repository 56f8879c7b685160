/*
 * Builds a data template whose cells each show a small icon beside a time label, with both bound
 * to the item the cell displays.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyCalendar_TimeRecordsView : ContentPage
	{
		public MyCalendar_TimeRecordsView ()
		{
			InitializeComponent ();
		}
		private void LoadDataTemplate()
		{
			// The factory runs each time a cell is created, so every cell gets its own layout,
			// image and label.
			ItemDataTemplate = new DataTemplate(() =>
			{
			StackLayout MyStackLayout = new StackLayout()
							{
								Orientation = StackOrientation.Horizontal,
								VerticalOptions = LayoutOptions.Center,
								HorizontalOptions= LayoutOptions.Center
							};
						Image MyImage = new Image()
							{
								VerticalOptions = LayoutOptions.Center,
								HeightRequest =12,
								WidthRequest = 12,
							};
						Label MyLabel = new Label()
							{
								FontSize = 12
						};
						// These property names are resolved on each cell's binding context, so
						// items need Time, TimeIcon and TimeColor.
						MyLabel.SetBinding(Label.TextProperty, "Time");
						MyImage.SetBinding(Image.SourceProperty, "TimeIcon");
						MyLabel.SetBinding(Label.TextColorProperty, "TimeColor");
						// The image is added before the label, so the icon sits left of the text
						// in the horizontal row.
						MyStackLayout.Children.Add(MyImage);
						MyStackLayout.Children.Add(MyLabel);
						return MyStackLayout;

			});
		}
    }
}
