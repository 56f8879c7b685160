/*
 * Page for assigning users to one schedule: it gets a view model, gives it navigation and the
 * schedule's id and name, binds it, then adds a toolbar button running its save command.
 */
using RalleLia.Models;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AssignUserScheduleView : ContentPage
    {
        private AssignUserScheduleViewModel viewModel;

        public AssignUserScheduleView(long scheduleId, string scheduleName)
        {
            InitializeComponent();
            // Without a service provider or a registered view model, one is built with null
            // dependencies.
            viewModel = Startup.ServiceProvider?.GetService<AssignUserScheduleViewModel>() ?? new AssignUserScheduleViewModel(null, null, null);
            viewModel.Navigation = Navigation;
            viewModel.ScheduleId = scheduleId;
            viewModel.ScheduleName = scheduleName;
            BindingContext = viewModel;
            // Must run after viewModel is set, since the toolbar reads its SaveCommand.
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            ToolbarItems.Add(new ToolbarItem() { IconImageSource = "toolbar_accept.png", Command = viewModel.SaveCommand, Priority = 0 });
        }
    }
}
