/*
 * Page for editing a workday's projects that passes the supplied lists, workday bounds and
 * optional project item to a view model, binds to it, and adds a save toolbar button.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RalleLia.Models;
using RalleLia.Behaviors;
using RalleLia.ViewModels;


namespace RalleLia.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WorkdayEditProjectsView : ContentPage
	{
        WorkdayEditProjectsViewModel viewModel;

        public WorkdayEditProjectsView (
            List<ProjectEditItem> projectsList,
            List<PauseEditItem> pausesList,
            DateTime workdayStart,
            DateTime workdayEnd,
            ProjectEditItem projectItem = null)
		{
			InitializeComponent ();

            // Uses the registered view model when a service provider exists and returns one;
            // otherwise it builds one with null dependencies.
            viewModel = Startup.ServiceProvider?.GetService<WorkdayEditProjectsViewModel>() ?? new WorkdayEditProjectsViewModel(null, null, null);
            // Filled before BindingContext is set, so the first binding pass reads these values.
            viewModel.Navigation = Navigation;
            viewModel.ProjectItem = projectItem;
            viewModel.PausesList = pausesList;
            viewModel.ProjectsList = projectsList;
            viewModel.WorkdayStart = workdayStart;
            viewModel.WorkdayEnd = workdayEnd;

            BindingContext = viewModel;

            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            // The accept icon runs the view model's SaveCommand.
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_accept.png",
                Command = viewModel.SaveCommand,
                Priority = 0
            });
        }

    }
}
