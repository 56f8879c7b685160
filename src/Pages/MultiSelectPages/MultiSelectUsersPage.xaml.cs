/*
 * Gives the page a view model holding the page's navigation, and logs an analytics screen view
 * whenever the page appears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.BL;
using Xamarin.Essentials;

namespace RalleLia.Pages.MultiSelectPages
{
    [XamlFilePath("Pages\\MultiSelectPages\\MultiSelectUsersPage.xaml")]
    public partial class MultiSelectUsersPage : ContentPage
    {
        public MultiSelectUsersPage()
        {
            // Assigned before InitializeComponent, so bindings created from the XAML already have
            // this context.
            this.BindingContext = new MultiSelectUsersViewModel() { Navigation = this.Navigation };
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("MultiSelectUsersPage", "multiselectpages");
        }
    }
}
