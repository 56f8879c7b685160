/*
 * Code-behind that fills this resource dictionary from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultTheme : ResourceDictionary
    {
        public DefaultTheme()
        {
            // Without this call the dictionary holds no styles or converters.
            InitializeComponent();
        }
    }
}
