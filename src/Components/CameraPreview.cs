/*
 * Vista de la cámara. La imagen la da el renderer de cada plataforma al capturar; sin cámara
 * (sin renderer) la captura deja Image vacía, que la página trata como error de cámara.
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
        /// Pide una foto a la cámara del dispositivo; sin renderer la foto queda vacía
        /// </summary>
        public void CapturePhoto()
        {
            Image = new byte[0];
        }

        public void ReleaseCamera()
        {
        }
    }
}
