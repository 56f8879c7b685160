/*
 * Stand-in de dispositivo: vista de la cámara. La imagen la da el renderer de cada plataforma al capturar; sin renderer la
 * da la cámara del dispositivo (MediaPicker). Una Image vacía la página la trata como error de cámara.
 */
using Xamarin.Forms;

namespace RalleLia.Components
{
    public class CameraPreview : View
    {
        public static readonly BindableProperty CameraProperty = BindableProperty.Create("Camera", typeof(CameraOptions), typeof(CameraPreview), CameraOptions.Rear);
        public CameraOptions Camera
        {
            get { return (CameraOptions)GetValue(CameraProperty); }
            set { SetValue(CameraProperty, value); }
        }

        public static readonly BindableProperty ImageProperty = BindableProperty.Create("Image", typeof(byte[]), typeof(CameraPreview));
        public byte[] Image
        {
            get { return (byte[])GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        /// <summary>
        /// Pide una foto a la cámara del dispositivo
        /// </summary>
        public async void CapturePhoto()
        {
            var photo = await Xamarin.Essentials.MediaPicker.CapturePhotoAsync();
            Image = System.IO.File.ReadAllBytes(photo.FullPath);
        }

        public void ReleaseCamera()
        {
        }
    }
}
