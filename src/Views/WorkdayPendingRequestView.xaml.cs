/*
 * Shows one pending request and lets the user accept or deny it from the toolbar. The constructor
 * gets a view model, gives it the page's navigation, request id and operation type, binds it, and
 * then adds toolbar items tied to its commands.
 */
using RalleLia.Models.Enums;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
	public partial class WorkdayPendingRequestView : ContentPage
	{
        WorkdayPendingRequestViewModel viewModel;

		public WorkdayPendingRequestView (long pendingRequestId, EPendingRequestOperationType operationType)
		{
            InitializeComponent();

            // When no service provider is set, or it returns nothing, the view model is built with
            // null dependencies.
            viewModel = Startup.ServiceProvider?.GetService<WorkdayPendingRequestViewModel>() ??
                        new WorkdayPendingRequestViewModel(null, null, null);

            viewModel.Navigation = Navigation;
            viewModel.PendingRequestId = pendingRequestId;
            viewModel.OperationType = operationType;
            BindingContext = viewModel;

            // This must run after viewModel is assigned, because the toolbar items read its
            // commands.
            InitializeToolbar();
        }

        void InitializeToolbar()
        {
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_accept",
                Command = viewModel.AcceptCommand,
                Priority = 1
            });

            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_cancel",
                Command = viewModel.DenyCommand,
                Priority = 0
            });
        }
	}
}
