/*
 * A CarouselPage whose child pages come from its XAML, logging one analytics screen view per
 * appearance.
 */
using RalleLia.BL;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.Manager
{
	public partial class TutorialPage : CarouselPage
	{
		public TutorialPage()
		{
			InitializeComponent();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Runs after the base handler on every appearance, so returning to this page logs
			// again.
			GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("TutorialPage", "manager");
		}
	}
}
