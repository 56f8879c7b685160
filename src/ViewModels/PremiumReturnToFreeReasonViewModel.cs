/*
 * Drives a modal that asks why the user is leaving premium. On appearing it fills the picker with
 * a prompt entry followed by four reasons and selects the prompt. Continue requires a real reason,
 * then acts on the platform and the session licence's seller source. It either opens a fixed store
 * URL through the launcher or passes the chosen reason text to ProvisioningBL to convert premium
 * licences to free. After that it closes the modal and broadcasts "UpdatePlan_BackToFree" through
 * MessagingCenter, while Cancel just closes the modal.
 */
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.MessageService;
using RalleLia.Resources;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using RalleLia.Helpers;
using RalleLia.Models.Enums;

namespace RalleLia.ViewModels
{
    public class PremiumReturnToFreeReasonViewModel : BaseViewModel
    {
         #region Attributes
        private MessagingService messagingService;
        private ProvisioningBL provisioningBL;
        #endregion

        #region Properties

        public INavigation Navigation { get; set; }

        private bool canExecute = true;
        /// <summary>
        /// Only OnAppearingCommand is refreshed here; ContinueCommand and CancelCommand read
        /// CanExecute without being refreshed.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set { SetProperty(ref canExecute, value); OnAppearingCommand.ChangeCanExecute(); }
        }

        private ObservableCollection<string> pickerReasonItemsSource;
        public ObservableCollection<string> PickerReasonItemsSource
        {
            get { return pickerReasonItemsSource; }
            set { SetProperty(ref pickerReasonItemsSource, value); }
        }

        /// <summary>
        /// Index 0 is the prompt entry, so only indices 1 to 4 count as a chosen reason.
        /// </summary>
        private int pickerReasonSelectedIndex;
        public int PickerReasonSelectedIndex
        {
            get { return pickerReasonSelectedIndex; }
            set { SetProperty(ref pickerReasonSelectedIndex, value); }
        }

        #endregion

        #region Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command ContinueCommand { get; }
        public Command CancelCommand { get; }
      
        #endregion

        #region Constructors
        public PremiumReturnToFreeReasonViewModel(MessagingService _messagingService = default(MessagingService),
            ProvisioningBL _provisioningBL = default(ProvisioningBL))
        {
            messagingService = _messagingService;
            provisioningBL = _provisioningBL;

            Title = AppResources.PremiumAccountPage_Title;
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            ContinueCommand = new Command(async () => await ExecuteContinueCommand(), () => CanExecute);
            CancelCommand = new Command(async () => await ExecuteCancelCommand(), () => CanExecute);
        }
        #endregion

        #region Methods

        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;
                // A new collection is built on each appearing, so reasons do not pile up across
                // visits.
                PickerReasonItemsSource = new ObservableCollection<string>();
                PickerReasonItemsSource.Add(AppResources.PremiumReturnToFreeReasonPage_SelectReason);
                PickerReasonItemsSource.Add(AppResources.PremiumReturnToFreeReasonPage_IDontUse);
                PickerReasonItemsSource.Add(AppResources.PremiumReturnToFreeReasonPage_BetterApp);
                PickerReasonItemsSource.Add(AppResources.PremiumReturnToFreeReasonPage_ItIsExpensive);
                PickerReasonItemsSource.Add(AppResources.PremiumReturnToFreeReasonPage_OtherReason);
                // Passing through -1 makes the assignment of 0 a change from the previous value,
                // so the picker is told to select the prompt even when the index already held 0.
                PickerReasonSelectedIndex = -1;
                PickerReasonSelectedIndex = 0;
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
            finally
            {
                CanExecute = true;
            }
        }

        private async Task ExecuteContinueCommand()
        {
            try
            {
                CanExecute = false;

                // Rejects both the prompt at 0 and -1 for no selection; for example, picking the
                // third entry gives index 2 and passes.
                if (PickerReasonSelectedIndex <=0)
                {
                    await messagingService.ShowInfoAsync(AppResources.PremiumReturnToFreeReasonPage_ErrorSelectOneOption);
                }
                else {
                    // Awaited before any launcher or provisioning call, so the user dismisses it
                    // first.
                    await messagingService.ShowInfoAsync(AppResources.PremiumReturnToFreeReasonPage_ChangingLicence);
                    // On iOS, a licence sold through the iOS store opens a fixed URL, and the
                    // other handled source sends the reason to ProvisioningBL. Any other seller
                    // source does neither but still closes the modal.
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        if (SessionData.Licence.SellerSource == ESellerSource.APPLE_STORE)
                        {
                            await Launcher.OpenAsync(new Uri("itms-apps://buy.itunes.apple.com/WebObjects/MZFinance.woa/wa/DirectAction/manageSubscriptions"));
                        } else if (SessionData.Licence.SellerSource == ESellerSource.ZOHO_SUBSCRIPTIONS)
                        {
                            // What is sent is the localized picker text, not its index.
                            string reasonToUnsuscribe = PickerReasonItemsSource[PickerReasonSelectedIndex];
                            await provisioningBL.ConvertPremiumLicencesToFreeLicencesAsync(reasonToUnsuscribe);
                        }

                    }
                    else if (Device.RuntimePlatform == Device.Android)
                    {
                        // On Android, Google Play licences open a fixed URL, and the other handled
                        // source goes through ProvisioningBL as on iOS.
                        if (SessionData.Licence.SellerSource == ESellerSource.GOOGLE_PLAY)
                        {
                            await Launcher.OpenAsync(new Uri("https://play.google.com/store/account/subscriptions"));
                        }
                        else if (SessionData.Licence.SellerSource == ESellerSource.ZOHO_SUBSCRIPTIONS)
                        {
                            string reasonToUnsuscribe = PickerReasonItemsSource[PickerReasonSelectedIndex];
                            await provisioningBL.ConvertPremiumLicencesToFreeLicencesAsync(reasonToUnsuscribe);
                        }
                    }

                    // Reached after every branch, including ones that did nothing, so the modal
                    // always closes and subscribers hear about the return to free.
                    await Navigation.PopModalAsync();
                    // Sent only after the pop completes, with this view model as the sender.
                    MessagingCenter.Send(this, "UpdatePlan_BackToFree");                    
                }
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Closes the modal without recording a reason or showing a message.
        /// </summary>
        private async Task ExecuteCancelCommand()
        {
            try
            {
                CanExecute = false;
                await Navigation.PopModalAsync();
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
            finally
            {
                CanExecute = true;
            }
        }

        private void ExecuteOnDisappearingCommand()
        {
        }

        #endregion
    }
}
