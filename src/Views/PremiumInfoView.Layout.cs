/*
 * Builds in code a two-page carousel that lists premium features, binding its title, commands,
 * background image and some texts by property path to the binding context. InitializeComponent
 * creates the five field controls first and registers them by name, then builds both pages, which
 * place those controls into their layouts. Each page stacks a full-size background image under a
 * transparent overlay holding headings, a scrollable feature list and a footer with a primary
 * button and a return button. Both pages forward Appearing and Disappearing to bound commands.
 */
using RalleLia.Behaviors;
using RalleLia.Components;
using RalleLia.i18n;
using RalleLia.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
	public partial class PremiumInfoView : CarouselPage
	{
		/// <summary>
		/// Black with zero alpha, so every layout stays see-through and the background image shows
		/// behind it.
		/// </summary>
		private static readonly Color ClearColor = new Color(0, 0, 0, 0);

		/// <summary>
		/// ImgBackground and BtnReturn end up on the first page; the fields ending in 2 end up on
		/// the second.
		/// </summary>
		private Image ImgBackground;
		private ChronosButton BtnReturn;
		private Image ImgBackground2;
		private ChronosButton BtnContinue2;
		private ChronosButton BtnReturn2;

		/// <summary>
		/// The fields must be created before the page builders run, because those builders insert
		/// them into footers and backgrounds. An existing name scope is reused rather than
		/// replaced.
		/// </summary>
		private void InitializeComponent()
		{
			ImgBackground = new Image();
			BtnReturn = CreateReturnButton();
			ImgBackground2 = new Image();
			BtnContinue2 = CreatePrimaryButton("OkCommand");
			BtnReturn2 = CreateReturnButton();

			var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
			NameScope.SetNameScope(this, nameScope);
			RegisterElement(nameScope, "ImgBackground", ImgBackground);
			RegisterElement(nameScope, "BtnReturn", BtnReturn);
			RegisterElement(nameScope, "ImgBackground2", ImgBackground2);
			RegisterElement(nameScope, "BtnContinue2", BtnContinue2);
			RegisterElement(nameScope, "BtnReturn2", BtnReturn2);

			SetBinding(TitleProperty, new Binding("Title"));

			Children.Add(CreateFirstPage());
			Children.Add(CreateSecondPage());
		}

		private ContentPage CreateFirstPage()
		{
			var page = new ContentPage();
			AddPageBehaviors(page);

			var overlay = CreateOverlay();
			// Padding of 30 on the left, top and right and 20 at the bottom insets the content
			// inside the full-page overlay.
			overlay.Padding = new Thickness(30, 30, 30, 20);

			var body = CreateBody();
			body.Children.Add(CreateHeading("PremiumInfoPage_PremiumTitle", EFontStyle.Bold, 26));
			var subtitle = CreateHeading("PremiumInfoPage_PremiumSubtitle", EFontStyle.Semibold, 22);
			subtitle.Margin = new Thickness(0, 20, 0, 0);
			body.Children.Add(subtitle);

			var features = CreateFeatureList(
				CreateFeatureRow("bell30.png", "PremiumInfoPage_Email"),
				CreateFeatureRow("graph30.png", "PremiumInfoPage_AdvancedReports"),
				CreateFeatureRow("calendar30.png", "PremiumInfoPage_OneYear"),
				CreateFeatureRow("camera30.png", "PremiumInfoPage_PhotoOnTimeRecord"),
				CreateFeatureRow("projects_orange_30.png", "PremiumInfoPage_Projects"));
			features.BackgroundColor = ClearColor;
			body.Children.Add(features);

			// This continue button is local and bound to ContinueCommand with fixed translated
			// text, unlike the second page's BtnContinue2, which binds to OkCommand.
			var continueButton = CreatePrimaryButton("ContinueCommand");
			continueButton.Text = Translate("PremiumInfoPage_Continue");
			body.Children.Add(CreateFooter(continueButton, BtnReturn));

			overlay.Children.Add(body);

			// The background is added before the overlay so that it is drawn beneath it.
			var layout = new AbsoluteLayout();
			layout.Children.Add(CreateBackground(ImgBackground));
			layout.Children.Add(overlay);
			page.Content = layout;
			return page;
		}

		private ContentPage CreateSecondPage()
		{
			var page = new ContentPage();
			AddPageBehaviors(page);

			var overlay = CreateOverlay();
			overlay.Margin = new Thickness(30, 30, 30, 20);

			var body = CreateBody();
			body.Children.Add(CreateHeading("PremiumInfoPage_PremiumTitle", EFontStyle.Bold, 26));
			var subtitle = CreateHeading("PremiumInfoPage_MoreAdvantages", EFontStyle.Semibold, 22);
			subtitle.Margin = new Thickness(0, 20, 0, 0);
			body.Children.Add(subtitle);

			body.Children.Add(CreateFeatureList(
				CreateFeatureRow("workcenters_orange_30.png", "PremiumInfoPage_WorkCenters"),
				CreateFeatureRow("schedules_orange_30.png", "PremiumInfoPage_Schedules"),
				CreateFeatureRow("assisted_orange_30.png", "PremiumInfoPage_AssistedTimeRecords"),
				CreateFeatureRow("workcalendar_orange_30.png", "PremiumInfoPage_Workdays"),
				CreateFeatureRow("holidays_orange_30.png", "PremiumInfoPage_Holidays")));

			// Only this button takes its text from the binding context, so the binding is set here
			// rather than in CreatePrimaryButton.
			BtnContinue2.SetBinding(Button.TextProperty, new Binding("BtnContinue2Text"));
			body.Children.Add(CreateFooter(BtnContinue2, BtnReturn2));

			overlay.Children.Add(body);

			var layout = new AbsoluteLayout();
			layout.Children.Add(CreateBackground(ImgBackground2));
			layout.Children.Add(overlay);
			page.Content = layout;
			return page;
		}

		/// <summary>
		/// StyleId is filled with the registered name only when it is unset, so an existing StyleId
		/// is kept.
		/// </summary>
		private static void RegisterElement(INameScope nameScope, string name, Element element)
		{
			nameScope.RegisterName(name, element);
			if (element.StyleId == null)
				element.StyleId = name;
		}

		private static string Translate(string key)
		{
			// ProvideValue gets no service provider, and the result is read once. Later culture
			// changes do not update text that has already been built.
			return (string)new TranslateExtension { Text = key }.ProvideValue(null);
		}

		/// <summary>
		/// Each page gets its own pair of behaviors. Their command bindings resolve against the
		/// page's binding context, which a child page inherits from the carousel.
		/// </summary>
		private static void AddPageBehaviors(ContentPage page)
		{
			var appearing = new EventToCommandBehavior();
			appearing.SetValue(EventToCommandBehavior.EventNameProperty, "Appearing");
			appearing.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("OnAppearingCommand"));
			page.Behaviors.Add(appearing);

			var disappearing = new EventToCommandBehavior();
			disappearing.SetValue(EventToCommandBehavior.EventNameProperty, "Disappearing");
			disappearing.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("OnDisappearingCommand"));
			page.Behaviors.Add(disappearing);
		}

		private static StackLayout CreateBackground(Image image)
		{
			var layout = new StackLayout();
			// With AbsoluteLayoutFlags.All, the rectangle (0,0,1,1) is proportional: origin at the
			// top left, width and height 100% of the parent.
			AbsoluteLayout.SetLayoutBounds(layout, new Rectangle(0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags(layout, AbsoluteLayoutFlags.All);

			// Fill stretches the image to the bounds without keeping its aspect ratio. Both pages
			// bind to the same ImgBackgroundSource.
			image.Aspect = Aspect.Fill;
			image.SetBinding(Image.SourceProperty, new Binding("ImgBackgroundSource"));
			layout.Children.Add(image);
			return layout;
		}

		private static StackLayout CreateOverlay()
		{
			var overlay = new StackLayout { BackgroundColor = ClearColor };
			AbsoluteLayout.SetLayoutBounds(overlay, new Rectangle(0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags(overlay, AbsoluteLayoutFlags.All);
			return overlay;
		}

		private static StackLayout CreateBody()
		{
			return new StackLayout
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = ClearColor
			};
		}

		private static ChronosLabel CreateHeading(string key, EFontStyle fontStyle, double fontSize)
		{
			var label = new ChronosLabel
			{
				Text = Translate(key),
				TextColor = RentariaColors.WhiteText,
				FontSize = fontSize
			};
			label.SetValue(ChronosLabel.FontStyleProperty, fontStyle);
			return label;
		}

		/// <summary>
		/// Wrapping the rows in a ScrollView lets a long list scroll instead of pushing the footer
		/// off the page. With no rows, the result is an empty scroll view.
		/// </summary>
		private static ScrollView CreateFeatureList(params StackLayout[] rows)
		{
			var list = new StackLayout
			{
				VerticalOptions = LayoutOptions.CenterAndExpand,
				BackgroundColor = ClearColor
			};
			foreach (var row in rows)
				list.Children.Add(row);

			return new ScrollView { Content = list };
		}

		private static StackLayout CreateFeatureRow(string icon, string key)
		{
			var row = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Margin = new Thickness(0, 10, 0, 0),
				BackgroundColor = ClearColor
			};

			row.Children.Add(new Image
			{
				Source = icon,
				WidthRequest = 30,
				HeightRequest = 30,
				VerticalOptions = LayoutOptions.Start
			});

			// The fixed height of 60 gives every row the same height whatever the translated text
			// length. The icon, placed at Start, stays at the top of the row.
			var label = new ChronosLabel
			{
				Margin = new Thickness(5, 0, 0, 0),
				Text = Translate(key),
				HeightRequest = 60,
				TextColor = RentariaColors.WhiteText,
				FontSize = 16
			};
			label.SetValue(ChronosLabel.FontStyleProperty, EFontStyle.Regular);
			row.Children.Add(label);

			return row;
		}

		private static StackLayout CreateFooter(ChronosButton primaryButton, ChronosButton returnButton)
		{
			// EndAndExpand takes the remaining vertical space in the body and pins the footer to
			// its bottom.
			var footer = new StackLayout
			{
				VerticalOptions = LayoutOptions.EndAndExpand,
				Margin = new Thickness(0, 0, 0, 20),
				BackgroundColor = ClearColor
			};
			footer.Children.Add(primaryButton);
			footer.Children.Add(returnButton);
			return footer;
		}

		private static ChronosButton CreatePrimaryButton(string commandPath)
		{
			var button = new ChronosButton();
			button.SetBinding(Button.CommandProperty, new Binding(commandPath));
			button.BackgroundColor = RentariaColors.TealButton;
			button.TextColor = RentariaColors.TealButtonText;
			button.FontStyle = EFontStyle.Regular;
			button.FontSize = 14;
			return button;
		}

		/// <summary>
		/// Both return buttons bind to the same NotNowCommand and BtnReturnIsVisible, so the
		/// binding context shows or hides them together.
		/// </summary>
		private static ChronosButton CreateReturnButton()
		{
			var button = new ChronosButton();
			button.SetBinding(Button.CommandProperty, new Binding("NotNowCommand"));
			button.SetBinding(VisualElement.IsVisibleProperty, new Binding("BtnReturnIsVisible"));
			button.BackgroundColor = Color.Transparent;
			button.TextColor = RentariaColors.LightGray;
			button.Text = Translate("PremiumInfoPage_NotNow");
			button.FontStyle = EFontStyle.Regular;
			button.FontSize = 14;
			button.Margin = new Thickness(0, 5, 0, 0);
			return button;
		}
	}
}
