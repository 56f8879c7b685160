/*
 * Builds the whole time-recording page in code and binds its controls to a
 * TimeRecordPanelViewModel by property and command path. The constructor builds the control tree
 * first, then resolves the view model, gives it the page's Navigation and makes it the
 * BindingContext, and at that point every path-based binding resolves. The root is an
 * AbsoluteLayout holding three full-size panels: the time record panel, the holidays and work
 * leaves panel, and the entry note panel. Each panel's visibility is bound to its own view model
 * flag, and later children draw over earlier ones. Inside the time record panel, a main layout and
 * a pause layout each have their own visibility flag. The pause layout stacks a grey overlay
 * dialog over the pause reason buttons.
 */
using RalleLia.Behaviors;
using RalleLia.Components;
using RalleLia.Models.Enums;
using RalleLia.Styles;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using i18n = RalleLia.i18n;

namespace RalleLia.Views {
    public partial class TimeRecordPanelView : ContentPage {

        /// <summary>
        /// Control references are assigned by the Create* builders during InitializeComponent and
        /// stay null until it runs. This file only assigns them; their state comes from the
        /// bindings set up next to each one.
        /// </summary>
        private StackLayout mainLayout;
        private ChronosLabel LabelLastStatus;
        private ChronosLabel LabelTimeInStatus;
        private StackLayout StackProject;
        private ChronosLabel LabelCustomerStatus;
        private ChronosLabel LabelProjectStatus;
        private ChronosButton BtnProjectAssign;
        private StackLayout BtnStartWorkday;
        private StackLayout BtnResumeWorkday;
        private StackLayout BtnPauseWorkday;
        private StackLayout BtnEndWorkday;
        private StackLayout PanelMoreInfo;
        private ChronosActivityButton BtnMoreInfo;
        private StackLayout pauseLayout;
        private Button BtnBreakfast;
        private Button BtnLunch;
        private Button BtnDoctor;
        private Button BtnPersonal;
        private Button BtnOther;
        private ContentView overlay;
        private ChronosEditor EntryDescription;
        private ChronosEntry EntryNote;

        /// <summary>
        /// Assigned in the constructor and also set as the BindingContext, so every Binding path in
        /// this class names a property or command on this object.
        /// </summary>
        TimeRecordPanelViewModel viewModel;

        public TimeRecordPanelView()
        {
            // The tree is built before BindingContext is set, so the bindings created here stay
            // unresolved until the last constructor line and then all resolve against the view
            // model.
            InitializeComponent();
            // The null-conditional covers a Startup.ServiceProvider that is null. The ?? covers
            // GetService returning null when the type is not registered. In both cases a fresh
            // instance made with the parameterless constructor is used.
            viewModel = Startup.ServiceProvider?.GetService<TimeRecordPanelViewModel>() ?? new TimeRecordPanelViewModel();
            // Must run after InitializeComponent and before any command fires, so the view model
            // holds the page's Navigation when the Appearing command first runs.
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
        }

        /// <summary>
        /// Sets the page title from the view model's Title and forwards the Appearing and
        /// Disappearing events to view model commands through behaviors. The three panels are added
        /// to one AbsoluteLayout in a fixed order. Because later children draw on top, the entry
        /// note panel covers the other two whenever its flag is true.
        /// </summary>
        private void InitializeComponent()
        {
            SetBinding(TitleProperty, new Binding("Title"));
            Behaviors.Add(CreateEventBehavior("Appearing", "OnAppearingCommand"));
            Behaviors.Add(CreateEventBehavior("Disappearing", "OnDisappearingCommand"));

            var rootLayout = new AbsoluteLayout();
            rootLayout.Children.Add(CreateTimeRecordPanel());
            rootLayout.Children.Add(CreateHolidaysAndWorkLeavesPanel());
            rootLayout.Children.Add(CreateEntryNotePanel());
            Content = rootLayout;
        }

