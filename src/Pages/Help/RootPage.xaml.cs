/*
 * Shows the help page's software version section: the constructor fills the version placeholder in
 * a localized string and passes it, with a section title, to HelpSoftwareVersion; each appearance
 * logs a screen view.
 */
using RalleLia.BL;
using RalleLia.Components;
using RalleLia.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.Help
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RootPage : ContentPage
	{

		public RootPage()
		{
			InitializeComponent();

			InitializePage();
		}

		private void InitializePage()
		{
            // Replace swaps every occurrence of the placeholder; a resource without it passes
            // through unchanged.
            string softwareVersion = AppResources.Help_ContentSoftwareVersion.Replace("%SOFTWARE_VERSION%", "1.23.2");

            string content = AppResources.Help_TitleSectionSoftwareVersion;
            // load content
            HelpSoftwareVersion.Generate(content, softwareVersion);
        }

		protected override void OnAppearing()
		{
			base.OnAppearing();
			GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("RootPage", "help");
		}

	}
}
