/*
 * Confirmation page whose button pops back to the previous page; every appearance is logged as a
 * screen view.
 */
using RalleLia.BL;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.ReportsPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportGeneratedPage : ContentPage
    {
        public ReportGeneratedPage()
        {
            InitializeComponent();
        }

        void NewOne_Clicked(object sender, EventArgs e)
        {
           Navigation.PopAsync();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // This runs on every appearance, not only after construction, so each return to this
            // page counts again.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("ReportGeneratedPage", "reportspages");
        }
    }
}
