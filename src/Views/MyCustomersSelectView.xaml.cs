/*
 * Sets up a page bound to a customer-selection view model, handing that model the page's
 * navigation, the given user and an optional operation type, and shows an add-customer toolbar
 * button only to managers.
 */
using RalleLia.Models.Enums;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.Models;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class MyCustomersSelectView : ContentPage
    {
        private readonly MyCustomersSelectViewModel viewModel;

        public MyCustomersSelectView(User user, EOperationType? operationType = null)
        {
            InitializeComponent();

            // Falls back to a new view model with null dependencies when there is no service
            // provider or it returns no instance.
            viewModel = Startup.ServiceProvider?.GetService<MyCustomersSelectViewModel>() ?? new MyCustomersSelectViewModel(null, null, null);
            viewModel.Navigation = Navigation;
            viewModel.User = user;
            viewModel.OperationType = operationType;
            BindingContext = viewModel;
            // Must run after User is assigned, since the toolbar check reads the user's role.
            InitializeToolBar();
        }

        /// <summary>
        /// A null user or any non-manager role gets no toolbar button.
        /// </summary>
        private void InitializeToolBar()
        {
            //en caso de que sea gerente se añade el botón de add al usuario
            if (viewModel.User != null && viewModel.User.Role == ERole.Manager)
            {
                ToolbarItems.Add(new ToolbarItem
                {
                    IconImageSource = "toolbar_add.png",
                    Command = viewModel.AddCustomerCommand,
                    Priority = 0
                });
            }
        }
    }
}
