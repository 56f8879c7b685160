/*
 * Builds the page from XAML, resolves its view model, hands it this page's navigation and binds to
 * it.
 */
using RalleLia.Components;
using RalleLia.Styles;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyFirstProjectView : ContentPage
    {
        private readonly MyFirstProjectViewModel viewModel;
        public MyFirstProjectView()
        {
            InitializeComponent();
            // A missing provider or a null result falls back to a view model built with null
            // arguments.
            viewModel = Startup.ServiceProvider?.GetService<MyFirstProjectViewModel>() ?? new MyFirstProjectViewModel(null, null, null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
        }
    }
}
