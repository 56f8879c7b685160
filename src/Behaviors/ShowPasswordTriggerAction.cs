/*
 * An ImageButton trigger action that flips a HidePassword flag each time it fires and swaps the
 * button icon to match. It raises PropertyChanged so bindings can follow the flag.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace RalleLia.Behaviors
{
    public class ShowPasswordTriggerAction : TriggerAction<ImageButton>, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts true, so the first tap shows ShowIcon and turns hiding off.
        /// </summary>
        private bool _hidePassword = true;

        public string ShowIcon { get; set; }

        public string HideIcon { get; set; }

        public bool HidePassword 
        {
            get
            {
                return _hidePassword;
            }
            set
            {
                // Raises PropertyChanged only on a real change, so setting the same value twice
                // stays silent.
                if(_hidePassword != value)
                {
                    _hidePassword = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HidePassword)));
                }
            }
        }


        protected override void Invoke(ImageButton sender)
        {
            // The icon is picked from the flag before it flips: while hidden, the button gets
            // ShowIcon.
            sender.Source = HidePassword ? ShowIcon : HideIcon;
            HidePassword = !HidePassword;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
