/*
 * Shows a project template page for one customer, taking its view model from the service provider,
 * giving it navigation, the ids and two callbacks, then binding to it. Through those callbacks the
 * view model can later focus the name field or add a delete button.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RalleLia.Behaviors;
using RalleLia.ViewModels;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProjectTemplateView : ContentPage
    {
        ProjectTemplateViewModel viewModel;
        public ProjectTemplateView(long myCustomerId, long myProjectId = 0)
        {
            InitializeComponent();
            // If there is no service provider or it returns nothing, the view model is built with
            // null dependencies instead.
            viewModel = Startup.ServiceProvider?.GetService<ProjectTemplateViewModel>() ??
                new ProjectTemplateViewModel(null, null, null);

            viewModel.Navigation = Navigation;
            viewModel.MyCustomerId = myCustomerId;
            viewModel.MyProjectId = myProjectId;
            viewModel.NameFocus = () => { NameText.Focus(); };
            viewModel.ShowDeleteToolbar = () => ShowDelete();

            BindingContext = viewModel;

            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_accept.png",
                Command = viewModel.SaveCommand,
                Priority = 1
            });
        }

        void ShowDelete()
        {
            // Priority 0 against the save item's 1 sets the two buttons' relative order in the
            // toolbar.
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_trash.png",
                Command = viewModel.DeleteCommand,
                Priority = 0
            });
        }
    }
}
