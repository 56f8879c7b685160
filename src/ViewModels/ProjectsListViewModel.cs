/*
 * Lists the current user's customers in a picker and the projects of the selected customer below
 * it. Each project can be added, edited, tapped or deleted. The first appearance loads the
 * customers. If there are none, it sends the user to MyFirstProjectView to register one. Choosing
 * a customer in the picker calls ChangeCustomer, which runs LoadProjects to fill the list and
 * switch which of the two panels is visible. Later appearances reload the projects so changes made
 * on ProjectTemplateView show up. One CanExecute flag enables or disables all the parameterless
 * and project commands together.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Resources;
using RalleLia.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class ProjectsListViewModel : BaseViewModel
    {
        private MessagingService messagingService;
        private MyProjectsBL projectsBL;
        private MyCustomersBL customersBL;

        #region Variables
        //------------------------------------------------------------
        private bool firstAppearing = true;
        /// <summary>
        /// Shared by every command except OnDisappearingCommand. Handlers set it false while they
        /// work and true in their finally blocks.
        /// </summary>
        private bool canExecute = true;

        // Datos desde el WS
        List<GetAllDTO> _myCustomers;
        /// <summary>
        /// Holds the last result of GetByMyCustomerAsync, and the list source is built from it.
        /// </summary>
        List<GetByMyCustomerDTO> _projects;

        //Elementos de la pantalla
        ObservableCollection<GetAllDTO> pickerCustomersItemsSource;
        /// <summary>
        /// Backing field for the picker's selection. Its setter is what triggers loading the
        /// projects.
        /// </summary>
        GetAllDTO pickerCustomersSelectedItem;
        ObservableCollection<GetByMyCustomerDTO> projectsListItemsSource;
        bool stackProjectsAvailableIsVisible;
        bool stackNoProjectsAvailableIsVisible;
        //------------------------------------------------------------

        public bool CanExecute
        {
            get
            {
                return canExecute;
            }
            set
            {
                // The new value is stored before each ChangeCanExecute call, so when the commands
                // re-query their predicates they read the updated flag.
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                AddProjectCommand.ChangeCanExecute();
                EditCommand.ChangeCanExecute();
                DeleteCommand.ChangeCanExecute();
                TapCommand.ChangeCanExecute();
            }
        }

        public INavigation Navigation { get; set; }        
        public ObservableCollection<GetAllDTO> PickerCustomersItemsSource { get => pickerCustomersItemsSource; set => SetProperty(ref pickerCustomersItemsSource, value); }
        public GetAllDTO PickerCustomersSelectedItem
        {
            get
            {
                return this.pickerCustomersSelectedItem;
            }
            set
            {

                // The value is stored first because ChangeCustomer and LoadProjects read
                // PickerCustomersSelectedItem, not the value argument.
                SetProperty(ref this.pickerCustomersSelectedItem, value);
                // A null selection only clears the field and does not reload, so the project list
                // keeps whatever it last showed.
                if(value != null)
                {
                    ChangeCustomer();
                }
            }
        }
        public ObservableCollection<GetByMyCustomerDTO> ProjectsListItemsSource { get => projectsListItemsSource; set => SetProperty(ref projectsListItemsSource, value); }
        public bool StackProjectsAvailableIsVisible { get => stackProjectsAvailableIsVisible; set => SetProperty(ref stackProjectsAvailableIsVisible, value); }
        public bool StackNoProjectsAvailableIsVisible { get => stackNoProjectsAvailableIsVisible; set => SetProperty(ref stackNoProjectsAvailableIsVisible, value); }
        #endregion

        #region Commands
        //------------------------------------------------------------
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command AddProjectCommand { get; }
        public Command EditCommand { get; }
        public Command TapCommand { get; }
        public Command DeleteCommand { get; }
        //------------------------------------------------------------

        #endregion

        public ProjectsListViewModel(MessagingService _messagingService = null, MyProjectsBL _projectsBL = null, MyCustomersBL _customersBL = null)
        {
            this.messagingService = _messagingService;
            this.projectsBL = _projectsBL;
            this.customersBL = _customersBL;

            //Page title
            //------------------------------------------------------------
            Title = AppResources.ProjectsPage_Title;
            //------------------------------------------------------------

            //Actions
            //------------------------------------------------------------
            OnAppearingCommand = new Command(async () => { await ExecuteOnAppearingCommand(); }, canExecute: () => { return CanExecute; });
            // Does not use the CanExecute predicate, unlike the other commands.
            OnDisappearingCommand = new Command(() => { ExecuteOnDisappearingCommand(); });
            AddProjectCommand = new Command(async () => { await ExecuteAddProjectCommandCommand(); }, canExecute: () => { return CanExecute; });
            // The tapped project arrives as the command parameter. The predicate ignores it and
            // checks only the shared flag.
            EditCommand = new Command<GetByMyCustomerDTO>(async (GetByMyCustomerDTO project) => { await ExecuteEditCommand(project); }, canExecute: (GetByMyCustomerDTO project) => { return CanExecute; });
            DeleteCommand = new Command<GetByMyCustomerDTO>(async (GetByMyCustomerDTO project) => { await ExecuteDeleteCommand(project); }, canExecute: (GetByMyCustomerDTO project) => { return CanExecute; });
            TapCommand = new Command<GetByMyCustomerDTO>(async (GetByMyCustomerDTO project) => { await ExecuteTapCommand(project); }, canExecute: (GetByMyCustomerDTO project) => { return CanExecute; });
            //------------------------------------------------------------
        }

        async Task ExecuteOnAppearingCommand()
        {
            try
            {
                // Every appearance after the first one skips the full load and the loading dialog,
                // and only refreshes the data.
                if (!firstAppearing)
                {
                    // Back from MyFirstProjectView: the customers it registered are loaded now
                    if (PickerCustomersItemsSource == null || PickerCustomersItemsSource.Count == 0)
                        PickerCustomersItemsSource = new ObservableCollection<GetAllDTO>(_myCustomers = await this.customersBL.GetAllAsync());
                    // If no customer is selected, LoadProjects just shows the "no projects" panel.
                    await LoadProjects();
                    return;
                }                   

                // Cleared before loading so that a second appearance during the load does not
                // start another full load. The catch blocks set it back to true on failure.
                firstAppearing = false;

                CanExecute = false;

                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    await LoadCustomers();
                }
            }
            catch (RentariaException bEx)
            {
                // Resetting the flag makes the next appearance retry the full first load, rather
                // than the shorter refresh path, after a failed load.
                firstAppearing = true;
                await this.messagingService.ShowMessageAsync(bEx);
            }
            catch (Exception ex)
            {
                firstAppearing = true;
                await this.messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        void ExecuteOnDisappearingCommand()
        {
            
        }

        async Task ExecuteAddProjectCommandCommand()
        {
            try
            {
                CanExecute = false;
                // A project Id of 0 is passed when adding, while ExecuteEditCommand passes the
                // project's Id. PickerCustomersSelectedItem must not be null here.
                var nextView = new ProjectTemplateView(PickerCustomersSelectedItem.Id, 0);
                await this.Navigation.PushAsync(nextView);
            }
            catch (RentariaException bEx)
            {
                await this.messagingService.ShowMessageAsync(bEx);
            }
            catch (Exception ex)
            {
                await this.messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        async Task ExecuteEditCommand(GetByMyCustomerDTO project)
        {
            try
            {
                CanExecute = false;
                // Opens the same template page as adding, here with an existing project's Id.
                var nextView = new ProjectTemplateView(PickerCustomersSelectedItem.Id, project.Id);
                await this.Navigation.PushAsync(nextView);
            }
            catch (RentariaException bEx)
            {
                await this.messagingService.ShowMessageAsync(bEx);
            }
            catch (Exception ex)
            {
                await this.messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        async Task ExecuteTapCommand(GetByMyCustomerDTO project)
        {
            try
            {
                // The CanExecute changes made by ExecuteEditCommand happen inside this call, and
                // this method's finally block sets the flag true again at the end.
                CanExecute = false;
                //On tap command we start the edit view
                await this.ExecuteEditCommand(project);
            }
            catch (RentariaException bEx)
            {
                await this.messagingService.ShowMessageAsync(bEx);
            }
            catch (Exception ex)
            {
                await this.messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        async Task ExecuteDeleteCommand(GetByMyCustomerDTO project)
        {
            try
            {
                CanExecute = false;
                // Nothing is deleted unless the user confirms. Cancelling skips to the finally
                // block and only re-enables the commands.
                if (await UserDialogs.Instance.ConfirmAsync(AppResources.MyProjectsPage_AllInformationWillBeDeleted, AppResources.Alert_Warning, AppResources.Proceed, AppResources.Cancel))
                {
                    using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                    {
                        // After the delete, the projects are fetched again instead of removing the
                        // item locally, so the list and panels match the server.
                        await this.projectsBL.DeleteAsync(project.Id);
                        await LoadProjects();
                    }
                }
            }
            catch (RentariaException bEx)
            {
                await this.messagingService.ShowMessageAsync(bEx);
            }
            catch (Exception ex)
            {
                await this.messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        async Task LoadCustomers()
        {
            try
            {
                _myCustomers = await this.customersBL.GetAllAsync();

                // A null result and an empty list are handled the same way. Both push the
                // registration page and leave the picker unset, and the refresh path fills it when
                // the user comes back.
                if (_myCustomers == null || _myCustomers.Count == 0)
                {
                    //All my clients were deleted, we must register one
                    var myFirstProjectView = new MyFirstProjectView();
                    await this.Navigation.PushAsync(myFirstProjectView);
                    return;
                }

                // The picker starts with no selection, so no projects load until a customer is
                // chosen.
                PickerCustomersItemsSource = new ObservableCollection<GetAllDTO>(_myCustomers);
            }
            catch (RentariaException bEx)
            {
                // Exceptions are passed up to ExecuteOnAppearingCommand, whose catch blocks show
                // them and reset firstAppearing.
                throw bEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        async Task LoadProjects()
        {
            // LoadProjects does not catch errors and does not change CanExecute, so every caller
            // wraps it in its own try and finally.
            if (PickerCustomersSelectedItem != null)
            {
                _projects = await this.projectsBL.GetByMyCustomerAsync(PickerCustomersSelectedItem.Id);

                if (_projects != null && _projects.Count > 0)
                {
                    // Projects are shown only when the list has at least one item. Otherwise the
                    // else branch shows the empty panel and leaves the old list source in place.
                    ProjectsListItemsSource = new ObservableCollection<GetByMyCustomerDTO>(_projects);
                    //We use this for trigger animation in first load
                    ProjectsListItemsSource[0].AnimationOnStart = true;
                    // The two panels are always set to opposite values, so exactly one of them is
                    // visible after each load.
                    StackProjectsAvailableIsVisible = true;
                    StackNoProjectsAvailableIsVisible = false;
                }
                else
                {
                    StackNoProjectsAvailableIsVisible = true;
                    StackProjectsAvailableIsVisible = false;
                }

            }
            else
            {
                // With no customer selected, the empty panel is shown without calling the service.
                StackNoProjectsAvailableIsVisible = true;
                StackProjectsAvailableIsVisible = false;
            }
        }

        /// <summary>
        /// Called from the picker setter. It is async void, so the setter does not wait for the
        /// projects to load, and errors are handled inside.
        /// </summary>
        async void ChangeCustomer()
        {
            try
            {
                CanExecute = false;
                await LoadProjects();
            }
            catch (RentariaException bEx)
            {
                await this.messagingService.ShowMessageAsync(bEx);
            }
            catch (Exception ex)
            {
                await this.messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Reloads the projects behind a loading dialog. It first drops this object's subscription
        /// to the "ProjectsListViewModel_UpdateProjects" message from ProjectTemplateViewModel.
        /// </summary>
        async Task UpdateProjects()
        {
            try
            {
                CanExecute = false;
                //close subscription to avoid repetition
                MessagingCenter.Unsubscribe<ProjectTemplateViewModel>(this, "ProjectsListViewModel_UpdateProjects");
                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    await LoadProjects();
                }
            }
            catch (RentariaException bEx)
            {
                await this.messagingService.ShowMessageAsync(bEx);
            }
            catch (Exception ex)
            {
                await this.messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

    }
}
