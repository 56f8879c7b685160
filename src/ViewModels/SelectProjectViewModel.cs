/*
 * Lists a customer's projects and routes the user onward: selecting a project opens the
 * task-selection page for it, and the add command opens the project form in create mode. Projects
 * load on appearing or through LoadProjectsCommand. If the customer has no projects and there are
 * no customers at all, a first-project page is pushed instead. A messaging subscription lets the
 * project form change MyCustomerId after projects are added, and IsBusy keeps the loading,
 * selection and add paths from overlapping.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Models;
using RalleLia.MessageService;
using RalleLia.Views;
using Xamarin.Forms;
using RalleLia.Helpers;
namespace RalleLia.ViewModels
{
    public class SelectProjectViewModel : BaseViewModel
    {
        #region Attributes
        private MessagingService messagingService;
        private MyProjectsBL myProjectsBL;
        private MyCustomersBL myCustomersBL;
        private ObservableCollection<GetByMyCustomerDTO> projects;
        private GetByMyCustomerDTO selectedProject;
        #endregion
        #region Properties    
        public INavigation Navigation { get; set; }
        /// <summary>
        /// Customer whose projects are listed. It is also passed to the project form as the
        /// customer to preselect, and it is replaced by the SelectProjectViewModel_UpdateCustomer
        /// message.
        /// </summary>
        public long MyCustomerId { get; set; }
        public User User { get; set; }

        public ObservableCollection<GetByMyCustomerDTO> Projects
        {
            get { return projects; }
            set { SetProperty(ref projects, value); }
        }
        /// <summary>
        /// Every assignment runs OnChangeProject, including the reset to null after navigation. A
        /// null value returns at once, which keeps the reset from looping.
        /// </summary>
        public GetByMyCustomerDTO SelectedProject
        {
            get { return selectedProject; }
            set 
            { 
                SetProperty(ref selectedProject, value);
                OnChangeProject();
            
            }
        }
        #endregion

        #region Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command LoadProjectsCommand { get; }
        public Command AddProjectCommand { get; set; }
        #endregion
        #region Constructors
        public SelectProjectViewModel(MessagingService _messagingService = null, MyProjectsBL _myProjectsBL = null, MyCustomersBL _myCustomersBL = null)
        {
            messagingService = _messagingService;
            myProjectsBL = _myProjectsBL;
            myCustomersBL = _myCustomersBL;
            Title = Resources.AppResources.SelectProjectPage_Title;
            OnAppearingCommand = new Command(() => ExecuteOnAppearingCommand());
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            AddProjectCommand = new Command(async () => await ExecuteAddProjectCommand());            
            LoadProjectsCommand = new Command(async () => await ExecuteLoadProjectsCommand());
            // Removes any existing subscription of this instance before adding one, so the handler
            // is registered at most once per instance. The handler only updates MyCustomerId; the
            // list changes the next time projects are loaded.
            MessagingCenter.Unsubscribe<ProjectTemplateViewModel, long>(this, "SelectProjectViewModel_UpdateCustomer");
            MessagingCenter.Subscribe<ProjectTemplateViewModel, long>(this, "SelectProjectViewModel_UpdateCustomer",
                    (obj, customerId) =>                   
                    {
                        MyCustomerId = customerId;
                    });
        }
        #endregion

        #region Commands Methods
        async Task ExecuteLoadProjectsCommand()
        {
            if (IsBusy)
                return;
            try
            {
                IsBusy = true;
                await LoadProjects();
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
                return;
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
                return;
            }
            finally
            {
                IsBusy = false;
            }
        }  
        /// <summary>
        /// This is async void because it is called from a property setter, and it catches its own
        /// exceptions since nothing awaits it. Clearing SelectedProject afterwards lets the same
        /// project be chosen again.
        /// </summary>
        async void OnChangeProject()
        {
            if (SelectedProject == null)
                return;
            if (IsBusy)
                return;
            try
            {
                IsBusy = true;
                await ChangeProject();
                SelectedProject = null;
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
                return;
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
                return;
            }
            finally
            {
                IsBusy = false;
            }
        }    
        async Task ExecuteAddProjectCommand()
        {
            if (IsBusy)
                return;
            try
            {
                IsBusy = true;
               
                // Passes 0 as the project Id so the form opens in create mode with MyCustomerId
                // preselected.
                ProjectTemplateView view = new ProjectTemplateView(MyCustomerId, 0);
                await Navigation.PushAsync(view);
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
                return;
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
                return;
            }
            finally
            {
                IsBusy = false;
            }
        }
        async Task ExecuteOnAppearingCommand()
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                await LoadProjects();
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
                return;
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
                return;
            }
            finally
            {
                IsBusy = false;

            }
        }
        void ExecuteOnDisappearingCommand()
        {

        }
        #endregion
        #region Methods      
        /// <summary>
        /// Replaces Projects with a new collection rather than editing it in place. The
        /// first-project page appears only when the customer has no projects and the customer list
        /// is also null or empty. Example: 0 projects and 2 customers show the empty list, while 0
        /// projects and 0 customers push MyFirstProjectView. IsLoadingList is cleared in finally
        /// even when loading fails.
        /// </summary>
        private async Task LoadProjects()
        {
            try
            {
                IsLoadingList = true;
                List<GetByMyCustomerDTO> projectsList = await myProjectsBL.GetByMyCustomerAsync(MyCustomerId);
                Projects = new ObservableCollection<GetByMyCustomerDTO>(projectsList);
                bool introduced = Projects == null || Projects.Count == 0;
                if (introduced)
                {
                    List<GetAllDTO> list = await myCustomersBL.GetAllAsync();
                    introduced = list == null || list.Count == 0;
                }
                if (introduced)
                {
                    MyFirstProjectView view = new MyFirstProjectView();
                    await Navigation.PushAsync(view);
                }
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                IsLoadingList = false;
            }
        }       
        /// <summary>
        /// Opens the task page for the selected project and the current User, reading
        /// SelectedProject.Id before the push and clearing the selection afterwards.
        /// </summary>
        private async Task ChangeProject()
        {
            try
            {  
                SelectPredefinedTaskView view = new SelectPredefinedTaskView(SelectedProject.Id, User);
                await Navigation.PushAsync(view);
                SelectedProject = null;
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion
    }
}
