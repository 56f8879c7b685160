/*
 * A button that disables itself while IsBusy is true and re-enables itself when IsBusy turns false
 * again.
 */
using Xamarin.Forms;

namespace RalleLia.Components
{
    /// <summary>
    /// Botón que queda deshabilitado mientras IsBusy es cierto
    /// </summary>
    public class ChronosActivityButton : ChronosButton
    {
        /// <summary>
        /// The callback runs only when IsBusy actually changes. The default of false fires nothing,
        /// so IsEnabled keeps its own value until IsBusy is first set.
        /// </summary>
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create("IsBusy", typeof(bool), typeof(ChronosActivityButton), false, propertyChanged: (bindable, oldValue, newValue) => ((ChronosActivityButton)bindable).IsEnabled = !(bool)newValue);
        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }
    }
}
