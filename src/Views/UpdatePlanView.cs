/*
 * Page whose constructor builds the view model, hands it this page's navigation and an optional
 * licence, then binds it.
 */
using RalleLia.ViewModels;
using RalleLia.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdatePlanView : ContentPage
    {

        private UpdatePlanViewModel viewModel;

    public UpdatePlanView(Licence actualLicence = null) {
      InitializeComponent();
      // Uses the service provider's instance when one is available, otherwise builds one with null
      // dependencies.
      viewModel = Startup.ServiceProvider?.GetService<UpdatePlanViewModel>() ?? new UpdatePlanViewModel(null, null, null);
      viewModel.Navigation = Navigation;
      viewModel.ActualLicence = actualLicence;
      this.BindingContext = viewModel;

      // A single space gives the next pushed page a back button with no title text.
      NavigationPage.SetBackButtonTitle(this, " ");
    }
  }
}