        /// <summary>
        /// The event name is set as a fixed value, while the command is a Binding by path. This
        /// means the command is looked up from the behavior's binding context rather than passed
        /// in, and it stays unset if that path does not resolve.
        /// </summary>
        private static EventToCommandBehavior CreateEventBehavior(string eventName, string commandPath)
        {
            var behavior = new EventToCommandBehavior();
            behavior.SetValue(EventToCommandBehavior.EventNameProperty, eventName);
            behavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding(commandPath));
            return behavior;
        }

        /// <summary>
        /// Uses the translate markup extension outside XAML by calling ProvideValue with a null
        /// service provider and casting the result to string. Text set this way is read once at
        /// build time and is not refreshed by a binding.
        /// </summary>
        private static string Translate(string key)
        {
            return (string)new i18n.TranslateExtension { Text = key }.ProvideValue(null);
        }

        /// <summary>
        /// With AbsoluteLayoutFlags.All, every bounds value is a fraction of the parent. For
        /// example, (0, 0, 1, 1) places the view at the top left with the parent's full width and
        /// height, so each panel built with it covers the whole page.
        /// </summary>
        private static void FillParent(View view, Rectangle bounds)
        {
            AbsoluteLayout.SetLayoutBounds(view, bounds);
            AbsoluteLayout.SetLayoutFlags(view, AbsoluteLayoutFlags.All);
        }

        /// <summary>
        /// Stacks the main layout above the pause layout with no spacing. Each has its own
        /// visibility flag, so the view model chooses which part of the time record panel shows.
        /// The panel itself is shown or hidden as a whole by StackTimerRecordPanelIsVisible.
        /// </summary>
        private StackLayout CreateTimeRecordPanel()
        {
            var panel = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };
            FillParent(panel, new Rectangle(0, 0, 1, 1));
            panel.SetBinding(VisualElement.IsVisibleProperty, new Binding("StackTimerRecordPanelIsVisible"));

