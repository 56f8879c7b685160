/*
 * Presents a modal page where the user picks a date and time through a DateTimeEntry and then
 * confirms or cancels. Both buttons raise their event with null arguments before popping the
 * modal, so handlers run while the page is still on the modal stack. A caller listening to
 * DateChangedAccepted reads DateTimeSelected, which is set only when OK is pressed.
 */
using System;
using RalleLia.Resources;
using RalleLia.Styles;
using Xamarin.Forms;

namespace RalleLia.Components
{
    public class DateTimePickerDialog : ContentPage
    {
        DateTimeEntry _dateTimeEntry;
        /// <summary>
        /// Keeps its default value until OK is pressed; cancelling leaves it unchanged.
        /// </summary>
        public DateTime DateTimeSelected { get; private set; }
        public event EventHandler DateChangedAccepted;
        public event EventHandler DateChangeCancelled;
        public DateTimePickerDialog(DateTime? initialDate)
        {
            ChronosLabel title = new ChronosLabel { Text = AppResources.SelectNewDateDialog_Title, FontSize = 18, FontStyle = EFontStyle.Bold };
            ChronosLabel smallMessage = new ChronosLabel { Text = AppResources.SelectNewDateDialog_Text, FontSize = 16, Margin = new Thickness(0, 10, 0, 0) };
            _dateTimeEntry = new DateTimeEntry { Margin = new Thickness(0, 10, 0, 0) };

            // Without an initial date the entry keeps whatever values its pickers start with.
            if (initialDate.HasValue)
            {
                _dateTimeEntry.SetDefaultDateAndTime(initialDate.Value);
            }

            ChronosButtonCancel cancelBtn = new ChronosButtonCancel { Text = AppResources.Cancel, HorizontalOptions = LayoutOptions.FillAndExpand };
            cancelBtn.Clicked += CancelButton_Clicked;

            ChronosButtonOk confirmBtn = new ChronosButtonOk { Text = AppResources.Ok, Margin = new Thickness(10, 0, 0, 0), HorizontalOptions = LayoutOptions.FillAndExpand };
            confirmBtn.Clicked += OkButton_Clicked;

            StackLayout buttonsLayout = new StackLayout { Children = { cancelBtn, confirmBtn }, Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand, Margin = new Thickness(0, 10, 0, 0) };
            // Each nested layer gets the same light and dark theme colors, so no layer shows a
            // different background when the app theme changes.
            buttonsLayout.SetAppThemeColor(BackgroundColorProperty, RentariaColors.BackgroundLight, RentariaColors.BackgroundDark);

            StackLayout contentStack = new StackLayout { Children = { title, smallMessage, _dateTimeEntry, buttonsLayout }, HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.CenterAndExpand };
            contentStack.SetAppThemeColor(BackgroundColorProperty, RentariaColors.BackgroundLight, RentariaColors.BackgroundDark);

            Frame mainFrame = new Frame { Content = contentStack, BorderColor = Color.Orange, CornerRadius = 10 };
            mainFrame.SetAppThemeColor(BackgroundColorProperty, RentariaColors.BackgroundLight, RentariaColors.BackgroundDark);
            
            var mainLayout = new StackLayout { Children = { mainFrame }, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand };
            mainLayout.SetAppThemeColor(BackgroundColorProperty, RentariaColors.BackgroundLight, RentariaColors.BackgroundDark);

            Content = mainLayout;

            Padding = new Thickness(5, 0, 5, 0);
            this.SetAppThemeColor(BackgroundColorProperty, RentariaColors.BackgroundLight, RentariaColors.BackgroundDark);
        }

        void CancelButton_Clicked(object sender, EventArgs e)
        {
            DateChangeCancelled?.Invoke(this, null);
            Navigation.PopModalAsync();
        }

        void OkButton_Clicked(object sender, EventArgs e)
        {
            // The value is stored before the event fires so that handlers can read it.
            DateTimeSelected = _dateTimeEntry.GetDate();
            DateChangedAccepted?.Invoke(this, null);
            Navigation.PopModalAsync();            
        }
    }
}
