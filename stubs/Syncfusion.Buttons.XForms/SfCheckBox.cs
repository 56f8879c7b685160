// Stand-in for Syncfusion's SfCheckBox (a paid licence, not to be used): a plain view holding its
// checked state and the look the app sets; it draws nothing (there is no renderer).
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SfCheckBox : ContentView
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool?), typeof(SfCheckBox), false, BindingMode.TwoWay);

        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
        public string Text { get; set; }
        public Color TextColor { get; set; }
        public double FontSize { get; set; }
        public int CornerRadius { get; set; }
        public Color CheckedColor { get; set; }
        public Color UncheckedColor { get; set; }
    }
}
