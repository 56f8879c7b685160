/*
 * Backs a page of signup instructions for employees whose only working action sends the user to
 * the login screen; the appearing and disappearing commands do nothing, and IsBusy is raised
 * around the login action and cleared in finally.
 */
using System;
using RalleLia.Exceptions;
using RalleLia.MessageService;
using RalleLia.Views;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace RalleLia.ViewModels
{
    public class EmployeeSignupInstructionsViewModel : BaseViewModel
    {
        private MessagingService messagingService;

        public INavigation Navigation { get; set; }

        public Command OnAppearingCommand { get; set; }
        public Command OnDisappearingCommand { get; set; }
        public Command GoToLoginCommand { get; set; }

        /// <summary>
        /// The messaging service defaults to null and is only used when the navigation to the login
        /// screen throws.
        /// </summary>
        public EmployeeSignupInstructionsViewModel(MessagingService _messagingService = null)
        {
            messagingService = _messagingService;

            Title = Resources.AppResources.EmployeeSignupInstructions_Title;

            OnAppearingCommand = new Command(() => ExecuteOnAppearingCommand());
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());

            GoToLoginCommand = new Command(async () => await ExecuteGoToLoginCommand());
        }

        private async Task ExecuteGoToLoginCommand()
        {
            try
            {
                IsBusy = true;

                // Replacing MainPage with a new LoginView discards the current page and any
                // navigation stack above it instead of pushing onto it.
                Application.Current.MainPage = new LoginView();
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
                IsBusy = false;
            }
        }

        private void ExecuteOnAppearingCommand()
        {

        }

        private void ExecuteOnDisappearingCommand()
        {

        }
    }
}
