/*
 * Registers a new customer account from a form and then signs the user in. The constructor chains
 * the entries so that pressing return moves focus from field to field. Handle_Clicked checks every
 * field, asks the users layer whether the email is already taken, and only then calls the
 * provisioning layer. If registration succeeds, it authenticates, loads the user into
 * GlobalVariables, logs analytics and replaces the app's main page with the tutorial. Errors are
 * shown through per-field labels or an alert, and the button and indicator are restored in a
 * finally block.
 */
using RalleLia.ChronosAnalytics;
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Exceptions;
using RalleLia.Pages.Manager;
using RalleLia.Pages.StartUp;
using RalleLia.Resources;
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.TizenSpecific;
using RalleLia.Components;
using RalleLia.Pages.InAppPurchase;
using Plugin.Settings;
using RalleLia.Pages.ReportsPages;

namespace RalleLia.Pages
{
    public partial class RegisterPage : ContentPage
    {
        public RegisterPage ()
        {
            InitializeComponent ();

            // Focus moves in the order customer name, name, email, password, confirm password; the
            // confirm entry has no Completed handler, so the chain ends there.
            EntryCustomerName.Completed += (s, o) =>
            {
                this.EntryName.Focus ();
            };

            EntryName.Completed += (s, o) =>
            {
                this.EntryEmail.Focus ();
            };

            EntryEmail.Completed += (s, o) =>
            {
                this.EntryPassword.Focus ();
            };

            EntryPassword.Completed += (s, o) =>
            {
                this.EntryConfirmPassword.Focus ();
            };
        }

        private async void Handle_Clicked (object sender, EventArgs e)
        {
            GlobalVariables gv = GlobalVariables.Instance;

            // Every error label is hidden first so that only the errors from this attempt remain
            // visible.
            LabelErrorCustomerName.IsVisible = false;
            LabelErrorEmail.IsVisible = false;
            LabelErrorConditions.IsVisible = false;
            LabelPasswordError.IsVisible = false;
            LabelErrorName.IsVisible = false;

            string customerName = EntryCustomerName.Text;
            string email = EntryEmail.Text;
            string username = EntryName.Text;

            var provisioningBL = gv.GetProvisioningBL ();
            // result starts true and each failed check sets it to false; no check returns early,
            // so a single click shows the label for every failing field.
            bool result = true;



            if (!this.SwitchAcceptConditions.IsToggled)
            {
                result = false;
                LabelErrorConditions.IsVisible = true;
            }

            // Plain string equality is used, so two untouched (null) password entries count as
            // matching; the length check below still rejects them.
            if (EntryPassword.Text != EntryConfirmPassword.Text)
            {
                LabelPasswordError.Text = AppResources.Login_PasswordDoNotMatch;
                LabelPasswordError.IsVisible = true;
                result = false;
            }

            if (string.IsNullOrEmpty (this.EntryName.Text))
            {
                this.LabelErrorName.IsVisible = true;
                result = false;
            }

            if (string.IsNullOrEmpty (this.EntryCustomerName.Text))
            {
                this.LabelErrorCustomerName.IsVisible = true;
                result = false;
            }

            // A null password is treated as empty. For example, "abc12" (5 characters) fails and
            // "abc123" passes. LabelPasswordError is shared, so a later failing check overwrites
            // the text of an earlier one: a short, mismatched password shows the length message.
            if ((EntryPassword.Text ?? string.Empty).Length < 6)
            {
                LabelPasswordError.Text = AppResources.Login_PasswordNotLengthEnough;
                LabelPasswordError.IsVisible = true;
                result = false;
            }

            if (EntryPassword.Text != null && EntryPassword.Text.Contains ("+"))
            {
                LabelPasswordError.Text = AppResources.Login_PasswordInvalidCharacters;
                LabelPasswordError.IsVisible = true;
                result = false;
            }

            // This lookup runs on every click, whatever the earlier checks found, and its alert is
            // awaited before the final decision.
            bool emailAlreadyExists = await gv.GetUsersBL ()
                                              .IsEmailAlreadyRegistered (email);

            if (emailAlreadyExists)
            {
                await DisplayAlert (AppResources.Alert_Warning, AppResources.Register_EmailAlreadyRegistered,
                                     AppResources.Alert_Ok);
                result = false;
            }


            if (result)
            {
                try
                {
                    // Hiding the button during the request keeps it from being pressed again; the
                    // finally block brings it back whether the call succeeds, returns false or
                    // throws.
                    this.BtnRegister.IsVisible = false;
                    this.Indicator.IsVisible = true;
                    this.Indicator.IsRunning = true;
                    // result is reused for the provisioning outcome; false without an exception
                    // leads to the sign_up_fail event.
                    result =
                        await
                            provisioningBL.RegisterNewCustomerInProductAsync (customerName, email, username,
                                                                               EntryPassword.Text);
                    if (result)
                   {
                        // Authentication and the user fetch come before the analytics call because
                        // FirebaseParams reads LoggedCustomer, LoggedUser and Licence from
                        // GlobalVariables. The main-page swap casts Parent.Parent to App, so the
                        // page must sit inside a NavigationPage that is the app's MainPage.
                        await GlobalVariables.Instance.GetAuthenticationBL ()
                                                              .AuthenticateAsync (email, EntryPassword.Text);
                        gv.LoggedUser = await gv.GetUsersBL ()
                                                                    .GetRequestUserAsync (ENoInternetConnectionResponse.SHOW_MESSAGE);

                        gv.GetInAppNotificationsBL ().AssignUserToNotificationTokenAsync ();
                        GlobalVariables.Instance.FirebaseAnalytics.LogEvent ("sign_up", new FirebaseParams (gv.LoggedCustomer, gv.LoggedUser, gv.Licence).Params,
                                                                              "RegisterPage", "root");

                        ((App)Parent.Parent).MainPage = new TutorialPage();
                    }
                    else
                    {
                        GlobalVariables.Instance.FirebaseAnalytics.LogEvent ("sign_up_fail", null, "RegisterPage", "root");
                    }
                }
                catch (CustomerEmptyException)
                {
                    // Exceptions from registration are mapped to field labels: an empty customer
                    // goes to the customer label and an invalid email goes to the email label.
                    LabelErrorCustomerName.IsVisible = true;
                }
                catch (InvalidEmailException)
                {
                    LabelErrorEmail.IsVisible = true;
                }
                catch (UsernameEmptyException)
                {
                }
                catch (EmailAlreadyRegisteredException ex)
                {
                   // An email reported as taken by the registration call shows the same alert as
                   // the pre-check above.
                   await DisplayAlert (AppResources.Alert_Warning, AppResources.Register_EmailAlreadyRegistered,
                                       AppResources.Alert_Ok);
                }
                finally
                {
                    this.BtnRegister.IsVisible = true;
                    this.Indicator.IsVisible = false;
                    this.Indicator.IsRunning = false;
                }
            }
        }

        private async void HandleViewConditions_Clicked (object sender, EventArgs e)
        {
            // The conditions page is pushed onto the stack, so the user returns to this form with
            // its entries intact.
            await this.Navigation.PushAsync (new LegalConditionsDoc ());
        }

        protected override void OnAppearing ()
        {
            base.OnAppearing ();
            // Logged each time the page appears, including on return from the conditions page.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView ("RegisterPage", "root");
        }
    }
}
