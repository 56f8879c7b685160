/*
 * Page that gets its view model, hands it this page's navigation, and binds it as the XAML's data
 * context.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EmployeeSignupInstructionsView : ContentPage
{
    private ViewModels.EmployeeSignupInstructionsViewModel viewModel;
    public EmployeeSignupInstructionsView()
	{
		InitializeComponent();

        // Constructs the view model with null when there is no service provider or it returns
        // nothing.
        viewModel = Startup.ServiceProvider?.GetService<ViewModels.EmployeeSignupInstructionsViewModel>() ?? new(null);
        viewModel.Navigation = Navigation;

        BindingContext = viewModel;
    }
}
