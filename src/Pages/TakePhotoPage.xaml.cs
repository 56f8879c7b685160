/*
 * Asks whether to use the front camera or the gallery, stores the result in the public Photo
 * field, raises PhotoTaken when a photo was obtained, and then pops the page.
 */
using System;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TakePhotoPage : ContentPage
    {
        public MediaFile Photo = null;

        public event EventHandler PhotoTaken;

        public TakePhotoPage()
        {
            InitializeComponent();
            ShowCamera();
        }

        async void ShowCamera()
        {
            bool _showGallery = false;
			// The accept button is the take-photo option, so a true result means camera and its
			// negation selects the gallery; without pick support the camera is always used.
			if (CrossMedia.Current.IsPickPhotoSupported)
				_showGallery = !await DisplayAlert(Resources.AppResources.Alert_Warning, Resources.AppResources.TakePhoto_PhotoOrGallery, Resources.AppResources.TakePhoto_TakePhotoOption, Resources.AppResources.TakePhoto_PickFromgallery);

			try
            {
                if (_showGallery)
                    Photo = await CrossMedia.Current.PickPhotoAsync();
				else
				{
					var mediaOptions = new StoreCameraMediaOptions
					{
						RotateImage = true,
						DefaultCamera = CameraDevice.Front,
						MaxWidthHeight = 800,
						CompressionQuality = 100
					};

					Photo = await CrossMedia.Current.TakePhotoAsync(mediaOptions);
				}

                var handler = PhotoTaken;

                // A cancelled capture or pick leaves Photo null, so no event fires.
                if (Photo != null && handler != null)
                    handler(this, EventArgs.Empty);
				// The page is popped whether or not a photo arrived.
				try
				{
					await Navigation.PopAsync();
				}
				catch 
				{ 
				}
			}
            catch (System.Exception ex)
            {
				try
				{
					await DisplayAlert(Resources.AppResources.Alert_Warning, ex.Message, Resources.AppResources.Alert_Ok);
					await Navigation.PopAsync();
				}
				catch
				{
				}
            }

        }

       protected override void OnAppearing()
        {
            base.OnAppearing();
            BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("TakePhotoPage", "root");
        }
    }
}
