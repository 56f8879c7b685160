/*
 * Sets up the photo page: gets its view model from the service container or builds one, passes it
 * the page's navigation, and binds the page to it.
 */
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TakePhotoView : ContentPage
    {
        private TakePhotoViewModel viewModel;

        public TakePhotoView()
        {
            InitializeComponent();

            // Falls back to a new model when the container is null or returns no registered model.
            this.viewModel = Startup.ServiceProvider?.GetService<TakePhotoViewModel>() 
                ?? new TakePhotoViewModel(null);

            this.viewModel.Navigation = this.Navigation;
            this.BindingContext = this.viewModel;
        }
    }
}
