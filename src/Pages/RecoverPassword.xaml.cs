/*
 * Requests a password-reset email for an address the user types, and offers a way back to the
 * login screen. Clicking reset logs an analytics event, checks that the field is filled and looks
 * like an email, then calls the users layer with a busy indicator shown in place of the button.
 * Both the back button and the back-to-login link replace the app's main page with a new
 * navigation page rooted at LoginPage, shown without a navigation bar.
 */
using RalleLia.BL;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecoverPassword : ContentPage
    {
        public RecoverPassword()
        {
            InitializeComponent();

            // No back arrow is shown; leaving goes through the link or the hardware back handler
            // below.
            NavigationPage.SetHasBackButton(this, false);
        }

        async void Handle_Clicked(object sender, EventArgs e)
        {
            GlobalVariables.Instance.FirebaseAnalytics.LogEvent("recovery_password", null, "RecoverPassword", "root");

            var allfieldsok = true;

            this.LabelEmailError.IsVisible = false;

            // Empty input is checked first so it gets its own message; only non-empty text reaches
            // the format check.
            if (string.IsNullOrEmpty(this.EntryEmail.Text))
            {
                LabelEmailError.Text = RalleLia.Resources.AppResources.RecoverPassword_EmailRequired;
                this.LabelEmailError.IsVisible = true;
                allfieldsok = false;
            }
            else if (!EmailUtils.IsEmail(this.EntryEmail.Text))
            {
                LabelEmailError.Text = RalleLia.Resources.AppResources.RecoverPassword_EmailIncorrect;
                this.LabelEmailError.IsVisible = true;
                allfieldsok = false;
            }

            if (allfieldsok)
            {
                this.BtnResetPassword.IsVisible = false;
                Indicator.IsVisible = true;
                Indicator.IsRunning = true;

                var gv = GlobalVariables.Instance;

                try
                {
                    // Neither the result nor any exception is shown; the same instructions text
                    // appears in every case once the call ends.
                    allfieldsok = await gv.GetUsersBL().RecoverPasswordAsync(this.EntryEmail.Text);
                }
                catch (Exception)
                {
                }

                LabelExplanation.IsVisible = true;

                LabelExplanation.Text = RalleLia.Resources.AppResources.RecoverPassword_Instructions;
                this.BtnResetPassword.IsVisible = true;
                Indicator.IsVisible = false;
            }
        }

        private void BackToLogin_Clicked(object sender, EventArgs e)
        {
            // Reaching App through Parent.Parent depends on this page sitting in a navigation page
            // that is itself the main page; replacing MainPage drops the current navigation stack.
            var page = new LoginPage();
            (this.Parent.Parent as App).MainPage = new NavigationPage(page);
            NavigationPage.SetHasNavigationBar(page, false);
        }

        protected override bool OnBackButtonPressed()
        {
            var page = new LoginPage();
            (this.Parent.Parent as App).MainPage = new NavigationPage(page);
            NavigationPage.SetHasNavigationBar(page, false);

            // Returning true marks the back press as handled, so the default pop does not also
            // run.
            return true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("RecoverPassword", "root");
        }
    }
}
