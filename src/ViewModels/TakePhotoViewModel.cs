/*
 * Asks once whether to take a new photo or pick one from the gallery, then resizes the result and
 * broadcasts the bytes through MessagingCenter before popping the page. The onFirstAppearing flag
 * limits this flow to the first appearance, so returning to the page does not reopen a picker.
 * Cancelling either picker pops the page and sends nothing.
 */
using RalleLia.Dependencies;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    #region Classes

    public class TakePhotoViewModel : BaseViewModel
    {
        #region Variables

        private readonly MessagingService messagingService;

        private IImageResizer _imageResizer;

        /// <summary>
        /// Holds the last resized photo and stays null if the user cancels.
        /// </summary>
        public byte[] Photo;
        #endregion

        #region Properties

        public INavigation Navigation { get; set; }

        #endregion

        bool onFirstAppearing = true;

        #region Constructors

        public TakePhotoViewModel(MessagingService _messagingService = null)
        {
            messagingService = _messagingService;
            Title = AppResources.EmployeeViewPage_TakePhoto;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand());
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
        }

        #endregion Constructors

        #region Commands

        #region OnAppearingCommand

        public Command OnAppearingCommand { get; }

        private async Task ExecuteOnAppearingCommand()
        {
            if (!onFirstAppearing)
            {
                return;
            }
            onFirstAppearing = false;
            try
            {
                // The resizer is resolved per platform through DependencyService. Both branches
                // pass it the raw bytes with 800 and 800.
                _imageResizer = DependencyService.Get<IImageResizer>();
                // ConfirmAsync returns true for the take-photo option and false for the gallery
                // option, so the negated branch picks from the gallery.
                if(!await UserDialogs.Instance.ConfirmAsync(AppResources.TakePhoto_PhotoOrGallery, AppResources.Alert_Warning, AppResources.TakePhoto_TakePhotoOption, AppResources.TakePhoto_PickFromgallery))
                    {
                    var result = await MediaPicker.PickPhotoAsync();
                    if (result == null)
                    {
                        await Navigation.PopAsync();
                        return;
                    }
                    // loaded photo
                    Photo = _imageResizer.ResizeImage(await result.ToByteArrayAsync(), 800, 800);
                } else
                {
                    var result = await MediaPicker.CapturePhotoAsync();
                    if (result == null)
                    {
                        await Navigation.PopAsync();
                        return;
                    }
                    // loaded photo
                    Photo = _imageResizer.ResizeImage(await result.ToByteArrayAsync(), 800, 800);
                }
                // Delivered only to subscribers registered for this sender type and this exact
                // message name.
                MessagingCenter.Send<TakePhotoViewModel, byte[]>(this, "ProfileViewModel_UpdatePhoto", Photo);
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
        }

        #endregion

        #region OnDisappearingCommand

        public Command OnDisappearingCommand { get; }

        private void ExecuteOnDisappearingCommand()
        {
        }

        #endregion

        #endregion Commands
    }

    #endregion Classes
}
