/*
 * Switches the app into PIN mode. ActivateModePinCommand marks the session as in PIN mode and then
 * makes a new PinView the application's root page, which replaces the current navigation stack
 * instead of pushing onto it. CanExecute gates that one command and is restored in finally.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Interfaces;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class PinPageCarouselViewModel : BaseViewModel
    {
        #region Variables
        private readonly MessagingService messagingService;

        private bool canExecute = true;
        #endregion

        #region Properties
        /// <summary>
        /// Re-evaluates ActivateModePinCommand whenever the flag changes. Only that command is
        /// gated; the lifecycle commands are always executable.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                ActivateModePinCommand.ChangeCanExecute();
            }
        }

        public INavigation Navigation { get; set; }
        #endregion

        #region Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command ActivateModePinCommand { get; }
        #endregion

        public PinPageCarouselViewModel(MessagingService _messagingService = null)
        {
            messagingService = _messagingService;

            Title = AppResources.PauseOptions_Title;

            OnAppearingCommand = new Command(() => ExecuteOnAppearingCommand());

            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());

            ActivateModePinCommand = new Command(
                async () => await ExecuteActivateModePinCommand(),
                () => { return CanExecute; }
            );
        }

        /// <summary>
        /// The session flag is written first and the root page is replaced afterwards. Assigning
        /// MainPage discards the previous page stack, so the user cannot navigate back from
        /// PinView.
        /// </summary>
        async Task ExecuteActivateModePinCommand()
        {
            try
            {
                CanExecute = false;
                
                SessionData.InPinMode = true; 

                Application.Current.MainPage = new PinView();

            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
                // Business exceptions go to ShowMessageAsync and all others to ShowWarningAsync.
                // The return still lets finally re-enable the command.
                return;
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

        #region Appearing
        void ExecuteOnAppearingCommand()
        {

        }
        #endregion

        #region Disappearing
        void ExecuteOnDisappearingCommand()
        {

        }
        #endregion
        
    }
}
