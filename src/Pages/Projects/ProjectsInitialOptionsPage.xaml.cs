/*
 * Shows a fixed menu of four actions for a user's default project: clear it, change task, change
 * project or change customer. Tapping "no project" calls the project business logic directly; each
 * of the other three pushes a selection page and waits for that page's event. Every path that
 * completes ends the same way: ProjectChangedEvent is raised and this page pops. The user passed
 * in may differ from the logged-in user, and the id comparison in the tap handler picks which set
 * of calls to make.
 */
using RalleLia.BL;

using RalleLia.ChronosApi.Models;
using RalleLia.Models.Enums;
using RalleLia.Models;
using RalleLia.ChronosApi.Models.MyProjects;
using RalleLia.Components;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.Projects
{
    /// <summary>
    /// One row of InitialOptionsList; Type picks the branch taken in the tap handler, and the other
    /// three properties are display data for the row.
    /// </summary>
    struct ListElement
    {
        public EOptionType Type { get; set; }
        public string ImageSource { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProjectsInitialOptionsPage : ContentPage
    {
        private GlobalVariables _gv;
        /// <summary>
        /// Supplies ProjectId to the task picker and MyCustomerId to the project picker.
        /// </summary>
        private GetUserDefaultProjectDTO _defaultProject;
        /// <summary>
        /// The user whose project is being changed; it is compared with the logged-in user and
        /// passed on to every child page.
        /// </summary>
        private User _user;
        public event EventHandler ProjectChangedEvent;
        public ProjectsInitialOptionsPage(GetUserDefaultProjectDTO defaultProjectDTO, User user)
        {
            InitializeComponent();
            this._user = user;
            // Sets a single-space back-button title, so pages pushed from here show no text beside
            // their back arrow instead of this page's title.
            NavigationPage.SetBackButtonTitle(this, " ");

            _gv = GlobalVariables.Instance;
            // InitializeScreen runs before _defaultProject is assigned; this order works because
            // the field is read only in the tap handler, after construction.
            InitializeScreen();
            _defaultProject = defaultProjectDTO;

        }
        private void InitializeScreen()
        {
            ListElement optionNoProject = new ListElement()
            {
                Type = EOptionType.NoProjectAssigned,
                ImageSource = "noproject60.png",
                Name = AppResources.ProjectInitialOptionsPage_NoProjectAssignedTitle,
                Description = AppResources.ProjectInitialOptionsPage_NoProjectAssignedDescription
            };

            ListElement optionChangeTask = new ListElement()
            {
                Type = EOptionType.ChangeTask,
                ImageSource = "task60.png",
                Name = AppResources.ProjectInitialOptionsPage_ChangeTaskTitle,
                Description = AppResources.ProjectInitialOptionsPage_ChangeTaskDescription
            };

            ListElement optionChangeProject = new ListElement()
            {
                Type = EOptionType.ChangeProject,
                ImageSource = "projects60.png",
                Name = AppResources.ProjectInitialOptionsPage_ChangeProjectTitle,
                Description = AppResources.ProjectInitialOptionsPage_ChangeProjectDescription
            };

            ListElement optionChangeCustomer = new ListElement()
            {
                Type = EOptionType.ChangeCustomer,
                ImageSource = "customer60.png",
                Name = AppResources.ProjectInitialOptionsPage_ChangeCustomerTitle,
                Description = AppResources.ProjectInitialOptionsPage_ChangeCustomerDescription
            };

            // The order of insertion fixes the display order: no project, task, project, customer.
            List<ListElement> lstOptions = new List<ListElement>();

            lstOptions.Add(optionNoProject);
            lstOptions.Add(optionChangeTask);
            lstOptions.Add(optionChangeProject);
            lstOptions.Add(optionChangeCustomer);

            this.InitialOptionsList.ItemsSource = lstOptions;
            this.InitialOptionsList.ItemTapped += InitialOptionsList_ItemTapped;

        }
        /// <summary>
        /// Every completed option routes through here; the null check skips raising when nobody has
        /// subscribed.
        /// </summary>
        private void LaunchChangedEvent()
        {
            if (this.ProjectChangedEvent != null)
            {
                this.ProjectChangedEvent(this, EventArgs.Empty);
            }
        }
        private async void InitialOptionsList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Items are ListElement structs, so the tapped item is unboxed back to the struct.
            ListElement el = (ListElement)e.Item;
            switch (el.Type)
            {
                case EOptionType.NoProjectAssigned:
                    // When the target is the logged-in user, the own-account calls are used;
                    // otherwise the supplanted-user calls receive _user.Id. In both cases the
                    // default project is unassigned before work in the project is ended.
                    if (_gv.LoggedUser.Id == this._user.Id)
                    {
                        await _gv.GetMyProjectsBL().UnAssignDefaultProjectAsync();
                        await _gv.GetMyProjectsBL().EndWorkingInProjectAsync();
                    }
                    else
                    {
                        await _gv.GetMyProjectsBL().UnassignDefaultProjectForSupplantedUserAsync(this._user.Id);
                        await _gv.GetMyProjectsBL().EndWorkingInProjectForSupplantedUserAsync(this._user.Id);
                    }

                    // Raised only after both awaited calls have finished, so listeners see the
                    // updated state.
                    LaunchChangedEvent();
                    Navigation.PopAsync();
                    break;
                case EOptionType.ChangeTask:
                    SelectPredefinedTaskPage selectpredefinedtaskPage = new SelectPredefinedTaskPage(_defaultProject.ProjectId, _user);
                    // The three selection branches do not raise anything now; the handler
                    // subscribed here raises ProjectChangedEvent and pops once the child page
                    // reports a choice.
                    selectpredefinedtaskPage.TypeSelected += SelectPredefinedTaskPage_TypeSelected;
                    Navigation.PushAsync(selectpredefinedtaskPage);
                    break;

                case EOptionType.ChangeProject:
                    SelectProjectPage viewProjectSelectPage = new SelectProjectPage(_defaultProject.MyCustomerId, this._user);
                    viewProjectSelectPage.ProjectSelectedEvent += SelectProjectPage_ProjectSelectedEvent;
                    Navigation.PushAsync(viewProjectSelectPage);
                    break;

                case EOptionType.ChangeCustomer:
                    MyCustomers.MyCustomersSelectPage viewCustomersSelectPage = new MyCustomers.MyCustomersSelectPage(this._user);
                    viewCustomersSelectPage.CustomerSelectedEvent += MyCustomerSelectPage_CustomerSelectedEvent;
                    Navigation.PushAsync(viewCustomersSelectPage);
                    break;
            }
        }

        /// <summary>
        /// All three selection handlers behave the same way: notify listeners, then pop the top
        /// page.
        /// </summary>
        private void MyCustomerSelectPage_CustomerSelectedEvent(object sender, EventArgs e)
        {
            LaunchChangedEvent();
            Navigation.PopAsync();
        }

        private void SelectProjectPage_ProjectSelectedEvent(object sender, EventArgs e)
        {
            LaunchChangedEvent();
            Navigation.PopAsync();
        }

        private void SelectPredefinedTaskPage_TypeSelected(object sender, EventArgs e)
        {
            LaunchChangedEvent();
            Navigation.PopAsync();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Logs the screen view under the "projects" category.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView(GetType().Name, "projects");
        }
    }
}
