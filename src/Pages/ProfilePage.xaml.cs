/*
 * Shows and edits the logged-in user's profile: display name, time zone, photo and password reset,
 * with email changes handed to another page. Setup fills the fields from
 * GlobalVariables.Instance.LoggedUser and loads the time-zone list in the background, then fills
 * the picker on the main thread. The toolbar OK button checks the name and resends the whole user
 * record with the chosen time zone through the provisioning layer, then updates the cached user.
 * Photo changes go through TakePhotoPage, whose PhotoTaken event uploads the image and reloads the
 * user to get the new photo address.
 */
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.ChronosApi;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using Plugin.Media.Abstractions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.Resources;

namespace RalleLia.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : ContentPage
    {
        private GlobalVariables _gv;
        private TakePhotoPage _takePhotoPage;

        /// <summary>
        /// Maps the description shown in the picker (key) to the time-zone id stored on the user
        /// (value); null until LoadTimeZonesAsync has fetched it, then reused on later calls.
        /// </summary>
        private Dictionary<string, string> _timeZones;

        public ProfilePage()
        {
            InitializeComponent();
            Initialize();
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            ToolbarItem savebutton = new ToolbarItem("OK", "", SaveProfileAsync);
            ToolbarItems.Add(savebutton);
        }

        private void Initialize()
        {
            _gv = GlobalVariables.Instance;
            // With no logged user nothing is filled and time zones are never loaded, so the picker
            // stays empty.
            if (_gv.LoggedUser != null)
            {
                UserPhoto.Source = _gv.LoggedUser.Replicated.PhotoInfo.UrlHiResPhoto;

                var tapGestureRecognizer = new TapGestureRecognizer(OnTap);
                UserPhoto.GestureRecognizers.Add(tapGestureRecognizer);

                EntryName.Text = _gv.LoggedUser.Name;
                LblMyEmail.Text = _gv.LoggedUser.Email;

                // Runs on a pool thread so the constructor does not wait for the fetch; the picker
                // update is sent back to the main thread inside LoadTimeZonesAsync.
                Task.Run(async () => {
                    await LoadTimeZonesAsync();
                });
            }
        }


        private async Task LoadTimeZonesAsync()
        {
            if (_timeZones == null)
            {
                _timeZones = await _gv.GetTimeZoneBL().GetTimeZonesDescriptionAsKeyAsync();
            }

            // Picker items must be changed on the main thread, and this method runs on a pool
            // thread when started from Initialize.
            Device.BeginInvokeOnMainThread(() =>
            {
                PickerTimeZone.Items.Clear();

                var current = _gv.LoggedUser.Replicated.TimeZoneId;
                // Stays -1 when the user's id is not among the values, leaving the picker
                // unselected. Example: if the third entry's value equals TimeZoneId, Count is 3
                // right after adding it, so selectedIndex becomes 2.
                var selectedIndex = -1;
                if (_timeZones != null)
                {
                    foreach (var tz in _timeZones)
                    {
                        PickerTimeZone.Items.Add(tz.Key);
                        if (tz.Value == current)
                        {
                            selectedIndex = PickerTimeZone.Items.Count - 1;
                        }
                    }
                }
                if (selectedIndex >= 0)
                {
                    PickerTimeZone.SelectedIndex = selectedIndex;
                }
            });          
        }
        
        private async void OnTap(Xamarin.Forms.View arg1, object arg2)
        {
            // A new page is made on every tap and kept in a field so the PhotoTaken handler can
            // read its Photo.
            _takePhotoPage = null;
            _takePhotoPage = new TakePhotoPage();
            _takePhotoPage.PhotoTaken += TakePhotoPage_PhotoTaken;
            await Navigation.PushAsync(_takePhotoPage);
        }

        private async void SaveProfileAsync()
        {
            bool allfieldsok = true;

            this.LabelErrorName.IsVisible = false;
            if (string.IsNullOrEmpty(EntryName.Text))
            {
                this.LabelErrorName.IsVisible = true;
                allfieldsok = false;
            }

            if (allfieldsok)
            {
                try
                {
                    // The picker shows description keys, so the selected key is looked up in
                    // _timeZones to get the id; with nothing selected the user's current id is
                    // sent unchanged.
                    var timeZone = this.PickerTimeZone.SelectedIndex >= 0
                        ? _timeZones[this.PickerTimeZone.Items[this.PickerTimeZone.SelectedIndex]]
                        : _gv.LoggedUser.Replicated.TimeZoneId;

                    // Only the name and time zone come from this page; every other field is resent
                    // from the cached user, and the language is detected again.
                    await _gv.GetProvisioningBL().UpdateUserAsync(_gv.LoggedUser.Id, _gv.LoggedUser.Role, this.EntryName.Text, _gv.LoggedUser.Email,
                        timeZone, LanguageUtils.Detect(), _gv.LoggedUser.RequestLocationOnTimeRecord, _gv.LoggedUser.Pin, _gv.LoggedUser.RequestPhotoOnTimeRecord, _gv.LoggedUser.SocialSecurityNumber);
                    // The cached name and time zone change only after the server call returns, so
                    // a thrown exception leaves them as they were.
                    _gv.SetName(this.EntryName.Text);

                    _gv.LoggedUser.Replicated.TimeZoneId = timeZone;

                    await this.DisplayAlert(AppResources.Dialog_Informative, AppResources.Profile_Saved, AppResources.Alert_Ok);
                }
                catch (InvalidPinCodeLengthException ex)
                {
                    // A pin-length failure gets its own message; any other exception shows its
                    // message text below.
                    await DisplayAlert(AppResources.Dialog_Informative, AppResources.Profile_EnterA6DigitPin, AppResources.Alert_Ok);
                }
                catch (Exception ex)
                {
                    await DisplayAlert(AppResources.Alert_Warning, ex.Message, AppResources.Alert_Ok);
                }
            }
        }

        private async void TakePhotoPage_PhotoTaken(object sender, System.EventArgs e)
        {
            var mediaFile = _takePhotoPage.Photo;
            if (mediaFile != null)
            {
                // Hides the photo and shows the upload panel while the image is read and sent.
                Device.BeginInvokeOnMainThread(() =>
                {
                    UserPhoto.IsVisible = false;
                    ImgPencil.IsVisible = false;
                    PanelUploadPhoto.IsVisible = true;
                });

                using (var memoryStream = new MemoryStream())
                {
                    using (var imageStream = mediaFile.GetStreamWithImageRotatedForExternalStorage())
                    {
                        imageStream.CopyTo(memoryStream);
                    }
                    // The media file is disposed as soon as its bytes are copied, before the
                    // upload starts.
                    mediaFile.Dispose();

                    byte[] arr = memoryStream.ToArray();

                    var gv = GlobalVariables.Instance;
                    try
                    {
                        await gv.GetUsersBL().UploadPhotoAsync(arr, $"profile_{_gv.LoggedUser.Id}.jpg");

                        // The new photo address comes from reloading the user; the source set
                        // during setup came from the old record.
                        gv.LoggedUser = await gv.GetUsersBL().GetByIdAsync(gv.LoggedUser.Id, true);

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // A one-second cache validity keeps a cached image for the same
                            // address from being shown in place of the new upload.
                            UserPhoto.Source = new UriImageSource { Uri = new Uri(_gv.LoggedUser.Replicated.PhotoInfo.UrlHiResPhoto), CacheValidity = new System.TimeSpan(0,0,1) };
                        });
                    }
                    catch (Exception ex)
                    {
                        await DisplayAlert(AppResources.Alert_Warning, ex.Message, AppResources.Alert_Ok);
                    }
                }

                // Restores the photo and hides the panel whether the upload succeeded or failed; a
                // null photo skips the whole block.
                Device.BeginInvokeOnMainThread(() =>
                {
                    UserPhoto.IsVisible = true;
                    ImgPencil.IsVisible = true;
                    PanelUploadPhoto.IsVisible = false;
                });
            }
        }

        private async void BtnSetNewPassword_Clicked(object sender, EventArgs e)
        {
            var gv = GlobalVariables.Instance;
            // Swaps the button for an activity indicator while the request runs, so it cannot be
            // pressed again meanwhile.
            ActivityResetPassword.IsVisible = true;
            BtnSetNewPassword.IsVisible = false;

            // The reset email goes to the logged user's stored address; nothing is typed on this
            // page.
            var res = await gv.GetUsersBL().RecoverPasswordAsync(gv.LoggedUser.Email);

            ActivityResetPassword.IsVisible = false;
            BtnSetNewPassword.IsVisible = true;

            if (res)
            {
                await DisplayAlert(AppResources.Alert_Informative, AppResources.Profile_EmailSent, AppResources.Alert_Ok);
            }
            else
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.Profile_CannotSendEmail, AppResources.Alert_Ok);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("ProfilePage", "root");
        }

        private void Handle_ChangeEmailClicked(object sender, EventArgs e)
        {
            var page = new ChangeEmailPage();
            page.EmailModifiedEvent += this.ChangeEmailPage_EmailModifiedEvent;
            Navigation.PushAsync(page);
        }

        private void ChangeEmailPage_EmailModifiedEvent(object sender, EventArgs e)
        {
            // Refreshes the label from the cached user in GlobalVariables when the email page
            // reports a change.
            LblMyEmail.Text = _gv.LoggedUser.Email;
        }
    }
}
