/*
 * Code-behind for a page that gets its view model from the app's service provider, gives it the
 * page's navigation, project id and user, and a callback that focuses the description entry, then
 * binds the page to it.
 */
using RalleLia.ViewModels;
using RalleLia.Models;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectPredefinedTaskView : ContentPage
    {
        SelectPredefinedTaskViewModel viewModel;
        public string TaskDescription { get; set; }
        public SelectPredefinedTaskView(long projectId, User user)
        {
            InitializeComponent ();

            // If no provider is set or the type is not registered, a view model is built with null
            // dependencies instead.
            viewModel = Startup.ServiceProvider?.GetService(typeof(SelectPredefinedTaskViewModel)) as SelectPredefinedTaskViewModel ?? new SelectPredefinedTaskViewModel(null, null, null);

            viewModel.Navigation = this.Navigation;
            viewModel.ProjectId = projectId;
            viewModel.User = user;

            // Lets the view model move focus to the description entry without holding a reference
            // to the control.
            viewModel.DescriptionFocus = () =>
            {
                DescriptionText.Focus();
            };

            BindingContext = this.viewModel;
        }
    }
}
