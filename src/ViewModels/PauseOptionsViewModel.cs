/*
 * Lets the user pick a pause reason. PauseReasonCommand receives an EPauseReason from the view.
 * For a fixed reason it immediately sends a PauseTimeRecordStatusDTO through MessagingCenter under
 * the "TimeRecordPanel_UpdatePause" and "PinClock_UpdatePause" keys. The Other reason instead
 * opens an overlay where the user types a description; ExtraInfoOkCommand then sends the same two
 * messages with that text, and ExtraInfoCancelledCommand closes the overlay. All four commands
 * share CanExecute as a busy gate, and errors go to the MessagingService, a RentariaException as a
 * message and anything else as a warning.
 */
using RalleLia.Exceptions;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class PauseOptionsViewModel : BaseViewModel
    {
        /// <summary>
        /// Initialized on the field rather than through CanExecute, because the setter calls
        /// ChangeCanExecute on commands that do not exist until the constructor builds them.
        /// </summary>
        bool canExecute = true;
        MessagingService messagingService;
        string descriptionText;
        bool overlayIsVisible;

        public INavigation Navigation { get; set; }
        /// <summary>
        /// Optional callback raised when the overlay opens; it is only ever invoked with true, and
        /// the null-conditional call lets it stay unassigned.
        /// </summary>
        public Action<bool> OnOverlayIsVisible { get; set; }
        /// <summary>
        /// Holds the last chosen reason; ExtraInfoOkCommand sends this value, so it is already
        /// Other from PauseReasonCommand when the overlay is confirmed.
        /// </summary>
        public EPauseReason Reason { get; set; }
        public string DescriptionText
        {
            get { return descriptionText; }
            set
            {
                SetProperty(ref descriptionText, value);
            }
        }
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);

                // After storing the flag, each command's predicate is re-queried so bound buttons
                // enable or disable with it; every predicate here simply returns CanExecute.
                OnAppearingCommand.ChangeCanExecute();
                ExtraInfoCancelledCommand.ChangeCanExecute();
                ExtraInfoOkCommand.ChangeCanExecute();
                PauseReasonCommand.ChangeCanExecute();
            }
        }
        public bool OverlayIsVisible
        {
            get { return overlayIsVisible; }
            set
            {
                SetProperty(ref overlayIsVisible, value);
            }
        }

        public Command PauseReasonCommand { get; }
        public Command ExtraInfoCancelledCommand { get; }
        public Command ExtraInfoOkCommand { get; }
        public Command OnAppearingCommand { get; set; }

        public PauseOptionsViewModel(MessagingService _messagingService = null)
        {
            this.messagingService = _messagingService;

            OnAppearingCommand = new Command(
                async () => await ExecuteOnAppearingCommand(),
                () => CanExecute);

            ExtraInfoCancelledCommand = new Command(
                async () => await ExecuteExtraInfoCancelledCommand(),
                () => CanExecute);

            ExtraInfoOkCommand = new Command(
                async () => await ExecuteExtraInfoOkCommand(),
                () => CanExecute);

            // The generic command takes the reason as its command parameter from the view binding;
            // the predicate ignores the parameter and only checks CanExecute.
            PauseReasonCommand = new Command<EPauseReason>(
                async (EPauseReason PauseReason) => await ExecutePauseReasonCommand(PauseReason),
                (EPauseReason PauseReason) => CanExecute);

            Title = Resources.AppResources.PauseOptions_Title;
            OverlayIsVisible = false;
            DescriptionText = "";
        }

        private async Task ExecutePauseReasonCommand(EPauseReason PauseReason)
        {
            try
            {
                // Disables the commands while the choice is handled. Only the Other branch sets
                // CanExecute back to true, and there is no finally block here, so for the other
                // reasons the commands stay disabled after the messages are sent.
                CanExecute = false;

                switch (PauseReason)
                {
                    case EPauseReason.Breakfast:
                        Reason = EPauseReason.Breakfast;
                        break;
                    case EPauseReason.Lunch:
                        Reason = EPauseReason.Lunch;
                        break;
                    case EPauseReason.Doctor:
                        Reason = EPauseReason.Doctor;
                        break;
                    case EPauseReason.Personal:
                        Reason = EPauseReason.Personal;
                        break;
                    case EPauseReason.Other:
                        CanExecute = true;// this button doesn't modify data, so return to be available
                        Reason = EPauseReason.Other;
                        // Clears text left over from an earlier Other selection so the overlay
                        // opens empty.
                        DescriptionText = "";
                        OverlayIsVisible = true;
                        this.OnOverlayIsVisible?.Invoke(true);
                        break;
                }

                // Tests the stored Reason rather than the parameter. For Other nothing is sent
                // yet, because the description still has to come through ExtraInfoOkCommand. Both
                // subscribers receive the same reason with an empty ExtraInformation.
                if (Reason != EPauseReason.Other)
                {
                    MessagingCenter.Send(this, "TimeRecordPanel_UpdatePause", new PauseTimeRecordStatusDTO { Reason = Reason, ExtraInformation = "" });
                    MessagingCenter.Send(this, "PinClock_UpdatePause", new PauseTimeRecordStatusDTO { Reason = Reason, ExtraInformation = "" });
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
        }


        private async Task ExecuteExtraInfoCancelledCommand()
        {
            try
            {
                CanExecute = false;

                // Hides the overlay and discards the typed text; Reason stays Other and no message
                // is sent.
                OverlayIsVisible = false;
                DescriptionText = "";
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

        private async Task ExecuteExtraInfoOkCommand()
        {
            try
            {
                CanExecute = false;

                // A null or empty description is rejected with a warning and the overlay stays
                // open, so the user can type and confirm again. A non-empty one closes the overlay
                // and sends Reason together with the text to both subscribers.
                if (!string.IsNullOrEmpty(DescriptionText))
                {
                    OverlayIsVisible = false;
                    MessagingCenter.Send(this, "TimeRecordPanel_UpdatePause", new PauseTimeRecordStatusDTO { Reason = Reason, ExtraInformation = DescriptionText });
                    MessagingCenter.Send(this, "PinClock_UpdatePause", new PauseTimeRecordStatusDTO { Reason = Reason, ExtraInformation = DescriptionText });
                }
                else
                {
                    await messagingService.ShowWarningAsync(Resources.AppResources.PauseOptions_PleaseInsertDescription);
                }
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

        async Task ExecuteOnAppearingCommand()
        {
            try
            {
                // Only toggles the busy flag off and back on; no data is loaded when the page
                // appears.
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
    }
}
