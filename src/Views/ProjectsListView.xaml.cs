/*
 * Sets up a project list page: it obtains its view model from the app's service provider, or
 * builds one with null dependencies if none is available, hands the view model this page's
 * navigation, binds it, and adds an add-project toolbar button.
 */
using RalleLia.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProjectsListView : ContentPage
    {
        ProjectsListViewModel viewModel;

        public ProjectsListView()
        {
            InitializeComponent();

            // The fallback runs when ServiceProvider is null or has no registration for the view
            // model.
            viewModel = Startup.ServiceProvider?.GetService<ProjectsListViewModel>() ?? new ProjectsListViewModel(null, null, null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
            
            InitializeToolBar();
        }

        void InitializeToolBar()
        {
            // A single space gives pages pushed from this one a back button with no visible title
            // text.
            NavigationPage.SetBackButtonTitle(this, " ");

            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_add.png",
                Command = viewModel.AddProjectCommand,
                Priority = 0
            });
        }
    }
}
