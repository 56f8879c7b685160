/*
 * Sets up the change-email page: it gets a view model, gives it the page's Navigation, binds it to
 * the page, and moves focus from the new-email entry to the code entry when the email entry is
 * completed.
 */
using RalleLia.Components;
using RalleLia.Services;
using RalleLia.Styles;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeEmailView : ContentPage
    {
        private ChangeEmailViewModel viewModel;

        public ChangeEmailView()
        {
            InitializeComponent();

            // Uses a view model built with null arguments if Startup.ServiceProvider is null or
            // returns nothing.
            viewModel = Startup.ServiceProvider?.GetService<ChangeEmailViewModel>() ?? new ChangeEmailViewModel(null, null, null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;

            TextNewEmail.Completed += (sender, e) =>
            {
                TextCode.Focus();
            };
        }
    }
}
