/*
 * Lets the user pick why they are pausing and reports the choice through the ReasonSelected event,
 * leaving it in Reason and, for the free-text case, in ExtraInformation. The four fixed reasons
 * raise the event at once. The Other option first opens an overlay where a description must be
 * typed, and only a non-empty description confirmed with Ok sets Reason to Other and raises the
 * event. Subscribers read Reason and ExtraInformation from the page after the event fires.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PauseOptionsPage : ContentPage
    {
        public EPauseReason Reason { get; set; }
        /// <summary>
        /// Set from typed text only by ExtraInfo_Ok and cleared on cancel; the fixed-reason
        /// handlers leave it untouched, so it keeps any earlier description.
        /// </summary>
        public string ExtraInformation { get; set; }

        /// <summary>
        /// Raised with empty args, so handlers get the choice from the page's properties; with no
        /// subscriber the null-conditional invoke does nothing.
        /// </summary>
        public event EventHandler ReasonSelected;

        public PauseOptionsPage()
        {
            InitializeComponent();

            // Starts as an empty string rather than null, which is what readers see when no
            // description was entered.
            ExtraInformation = "";
        }
        
        private async void Handle_LunchClicked(object sender, EventArgs e)
        {
            Reason = EPauseReason.Lunch;
            ReasonSelected?.Invoke(this, EventArgs.Empty);
        }

        private async void Handle_BreakfastClicked(object sender, EventArgs e)
        {
            Reason = EPauseReason.Breakfast;
            ReasonSelected?.Invoke(this, EventArgs.Empty);
        }

        private async void Handle_DoctorClicked(object sender, EventArgs e)
        {
            Reason = EPauseReason.Doctor;
            ReasonSelected?.Invoke(this, EventArgs.Empty);
        }

        private async void Handle_PersonalClicked(object sender, EventArgs e)
        {
            Reason = EPauseReason.Personal;
            ReasonSelected?.Invoke(this, EventArgs.Empty);
        }

        private async void Handle_OtherClicked(object sender, EventArgs e)
        {           
            // Clears text from an earlier attempt before showing the overlay; Reason is not
            // changed until the description is confirmed.
            EntryDescription.Text = "";
            EntryDescription.Focus();
            overlay.IsVisible = true;
        }

        private void ExtraInfo_Cancelled(object sender, EventArgs args)
        {
            overlay.IsVisible = false;
            ExtraInformation = "";
        }

        private void ExtraInfo_Ok(object sender, EventArgs args)
        {
            // Null or empty text keeps the overlay open and shows a warning, so Other is never
            // reported without a description.
            if (!string.IsNullOrEmpty(EntryDescription.Text))
            {
                overlay.IsVisible = false;
                ExtraInformation = EntryDescription.Text;
                Reason = EPauseReason.Other;
                ReasonSelected?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                DisplayAlert(RalleLia.Resources.AppResources.Alert_Warning, AppResources.PauseOptions_PleaseInsertDescription, RalleLia.Resources.AppResources.Alert_Ok);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("PauseOptionsPage", "root");
        }
    }
}
