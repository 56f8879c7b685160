/*
 * Sets up a page that gets its view model from the service provider, or builds one with null
 * dependencies if that fails. It gives the view model navigation, the user and the customer id,
 * binds the page to it, then adds a toolbar button only for managers.
 */
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectProjectView : ContentPage
    {
        SelectProjectViewModel viewModel;
        public SelectProjectView(long myCustomerId, User user)
        {
            InitializeComponent();
            viewModel = Startup.ServiceProvider?.GetService<SelectProjectViewModel>() ?? new SelectProjectViewModel(null, null, null);
            viewModel.Navigation = Navigation;
            viewModel.User = user;
            viewModel.MyCustomerId = myCustomerId;
            BindingContext = viewModel;
            // Must run after User is assigned, since the toolbar check reads viewModel.User.
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            // A null user gets no add button.
            if (viewModel.User != null && viewModel.User.Role == ERole.Manager)
            {
                ToolbarItems.Add(new ToolbarItem
                {
                    IconImageSource = "toolbar_add.png",
                    Command = viewModel.AddProjectCommand,
                    Priority = 0
                });
            }
        }
    }
}
