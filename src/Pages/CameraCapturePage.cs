/*
 * Runs a countdown over a live camera preview, asks the previewer to capture, and passes the
 * resulting image on to listeners. CapturePhoto is async void, so callers cannot await it; the
 * result comes back later when the previewer raises PropertyChanged for "Image". That handler
 * copies the image into Photo, turns an empty image into a null Photo with an error alert, and
 * then raises PhotoTakenEvent. Listeners should read Photo inside that event.
 */
using RalleLia.Components;
using RalleLia.Resources;
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace RalleLia.Pages
{
    public partial class CameraCapturePage : ContentPage
    {
        private byte[] _photo;
        public byte[] Photo
        {
            get { return _photo; }
            private set
            {
                _photo = value;
            }
        }

        public event EventHandler PhotoTakenEvent;

        /// <summary>
        /// Sets the number of one-second countdown steps. With 3, the capture starts about four
        /// seconds after CapturePhoto is called: one initial delay plus three loop delays.
        /// </summary>
        private const int NUM_SECONDS = 3;

        public CameraCapturePage()
        {
            this.InitializeComponent();
            CameraPreviewer.PropertyChanged += CameraCapturePage_PropertyChanged;
        }

        public async void CapturePhoto()
        {
            LabelCounter.Text = NUM_SECONDS.ToString();
            await System.Threading.Tasks.Task.Delay(1000);
            Device.BeginInvokeOnMainThread(() =>
            {
                LabelCounter.IsVisible = true;
            });
            for (int i = NUM_SECONDS; i > 0; i--)
            {
                await System.Threading.Tasks.Task.Delay(1000);
                Device.BeginInvokeOnMainThread(() =>
                {
                    LabelCounter.Text = i.ToString();
                });
            }
            Device.BeginInvokeOnMainThread(() =>
            {
                LabelCounter.IsVisible = false;
            });
            CameraPreviewer.CapturePhoto();
        }

        private void CameraCapturePage_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Image")
            {
                _photo = CameraPreviewer.Image;
                // A null image is passed through as null. An empty array counts as a failed
                // capture, so it is shown as an alert and stored as null.
                if (_photo != null && _photo.Length == 0)
                {
                    DisplayAlert(AppResources.CameraCapture_ErrorTitle, AppResources.CameraCapture_ErrorDescription, AppResources.Alert_Ok);
                    _photo = null;
                }
                // Fires on success and on failure, so handlers must check Photo for null.
                if (PhotoTakenEvent != null)
                {
                    PhotoTakenEvent(this, EventArgs.Empty);
                }
            }
        }

        public void ReleaseCamera()
        {
            this.CameraPreviewer.ReleaseCamera();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back press, so the back button does not leave
            // this page.
            return true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            RalleLia.BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("CameraCapturePage", "root");
        }
    }
}
