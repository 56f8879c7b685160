/*
 * Backs the free-account subscription page. When the page appears, it asks UsersBL for the number
 * of enabled users and shows that number as label text. The premium command pushes a
 * PremiumInfoView onto the page's navigation stack. Both async commands clear CanExecute while
 * they run and restore it in finally. Errors go to MessagingService: a RentariaException is shown
 * as a message and any other exception as a warning.
 */
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using Polly;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RalleLia.ViewModels.Subscriptions
{
    public class FreeAccountViewModel : BaseViewModel
    {
        MessagingService messagingService;
        UsersBL usersBL;
        private bool canExecute = true;

        private string lblNumberUsersText;

        public INavigation Navigation { get; set; }

        /// <summary>
        /// Every command predicate here reads this flag. Setting it re-evaluates
        /// DiscoverPremiumCommand so its bound control is disabled while an operation is in flight.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                DiscoverPremiumCommand.ChangeCanExecute();
            }
        }

        public string LblNumberUsersText
        {
            get { return lblNumberUsersText; }
            set
            {
                SetProperty(ref lblNumberUsersText, value);
            }
        }
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command DiscoverPremiumCommand { get; }
        /// <summary>
        /// Both services default to null and are used without checks, so callers must supply them
        /// before any command runs.
        /// </summary>
        public FreeAccountViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;

            Title = AppResources.FreeAccountPage_Title;
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            DiscoverPremiumCommand = new Command(async () => await ExecuteDiscoverPremiumCommand(), () => CanExecute);
        }

        /// <summary>
        /// Navigation must be assigned by the owning page before this command runs, because
        /// PushAsync is called on it directly.
        /// </summary>
        private async Task ExecuteDiscoverPremiumCommand()
        {
            try
            {
                // Cleared before the push so repeated taps cannot stack several premium pages; the
                // finally block turns it back on even if navigation throws.
                CanExecute = false;

                PremiumInfoView premiumInfoView = new PremiumInfoView(true);
                await Navigation.PushAsync(premiumInfoView);
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                await LoadNumberOfUsersAsync();

            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        private void ExecuteOnDisappearingCommand()
        {

        }

        /// <summary>
        /// Runs inside ExecuteOnAppearingCommand's try block, which is why both catches rethrow:
        /// the caller decides how the error is shown. On failure the label keeps its previous text.
        /// </summary>
        private async Task LoadNumberOfUsersAsync()
        {
            try
            {
                var numberUsers = await usersBL.GetNumberEnabledAsync();
                // The count is shown as a plain ToString result, for example 12 becomes "12", with
                // no localised formatting.
                LblNumberUsersText = numberUsers.ToString();
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
