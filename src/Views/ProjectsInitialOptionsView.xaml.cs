/*
 * Builds a page that gets its view model, hands it the page's navigation plus the given default
 * project and user, then binds to it.
 */
using RalleLia.Models;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProjectsInitialOptionsView : ContentPage
    {
        private ProjectsInitialOptionsViewModel viewModel;

        public ProjectsInitialOptionsView(GetUserDefaultProjectDTO defaultProjectDTO, User user)
        {
            InitializeComponent();
            // Falls back to a new view model built with null arguments when no service provider is
            // set or it has no registration.
            viewModel = Startup.ServiceProvider?.GetService<ProjectsInitialOptionsViewModel>() ?? new ProjectsInitialOptionsViewModel(null, null);
            viewModel.Navigation = Navigation;
            viewModel.DefaultProject = defaultProjectDTO;
            viewModel.User = user;

            // Binding is set last, after the view model's properties are filled.
            BindingContext = viewModel;
        }
    }
}
