/*
 * Code-behind page that resolves a view model, passes it the page navigation and a user id, binds
 * to it, and adds an edit toolbar button.
 */
using Xamarin.Forms;
using RalleLia.ViewModels;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmployeeViewView : ContentPage
    {
        private EmployeeViewViewModel viewModel;
        public EmployeeViewView(long userId = 0)
        {
            InitializeComponent();
            // Falls back to a view model built with null arguments when no service provider is set
            // or it returns nothing.
            this.viewModel = Startup.ServiceProvider?.GetService<EmployeeViewViewModel>()
                ?? new EmployeeViewViewModel(null, null);

            viewModel.Navigation = Navigation;
            viewModel.UserId = userId;
            BindingContext = viewModel;

            // Must run after viewModel is assigned, because the toolbar item reads its edit
            // command.
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            this.ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_edit.png",
                Command = this.viewModel.EditEmployeeCommand,
                Priority = 0
            });
        }
    }
}
