/*
 * Lists the projects of the customer given to the constructor and lets the user pick one, then one
 * of its predefined tasks. Projects load on a background task. A busy indicator shows on the first
 * load and after a first project is created, while pull-to-refresh or adding a project reloads
 * silently. When the lookup finds no projects and there are no customers either, the page pushes
 * the first-project page instead of a list. After a task is chosen on the next page, this page
 * raises ProjectSelectedEvent and pops itself.
 */
namespace RalleLia.Pages.Projects
{
    using System;
    using System.Threading.Tasks;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    using RalleLia.BL;
    using RalleLia.Components;
    using RalleLia.ChronosApi.Models.MyProjects;
    using RalleLia.Models;
    using RalleLia.Models.Enums;
    using RalleLia.ChronosApi.Models;

    public partial class SelectProjectPage : ContentPage
    {
        private GlobalVariables _gv;
        /// <summary>
        /// Raised with empty args once a task has been picked for a project; it carries no
        /// selection data.
        /// </summary>
        public event EventHandler ProjectSelectedEvent;
        private long _myCustomerId;
        private User _user;
        private ViewCell lastCell;

        public SelectProjectPage(long myCustomerId, User user)
        {
            this.InitializeComponent();
            _gv = GlobalVariables.Instance;

            _user = user;
            _myCustomerId = myCustomerId;
            // Runs after _user is stored, because the add button depends on the user's role.
            InitializeToolBar();

            ProjectsList.IsPullToRefreshEnabled = true;
            // Refresh reloads without the indicator; the list's own refreshing spinner is cleared
            // in LoadProjectsAsync.
            ProjectsList.RefreshCommand = new Command(() => {
                LoadProjects(false);
            });
            LoadProjects(true);

            NavigationPage.SetBackButtonTitle(this, " ");
        }

        private void InitializeToolBar()
        {
            if (_user != null)
            {
                if (_user.Role == ERole.Manager)
                {
                    // Only managers get the add button; a null user gets none.
                    var addButton = new ToolbarItem("", "add.png", AddProjectAsync);
                    this.ToolbarItems.Add(addButton);
                }
            }
        }

        private async void AddProjectAsync()
        {
            ProjectTemplatePage page = new ProjectTemplatePage(_myCustomerId);
            // When the template page reports a change, the list reloads without the indicator.
            page.MyProjectModifiedEvent += Page_MyProjectModifiedEvent;
            Navigation.PushAsync(page);
        }

        private void Page_MyProjectModifiedEvent(object sender, EventArgs e)
        {
            LoadProjects(false);
        }

        private void LoadProjects(bool showIndicator)
        {
            // The indicator is shown on the main thread before the load starts and hidden after it
            // ends, both only when showIndicator is set.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (showIndicator)
                {
                    IndicatorPanel.IsVisible = true;
                    indicator.IsRunning = true;
                }
            });

            Task.Run(async () =>
            {
                await LoadProjectsAsync();

                Device.BeginInvokeOnMainThread(() =>
                {
                    if (showIndicator)
                    {
                        IndicatorPanel.IsVisible = false;
                        indicator.IsRunning = false;
                    }
                });
            });
        }

        private async Task LoadProjectsAsync()
        {
            // Detached before loading and reattached only where a list is shown, so repeated loads
            // never add the handler twice and taps are ignored while a load runs.
            ProjectsList.ItemTapped -= HandleItemSelected;

            var projects = await _gv.GetMyProjectsBL().GetByMyCustomerAsync(_myCustomerId);

            if (projects == null || projects.Count == 0)
            {
                // With no projects, the customers decide the outcome: having none at all sends the
                // user to create a first project.
                var customers = await _gv.GetMyCustomersBL().GetAllAsync();

                if (customers == null || customers.Count == 0)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ProjectsList.IsRefreshing = false;
                        MyFirstProjectPage page = new MyFirstProjectPage();
                        page.MyFirstProjectCreatedEvent += MyFirstProjectPage_MyFirstProjectCreatedEvent;
                        Navigation.PushAsync(page);
                    });
                }
                else
                {
                    // Customers exist but this customer has no projects, so the empty or null
                    // result is still bound to the list.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ProjectsList.ItemsSource = projects;
                        ProjectsList.IsRefreshing = false;
                        ProjectsList.ItemTapped += HandleItemSelected;
                    });
                }
            }
            else
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    ProjectsList.ItemsSource = projects;
                    ProjectsList.IsRefreshing = false;
                    ProjectsList.ItemTapped += HandleItemSelected;
                });
            }
        }

        private void MyFirstProjectPage_MyFirstProjectCreatedEvent(object sender, EventArgs e)
        {
            LoadProjects(true);
        }


        async void HandleItemSelected(object sender, ItemTappedEventArgs e)
        {
            // The tapped item is taken as GetByMyCustomerDTO, and its Id is passed with the user
            // to the task page.
            SelectPredefinedTaskPage page = new SelectPredefinedTaskPage((e.Item as GetByMyCustomerDTO).Id, _user);
            page.TypeSelected += TaskPage_TypeSelected;
            Navigation.PushAsync(page);
        }

        private void TaskPage_TypeSelected(object sender, EventArgs e)
        {
            if (ProjectSelectedEvent != null)
            {
                ProjectSelectedEvent(this, EventArgs.Empty);
            }
            // Pops this page after notifying, returning to the page that opened it.
            Navigation.PopAsync();
        }

        private void ViewCell_Tapped(object sender, EventArgs e)
        {
            // Clears the previous highlight so that at most one cell is coloured at a time.
            if (lastCell != null)
                lastCell.View.BackgroundColor = Color.Transparent;
            var viewCell = (ViewCell)sender;
            if (viewCell.View != null)
            {
                viewCell.View.SetDynamicResource(BackgroundColorProperty, "ListViewSelectedColor");
            }
            lastCell = viewCell;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Logs a screen view each time the page appears, including on return from pages pushed
            // over it.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("SelectProjectPage", "projects");
        }
    }
}
