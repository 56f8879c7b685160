/*
 * Builds the page for one work leave: it obtains a view model, gives it navigation, a
 * delete-toolbar callback and the leave, binds to it, then adds a save button.
 */
using RalleLia.i18n;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkLeavesView : ContentPage
    {
        WorkLeavesViewModel viewModel;

        public WorkLeavesView(Models.WorkLeave workLeave)
        {
            InitializeComponent();
            // Falls back to direct construction when no provider exists or it returns nothing.
            viewModel = Startup.ServiceProvider?.GetService<WorkLeavesViewModel>() ?? new WorkLeavesViewModel(null, null, null);
            viewModel.Navigation = Navigation;
            // The view model decides when delete appears; each invocation adds another trash item.
            viewModel.ShowDeleteToolbar = () => { ShowDelete(); };
            viewModel.WorkLeave = workLeave;
            BindingContext = viewModel;
            // Runs after the view model is assigned, since the button reads its SaveCommand.
            InitializeToolbar();
        }

        void InitializeToolbar()
        {
            ToolbarItems.Add(new ToolbarItem { IconImageSource = "toolbar_accept.png", Command = viewModel.SaveCommand, Priority = 1 });
        }

        void ShowDelete()
        {
            ToolbarItems.Add(new ToolbarItem { IconImageSource = "toolbar_trash.png", Command = viewModel.DeleteCommand, Priority = 0 });
        }
    }
}
