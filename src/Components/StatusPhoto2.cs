/*
 * Circular avatar that shows a photo with a 2-unit border whose colour reflects a work-day status.
 * Each of the three bindable properties has a change callback that copies the new value into the
 * matching CLR property. Each setter stores the value in a private field and calls Paint, which
 * re-applies every avatar setting from those fields on the main thread. Paint reads the fields,
 * not the bindable values, so the last value written through either path is what appears.
 */
using RalleLia.Models.Enums;
using RalleLia.Styles;
using Syncfusion.XForms.AvatarView;
using Xamarin.Forms;

namespace RalleLia.Components
{
    public class StatusPhoto2 : SfAvatarView
    {
        /// <summary>
        /// PhotoPropertyChanged skips a null photo coming through the binding, so the previous
        /// image stays on screen.
        /// </summary>
        public static readonly BindableProperty PhotoProperty = BindableProperty.Create(nameof(Photo), typeof(ImageSource), typeof(StatusPhoto2), null, propertyChanged: PhotoPropertyChanged);

        /// <summary>
        /// Status is nullable; null is passed on to the property and paints a white border.
        /// </summary>
        public static readonly BindableProperty StatusProperty = BindableProperty.Create(nameof(Status), typeof(EWorkDayStatus?), typeof(StatusPhoto2), null, propertyChanged: StatusPropertyChanged);

        public static readonly BindableProperty SizeProperty = BindableProperty.Create(nameof(Size), typeof(AvatarSize), typeof(StatusPhoto2), AvatarSize.Size40, propertyChanged: SizePropertyChanged);

        /// <summary>
        /// These backing values are what Paint reads. A queued repaint uses whatever they hold when
        /// it runs, not what they held when it was queued.
        /// </summary>
        private EWorkDayStatus? _status = null;

        private AvatarSize _size;

        private ImageSource _photo;

        public StatusPhoto2()
        {
        }

        public EWorkDayStatus? Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
                Paint();
                OnPropertyChanged(nameof(Status));
            }
        }

        public ImageSource Photo
        {
            get
            {
                return _photo;
            }
            set
            {
                _photo = value;
                Paint();
                OnPropertyChanged(nameof(Photo));
            }
        }

        public AvatarSize Size
        {
            get
            {
                return _size;
            }

            set
            {
                _size = value;
                Paint();
                OnPropertyChanged(nameof(Size));
            }
        }

        private static void PhotoPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (StatusPhoto2)bindable;
            if (newValue != null)
            {
                control.Photo = (ImageSource)newValue;
            }
        }

        private static void StatusPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (StatusPhoto2)bindable;
            if (newValue != null)
            {
                // The boxed value is unboxed as the enum, then assigned to the nullable property.
                control.Status = (EWorkDayStatus)newValue;
            }
            else
            {
                control.Status = null;
            }
        }

        private static void SizePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (StatusPhoto2)bindable;
            if (newValue != null)
            {
                control.Size = (AvatarSize)newValue;
            }
        }

        /// <summary>
        /// Null, or any status value without a case below, falls through to Color.White.
        /// </summary>
        internal static Color GetColor(EWorkDayStatus? status)
        {
            if (status.HasValue)
            {
                switch (status)
                {
                    case EWorkDayStatus.NotWorking:
                        return RentariaColors.StatusNotWorking;

                    case EWorkDayStatus.Paused:
                        return RentariaColors.StatusPaused;

                    case EWorkDayStatus.Working:
                        return RentariaColors.StatusWorking;

                    default:
                        break;
                }
            }

            return Color.White;
        }

        private void Paint()
        {
            // The work is queued on the UI thread, so it runs after the setter returns. Several
            // quick setter calls each queue a repaint, and every one of them reads the latest
            // field values.
            Device.BeginInvokeOnMainThread(() =>
            {
                BorderWidth = 2;
                BorderColor = GetColor(_status);
                ImageSource = _photo;
                AvatarShape = AvatarShape.Circle;
                ContentType = ContentType.Image;
                AvatarSize = _size;
            });
        }
    }
}
