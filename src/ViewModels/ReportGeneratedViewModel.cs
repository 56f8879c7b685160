/*
 * Backs the screen shown after a report has been generated. Its only action, NewOneCommand, pops
 * this page off the navigation stack and returns to the previous page. CanExecute guards the
 * appearing and new-one commands and is cleared and restored around each run. The messaging
 * service reports failures: the custom exception type through ShowMessageAsync and any other
 * through ShowWarningAsync.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.MessageService;
using RalleLia.Resources;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class ReportGeneratedViewModel : BaseViewModel
    {
        #region Global Variables
        private MessagingService messagingService;
        #endregion

        #region Navigation
        public INavigation Navigation { get; set; }
        #endregion

        #region Commands
        private bool canExecute = true;
        /// <summary>
        /// The setter refreshes the two guarded commands. OnDisappearingCommand has no predicate.
        /// </summary>
        public bool CanExecute { get { return canExecute; } set { SetProperty(ref canExecute, value); OnAppearingCommand.ChangeCanExecute(); NewOneCommand.ChangeCanExecute(); } }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command NewOneCommand { get; }
        #endregion

        #region Constructors
        public ReportGeneratedViewModel(MessagingService _messagingService = null)
        {
            messagingService = _messagingService;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            NewOneCommand = new Command(async () => await ExecuteNewOneCommand(), () => CanExecute);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Only switches CanExecute off and back on, with no load step in between.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;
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
        private async Task ExecuteNewOneCommand()
        {
            try
            {
                CanExecute = false;
    
                // Navigation must be assigned by the owning page before this command runs.
                await Navigation.PopAsync();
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
        /// <summary>
        /// Has no body, so invoking OnDisappearingCommand has no effect.
        /// </summary>
        private void ExecuteOnDisappearingCommand()
        {

        }
        #endregion
    }
}
