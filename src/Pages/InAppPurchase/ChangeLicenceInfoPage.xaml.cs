/*
 * Builds a view model carrying the chosen plan and this page's navigation, binds it before the
 * XAML loads, and logs a screen view on every appearance.
 */
using RalleLia.ChronosApi.Models;
using RalleLia.Models.Enums;
using RalleLia.ViewModels.InAppPurchase;
using Xamarin.Forms;

namespace RalleLia.Pages.InAppPurchase
{
    public partial class ChangeLicenceInfoPage : ContentPage
    {
        public ChangeLicenceInfoPage(EProductPlans productPlan)
        {
            var vm = new ChangeLicenceInfoViewModel();
            vm.ProductPlan = productPlan;
            vm.Navigation = this.Navigation;
            // Set before InitializeComponent, so the XAML bindings find the populated view model
            // already in place.
            this.BindingContext = vm;

            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // OnAppearing also fires when returning from a pushed page, so one visit can log
            // several views.
            BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("ChangeLicenceInfoPage", "inapppurchase");
        }
    }
}
