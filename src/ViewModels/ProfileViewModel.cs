/*
 * Lets the logged-in user view and edit their profile: photo, name, e-mail and time zone. When the
 * page appears, the fields are filled from SessionData.LoggedUser and the time-zone picker is
 * loaded from the _timeZones dictionary, which maps descriptions to ids. Saving checks the name,
 * maps the picker selection back to a time-zone id and sends the update through ProvisioningBL. It
 * then updates the session time zone and tells the menu to refresh. Tapping the photo opens
 * TakePhotoView; a photo sent back on the "ProfileViewModel_UpdatePhoto" message is uploaded, the
 * user is reloaded and the image is refreshed. The CanExecute flag gates four commands so that
 * only one action runs at a time.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Resources;
using RalleLia.Views;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class ProfileViewModel : BaseViewModel
    {
        #region Const
        #endregion

        #region Services
        private MessagingService messagingService;
        #endregion

        #region Bindable Properties
        private bool canExecute = true;
        /// <summary>
        /// The setter re-evaluates the four gated commands; OnAppearingCommand and
        /// OnDisappearingCommand have no predicate and stay enabled.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                SaveProfileCommand.ChangeCanExecute();
                OnTapPhotoCommand.ChangeCanExecute();
                ChangeEmailCommand.ChangeCanExecute();
                SetNewPasswordCommand.ChangeCanExecute();
            }
        }

        private ImageSource userPhotoSource;
        public ImageSource UserPhotoSource
        {
            get { return userPhotoSource; }
            set { SetProperty(ref userPhotoSource, value); }
        }

        private string entryNameText;
        public string EntryNameText
        {
            get { return entryNameText; }
            set { SetProperty(ref entryNameText, value); }
        }

        private string lblMyEmailText;
        public string LblMyEmailText
        {
            get { return lblMyEmailText; }
            set { SetProperty(ref lblMyEmailText, value); }
        }

        private ObservableCollection<string> pickerTimeZones;
        public ObservableCollection<string> PickerTimeZones
        {
            get { return pickerTimeZones; }
            set { SetProperty(ref pickerTimeZones, value); }
        }

        /// <summary>
        /// -1 means nothing is selected; in that case saving keeps the time-zone id already stored
        /// in the session.
        /// </summary>
        private int pickerTimeZonesIndex = -1;
        public int PickerTimeZonesIndex
        {
            get { return pickerTimeZonesIndex; }
            set { SetProperty(ref pickerTimeZonesIndex, value); }
        }

        private bool labelErrorNameIsVisible;
        public bool LabelErrorNameIsVisible
        {
            get { return labelErrorNameIsVisible; }
            set { SetProperty(ref labelErrorNameIsVisible, value); }
        }
        #endregion

        #region Navigation Properties
        public INavigation Navigation { get; set; }
        #endregion

        #region Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command OnTapPhotoCommand { get; }
        public Command SaveProfileCommand { get; }
        public Command ChangeEmailCommand { get; }
        public Command SetNewPasswordCommand { get; }
        #endregion

        #region Other Properties
        private BL.TimeZonesBL timeZonesBL;
        private BL.ProvisioningBL provisioningBL;
        /// <summary>
        /// Keys are the descriptions shown in the picker and values are the time-zone ids. It is
        /// loaded on first use and reused on later appearances.
        /// </summary>
        private Dictionary<string, string> _timeZones;
        private BL.UsersBL usersBL;
        #endregion

        public ProfileViewModel(MessagingService _messagingService = null,
            TimeZonesBL _timeZonesBL = null,
            ProvisioningBL _provisioningBL = null,
            UsersBL _usersBL = null
            )
        {
            //services
            messagingService = _messagingService;
            timeZonesBL = _timeZonesBL;
            provisioningBL = _provisioningBL;
            usersBL = _usersBL;

            Title = AppResources.PauseOptions_Title;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand());
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            OnTapPhotoCommand = new Command(async () => await ExecuteOnTapPhotoCommand(), () => { return CanExecute; });
            SaveProfileCommand = new Command(async () => await ExecuteSaveProfileCommand(), () => { return CanExecute; });
            ChangeEmailCommand = new Command(async () => await ExecuteChangeEmailCommand(), () => { return CanExecute; });
            SetNewPasswordCommand = new Command(async () => await ExecuteSetNewPasswordCommand(), () => { return CanExecute; });

            // Removes any existing subscription of this instance to this message before
            // registering again. The handler receives the photo bytes sent by TakePhotoViewModel
            // and passes them to UpdatePhoto.
            MessagingCenter.Unsubscribe<TakePhotoViewModel, byte[]>(this, "ProfileViewModel_UpdatePhoto");
            MessagingCenter.Subscribe<TakePhotoViewModel, byte[]>(this, "ProfileViewModel_UpdatePhoto", async (obj, MediaFile) =>
            {
                await UpdatePhoto(MediaFile);
            });
        }

        /// <summary>
        /// CanExecute comes back on as soon as PushAsync completes, not when the photo page is
        /// closed.
        /// </summary>
        async Task ExecuteOnTapPhotoCommand()
        {
            try
            {
                CanExecute = false;
                TakePhotoView page = new TakePhotoView();
                await Navigation.PushAsync(page);
            }
            catch (RentariaException biex)
            {
                await messagingService.ShowMessageAsync(biex);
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

        async Task ExecuteSetNewPasswordCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Sends a recovery e-mail to the session user's address; the boolean result
                    // decides whether an info message or a warning is shown.
                    if (await usersBL.RecoverPasswordAsync(SessionData.LoggedUser.Email))
                    {
                        await messagingService.ShowInfoAsync(AppResources.Profile_EmailSent);
                    }
                    else
                    {
                        await messagingService.ShowWarningAsync(AppResources.Profile_CannotSendEmail);
                    }
                }
            }
            catch (RentariaException biex)
            {
                await messagingService.ShowMessageAsync(biex);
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

        async Task ExecuteChangeEmailCommand()
        {
            try
            {
                CanExecute = false;
                ChangeEmailView page = new ChangeEmailView();
                await Navigation.PushAsync(page);
            }
            catch (RentariaException biex)
            {
                await messagingService.ShowMessageAsync(biex);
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

        async Task ExecuteSaveProfileCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    bool isValid = true;

                    LabelErrorNameIsVisible = false;

                    // This is the only check: a null or empty name fails, but a name made only of
                    // spaces passes.
                    if (string.IsNullOrEmpty(EntryNameText))
                    {
                        LabelErrorNameIsVisible = true;
                        isValid = false;
                    }

                    if (isValid)
                    {
                        // Errors from the update are caught here, while the loading dialog is
                        // still open, and shown the same way as in the outer handler.
                        try
                        {
                            // PickerTimeZones is filled from the _timeZones keys in enumeration
                            // order, so the index maps back to a key. For example, index 2 gives
                            // the third description, and _timeZones turns it into the id to send.
                            string timezoneValue = PickerTimeZonesIndex >= 0 ? _timeZones[PickerTimeZones[PickerTimeZonesIndex]] : SessionData.LoggedUser.Replicated.TimeZoneId;

                            // Every field except the name, time zone and detected language is
                            // passed back unchanged from the session user.
                            bool updated = await provisioningBL.UpdateUserAsync(
                                SessionData.LoggedUser.Id,
                                SessionData.LoggedUser.Role,
                                EntryNameText,
                                SessionData.LoggedUser.Email,
                                timezoneValue,
                                LanguageUtils.Detect(),
                                SessionData.LoggedUser.RequestLocationOnTimeRecord,
                                SessionData.LoggedUser.Pin,
                                SessionData.LoggedUser.RequestPhotoOnTimeRecord,
                                SessionData.LoggedUser.SocialSecurityNumber
                            );
                            // Only the time zone is written back to the session here; the session
                            // name is not changed.
                            if (updated)
                                SessionData.LoggedUser.Replicated.TimeZoneId = timezoneValue;

                            // Sent, and the saved message shown, whether or not updated is true.
                            MessagingCenter.Send(Application.Current, "MenuViewFlyout_MenuUpdate");

                            await messagingService.ShowInfoAsync(AppResources.Profile_Saved);
                        }
                        catch (RentariaException biex)
                        {
                            await messagingService.ShowMessageAsync(biex);
                        }
                        catch (Exception ex)
                        {
                            await messagingService.ShowWarningAsync(ex);
                        }
                    }
                }
            }
            catch (RentariaException biex)
            {
                await messagingService.ShowMessageAsync(biex);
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
        /// A null photo is ignored. The file name is built from the user id; for id 42 it is
        /// "profile_42.jpg".
        /// </summary>
        async Task UpdatePhoto(byte[] photo)
        {
            try
            {
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    if (photo != null)
                    {
                        using (var imageStream = new System.IO.MemoryStream())
                        {
                            await this.usersBL.UploadPhotoAsync(photo, $"profile_{SessionData.LoggedUser.Id}.jpg");
                            // Replaces the whole session user with a fresh copy from the server so
                            // that the new photo URL is available.
                            SessionData.LoggedUser = (await usersBL.GetByIdAsync(SessionData.LoggedUser.Id));
                            // A one-second cache validity makes the image be fetched again instead
                            // of reusing the old cached photo at the same URL.
                            this.UserPhotoSource = new UriImageSource()
                            {
                                Uri = new Uri(SessionData.LoggedUser.Replicated.PhotoInfo.UrlHiResPhoto),
                                CacheValidity = new TimeSpan(0, 0, 1),
                            };
                        }
                    }
                }
            }
            catch (RentariaException biex)
            {
                await messagingService.ShowMessageAsync(biex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
        }

        /// <summary>
        /// The first call fetches the dictionary and creates the collection. Later calls reuse
        /// both, clearing and refilling the picker. If the fetch returned null, the picker stays
        /// empty and the next call fetches again.
        /// </summary>
        async Task LoadTimeZonesAsync()
        {
            try
            {
                if (_timeZones == null)
                {
                    _timeZones = await timeZonesBL.GetTimeZonesDescriptionAsKeyAsync();
                    PickerTimeZones = new ObservableCollection<string>();
                }

                PickerTimeZones.Clear();
                string timeZoneId = SessionData.LoggedUser.Replicated.TimeZoneId;

                if (_timeZones != null)
                {
                    foreach (var item in _timeZones)
                    {
                        PickerTimeZones.Add(item.Key);

                        // If no entry matches the session id, PickerTimeZonesIndex keeps its
                        // previous value, which starts at -1.
                        if (item.Value == timeZoneId)
                        {
                            // Count - 1 is the index of the item just added.
                            PickerTimeZonesIndex = PickerTimeZones.Count - 1;
                        }
                    }
                }
            }
            catch (RentariaException biex)
            {
                throw biex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        async Task ExecuteOnAppearingCommand()
        {
            try
            {
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // With no logged-in user, nothing is filled in and the time zones are not
                    // loaded.
                    if (SessionData.LoggedUser != null)
                    {
                        // The URL string is converted implicitly to an ImageSource by
                        // Xamarin.Forms.
                        UserPhotoSource = SessionData.LoggedUser.Replicated.PhotoInfo.UrlHiResPhoto;
                        EntryNameText = SessionData.LoggedUser.Name;
                        LblMyEmailText = SessionData.LoggedUser.Email;

                        await LoadTimeZonesAsync();
                    }
                }
            }
            catch (RentariaException biex)
            {
                await messagingService.ShowMessageAsync(biex);
            }

            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
        }

        private void ExecuteOnDisappearingCommand()
        {

        }
    }
}
