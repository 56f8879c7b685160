/*
 * Shows one work-leave request: the constructor gets a view model, hands it the page's navigation,
 * the request and a note-focusing callback, binds to it, then adds a toolbar button running its
 * save command.
 */
using RalleLia.Models;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkLeavesRequestView:ContentPage
    {
        private WorkLeavesRequestViewModel viewModel;

        public WorkLeavesRequestView(GetWorkLeavesRequestDTO workLeavesRequest)
        {
            InitializeComponent();
            // Falls back to a view model built with null dependencies when there is no service
            // provider or it returns none.
            viewModel = Startup.ServiceProvider?.GetService(typeof(WorkLeavesRequestViewModel)) as WorkLeavesRequestViewModel ?? new WorkLeavesRequestViewModel(null, null, null, null);
            viewModel.Navigation = Navigation;
            viewModel.WorkLeavesRequest = workLeavesRequest;
            viewModel.NoteFocus = () => EntryNote.Focus();
            BindingContext = viewModel;
            // Runs after viewModel is assigned, because the button reads SaveCommand when it is
            // created.
            InitializeToolbar();
        }

        private void InitializeToolbar()
        {
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = ImageSource.FromFile("toolbar_accept.png"),
                Command = viewModel.SaveCommand,
                Priority = 0
            });
        }
    }
}
