/*
 * Lets the user pick the kind of task to start on a project, either for the logged-in user or for
 * a different user passed to the constructor. The constructor shows the customer and project names
 * once a background load finishes. The meeting, travel and management buttons start work at once
 * with an empty description. Other opens an overlay that requires a description before starting.
 * SaveResultAsync chooses the regular or the supplanted-user start call by comparing the passed
 * user with the logged user, pops the page and then raises TypeSelected.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.ChronosApi.Models.MyProjects;
using RalleLia.Services;
using RalleLia.Utility;
using RalleLia.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static RalleLia.Models.MyProjectDTO;

namespace RalleLia.Pages.Projects
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class SelectPredefinedTaskPage : ContentPage
    {
        public event EventHandler TypeSelected;
        /// <summary>
        /// Set by the pressed button just before SaveResultAsync reads it.
        /// </summary>
        public ETaskType TaskType { get; set; }
        /// <summary>
        /// Stays empty except on the Other path, where ExtraInfo_Ok copies the entry text into it.
        /// </summary>
        public string TaskDescription { get; set; }

        long _projectId;
        private User _user;

        public SelectPredefinedTaskPage(long projectId, User user)
        {
            InitializeComponent();

            _user = user;

            NavigationPage.SetBackButtonTitle(this, " ");
            _projectId = projectId;
            TaskDescription = "";
            // Not awaited; the project stack stays hidden until both names have been fetched.
            Task.Run(async () => await LoadProjectAsync());
        }
        private async Task LoadProjectAsync()
        {
            var _gv = BL.GlobalVariables.Instance;

            var project = await _gv.GetMyProjectsBL().GetByIdAsync(_projectId);

            if (project != null)
            {
                // The customer lookup needs the project's MyCustomerId, so it runs only after the
                // project is found. A missing project leaves the labels hidden.
                var myCustomer = await _gv.GetMyCustomersBL().GetByIdAsync(project.MyCustomerId);
                Device.BeginInvokeOnMainThread(() =>
                {
                    //Cargo el nombre del cliente y del proyecto
                    LabelCustomer.Text = myCustomer.Name;
                    LabelProject.Text = project.Name;
                    StackProject.IsVisible = true;
                });
            }
        }
        /// <summary>
        /// Only opens the overlay; nothing is saved until ExtraInfo_Ok accepts a non-empty
        /// description.
        /// </summary>
        private void Handle_OtherClicked(object sender, EventArgs e)
        {
            EntryDescription.Text = "";
            EntryDescription.Focus();
            overlay.IsVisible = true;
        }
        private async void Handle_MeetingClicked(object sender, EventArgs e)
        {
            TaskType = ETaskType.Meeting;
            await SaveResultAsync();
        }
        private async void Handle_TravelClicked(object sender, EventArgs e)
        {
            TaskType = ETaskType.Travel;
            await SaveResultAsync();
        }
        private async void Handle_ManagementClicked(object sender, EventArgs e)
        {
            TaskType = ETaskType.Management;
            await SaveResultAsync();
        }
        /// <summary>
        /// Closing the overlay clears TaskDescription, so a predefined button pressed afterwards
        /// starts with an empty description.
        /// </summary>
        private void ExtraInfo_Cancelled(object sender, EventArgs args)
        {
            overlay.IsVisible = false;
            TaskDescription = "";
        }
        private async Task SaveResultAsync()
        {
            var _gv = BL.GlobalVariables.Instance;
            // Compares ids: equal means the logged user starts work for themselves; otherwise the
            // passed user's id goes into SupplantedUserId. Example: a logged id of 3 and a
            // _user.Id of 7 take the second branch.
            if (_gv.LoggedUser.Id == _user.Id)
            {
                StartWorkingInProjectDTO start= new StartWorkingInProjectDTO();
                start.ProjectId = _projectId;
                start.TaskDescription = TaskDescription;
                start.TaskType= TaskType;
                await _gv.GetMyProjectsBL().StartWorkingInProjectAsync(start);
            }
            else
            {
                StartWorkingInProjectForSupplantedUserDTO start = new StartWorkingInProjectForSupplantedUserDTO();
                start.ProjectId = _projectId;
                start.SupplantedUserId = _user.Id;
                start.TaskDescription = TaskDescription;
                start.TaskType = TaskType;
                await _gv.GetMyProjectsBL().StartWorkingInProjectForSupplantedUserAsync(start);
            }

            // The pop is requested before TypeSelected is raised, so listeners run after
            // navigation has begun.
            Navigation.PopAsync();

            if (TypeSelected != null)
                TypeSelected(this, EventArgs.Empty);
        }
        private async void ExtraInfo_Ok(object sender, EventArgs args)
        {
            // An empty or null description leaves the overlay open and only shows a warning, so no
            // task is started.
            if (!string.IsNullOrEmpty(EntryDescription.Text))
            {
                overlay.IsVisible = false;
                TaskDescription = EntryDescription.Text;
                TaskType = ETaskType.Other;
                await SaveResultAsync();
            }
            else
            {
                DisplayAlert(Resources.AppResources.Alert_Warning, Resources.AppResources.SelectPredefinedTaskPage_Other_PleaseInsertDescription, Resources.AppResources.Alert_Ok);
            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Records a screen view under the projects group each time the page appears.
            BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("SelectPredefinedTaskPage", "projects");
        }
    }
}
