/*
 * XAML markup extension that turns a resource key into its AppResources string, with the key
 * allowed as element content. A null key gives an empty string, and an unknown key gives null.
 */
using System;
using RalleLia.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.i18n
{
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
                return "";

            return AppResources.ResourceManager.GetString(Text);
        }
    }
}
