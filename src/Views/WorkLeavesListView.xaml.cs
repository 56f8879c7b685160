/*
 * Builds a page whose view model comes from the service provider, or is constructed with null
 * arguments when none is returned, then gives it the page's navigation, binds to it and adds an
 * add-command toolbar button.
 */
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class WorkLeavesListView : ContentPage
    {
        WorkLeavesListViewModel viewModel;

        public WorkLeavesListView()
        {
            InitializeComponent();
            this.viewModel = Startup.ServiceProvider?.GetService<WorkLeavesListViewModel>() ?? new WorkLeavesListViewModel(null,null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
            // Must run after the view model is assigned, since the toolbar item reads
            // viewModel.AddCommand.
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_add.png",
                Command = viewModel.AddCommand,
                Priority = 0
            });
        }
    }
}
