/*
 * Page code-behind that gets its view model, gives it the page's navigation, binds to it and adds
 * a toolbar button running its add command.
 */
using RalleLia.Behaviors;
using RalleLia.i18n;
using RalleLia.Styles;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class UserSchedulesView : ContentPage
    {
        private UserSchedulesViewModel viewModel;

        public UserSchedulesView()
        {
            InitializeComponent();

            // Builds the view model with default arguments when no service provider exists or it
            // returns null.
            this.viewModel = Startup.ServiceProvider?.GetService<UserSchedulesViewModel>() ?? new UserSchedulesViewModel(default, default);
            this.viewModel.Navigation = this.Navigation;
            this.BindingContext = this.viewModel;
            // Must run after the view model is assigned, because the toolbar item reads its
            // command.
            this.InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            this.ToolbarItems.Add(new ToolbarItem()
            {
                IconImageSource = "toolbar_add.png",
                Command = this.viewModel.AddScheduleCommand,
                Priority = 0
            });
        }
    }
}
