/*
 * A Xamarin.Forms page for a schedule template that takes its view model from the service provider
 * or builds one with null dependencies, then passes it navigation and the optional schedule id.
 * The save button is added on construction, and the delete button only when the view model calls
 * ShowDeleteToolbar.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.ViewModels;

namespace RalleLia.Views 
{
	public partial class UserScheduleTemplateView : ContentPage
	{
		UserScheduleTemplateViewModel viewModel;

		public UserScheduleTemplateView (long? scheduleId = default(long?))
		{
			InitializeComponent ();


            // With no provider or no registration, the view model gets null constructor arguments.
            viewModel = Startup.ServiceProvider?.GetService<UserScheduleTemplateViewModel>() ?? new UserScheduleTemplateViewModel(null, null);
            viewModel.Navigation = Navigation;
            viewModel.ScheduleId = scheduleId;

            // Each call from the view model adds one more delete item; nothing here removes it.
            viewModel.ShowDeleteToolbar = () => { ShowDelete(); };
            BindingContext = viewModel;
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            ToolbarItems.Add(new ToolbarItem { IconImageSource = "toolbar_accept.png", Command = viewModel.SaveCommand, Priority = 1 });
        }

        private void ShowDelete()
        {
            ToolbarItems.Add(new ToolbarItem { IconImageSource = "toolbar_trash.png", Command = viewModel.DeleteCommand, Priority = 0 });
        }
    }
}
