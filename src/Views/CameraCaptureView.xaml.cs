/*
 * Shows a camera preview that counts down on a label and then asks the previewer to take a photo.
 * The photo arrives later, when the previewer raises PropertyChanged for "Image". The handler
 * stores the bytes in Photo and notifies listeners through PhotoTakenEvent and a MessagingCenter
 * message, so callers wait for that signal instead of reading Photo right away.
 */
using RalleLia.Interfaces;
using RalleLia.Resources;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System;
using System.Threading.Tasks;

using Acr.UserDialogs;

using RalleLia.Components;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CameraCaptureView : ContentPage
    {
        private byte[] _photo;
        public byte[] Photo
        {
            get { return _photo; }
            private set { _photo = value; }
        }

        /// <summary>
        /// Starting value of the countdown; the wait before capture is about NUM_SECONDS + 1
        /// seconds, e.g. 4 seconds for 3.
        /// </summary>
        const int NUM_SECONDS = 3;

        public event EventHandler PhotoTakenEvent;

        public CameraCaptureView()
        {
            InitializeComponent();
            // This subscription turns the previewer's "Image" change into this page's photo
            // result.
            CameraPreviewer.PropertyChanged += CameraCaptureView_PropertyChanged;
        }

        /// <summary>
        /// Because this is async void, callers can't await it; only the Image change handler
        /// signals completion.
        /// </summary>
        public async void CapturePhoto()
        {
            LabelCounter.Text = NUM_SECONDS.ToString();
            await Task.Delay(1000);
            Device.BeginInvokeOnMainThread(delegate
            {
                LabelCounter.IsVisible = true;
            });

            for (int i = NUM_SECONDS; i > 0; --i)
            {
                await Task.Delay(1000);
                Device.BeginInvokeOnMainThread(delegate
                {
                    LabelCounter.Text = i.ToString();
                });
            }

            Device.BeginInvokeOnMainThread(delegate
            {
                LabelCounter.IsVisible = false;
            });

            this.CameraPreviewer.CapturePhoto();
        }

        void CameraCaptureView_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Image")
            {
                _photo = CameraPreviewer.Image;
                // An empty array means the capture failed: the alert isn't awaited, Photo becomes
                // null, and both notifications still go out with null.
                if (_photo != null && _photo.Length == 0)
                {
                    DisplayAlert(AppResources.CameraCapture_ErrorTitle, AppResources.CameraCapture_ErrorDescription, AppResources.Alert_Ok);
                    _photo = null;
                }

                // Disparo del evento propio de la vista
                if (PhotoTakenEvent != null)
                {
                    PhotoTakenEvent(this, EventArgs.Empty);
                }

                // Envío del mensaje para el PIN de fichaje
                MessagingCenter.Send(this, "PinClockIn_PhotoTaken", _photo);
            }
        }

        public void ReleaseCamera()
        {
            CameraPreviewer.ReleaseCamera();
        }

        /// <summary>
        /// Returning true consumes the hardware back button, so it can't close this page.
        /// </summary>
        protected override bool OnBackButtonPressed() { return true; }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
