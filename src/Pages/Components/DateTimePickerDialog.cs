/*
 * Modal page that asks the user for a new date and time through a DateTimeEntry, with Cancel and
 * OK buttons. OK copies the entry's value into DateTimeSelected, raises DateChangedAccepted and
 * pops the modal page. Cancel raises DateChangeCancelled and pops without touching
 * DateTimeSelected. Both handlers call PopModalAsync, so the page must be pushed modally, and
 * callers should subscribe before showing it.
 */
using System;
using RalleLia.Resources;
using RalleLia.Styles;
using Xamarin.Forms;

namespace RalleLia.Pages.Components
{
    public class DateTimePickerDialog : ContentPage
    {
        private DateTimeEntry _dateTimeEntry;

        /// <summary>
        /// Holds default(DateTime) until OK is tapped, so read it from a DateChangedAccepted
        /// handler or later.
        /// </summary>
        public DateTime DateTimeSelected { get; private set; }

        public event EventHandler DateChangedAccepted;
        public event EventHandler DateChangeCancelled;

        /// <summary>
        /// With a null initialDate the entry keeps the pickers' own starting values. Otherwise,
        /// both date and time are preset.
        /// </summary>
        public DateTimePickerDialog(DateTime? initialDate)
        {
            var labelTitle = new ChronosLabel() { Text = AppResources.SelectNewDateDialog_Title, FontSize = 18, FontStyle = EFontStyle.Bold };
            var labelText = new ChronosLabel() { Text = AppResources.SelectNewDateDialog_Text, FontSize = 16, Margin = new Thickness(0, 10, 0, 0) };

            _dateTimeEntry = new DateTimeEntry() { Margin = new Thickness(0, 10, 0, 0) };
            _dateTimeEntry.SetControlsBackgroundColor(Color.White);
            _dateTimeEntry.SetTextColor(Color.Black);

            if (initialDate.HasValue)
            {
                _dateTimeEntry.SetDefaultDateAndTime(Convert.ToDateTime(initialDate));
            }

            var buttonCancel = new ChronosButton() { BackgroundColor = RentariaColors.DarkGray, TextColor = RentariaColors.WhiteText, Text = AppResources.Cancel, HorizontalOptions = LayoutOptions.FillAndExpand };
            buttonCancel.Clicked += CancelButton_Clicked;
            var buttonOk = new ChronosButton() { BackgroundColor = RentariaColors.OrangeButton, TextColor = RentariaColors.WhiteText, Text = AppResources.Ok, Margin = new Thickness(10, 0, 0, 0), HorizontalOptions = LayoutOptions.FillAndExpand };
            buttonOk.Clicked += OkButton_Clicked;

            var stackButtons = new StackLayout() { Children = { buttonCancel, buttonOk }, Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand, Margin = new Thickness(0, 10, 0, 0) };

            var stackPrincipal = new StackLayout()
            {
                Children = { labelTitle, labelText, _dateTimeEntry, stackButtons },
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(20, 20, 20, 20)
            };

            // The inner card and the page take their colors from separate dynamic resources, so
            // the card can contrast with the dialog background set at the end of the constructor.
            stackPrincipal.SetDynamicResource(StackLayout.BackgroundColorProperty, "backgroundColor");

            StackLayout stackContent = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                Children = { stackPrincipal }
            };

            this.Content = stackContent;

            this.SetDynamicResource(ContentPage.BackgroundColorProperty, "DialogBackgroundColor");
        }

        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            if (this.DateChangeCancelled != null)
            {
                // Both events are raised with null EventArgs, so handlers must not read e.
                this.DateChangeCancelled(this, null);
            }
            Navigation.PopModalAsync();
        }

        private void OkButton_Clicked(object sender, EventArgs e)
        {
            // The value is stored before the event fires, so handlers can already read
            // DateTimeSelected.
            this.DateTimeSelected = this._dateTimeEntry.GetDate();
            if (this.DateChangedAccepted != null)
            {
                this.DateChangedAccepted(this, null);
            }
            Navigation.PopModalAsync();
        }
    }
}
