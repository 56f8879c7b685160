/*
 * Shows a list of generated assisted time records for the user to confirm, using a view model that
 * is filled in and wired to this page when the page is built. The view model calls back into the
 * page to animate one of four buttons, chosen by a string key, along with the record info panel.
 * Start shrinks the chosen button to nothing and fades the panel out, and end reverses both. The
 * hardware back button is swallowed, so leaving the page depends on the view model's navigation.
 */
using System.Collections.Generic;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AssistedTimeRecordConfirmationView : ContentPage
    {
        private AssistedTimeRecordConfirmationViewModel viewModel;
        private const int ANIMATION_DURATION = 500;

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the page is not popped.
            return true;
        }

        public AssistedTimeRecordConfirmationView(
            List<Models.AssistedTimeRecordGeneratedDTO> assistedTimeRecords,
            long userId,
            bool showUserInfo,
            bool allowReturn = false)
        {
            InitializeComponent();

            // With no service provider, or no registration for the view model, a view model is
            // built with all three dependencies null.
            viewModel = Startup.ServiceProvider?.GetService<AssistedTimeRecordConfirmationViewModel>() 
                ?? new AssistedTimeRecordConfirmationViewModel(null, null, null);

            viewModel.Navigation = this.Navigation;
            viewModel.AssistedTimeRecords = assistedTimeRecords;
            viewModel.UserId = userId;
            viewModel.ShowUserInfo = showUserInfo;
            viewModel.AllowReturn = allowReturn;

            // ScaleTo and FadeTo are not awaited, so these callbacks return as soon as the
            // animations start.
            viewModel.StartAnimation = (button) => { StartAnimationAsync(button); }; 
            viewModel.EndAnimation = (button) => { EndAnimationAsync(button); };

            this.BindingContext = viewModel;
        }

        private void StartAnimationAsync(string button)
        {
            // Keys are matched exactly, so an unknown key animates no button but the panel still
            // fades.
            if (button == "OK")
            {
                BtnOk.ScaleTo(0, ANIMATION_DURATION);
            }
            else if (button == "CHANGE")
            {
                BtnChangeDate.ScaleTo(0, ANIMATION_DURATION);
            }
            else if (button == "DIDNTWORK")
            {
                BtnDidntWork.ScaleTo(0, ANIMATION_DURATION);
            }
            else if (button == "DIDNTPAUSE")
            {
                BtnDidntPause.ScaleTo(0, ANIMATION_DURATION);
            }

            StackTimeRecordInfo.FadeTo(0, ANIMATION_DURATION);
        }

        private void EndAnimationAsync(string button)
        {
            StackTimeRecordInfo.FadeTo(1, ANIMATION_DURATION);

            if (button == "OK")
            {
                BtnOk.ScaleTo(1, ANIMATION_DURATION);
            }
            else if (button == "CHANGE")
            {
                BtnChangeDate.ScaleTo(1, ANIMATION_DURATION);
            }
            else if (button == "DIDNTWORK")
            {
                BtnDidntWork.ScaleTo(1, ANIMATION_DURATION);
            }
            else if (button == "DIDNTPAUSE")
            {
                BtnDidntPause.ScaleTo(1, ANIMATION_DURATION);
            }
        }
    }
}
