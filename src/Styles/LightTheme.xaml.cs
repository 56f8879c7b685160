/*
 * Code-behind that fills this resource dictionary from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LightTheme : ResourceDictionary
    {
        public LightTheme()
        {
            // Without this call the dictionary stays empty of every style and color.
            InitializeComponent();
            
        }
    }
}
