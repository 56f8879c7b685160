/*
 * A content view that shows its Text as a bold label whose color is bound to TextColor.
 */
using Xamarin.Forms;

namespace RalleLia.Components
{
    /// <summary>
    /// Bloque de título: muestra Text o el contenido que se le dé
    /// </summary>
    public class ChronosBlock : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(ChronosBlock), propertyChanged: TextPropertyChanged);
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(ChronosBlock), Color.Default);
        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        private static void TextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var block = (ChronosBlock)bindable;
            // Each Text change builds a new label and replaces Content. This discards any content
            // set earlier, and a null Text still produces an empty label.
            var label = new ChronosLabel { Text = (string)newValue, FontStyle = EFontStyle.Bold };
            // Binding the color to the block, instead of copying it, lets later TextColor changes
            // reach the label without rebuilding it.
            label.SetBinding(Label.TextColorProperty, new Binding("TextColor", source: block));
            block.Content = label;
        }
    }
}
