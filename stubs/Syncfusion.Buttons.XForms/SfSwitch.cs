// Stand-in for Syncfusion's SfSwitch (a paid licence, not to be used): a plain view holding its
// on/off state; a change of IsOn moves it to the "On" or "Off" visual state and raises StateChanged.
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public enum VisualType { Default, Material, Cupertino }

    public class OnState
    {
    }

    public class OffState
    {
    }

    public class SwitchSettings : BindableObject
    {
        public Color ThumbColor { get; set; }
        public Color ThumbBorderColor { get; set; }
        public Color TrackColor { get; set; }
        public Color TrackBorderColor { get; set; }
    }

    public class DefaultSwitchSettings<T> : SwitchSettings
    {
    }

    public class MaterialSwitchSettings<T> : SwitchSettings
    {
    }

    public class SwitchStateChangedEventArgs : EventArgs
    {
        public bool? NewValue { get; set; }
    }

    public class SfSwitch : ContentView
    {
        public static readonly BindableProperty IsOnProperty = BindableProperty.Create(nameof(IsOn), typeof(bool?), typeof(SfSwitch), false, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((SfSwitch)bindable).OnStateChanged((bool?)newValue));
        public static readonly BindableProperty SwitchSettingsProperty = BindableProperty.Create(nameof(SwitchSettings), typeof(SwitchSettings), typeof(SfSwitch));
        public static readonly BindableProperty VisualTypeProperty = BindableProperty.Create(nameof(VisualType), typeof(VisualType), typeof(SfSwitch));

        public event EventHandler<SwitchStateChangedEventArgs> StateChanged;

        public bool? IsOn { get => (bool?)GetValue(IsOnProperty); set => SetValue(IsOnProperty, value); }
        public SwitchSettings SwitchSettings { get => (SwitchSettings)GetValue(SwitchSettingsProperty); set => SetValue(SwitchSettingsProperty, value); }
        public VisualType VisualType { get => (VisualType)GetValue(VisualTypeProperty); set => SetValue(VisualTypeProperty, value); }

        /// <summary>
        /// Runs only from the propertyChanged callback of IsOn, so it comes after the new value is
        /// stored, and a set to the current value raises nothing.
        /// </summary>
        void OnStateChanged(bool? isOn)
        {
            VisualStateManager.GoToState(this, isOn == true ? "On" : "Off");
            StateChanged?.Invoke(this, new SwitchStateChangedEventArgs { NewValue = isOn });
        }
    }
}
