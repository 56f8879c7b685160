/*
 * Shows one leave request for approval or denial. The constructor gets a view model from the
 * service provider, or builds one with null dependencies, and gives it the page's navigation and
 * the request. It then makes that view model the binding context and adds two toolbar icons bound
 * to the view model's approve and deny commands.
 */
using RalleLia.Behaviors;
using RalleLia.Components;
using RalleLia.i18n;
using RalleLia.Models;
using RalleLia.Styles;
using RalleLia.ViewModels;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkLeavesRequestManageView : ContentPage
    {
        private WorkLeavesRequestManageViewModel viewModel;

        public WorkLeavesRequestManageView(GetWorkLeavesRequestDTO workLeavesRequest)
        {
            InitializeComponent();
            // The fallback instance is used when the service provider is null or resolves nothing.
            this.viewModel = Startup.ServiceProvider?.GetService<WorkLeavesRequestManageViewModel>() ?? new WorkLeavesRequestManageViewModel(null, null, null);
            this.viewModel.Navigation = this.Navigation;
            this.viewModel.WorkLeavesRequest = workLeavesRequest;
            this.BindingContext = this.viewModel;

            // This must run after the view model is assigned, because the toolbar items read their
            // commands from it.
            this.InitializeToolbar();
        }

        private void InitializeToolbar()
        {
            this.ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_approved.png",
                Command = this.viewModel.ApproveCommand,
                Priority = 0
            });

            this.ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_denied.png",
                Command = this.viewModel.DenyCommand,
                Priority = 1
            });
        }
    }
}