            panel.Children.Add(CreateMainLayout());
            panel.Children.Add(CreatePauseLayout());
            return panel;
        }

        /// <summary>
        /// Also stores the result in mainLayout. The status cards and workday buttons scroll inside
        /// the ScrollView. The More info bar is added after the ScrollView and outside it, with End
        /// alignment, so it stays pinned at the bottom while the content above scrolls.
        /// </summary>
        private StackLayout CreateMainLayout()
        {
            mainLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };
            mainLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("MainLayoutIsVisible"));

            var contentLayout = new StackLayout();
            contentLayout.Children.Add(CreateStatusLayout());
            contentLayout.Children.Add(CreateWorkdayButtons());

            var scrollView = new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = contentLayout
            };
            mainLayout.Children.Add(scrollView);

            PanelMoreInfo = new StackLayout
            {
                HeightRequest = 50,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = RentariaColors.Orange
            };
            // TwoWay means a change made to the panel's IsVisible from the view side is written
            // back to PanelMoreInfoIsVisible, not only read from it.
            PanelMoreInfo.SetBinding(VisualElement.IsVisibleProperty, new Binding("PanelMoreInfoIsVisible", BindingMode.TwoWay));

            BtnMoreInfo = new ChronosActivityButton();
            BtnMoreInfo.SetBinding(ChronosActivityButton.CommandProperty, new Binding("MoreInfoCommand"));
            // The activity button's colours and image are set through its bindable properties as
            // fixed values. Only its command comes from the view model.
            BtnMoreInfo.SetValue(ChronosActivityButton.BackgroundColorProperty, RentariaColors.Orange);
            BtnMoreInfo.SetValue(ChronosActivityButton.TextColorProperty, RentariaColors.WhiteText);
            BtnMoreInfo.SetValue(ChronosActivityButton.ImageSourceProperty, "information_white.png");
            BtnMoreInfo.Text = Translate("TimeRecordPanel_MoreInfo");
            BtnMoreInfo.VerticalOptions = LayoutOptions.StartAndExpand;
            BtnMoreInfo.HorizontalOptions = LayoutOptions.FillAndExpand;
            PanelMoreInfo.Children.Add(BtnMoreInfo);

            mainLayout.Children.Add(PanelMoreInfo);
            return mainLayout;
        }

        /// <summary>
        /// Builds two framed cards. The first is a filled orange card showing the last status in
        /// large bold text and the time spent in it. The second is an outlined card showing the
        /// customer and project, with a square change button bound to ProjectsCommand.
        /// </summary>
        private StackLayout CreateStatusLayout()
        {
            var statusLayout = new StackLayout
            {
                Padding = new Thickness(5),
                Spacing = 10
            };

            LabelLastStatus = new ChronosLabel
            {
                FontSize = 30,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextColor = RentariaColors.WhiteText,
                Margin = new Thickness(0, 20, 0, 20)
            };
            LabelLastStatus.SetBinding(Label.TextProperty, new Binding("LabelLastStatusText", BindingMode.TwoWay));
            LabelLastStatus.SetValue(ChronosLabel.FontStyleProperty, EFontStyle.Bold);

            LabelTimeInStatus = new ChronosLabel
            {
                FontSize = 16,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = RentariaColors.WhiteText,
                Margin = new Thickness(0, 0, 0, 20)
            };
            // The time label has its own visibility flag, so the view model can hide the elapsed
            // time while the last status text stays visible.
            LabelTimeInStatus.SetBinding(Label.TextProperty, new Binding("LabelTimeInStatusText", BindingMode.TwoWay));
            LabelTimeInStatus.SetBinding(VisualElement.IsVisibleProperty, new Binding("LabelTimeInStatusIsVisible"));
            LabelTimeInStatus.SetValue(ChronosLabel.FontStyleProperty, EFontStyle.Bold);

            var lastStatusLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = RentariaColors.Orange
            };
            lastStatusLayout.Children.Add(LabelLastStatus);
            lastStatusLayout.Children.Add(LabelTimeInStatus);

            var lastStatusFrame = new Frame
            {
                CornerRadius = 15,
                BackgroundColor = RentariaColors.Orange,
                Padding = new Thickness(5),
                HasShadow = false,
                Content = lastStatusLayout
            };
            statusLayout.Children.Add(lastStatusFrame);

            var projectFrame = new Frame
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BorderColor = RentariaColors.Orange,
                CornerRadius = 15,
                Padding = new Thickness(5),
                HasShadow = false
            };
            // Hides the entire project card, including the change button, when ProjectIsVisible is
            // false.
            projectFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("ProjectIsVisible", BindingMode.TwoWay));

            StackProject = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0)
            };

            var projectRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 5, 10, 5)
            };

            var projectTexts = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(10, 20, 0, 20),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            LabelCustomerStatus = new ChronosLabel { FontSize = 16 };
            LabelCustomerStatus.SetBinding(Label.TextProperty, new Binding("LabelCustomerStatusText"));
            projectTexts.Children.Add(LabelCustomerStatus);

            LabelProjectStatus = new ChronosLabel { FontSize = 14 };
            LabelProjectStatus.SetBinding(Label.TextProperty, new Binding("LabelProjectStatusText"));
            LabelProjectStatus.SetValue(ChronosLabel.FontStyleProperty, EFontStyle.Regular);
            projectTexts.Children.Add(LabelProjectStatus);

            projectRow.Children.Add(projectTexts);

            // A fixed 50 by 50 image button sits inside a frame with the same orange border and
            // corner radius 15 as the card. EndAndExpand on that frame pushes the button to the
            // right edge of the row.
            BtnProjectAssign = new ChronosButton
            {
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50,
                ImageSource = "change_white.png",
                FontSize = 14,
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = RentariaColors.Orange
            };
            BtnProjectAssign.SetBinding(Button.CommandProperty, new Binding("ProjectsCommand"));

            var projectAssignFrame = new Frame
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BorderColor = RentariaColors.Orange,
                CornerRadius = 15,
                Padding = new Thickness(0),
                HasShadow = false,
                Content = BtnProjectAssign
            };
            projectRow.Children.Add(projectAssignFrame);

            StackProject.Children.Add(projectRow);
            projectFrame.Content = StackProject;
            statusLayout.Children.Add(projectFrame);

            return statusLayout;
        }

        /// <summary>
        /// The four workday actions share one centred horizontal row, and each one's visibility is
        /// bound on its own, so the row shows only the actions the view model enables. Each action
        /// asks for a width of 180. Two visible actions therefore need about 360 units, and all
        /// four need 720.
        /// </summary>
        private StackLayout CreateWorkdayButtons()
        {
            var workdayButtons = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 20, 0, 0),
                HeightRequest = 180
            };

            BtnStartWorkday = CreateWorkdayAction("StartWorkdayIsVisible", "button_start_working100.png", "StartWorkdayCommand", "TimeRecordPanel_StartWorkday");
            workdayButtons.Children.Add(BtnStartWorkday);

            BtnResumeWorkday = CreateWorkdayAction("ResumeWorkdayIsVisible", "button_restart100.png", "ResumeWorkdayCommand", "TimeRecordPanel_ResumeWorkday");
            workdayButtons.Children.Add(BtnResumeWorkday);

            BtnPauseWorkday = CreateWorkdayAction("PauseWorkdayIsVisible", "button_pause100.png", "PauseWorkdayCommand", "TimeRecordPanel_PauseWorkday");
            workdayButtons.Children.Add(BtnPauseWorkday);

            BtnEndWorkday = CreateWorkdayAction("EndWorkdayIsVisible", "button_end_working100.png", "EndWorkdayCommand", "TimeRecordPanel_EndWorkday");
            workdayButtons.Children.Add(BtnEndWorkday);

            return workdayButtons;
        }

        /// <summary>
        /// The visibility binding sits on the column, not the button, so the image button and its
        /// caption hide and show together. The caption is translated once here rather than bound.
        /// visibilityPath and commandPath must match view model member names exactly, since a
        /// binding to a missing property fails without an exception.
        /// </summary>
        private static StackLayout CreateWorkdayAction(string visibilityPath, string imageSource, string commandPath, string textKey)
        {
            var action = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                WidthRequest = 180,
                HeightRequest = 160
            };
            // TwoWay writes a visibility change on the column back to the view model flag.
            action.SetBinding(VisualElement.IsVisibleProperty, new Binding(visibilityPath, BindingMode.TwoWay));

            var button = new ChronosButton
            {
                ImageSource = imageSource,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 100,
                BackgroundColor = Color.Transparent
            };
            button.SetBinding(Button.CommandProperty, new Binding(commandPath));
            action.Children.Add(button);

            var label = new ChronosLabel
            {
                Text = Translate(textKey),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            label.SetValue(ChronosLabel.FontStyleProperty, EFontStyle.Regular);
            action.Children.Add(label);

            return action;
        }

        /// <summary>
        /// Also stores the result in pauseLayout. An AbsoluteLayout holds two full-size children:
        /// the scrollable pause reason rows and the overlay dialog. The overlay is added second, so
        /// it draws over the options when OverlayIsVisible is true. The reasons are laid out in
        /// rows of two, two and one, followed by a back button bound to CancelCommand.
        /// </summary>
        private StackLayout CreatePauseLayout()
        {
            pauseLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };
            pauseLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("PauseLayoutIsVisible"));

            var pauseContainer = new AbsoluteLayout();
            // A dynamic resource, so the background follows later changes to the "backgroundColor"
            // entry in the resource dictionaries, unlike the fixed colours used elsewhere.
            pauseContainer.SetDynamicResource(VisualElement.BackgroundColorProperty, "backgroundColor");

            var optionsLayout = new StackLayout();

            // All five buttons are bound to the same PauseReasonCommand. Only their
            // CommandParameter differs, so the command receives the chosen EPauseReason value and
            // tells the reasons apart from it.
            BtnBreakfast = CreatePauseOptionButton("breakfast.png", EPauseReason.Breakfast);
            BtnLunch = CreatePauseOptionButton("lunch.png", EPauseReason.Lunch);
            BtnDoctor = CreatePauseOptionButton("doctor.png", EPauseReason.Doctor);
            BtnPersonal = CreatePauseOptionButton("personal.png", EPauseReason.Personal);
            BtnOther = CreatePauseOptionButton("other.png", EPauseReason.Other);

            var firstRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center
            };
            firstRow.Children.Add(CreatePauseOption(BtnBreakfast, "PauseOptions_Breakfast"));
            firstRow.Children.Add(CreatePauseOption(BtnLunch, "PauseOptions_Lunch"));
            optionsLayout.Children.Add(firstRow);

            var secondRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 30, 0, 0)
            };
            secondRow.Children.Add(CreatePauseOption(BtnDoctor, "PauseOptions_Doctor"));
            secondRow.Children.Add(CreatePauseOption(BtnPersonal, "PauseOptions_Personal"));
            optionsLayout.Children.Add(secondRow);

            var thirdRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 30, 0, 0)
            };
            thirdRow.Children.Add(CreatePauseOption(BtnOther, "PauseOptions_Other"));
            optionsLayout.Children.Add(thirdRow);

            var backLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(30)
            };
            var backButton = new ChronosButtonOk
            {
                Text = Translate("TimeRecordMoreInfo_Back"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(20, 10, 20, 10)
            };
            backButton.SetBinding(Button.CommandProperty, new Binding("CancelCommand"));
            backLayout.Children.Add(backButton);
            optionsLayout.Children.Add(backLayout);

            // The options scroll inside the AbsoluteLayout, so all three rows and the back button
            // stay reachable on short screens.
            var optionsScroll = new ScrollView { Content = optionsLayout };
            FillParent(optionsScroll, new Rectangle(0, 0, 1, 1));
            pauseContainer.Children.Add(optionsScroll);

            pauseContainer.Children.Add(CreateOverlay());

            pauseLayout.Children.Add(pauseContainer);
            return pauseLayout;
        }

        /// <summary>
        /// The EPauseReason is stored as the CommandParameter when the button is created, and the
        /// command is bound afterwards by path against the inherited binding context.
        /// </summary>
        private static Button CreatePauseOptionButton(string imageSource, EPauseReason reason)
        {
            var button = new Button
            {
                ImageSource = imageSource,
                CommandParameter = reason,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent
            };
            button.SetBinding(Button.CommandProperty, new Binding("PauseReasonCommand"));
            return button;
        }

        /// <summary>
        /// Places the given button above a translated caption. The 30-unit padding on every side
        /// spaces the options apart within each row.
        /// </summary>
        private static StackLayout CreatePauseOption(Button button, string textKey)
        {
            var option = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(30)
            };
            option.Children.Add(button);
            option.Children.Add(new Label
            {
                Text = Translate(textKey),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            });
            return option;
        }

        /// <summary>
        /// Also stores the result in overlay. The colour #C0808080 is ARGB hex: grey with alpha
        /// 0xC0, which is 192 of 255, or about 75 percent opaque, so the reason buttons remain
        /// faintly visible behind it. On top sits a 300-wide dialog near the top, with a header, a
        /// description editor, and Cancel and Ok buttons bound to ExtraInfoCancelledCommand and
        /// ExtraInfoOkCommand.
        /// </summary>
        private ContentView CreateOverlay()
        {
            overlay = new ContentView
            {
                BackgroundColor = Color.FromHex("#C0808080"),
                Padding = new Thickness(10, 5)
            };
            // With AbsoluteLayoutFlags.All, an x of 0.5 with a width of 1 places the view at
            // (parentWidth - childWidth) * 0.5, which is 0. So these bounds cover the container
            // exactly as (0, 0, 1, 1) would.
            FillParent(overlay, new Rectangle(0.5, 0.5, 1, 1));
            // TwoWay lets a visibility change on the overlay flow back into OverlayIsVisible.
            overlay.SetBinding(VisualElement.IsVisibleProperty, new Binding("OverlayIsVisible", BindingMode.TwoWay));

            var dialog = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                WidthRequest = 300,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 20, 0, 20)
            };
            // The dialog and the editor below both take the themed "backgroundColor" resource, so
            // they match the page background beneath the grey overlay.
            dialog.SetDynamicResource(VisualElement.BackgroundColorProperty, "backgroundColor");

            var headerLayout = new StackLayout
            {
                Padding = new Thickness(10, 3, 10, 3),
                BackgroundColor = RentariaColors.Orange,
                HorizontalOptions = LayoutOptions.Fill
            };
            var headerLabel = new ChronosLabel
            {
                FontSize = 18,
                TextColor = Color.White,
                Text = Translate("PauseOptions_Description")
            };
            headerLabel.SetValue(ChronosLabel.FontStyleProperty, EFontStyle.Semibold);
            headerLayout.Children.Add(headerLabel);
            dialog.Children.Add(headerLayout);

            EntryDescription = new ChronosEditor
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 250,
                HeightRequest = 80
            };
            // Editor.Text binds TwoWay by default in Xamarin.Forms, so typed text is written into
            // DescriptionText before the Ok or Cancel command runs.
            EntryDescription.SetBinding(Editor.TextProperty, new Binding("DescriptionText"));
            EntryDescription.SetDynamicResource(VisualElement.BackgroundColorProperty, "backgroundColor");
            dialog.Children.Add(EntryDescription);

            var buttonsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 0, 10)
            };

            // FontStyle is set directly as a property here, while the labels above set
            // ChronosLabel.FontStyleProperty through SetValue.
            var cancelButton = new ChronosButton
            {
                BackgroundColor = RentariaColors.DarkGray,
                TextColor = RentariaColors.ButtonText,
                Text = Translate("Alert_Cancel"),
                FontStyle = EFontStyle.Semibold,
                WidthRequest = 100
            };
            cancelButton.SetBinding(Button.CommandProperty, new Binding("ExtraInfoCancelledCommand"));
            buttonsLayout.Children.Add(cancelButton);

            var okButton = new ChronosButton
            {
                BackgroundColor = RentariaColors.Orange,
                TextColor = RentariaColors.ButtonText,
                Text = Translate("Alert_Ok"),
                FontStyle = EFontStyle.Semibold,
                WidthRequest = 100
            };
            okButton.SetBinding(Button.CommandProperty, new Binding("ExtraInfoOkCommand"));
            buttonsLayout.Children.Add(okButton);

            dialog.Children.Add(buttonsLayout);
            overlay.Content = dialog;
            return overlay;
        }

        /// <summary>
        /// Static and field-free: none of its controls are kept on the page, so the view model
        /// reaches them only through the bindings. The visibility path
        /// StackHolydaysAndWorkLeavesIsVisible is spelled as it is bound and must match the view
        /// model member exactly.
        /// </summary>
        private static StackLayout CreateHolidaysAndWorkLeavesPanel()
        {
            var panel = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };
            FillParent(panel, new Rectangle(0, 0, 1, 1));
            panel.SetBinding(VisualElement.IsVisibleProperty, new Binding("StackHolydaysAndWorkLeavesIsVisible"));

            var content = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0)
            };

            var headerLayout = new StackLayout
            {
                Padding = new Thickness(0, 40),
                BackgroundColor = RentariaColors.Orange
            };

            var titleLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 30,
                TextColor = Color.White
            };
            // The title and the description both come from the view model, so one panel serves
            // both the holiday case and the work leave case.
            titleLabel.SetBinding(Label.TextProperty, new Binding("HolidayOrWorkleaveText"));
            headerLayout.Children.Add(titleLabel);

            var descriptionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 18,
                TextColor = Color.White,
                Padding = new Thickness(10)
            };
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("HolidayOrWorkleaveDescription"));
            headerLayout.Children.Add(descriptionLabel);

            content.Children.Add(headerLayout);

            var actionsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(0, 40, 0, 0),
                Spacing = 50
            };

            // Both the image Source and the command are bound, so the view model supplies the icon
            // and the action for the current holiday or work leave. A 60 by 60 size with
            // CornerRadius 30 draws the button as a circle.
            var manageButton = new ImageButton
            {
                BackgroundColor = Color.Orange,
                HeightRequest = 60,
                WidthRequest = 60,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                CornerRadius = 30,
                Padding = new Thickness(10)
            };
            manageButton.SetBinding(ImageButton.SourceProperty, new Binding("HolidayOrWorkleaveSource"));
            manageButton.SetBinding(ImageButton.CommandProperty, new Binding("ManageHolidayOrWorkleaveCommand"));
            actionsLayout.Children.Add(manageButton);

            // The image is fixed and only visibility and the command are bound. When
            // EndWorkleaveButtonIsVisible is false, the 50-unit spacing leaves the manage button
            // alone in the centre.
            var endWorkleaveButton = new ImageButton
            {
                BackgroundColor = Color.Transparent,
                Source = "button_end_working100.png",
                HeightRequest = 60,
                WidthRequest = 60,
                HorizontalOptions = LayoutOptions.Center,
                CornerRadius = 30,
                VerticalOptions = LayoutOptions.Start
            };
            endWorkleaveButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("EndWorkleaveButtonIsVisible"));
            endWorkleaveButton.SetBinding(ImageButton.CommandProperty, new Binding("EndWorkleaveCommand"));
            actionsLayout.Children.Add(endWorkleaveButton);

            content.Children.Add(actionsLayout);

            var explanationLabel = new ChronosLabel
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 14
            };
            explanationLabel.SetBinding(Label.TextProperty, new Binding("HolidayWorkleaveExplanation"));
            content.Children.Add(explanationLabel);

            panel.Children.Add(content);
            return panel;
        }

        /// <summary>
        /// Added last to the root layout, so when StackEntryNoteIsVisible is true it covers both
        /// other panels. Its background, #80000000, is black with alpha 0x80, which is 128 of 255,
        /// or about half opacity, dimming everything beneath. The 20 and 50 padding keeps the note
        /// frame away from the page edges.
        /// </summary>
        private StackLayout CreateEntryNotePanel()
        {
            var panel = new StackLayout
            {
                BackgroundColor = Color.FromHex("#80000000"),
                Padding = new Thickness(20, 50, 20, 50)
            };
            FillParent(panel, new Rectangle(0, 0, 1, 1));
            panel.SetBinding(VisualElement.IsVisibleProperty, new Binding("StackEntryNoteIsVisible"));

            var frame = new Frame
            {
                CornerRadius = 5,
                BorderColor = Color.Gray,
                Padding = new Thickness(10),
                HasShadow = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var frameContent = new StackLayout();

            EntryNote = new ChronosEntry
            {
                Placeholder = Translate("WorkLeavesRequestEditPage_NotesToApprovers"),
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Entry.Text binds TwoWay by default, so the typed note is already in
            // EntryWorkleaveNoteText when AcceptNoteWorkleaveCommand or CancelNoteWorkleaveCommand
            // runs.
            EntryNote.SetBinding(Entry.TextProperty, new Binding("EntryWorkleaveNoteText"));
            frameContent.Children.Add(EntryNote);

            // The buttons row is added under the entry inside the same frame, and FillAndExpand on
            // each button splits the row width evenly between Cancel and Ok.
            var buttonsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                MinimumHeightRequest = 40,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent,
                Spacing = 10,
                Margin = new Thickness(10)
            };

            var cancelButton = new ChronosButtonCancel
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            cancelButton.SetBinding(Button.CommandProperty, new Binding("CancelNoteWorkleaveCommand"));
            buttonsLayout.Children.Add(cancelButton);

            var okButton = new ChronosButtonOk
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            okButton.SetBinding(Button.CommandProperty, new Binding("AcceptNoteWorkleaveCommand"));
            buttonsLayout.Children.Add(okButton);

            frameContent.Children.Add(buttonsLayout);
            frame.Content = frameContent;
            panel.Children.Add(frame);

            return panel;
        }

    }
}
