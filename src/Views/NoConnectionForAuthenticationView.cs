/*
 * Code-behind that loads the page's XAML, obtains its view model, gives it this page's navigation
 * and binds the page to it.
 */
namespace RalleLia.Views
{
    using System.CodeDom.Compiler;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    using System;
    
    using RalleLia.Views;
    
	
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;

    using RalleLia.i18n;
    using RalleLia.Components;
    
	using RalleLia.ViewModels;

    public partial class NoConnectionForAuthenticationView : ContentPage
    {
        NoConnectionForAuthenticationViewModel viewModel;
        public NoConnectionForAuthenticationView()
        {

            this.InitializeComponent();
            // The view model is built directly with two nulls when Startup.ServiceProvider is null
            // or returns no instance.
            viewModel = Startup.ServiceProvider?.GetService<NoConnectionForAuthenticationViewModel> () ?? new NoConnectionForAuthenticationViewModel(null,null);
            // Set after InitializeComponent, so this.Navigation belongs to the constructed page.
            viewModel.Navigation = this.Navigation;
            BindingContext = viewModel;
        }
    }
}
