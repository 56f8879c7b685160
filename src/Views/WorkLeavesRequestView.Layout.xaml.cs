/*
 * Builds a request form in code and binds its header, type picker, dates, duration, notes list and
 * note-to-approvers overlay to a new WorkLeavesRequestViewModel. It also forwards the Appearing
 * and Disappearing events to the view model's commands.
 */
using RalleLia.Behaviors;
using RalleLia.Components;
using RalleLia.i18n;
using RalleLia.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class WorkLeavesRequestView : ContentPage
    {
        private ChronosPicker PickerWorkLeavesType;
        private StackLayout StackToHide;
        private ChronosEntry EntryName;
        private StackLayout StackWorkLeavesRequestNotes;
        private StackLayout WorkLeavesRequestNotesList;
        private ChronosEntry EntryNote;

        public WorkLeavesRequestView()
        {
            InitializeComponent();

            // Set after InitializeComponent; the path bindings created there resolve once this
            // context is in place.
            BindingContext = new WorkLeavesRequestViewModel();
        }

        private void SendToTeams(object sender, EventArgs e)
        {

        }

        private static string Translate(string key)
        {
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }

        private void InitializeComponent()
        {
            SetBinding(TitleProperty, new Binding("Title"));

            var appearingBehavior = new EventToCommandBehavior();
            appearingBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "Appearing");
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("OnAppearingCommand"));
            Behaviors.Add(appearingBehavior);

            var disappearingBehavior = new EventToCommandBehavior();
            disappearingBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "Disappearing");
            disappearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("OnDisappearingCommand"));
            Behaviors.Add(disappearingBehavior);

            var rootLayout = new AbsoluteLayout();

            // Main content
            var mainStack = new StackLayout();
            AbsoluteLayout.SetLayoutBounds(mainStack, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(mainStack, AbsoluteLayoutFlags.All);
            mainStack.SetBinding(IsEnabledProperty, new Binding("MainStackLayoutIsEnabled"));

            var scrollView = new ScrollView
            {
                Margin = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var scrollContent = new StackLayout();

            // Employee selection
            var usersStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(20)
            };
            usersStack.SetBinding(IsVisibleProperty, new Binding("UsersIsVisible"));

            var employeeLabel = new ChronosLabel
            {
                WidthRequest = 130,
                Text = Translate("WorkdayEditPage_Employee"),
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 12
            };
            usersStack.Children.Add(employeeLabel);

            var usersPicker = new ChronosPicker
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 12
            };
            usersPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("UserItems", BindingMode.TwoWay));
            usersPicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedUser", BindingMode.TwoWay));
            usersStack.Children.Add(usersPicker);

            scrollContent.Children.Add(usersStack);

            // Request header
            var headerStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start
            };
            Application.Current.Resources.TryGetValue("toNegativeBoolean", out var toNegativeBoolean);
            headerStack.SetBinding(IsVisibleProperty, new Binding("UsersIsVisible")
            {
                Converter = (IValueConverter)toNegativeBoolean
            });

            var descriptionStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(20, 15, 20, 5)
            };
            var descriptionLabel = new ChronosLabel
            {
                FontSize = 15
            };
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("DescriptionText"));
            descriptionLabel.SetValue(ChronosLabel.FontStyleProperty, EFontStyle.Bold);
            descriptionStack.Children.Add(descriptionLabel);
            headerStack.Children.Add(descriptionStack);

            var statusStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(20, 0, 20, 5)
            };
            statusStack.SetBinding(IsVisibleProperty, new Binding("StatusIsVisible"));

            var statusTextLabel = new ChronosLabel
            {
                Text = Translate("WorkLeavesRequestEditPage_StatusText"),
                FontSize = 12
            };
            statusTextLabel.SetValue(ChronosLabel.FontStyleProperty, EFontStyle.Semibold);
            statusStack.Children.Add(statusTextLabel);

            var statusDescriptionLabel = new ChronosLabel
            {
                FontSize = 12
            };
            statusDescriptionLabel.SetBinding(Label.TextProperty, new Binding("StatusDescription"));
            statusDescriptionLabel.SetBinding(Label.TextColorProperty, new Binding("StatusColor"));
            statusDescriptionLabel.SetValue(ChronosLabel.FontStyleProperty, EFontStyle.Semibold);
            statusStack.Children.Add(statusDescriptionLabel);
            headerStack.Children.Add(statusStack);

            var typeStack = new StackLayout
            {
                Padding = new Thickness(20, 5, 20, 5)
            };
            typeStack.Children.Add(new Label
            {
                Text = Translate("WorkLeavesRequestEditPage_WorkLeaveType"),
                FontSize = 12
            });

            PickerWorkLeavesType = new ChronosPicker
            {
                ItemDisplayBinding = new Binding("Name"),
                FontSize = 14
            };
            PickerWorkLeavesType.SetBinding(Picker.ItemsSourceProperty, new Binding("PickerWorkLeavesTypeItemsSource"));
            PickerWorkLeavesType.SetBinding(Picker.SelectedItemProperty, new Binding("PickerWorkLeavesTypeSelectedItem"));
            PickerWorkLeavesType.SetBinding(IsEnabledProperty, new Binding("PickerWorkLeavesTypeIsEnabled"));
            typeStack.Children.Add(PickerWorkLeavesType);

            var typeExplanationLabel = new Label
            {
                Text = Translate("WorkLeavesRequestEditPage_WorkLeaveTypeExplanation"),
                FontSize = 10
            };
            typeExplanationLabel.SetBinding(IsVisibleProperty, new Binding("HelpForTypeIsVisible"));
            typeStack.Children.Add(typeExplanationLabel);
            headerStack.Children.Add(typeStack);

            scrollContent.Children.Add(headerStack);

            // Request details
            StackToHide = new StackLayout
            {
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            StackToHide.SetBinding(IsVisibleProperty, new Binding("StackToHideIsVisible"));

            var nameStack = new StackLayout
            {
                Padding = new Thickness(20, 5, 20, 0)
            };
            nameStack.Children.Add(new Label
            {
                Text = Translate("WorkLeavesRequestEditPage_Name"),
                FontSize = 12
            });
            EntryName = new ChronosEntry
            {
                FontSize = 14
            };
            EntryName.SetBinding(Entry.TextProperty, new Binding("EntryNameText"));
            nameStack.Children.Add(EntryName);
            StackToHide.Children.Add(nameStack);

            var helpStack = new StackLayout
            {
                Padding = new Thickness(20, 0, 20, 5)
            };
            var helpIsPaidLabel = new Label
            {
                FontSize = 10
            };
            helpIsPaidLabel.SetBinding(Label.TextProperty, new Binding("HelpIsPaidText"));
            helpStack.Children.Add(helpIsPaidLabel);
            var helpTypeLabel = new Label
            {
                FontSize = 10
            };
            helpTypeLabel.SetBinding(Label.TextProperty, new Binding("HelpTypeText"));
            helpStack.Children.Add(helpTypeLabel);
            StackToHide.Children.Add(helpStack);

            var datesGrid = new Grid
            {
                Padding = new Thickness(20, 0)
            };
            datesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            datesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            datesGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            datesGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            datesGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            datesGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var startLabel = new Label
            {
                Text = Translate("WorkLeavesRequestEditPage_WorkLeaveStart"),
                FontSize = 12,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetColumn(startLabel, 0);
            Grid.SetRow(startLabel, 0);
            datesGrid.Children.Add(startLabel);

            var startStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetColumn(startStack, 0);
            Grid.SetRow(startStack, 1);
            var startDatePicker = new ChronosDatePicker
            {
                FontSize = 12
            };
            startDatePicker.SetBinding(DatePicker.DateProperty, new Binding("WorkLeaveDateStart", BindingMode.TwoWay));
            startStack.Children.Add(startDatePicker);
            var startTimePicker = new FenviDorPicker
            {
                FontSize = 12
            };
            startTimePicker.SetBinding(TimePicker.TimeProperty, new Binding("WorkLeaveTimeStart"));
            startTimePicker.SetBinding(IsVisibleProperty, new Binding("WorkLeaveTimeStartIsVisible"));
            startStack.Children.Add(startTimePicker);
            datesGrid.Children.Add(startStack);

            var endLabel = new Label
            {
                Text = Translate("WorkLeavesRequestEditPage_WorkLeaveEnd"),
                FontSize = 12,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetColumn(endLabel, 0);
            Grid.SetRow(endLabel, 2);
            datesGrid.Children.Add(endLabel);

            var endStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetColumn(endStack, 0);
            Grid.SetRow(endStack, 3);
            endStack.SetBinding(IsEnabledProperty, new Binding("DateTimeEndIsEnabled"));
            var endDatePicker = new ChronosDatePicker
            {
                FontSize = 12
            };
            endDatePicker.SetBinding(DatePicker.DateProperty, new Binding("WorkLeaveDateEnd", BindingMode.TwoWay));
            endDatePicker.SetBinding(DatePicker.MinimumDateProperty, new Binding("WorkLeaveDateStart"));
            endStack.Children.Add(endDatePicker);
            var endTimePicker = new FenviDorPicker
            {
                FontSize = 12
            };
            endTimePicker.SetBinding(TimePicker.TimeProperty, new Binding("WorkLeaveTimeEnd"));
            endTimePicker.SetBinding(IsVisibleProperty, new Binding("WorkLeaveTimeEndIsVisible"));
            endStack.Children.Add(endTimePicker);
            datesGrid.Children.Add(endStack);

            var durationStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Padding = new Thickness(20, 0)
            };
            Grid.SetColumn(durationStack, 1);
            Grid.SetRowSpan(durationStack, 4);
            Grid.SetRow(durationStack, 0);
            durationStack.Children.Add(new Label
            {
                Text = Translate("WorkLeavesRequestEditPage_Duration"),
                FontSize = 12
            });
            var durationLabel = new ChronosLabel
            {
                FontSize = 12
            };
            durationLabel.SetBinding(Label.TextProperty, new Binding("WorkLeaveDuration"));
            durationStack.Children.Add(durationLabel);
            datesGrid.Children.Add(durationStack);

            StackToHide.Children.Add(datesGrid);

            // Notes
            var notesBlock = new ChronosBlock
            {
                Text = Translate("WorkLeavesRequestEditPage_Notes"),
                BackgroundColor = Color.Orange,
                Margin = new Thickness(0, 10),
                Padding = new Thickness(10)
            };
            notesBlock.SetBinding(IsVisibleProperty, new Binding("StackWorkLeavesRequestNotesIsVisible"));
            StackToHide.Children.Add(notesBlock);

            StackWorkLeavesRequestNotes = new StackLayout
            {
                Margin = new Thickness(10, 0, 10, 30),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            WorkLeavesRequestNotesList = new StackLayout();
            WorkLeavesRequestNotesList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("WorkLeavesRequestNotesListItemsSource"));
            WorkLeavesRequestNotesList.SetBinding(IsVisibleProperty, new Binding("StackWorkLeavesRequestNotesIsVisible"));
            BindableLayout.SetItemTemplate(WorkLeavesRequestNotesList, CreateWorkLeavesRequestNoteTemplate());
            StackWorkLeavesRequestNotes.Children.Add(WorkLeavesRequestNotesList);
            StackToHide.Children.Add(StackWorkLeavesRequestNotes);

            scrollContent.Children.Add(StackToHide);

            scrollView.Content = scrollContent;
            mainStack.Children.Add(scrollView);
            rootLayout.Children.Add(mainStack);

            // Note to approvers overlay
            var noteOverlay = new StackLayout
            {
                BackgroundColor = new Color(0, 0, 0, 0.501960813999176),
                Padding = new Thickness(20, 50, 20, 50)
            };
            AbsoluteLayout.SetLayoutBounds(noteOverlay, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(noteOverlay, AbsoluteLayoutFlags.All);
            noteOverlay.SetBinding(IsVisibleProperty, new Binding("StackEntryNoteIsVisible"));

            var noteFrame = new Frame
            {
                CornerRadius = 5,
                BorderColor = Color.Gray,
                Padding = new Thickness(10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var noteContent = new StackLayout();

            EntryNote = new ChronosEntry
            {
                Placeholder = Translate("WorkLeavesRequestEditPage_NotesToApprovers"),
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            EntryNote.SetBinding(Entry.TextProperty, new Binding("EntryNoteText"));
            noteContent.Children.Add(EntryNote);

            var buttonsStack = new StackLayout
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
            cancelButton.SetBinding(Button.CommandProperty, new Binding("CancelCommand"));
            buttonsStack.Children.Add(cancelButton);

            var okButton = new ChronosButtonOk
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            okButton.SetBinding(Button.CommandProperty, new Binding("AcceptCommand"));
            buttonsStack.Children.Add(okButton);

            noteContent.Children.Add(buttonsStack);
            noteFrame.Content = noteContent;
            noteOverlay.Children.Add(noteFrame);
            rootLayout.Children.Add(noteOverlay);

            Content = rootLayout;
        }
    }
}
