/*
 * Pin-mode settings page that moves focus from the unlock code entry to its confirmation entry
 * when the first is completed, and logs a screen view each time it appears.
 */
using RalleLia.BL;
using System;
using Xamarin.Forms;

namespace RalleLia.Pages.PinMode {
    public partial class PinModeConfig : ContentPage {
        GlobalVariables _gv;

        public PinModeConfig() {
            InitializeComponent();

            _gv = GlobalVariables.Instance;

            EntryUnlockCode.Completed += (object sender, EventArgs e) => {
                EntryConfirmUnlockCode.Focus();
            };
        }

        async void Handle_Clicked(object sender, System.EventArgs e) {

        }

        protected override void OnAppearing() {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("PinModeConfig", "pinmode");
        }
    }
}
