/*
 * Code-behind for a page that obtains its view model, hands it the page's navigation, binds to it,
 * and adds one toolbar button wired to the view model's add command.
 */
using RalleLia.Components;
using RalleLia.i18n;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkLeavesRequestManageListView : ContentPage
    {
        private WorkLeavesRequestManageListViewModel viewModel;
        
        public WorkLeavesRequestManageListView()
        {
            InitializeComponent();
            // Falls back to a view model built with null arguments when the service provider is
            // unset or does not return one.
            viewModel = Startup.ServiceProvider?.GetService<WorkLeavesRequestManageListViewModel>() ?? new WorkLeavesRequestManageListViewModel(null, null, null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
            // Must run after the view model is assigned, because the toolbar item reads AddCommand
            // from it.
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            this.ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_add.png",
                Command = viewModel.AddCommand,
                Priority = 0
            });
        }
    }
}
