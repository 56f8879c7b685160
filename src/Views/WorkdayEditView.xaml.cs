/*
 * Builds the page for adding or editing a workday: each constructor loads the layout, sets the
 * list item templates, gets a view model and fills it with page-specific values before making it
 * the binding context. The view model receives the page's navigation and two callbacks, through
 * which it asks the page to add accept or delete toolbar buttons bound to its own commands.
 */
using Syncfusion.XForms.ComboBox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.ViewModels;
using RalleLia.Resources;

namespace RalleLia.Views
{
    public partial class WorkdayEditView : ContentPage
    {
        /// <summary>
        /// Set once in a constructor and read by the toolbar methods for their commands.
        /// </summary>
        private WorkdayEditViewModel viewModel;

        /// <summary>
        /// Opens an existing workday for the given user; CanEdit is not set here, so it keeps
        /// whatever value the view model already holds.
        /// </summary>
        public WorkdayEditView(long userId, long workdayId)
        {
            InitializeComponent();
            PauseList.ItemTemplate = CreatePauseItemTemplate();
            ProjectList.ItemTemplate = new DataTemplate(new ProjectItemTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
            // Falls back to a view model built with all-null dependencies when no service provider
            // is set or it returns none.
            viewModel = Startup.ServiceProvider?.GetService<WorkdayEditViewModel>() ?? new WorkdayEditViewModel(null, null, null, null, null);
            viewModel.Navigation = this.Navigation;
            viewModel.Title = AppResources.WorkdayEditPage_TitleEdit;
            viewModel.IsNew = false;
            viewModel.UserId = userId;
            viewModel.WorkdayId = workdayId;
            viewModel.ShowAcceptToolbar = () => ShowAcceptToolbar();
            viewModel.ShowDeleteToolbar = () => ShowDeleteToolbar();
            // Assigned last, so bindings see every value set above.
            BindingContext = viewModel;
        }

        /// <summary>
        /// Starts a new workday: both ids are zero and editing is enabled from the start.
        /// </summary>
        public WorkdayEditView()
        {
            InitializeComponent();
            PauseList.ItemTemplate = CreatePauseItemTemplate();
            ProjectList.ItemTemplate = new DataTemplate(new ProjectItemTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
            viewModel = Startup.ServiceProvider?.GetService<WorkdayEditViewModel>() ?? new WorkdayEditViewModel(null, null, null, null, null);
            viewModel.Navigation = this.Navigation;

            viewModel.Title = AppResources.WorkdayEditPage_TitleAdd;
            viewModel.IsNew = true;
            viewModel.CanEdit = true;
            viewModel.UserId = 0;
            viewModel.WorkdayId = 0;
            viewModel.ShowAcceptToolbar = () => ShowAcceptToolbar();
            viewModel.ShowDeleteToolbar = () => ShowDeleteToolbar();
            BindingContext = viewModel;
        }

        private void ShowAcceptToolbar()
        {
            // Each call appends another item; nothing here checks whether one is already present.
            this.ToolbarItems.Add(new ToolbarItem()
            {
                IconImageSource = "toolbar_accept.png",
                Command = viewModel.SaveCommand,
                Priority = 1
            });
        }

        private void ShowDeleteToolbar()
        {
            this.ToolbarItems.Add(new ToolbarItem()
            {
                IconImageSource = "toolbar_trash.png",
                Command = viewModel.DeleteCommand,
                Priority = 0
            });
        }
    }
}
