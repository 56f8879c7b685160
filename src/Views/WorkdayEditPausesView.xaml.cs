/*
 * Shows a page for editing a workday pause. The constructor fills a view model with the pause, the
 * pause and project lists and the workday bounds, binds it, then adds an accept button that runs
 * its save command.
 */
using RalleLia.Behaviors;
using RalleLia.Models;
using RalleLia.Styles;
using RalleLia.ViewModels;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkdayEditPausesView : ContentPage
    {
        WorkdayEditPausesViewModel viewModel;

        public WorkdayEditPausesView(List<PauseEditItem> pausesList, List<ProjectEditItem> projectsList, DateTime workdayStart, DateTime workdayEnd, PauseEditItem pauseItem = null)
        {
            InitializeComponent ();

            // Builds an instance directly when there is no service provider or it returns no
            // registration.
            viewModel = Startup.ServiceProvider?.GetService<WorkdayEditPausesViewModel>() ?? new WorkdayEditPausesViewModel(null);
            viewModel.Navigation = Navigation;
            viewModel.PauseItem = pauseItem;
            viewModel.PausesList = pausesList;
            viewModel.ProjectsList = projectsList;
            viewModel.WorkdayStart = workdayStart;
            viewModel.WorkdayEnd = workdayEnd;
            BindingContext = viewModel;

            // Must run after the view model is set, because the toolbar item reads
            // viewModel.SaveCommand.
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            this.ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_accept.png",
                Command = viewModel.SaveCommand,
                Priority = 0
            });
        }
    }
}
