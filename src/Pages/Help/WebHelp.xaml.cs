/*
 * Hosts the online help in a browser view: the constructor shows a fixed version label, picks the
 * help URL from the detected app language and loads it; each appearance logs a screen view.
 */
using RalleLia.BL;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.Help
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebHelp : ContentPage
    {
        public WebHelp ()
        {
            InitializeComponent();

            LabelSoftwareVersion.Text = "1.23.2";

            GlobalVariables _gv = GlobalVariables.Instance;
            
            string urlHelp = "https://helpdesk.example/portal/kb/english";
            var currentLanguage = LanguageUtils.Detect();
            // Languages other than Spanish and English keep the default set before the switch, so
            // the ENGLISH case only restates it.
            switch (currentLanguage)
            {
                case ChronosApi.Models.ELanguages.SPANISH:
                    urlHelp = "https://support.example/portal/kb";
                    break;
                case ChronosApi.Models.ELanguages.ENGLISH:
                    urlHelp = "https://helpdesk.example/portal/kb/english";
                    break;
            }
            Browser.Source = urlHelp;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("WebHelp", "help");
        }
    }
}
