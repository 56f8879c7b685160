/*
 * Compiled code-behind that loads the dark theme's XAML resources.
 */
using RalleLia.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DarkTheme : ResourceDictionary
    {
        public DarkTheme()
        {
            // Must run first, since it fills the dictionary from DarkTheme.xaml.
            InitializeComponent();

        }
   }
}
