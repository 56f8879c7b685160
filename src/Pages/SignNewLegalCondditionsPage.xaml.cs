/*
 * Shows a page where the user accepts the latest legal conditions by turning on a switch and
 * tapping a button. Everyone signs the personal-data conditions, and a page built for a manager
 * also signs the general conditions. Success is reported through EmployeeSignedEvent. Exit and the
 * hardware back button both raise EmployeeDontSignedEvent, so the caller decides what happens
 * next.
 */
using System;
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models.Enums;
using RalleLia.Components;
using RalleLia.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages
{
    public partial class SignNewLegalConditionsPage : ContentPage
    {
        public event EventHandler EmployeeSignedEvent;
        public event EventHandler EmployeeDontSignedEvent;
        private GlobalVariables _gv;
        /// <summary>
        /// When true, a second signing step for the general conditions follows the personal-data
        /// step.
        /// </summary>
        private bool _isManager;

        public SignNewLegalConditionsPage(bool isManager)
        {
            InitializeComponent();

            _gv = GlobalVariables.Instance;
            _isManager = isManager;
        }

        private async void Handle_Clicked(object sender, System.EventArgs e)
        {
            if(SwitchAccept.IsToggled)
            {
                // SignLastVersion reports success as a bool, and the general conditions are tried
                // only if this first signing succeeded, so any failure stops the chain and no
                // event is raised.
                bool allSigned = await _gv.GetLegalConditionsBL().SignLastVersion(ELegalConditionType.PersonalData);

                if(_isManager)
                {
                    if(allSigned)
                        allSigned = await _gv.GetLegalConditionsBL().SignLastVersion(ELegalConditionType.GeneralConditions);
                }

                // The page does not close itself on success, so the subscriber has to handle
                // navigation; a failed signing shows nothing on this page.
                if(allSigned && EmployeeSignedEvent != null)
                {
                    EmployeeSignedEvent(this, EventArgs.Empty);
                }
            }
            else
                Device.BeginInvokeOnMainThread(() => { LblError.IsVisible = true; });
        }
        private void HandleExit_Clicked(object sender, System.EventArgs e)
        {
            Navigation.PopModalAsync();

            if(EmployeeDontSignedEvent != null)
                EmployeeDontSignedEvent(this, EventArgs.Empty);
        }

        void Handle_ViewLegalConditions(object sender, System.EventArgs e)
        {
            LegalConditionsDoc lp = new LegalConditionsDoc();
            Navigation.PushAsync(lp);
        }

        protected override bool OnBackButtonPressed()
        {
            if(EmployeeDontSignedEvent != null)
                EmployeeDontSignedEvent(this, EventArgs.Empty);

            // Returning true cancels the default back navigation, so this page does not pop itself
            // and the subscriber handles the not-signed case.
            return true;
        }
  
        protected override void OnAppearing()
        {
            base.OnAppearing();

            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("SignNewLegalConditionsPage", "root");
        }        
    }
}
