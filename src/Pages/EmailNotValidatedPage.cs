/*
 * Holds the user on a screen until their email is verified. "Check" asks the users layer whether
 * the email is validated. If it is, the page is popped first and EmailValidatedEvent is raised
 * afterwards. If not, a warning is shown. "Resend" asks the authentication layer to resend the
 * validation mail to the logged-in user's email and reports the boolean result.
 */
using RalleLia.BL;
using RalleLia.Resources;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.Pages
{
    public partial class EmailNotValidatedPage : ContentPage
    {
        private GlobalVariables _gv;

        public event EventHandler EmailValidatedEvent;

        public EmailNotValidatedPage()
        {
            this.InitializeComponent();
            _gv = GlobalVariables.Instance;
        }

        private async void Handle_CheckClicked(object sender, System.EventArgs e)
        {
            await CheckEmailValidatedAsync();
        }

        private async Task CheckEmailValidatedAsync()
        {
            if (await _gv.GetUsersBL().IsEmailValidated())
            {
                // The pop is awaited before the event fires, so handlers run after this page has
                // left the navigation stack.
                await Navigation.PopAsync();
                if (EmailValidatedEvent != null)
                {
                    EmailValidatedEvent(this, EventArgs.Empty);
                }
            }
            else
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.EmailNotVerified_NotVerifiedErrorMessage, AppResources.Alert_Ok);
            }
        }

        private async void Handle_ResendClicked(object sender, System.EventArgs e)
        {
            // With no logged-in user the button does nothing and shows no alert.
            if (_gv.LoggedUser != null)
            {
                if (await _gv.GetAuthenticationBL().ResendEmailValidationAsync(_gv.LoggedUser.Email))
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.EmailNotVerified_EmailResend, AppResources.Alert_Ok);
                }
                else
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.EmailNotVerified_Error, AppResources.Alert_Ok);
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            RalleLia.BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("EmailNotValidatedPage", "root");
        }
    }
}
