/*
 * Wraps a centred SfSwitch in a bindable view. Setting IsOn, from code or from a binding, runs
 * IsOnChanged, which copies the new value onto the switch.
 */
using Xamarin.Forms;

using Syncfusion.XForms.Buttons;

namespace RalleLia.Components
{
    public partial class ChronosYesNo : ContentView
    {


        /// <summary>
        /// Defaults to false and binds two-way unless a binding says otherwise. Xamarin.Forms calls
        /// IsOnChanged after each change of value.
        /// </summary>
        public static readonly BindableProperty IsOnProperty =
                                BindableProperty.Create(nameof(IsOn), typeof(bool), typeof(ChronosYesNo), default(bool), BindingMode.TwoWay, null, IsOnChanged);

        public bool IsOn
        {
            get { return (bool)GetValue(IsOnProperty); }
            set { SetValue(IsOnProperty, value); }
        }


        static void IsOnChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != null)
            {
                ChronosYesNo yesNo = (ChronosYesNo)bindable;
                yesNo.SfSwitch.IsOn = (bool)newValue;
            }
        }

        public ChronosYesNo()
        {
            InitializeComponent();
        }
    }
}
