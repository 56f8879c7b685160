/*
 * Shows the projects of one customer chosen from a picker and opens ProjectTemplatePage to add or
 * edit them. The constructor loads customers in the background. If there are none, it pushes
 * MyFirstProjectPage and reloads the customers when that page raises its created event. Picking a
 * customer, pulling to refresh, or a MyProjectModifiedEvent from an opened template page runs
 * LoadProjectsAsync. That method fetches the selected customer's projects and switches between the
 * list and the empty-state panel. The picker and tap handlers are detached during loads and
 * reattached once data is in place, so each keeps a single subscription.
 */
using RalleLia.BL;
using RalleLia.Models;
using RalleLia.ChronosApi.Models.MyProjects;
using RalleLia.Services;
using RalleLia.Utility;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static RalleLia.Models.MyProjectDTO;

namespace RalleLia.Pages.Projects
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProjectsListPage : ContentPage
    {
        private BL.GlobalVariables _gv;
        /// <summary>
        /// Bound as the picker's ItemsSource, so PickerCustomers.SelectedIndex indexes this list
        /// directly.
        /// </summary>
        private List<GetAllDTO> _myCustomers;
        /// <summary>
        /// Projects of the currently selected customer, replaced on every LoadProjectsAsync call
        /// and used as the list's ItemsSource.
        /// </summary>
        private List<GetByMyCustomerDTO> _projects;
        /// <summary>
        /// Cell last highlighted by ViewCell_Tapped, kept so its background can be reset when
        /// another cell is tapped.
        /// </summary>
        private ViewCell lastCell;

        public ProjectsListPage()
        {
            InitializeComponent();
            _gv = BL.GlobalVariables.Instance;

            InitializeToolBar();

            ProjectsList.IsPullToRefreshEnabled = true;
            // Pull-to-refresh reloads without the overlay indicator, because the list shows its
            // own refresh spinner.
            ProjectsList.RefreshCommand = new Command(() => { LoadProjects(false); });
            // A single space as the back title means pages pushed from here show no text beside
            // the back arrow.
            NavigationPage.SetBackButtonTitle(this, " ");

            // Not awaited: customers arrive on a worker thread, and every UI update inside
            // LoadMyCustomersAsync goes through the main thread.
            Task.Run(async () =>
            {
                await LoadMyCustomersAsync();
            });
        }
        private void InitializeToolBar()
        {
            ToolbarItem toolBarButtonAcept = new ToolbarItem(
              "",
              "add.png",
              () => //Execute when Tap
              {
                  AddProjectAsync();
              },
              ToolbarItemOrder.Default,
              0  //Priority
          );
            this.ToolbarItems.Add(toolBarButtonAcept);
        }
        private async Task LoadMyCustomersAsync()
        {
            // Detached first, so repeated calls, such as after the first-project page, never stack
            // duplicate handlers. Binding ItemsSource below also cannot trigger a project load
            // before the handler is back.
            PickerCustomers.SelectedIndexChanged -= PickerCustomers_SelectedIndexChanged;

            _myCustomers = await _gv.GetMyCustomersBL().GetAllAsync();

            // With no customers, the first-project page is pushed and this page listens for its
            // creation event, after which this method runs again. The picker stays unbound and its
            // handler detached.
            if (_myCustomers == null || _myCustomers.Count == 0)
            {
                //aqui ir a una pantalla para que crees un proyecto por primera vez
                MyFirstProjectPage myFirstProjectPage = new MyFirstProjectPage();
                myFirstProjectPage.MyFirstProjectCreatedEvent += MyFirstProjectPage_MyFirstProjectCreatedEvent;
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    Navigation.PushAsync(myFirstProjectPage);
                });
                return;
            }


            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                PickerCustomers.ItemsSource = _myCustomers;
                if (_myCustomers != null)
                {
                    PickerCustomers.SelectedIndexChanged += PickerCustomers_SelectedIndexChanged;
                }
            });
        }

        /// <summary>
        /// Reloads customers on a worker thread once MyFirstProjectPage reports that a first
        /// project was created.
        /// </summary>
        private void MyFirstProjectPage_MyFirstProjectCreatedEvent(object sender, EventArgs e)
        {
            Task.Run(async () =>
            {
                await LoadMyCustomersAsync();
            });

        }

        private void PickerCustomers_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadProjects(true);
        }

        /// <summary>
        /// Returns -1 when nothing is selected, which ProjectTemplatePage treats as no customer to
        /// preselect, since it matches only ids &gt;= 0.
        /// </summary>
        private long GetSelectedMyCustomerId()
        {
            GetAllDTO getAllDTO= GetSelectedMyCustomer();

            long myCustomerId = -1;
            if (getAllDTO != null)
                myCustomerId = getAllDTO.Id;

            return myCustomerId;
        }
        /// <summary>
        /// The template page is subscribed before being pushed, so a save there refreshes this list
        /// through LoadProjectsAsync.
        /// </summary>
        private async void AddProjectAsync()
        {
            ProjectTemplatePage projectTemplatePage = new ProjectTemplatePage(GetSelectedMyCustomerId());
            projectTemplatePage.MyProjectModifiedEvent += ProjectTemplatePage_MyProjectModifiedEvent;
            await Navigation.PushAsync(projectTemplatePage);
        }
        /// <summary>
        /// Shows the busy panel only when asked and runs the fetch on a worker thread. The
        /// continuation hides the panel whether the fetch completed or threw, because ContinueWith
        /// is given no condition.
        /// </summary>
        private void LoadProjects(bool showIndicator)
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                if (showIndicator)
                {
                    IndicatorPanel.IsVisible = true;
                    indicator.IsRunning = true;
                }
            });
            Task.Run(async () => await LoadProjectsAsync()).ContinueWith(t =>
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                if (showIndicator)
                {
                    IndicatorPanel.IsVisible = false;
                    indicator.IsRunning = false;
                }
            }));
        }
        /// <summary>
        /// Returns null when customers are not loaded yet or no picker item is selected, so every
        /// caller checks for null.
        /// </summary>
        private GetAllDTO GetSelectedMyCustomer()
        {
            if (_myCustomers != null)
            {
                if (PickerCustomers.SelectedIndex >= 0)
                {
                    return _myCustomers[PickerCustomers.SelectedIndex];
                }
                else
                {
                    return null;
                }
            }
            else
                return null;
        }
        private async Task LoadProjectsAsync()
        {
            // Detached while loading and reattached only when projects are shown. An empty result
            // leaves no tap handler, and repeated loads keep one subscription.
            ProjectsList.ItemTapped -= HandleItemSelected;
            GetAllDTO getAllDTO = GetSelectedMyCustomer();

            // With no customer selected nothing is fetched; the project stack is only hidden, and
            // the empty-state panel is left as it was.
            if (getAllDTO != null)
            {
                _projects = await _gv.GetMyProjectsBL().GetByMyCustomerAsync(getAllDTO.Id);

                Device.BeginInvokeOnMainThread(() =>
                {
                    //si hay proyectos los cargo en la pantalla
                    if (_projects != null && _projects.Count > 0)
                    {
                        ProjectsList.ItemsSource = _projects;
                        ProjectsList.IsRefreshing = false;
                        ProjectsList.ItemTapped += HandleItemSelected;

                        StackProjectsAvailable.IsVisible = true;
                        StackNoProjectsAvailable.IsVisible = false;
                    }
                    else
                    {
                        StackNoProjectsAvailable.IsVisible = true;
                        StackProjectsAvailable.IsVisible = false;
                    }
                });
            }
            else
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    StackProjectsAvailable.IsVisible = false;
                });
            }
        }
        /// <summary>
        /// Opens the tapped project in edit mode. e.Item is a GetByMyCustomerDTO because the list's
        /// ItemsSource is _projects.
        /// </summary>
        private void HandleItemSelected(object sender, ItemTappedEventArgs e)
        {
             GetByMyCustomerDTO selectedProject = (GetByMyCustomerDTO)e.Item;

            ProjectTemplatePage projectTemplatePage = new ProjectTemplatePage(GetSelectedMyCustomerId(), selectedProject.Id);
            projectTemplatePage.MyProjectModifiedEvent += ProjectTemplatePage_MyProjectModifiedEvent;
            Navigation.PushAsync(projectTemplatePage);
        }

        /// <summary>
        /// Awaits LoadProjectsAsync directly rather than going through LoadProjects, so no busy
        /// panel appears when a template page reports a change.
        /// </summary>
        private async void ProjectTemplatePage_MyProjectModifiedEvent(object sender, EventArgs e)
        {
            await LoadProjectsAsync();
        }

        private void TaskPage_TypeSelected(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
        
        /// <summary>
        /// Keeps at most one highlighted cell: the previous one is reset to transparent and the
        /// tapped one takes the ListViewSelectedColor resource. Because that color is set as a
        /// dynamic resource, it follows later changes to the resource.
        /// </summary>
        private void ViewCell_Tapped(object sender, EventArgs e)
        {
            if (lastCell != null)
                lastCell.View.BackgroundColor = Color.Transparent;
            var viewCell = (ViewCell)sender;
            if (viewCell.View != null)
            {
                viewCell.View.SetDynamicResource(VisualElement.BackgroundColorProperty, "ListViewSelectedColor");
            }
            lastCell = (ViewCell)sender;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Records a screen view under the projects group each time the page appears.
            BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("ProjectsListPage", "projects");
        }
    }
}
