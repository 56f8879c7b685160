/*
 * Builds the loading page's view model, gives it the page's navigation and the deep-link
 * parameters passed in, then binds the page to it.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Geolocator;
using RalleLia.Services;
using Plugin.FirebasePushNotification;
using RalleLia.ViewModels;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingView
    {
        LoadingViewModel viewModel;

        public LoadingView(Dictionary<string, string> parametersLink)
        {
            InitializeComponent();
            // If no service provider is set, or it returns no view model, one is built with four
            // null dependencies instead.
            viewModel = Startup.ServiceProvider?.GetService<LoadingViewModel>() ?? new LoadingViewModel(null, null, null, null);
            viewModel.Navigation = Navigation;
            viewModel.DeepLinkingParameters = parametersLink;
            BindingContext = viewModel;
        }
    }
}
