/*
 * Creates the help page, obtains its view model and binds the page to it.
 */
namespace RalleLia.Views
{
    using RalleLia.Behaviors;
    using RalleLia.Components;
    using RalleLia.i18n;
    using RalleLia.ViewModels;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    public partial class WebHelpView : global::Xamarin.Forms.ContentPage
    {
	private global::RalleLia.ViewModels.WebHelpViewModel viewModel;
	public WebHelpView ()
	{
		InitializeComponent ();
		// Builds one with a null argument if no service provider is set or it returns nothing.
		viewModel = global::RalleLia.Startup.ServiceProvider?.GetService<WebHelpViewModel>() ?? new WebHelpViewModel(null);
		viewModel.Navigation = this.Navigation;
		BindingContext = viewModel;
	}
    }
}
