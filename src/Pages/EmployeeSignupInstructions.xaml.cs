/*
 * Instruction page whose button replaces the app's root page with a bar-less login navigation
 * page, and which logs an analytics screen view on every appearance.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages
{
    public partial class EmployeeSignupInstructions : ContentPage
    {
        public EmployeeSignupInstructions()
        {
            InitializeComponent();
        }

        private void GoToLogin_Clicked(object sender, EventArgs e)
        {
            // Requires this page's grandparent to be the App, since the cast throws otherwise.
            LoginPage loginPage = new LoginPage();
            ((App)this.Parent.Parent).MainPage = new NavigationPage(loginPage);
            NavigationPage.SetHasNavigationBar(loginPage, false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("EmployeeSignupInstructions", "root");
        }
    }
}
