/*
 * Builds the employee page, gives its view model the operation type, user and email flag, then
 * sets callbacks so the view model can focus the PIN entry and show or hide a delete button. The
 * toolbar starts with a save button only, and the delete button is added or removed by checking
 * the toolbar count.
 */
using RalleLia.Resources;
using RalleLia.Services;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.Models.Enums;
using RalleLia.Models;
namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmployeeTemplateView : ContentPage
    {
        EmployeeTemplateViewModel viewModel;
        public EmployeeTemplateView(EEmployeeOperationType? operationType = null, User user = null,bool isEmailNotificationActivated=false)
        {
            InitializeComponent();
            // If no service provider is set or it returns null, a view model is built with null
            // dependencies.
            viewModel = Startup.ServiceProvider?.GetService<EmployeeTemplateViewModel>() ?? new EmployeeTemplateViewModel(null, null, null, null, null);
            viewModel.Navigation = Navigation;
            viewModel.OperationType = operationType;
            viewModel.User = user;
            viewModel.IsEmailNotificationActivated = isEmailNotificationActivated;
            viewModel.PinEntryFocus = () => { PinEntry.Focus(); };
            viewModel.ShowDelete = (show) => ShowDelete(show);
            BindingContext = viewModel;
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_accept.png",
                Command = viewModel.SaveEmployeeCommand,
                Priority = 1
            });
        }

        private void ShowDelete(bool show)
        {
            if (show)
            {
                // The count check means repeated show calls never add a second delete button.
                if (ToolbarItems.Count == 1)
                {
                    ToolbarItems.Add(new ToolbarItem
                    {
                        IconImageSource = "toolbar_trash.png",
                        Command = viewModel.DeleteEmployeeCommand,
                        Priority = 0
                    });
                }
            }
            else
            {
                if (ToolbarItems.Count == 2)
                {
                    // Index 1 is the delete button because it was added after the save button from
                    // the constructor.
                    ToolbarItems.RemoveAt(1);
                }
            }
        }
    }
}
