/*
 * Changes the logged-in user's email in two steps. "Send code" asks the provisioning layer to
 * generate a code and only then reveals the second step. "Update" checks the code and the email
 * locally, then asks the users layer whether the address is already registered. If all checks
 * pass, it calls UpdateEmailAsync. On success it updates the shared LoggedUser, raises
 * EmailModifiedEvent, shows a message and pops the page. On failure it shows an alert and brings
 * the button back.
 */
using RalleLia.BL;
using RalleLia.Resources;
using System;
using Xamarin.Forms;

namespace RalleLia.Pages
{
    public partial class ChangeEmailPage : ContentPage
    {
        private GlobalVariables _gv;

        public event EventHandler EmailModifiedEvent;

        public ChangeEmailPage()
        {
            this.InitializeComponent();
            _gv = GlobalVariables.Instance;
            // Pressing return in the new-email field moves focus to the code field.
            TextNewEmail.Completed += (object sender, EventArgs e) => { TextCode.Focus(); };
        }

        async void Handle_SendCodeClicked(object sender, System.EventArgs e)
        {
            try
            {
                await _gv.GetProvisioningBL().GenerateUserCodeForChangingEmailAsync();
                // Step two stays hidden if generating the code throws.
                StackStep2.IsVisible = true;
            }
            catch
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.ChangeEmail_ErrorChanging, AppResources.Alert_Ok);
            }
        }

        async void Handle_UpdateEmailClicked(object sender, System.EventArgs e)
        {
            string email = "";
            if (!string.IsNullOrEmpty(TextNewEmail.Text))
            {
                email = TextNewEmail.Text.Trim();
            }
            bool result = true;

            // The code must be at least 8 characters. It is checked before the email, so a
            // 7-character code such as "1234567" shows only the short-code alert, even if the
            // email is also invalid.
            if (string.IsNullOrEmpty(TextCode.Text) || TextCode.Text.Length < 8)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.ChangeEmail_ErrorShortCode, AppResources.Alert_Ok);
                result = false;
            }
            else if (string.IsNullOrEmpty(email))
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.ChangeEmail_ErrorWrongEmail, AppResources.Alert_Ok);
                result = false;
            }
            else if (!email.Contains("@"))
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.ChangeEmail_ErrorWrongEmail, AppResources.Alert_Ok);
                result = false;
            }
            else if (await _gv.GetUsersBL().IsEmailAlreadyRegistered(email))
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.ChangeEmail_EmailAlreadyRegistered, AppResources.Alert_Ok);
                result = false;
            }

            if (result)
            {
                // Hides the button and shows the progress label while the request runs.
                Device.BeginInvokeOnMainThread(() =>
                {
                    LabelChangeEmail.IsVisible = true;
                    BtnChangeEmail.IsVisible = false;
                });
                try
                {
                    await _gv.GetProvisioningBL().UpdateEmailAsync(TextCode.Text, email);
                    // The shared user object is changed only after the server call succeeds.
                    _gv.LoggedUser.Email = email;
                    if (EmailModifiedEvent != null)
                    {
                        // Handlers receive null event args.
                        EmailModifiedEvent(this, null);
                    }
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.ChangeEmail_ChangedSuccesfully, AppResources.Alert_Ok);
                    Navigation.PopAsync();
                }
                catch
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.ChangeEmail_ErrorChanging, AppResources.Alert_Ok);
                    // Restores the button so the user can try again.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        LabelChangeEmail.IsVisible = false;
                        BtnChangeEmail.IsVisible = true;
                    });
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            RalleLia.BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("ChangeEmailPage", "root");
        }
    }
}
