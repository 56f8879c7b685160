/*
 * Lets the user enter one pause for a workday: a start and end date-time, and a reason from a
 * fixed picker, with a free-text description shown only for the fifth reason. The OK toolbar item
 * checks that both date entries yield dates, then raises PauseAddedEvent and pops the page. The
 * subscriber then reads the values back through GetStartDate, GetEndDate, GetReason and
 * GetDescription. CleanFields and SetDefaultDate let one instance be reused for several pauses.
 */
using RalleLia.ChronosApi.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#pragma warning disable CS0618 // Ignore obsolete Xamarin.Forms items
namespace RalleLia.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddWorkdayAddPausePage : ContentPage
    {
        /// <summary>
        /// Raised with null event args once both dates parse. It carries no data itself, so
        /// handlers must query the getters before the page is cleaned for reuse.
        /// </summary>
        public event EventHandler PauseAddedEvent;

        public AddWorkdayAddPausePage()
        {
            InitializeComponent();

            InitializeToolBar();

            LoadPauseReasons();

            // By default, first option
            PickerPauseReason.SelectedIndex = 0;

            // Subscribed only after the initial selection, so setting index 0 above does not run
            // the handler.
            PickerPauseReason.SelectedIndexChanged += PickerPauseReason_SelectedIndexChanged;
        }

        public void SetDefaultDate(DateTime defaultDateTime)
        {
            StartDateTimeEntry.SetDefaultDate(defaultDateTime);
            EndDateTimeEntry.SetDefaultDate(defaultDateTime);
        }

        private void PickerPauseReason_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 4 is Other, the fifth item added by LoadPauseReasons. Choosing any other
            // reason clears the typed description and hides its field.
            if (PickerPauseReason.SelectedIndex == 4)
            {
                StackOtherDescription.IsVisible = true;
            }
            else
            {
                EntryDescription.Text = "";

                StackOtherDescription.IsVisible = false;
            }
        }

        public void CleanFields()
        {
            EntryDescription.Text = "";
            PickerPauseReason.SelectedIndex = 0;

            StartDateTimeEntry.CleanFields();
            EndDateTimeEntry.CleanFields();

        }

        /// <summary>
        /// The order of these items defines the index mapping used by GetReason and by the index 4
        /// checks. Adding or reordering reasons needs matching changes there.
        /// </summary>
        private void LoadPauseReasons()
        {
            PickerPauseReason.Items.Add(EPauseReason.Breakfast.ToFriendlyString());
            PickerPauseReason.Items.Add(EPauseReason.Lunch.ToFriendlyString());
            PickerPauseReason.Items.Add(EPauseReason.Doctor.ToFriendlyString());
            PickerPauseReason.Items.Add(EPauseReason.Personal.ToFriendlyString());
            PickerPauseReason.Items.Add(EPauseReason.Other.ToFriendlyString());
        }

        private void InitializeToolBar()
        {
            var item = new ToolbarItem(AppResources.Ok, "", SelectPauseInformation);
            this.ToolbarItems.Add(item);
        }

        private async void SelectPauseInformation()
        {
            // GetDate is called only to see whether it throws. The values are discarded, and the
            // subscriber reads them again through the getters.
            try
            {
                var start = StartDateTimeEntry.GetDate();
                var end = EndDateTimeEntry.GetDate();

            }catch
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.AddWorkday_ErrorWrongDates, AppResources.Alert_Ok);
                return;
            }

            PauseAddedEvent?.Invoke(this, null);

            this.Navigation.PopAsync();
        }

        public DateTime GetStartDate()
        {
            return StartDateTimeEntry.GetDate();
        }

        public DateTime GetEndDate()
        {
            return EndDateTimeEntry.GetDate();
        }

        public EPauseReason GetReason()
        {
            switch(PickerPauseReason.SelectedIndex)
            {
                case 0:
                    return EPauseReason.Breakfast;
                case 1:
                    return EPauseReason.Lunch;
                case 2:
                    return EPauseReason.Doctor;
                case 3:
                    return EPauseReason.Personal;
                case 4:
                    return EPauseReason.Other;

                default:
                    // Thrown for any index outside the five loaded reasons, such as -1 when
                    // nothing is selected.
                    throw new InvalidOperationException();
            }
        }
        public string GetDescription()
        {
            if(PickerPauseReason.SelectedIndex == 4)
            {
                return EntryDescription.Text;
            }
            else
            {
                return "";
            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView(nameof(AddWorkdayAddPausePage), "root");
        }
    }
}
#pragma warning restore CS0618 // Ignore obsolete Xamarin.Forms items
