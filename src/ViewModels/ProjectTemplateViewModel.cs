/*
 * Drives a page that either creates a project for a customer or renames an existing one, with
 * MyProjectId choosing the mode. On appearing it sets the visibility flags and then loads either
 * the project's name or the customer list, preselecting the customer whose Id equals MyCustomerId.
 * Save checks the input with CheckData, calls the projects business layer, broadcasts a refresh
 * message and pops the page. Save-and-continue adds a project, clears the name for the next entry
 * and tells the project selector which customer was used. The handlers share the CanExecute and
 * IsBusy flags, so the bound controls are disabled while one of them runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Models;
using RalleLia.MessageService;
using Xamarin.Forms;
namespace RalleLia.ViewModels
{
    public class ProjectTemplateViewModel : BaseViewModel
    {
        #region Attributes
        private MessagingService messagingService;
        private MyCustomersBL myCustomersBL;
        private MyProjectsBL myProjectsBL;
        private long myCustomerId;
        private long myProjectId;
        private string nameText;
        private List<GetAllDTO> customersList;
        private GetAllDTO selectedCustomer;
        private bool btnSaveAndContinueIsVisible;
        private bool stackCustomerIsVisible;
        private bool stackDescriptionSaveAndContinueIsVisible;

        /// <summary>
        /// Starts true through the field rather than the setter, because the setter calls
        /// ChangeCanExecute on commands that exist only after the constructor has assigned them.
        /// </summary>
        private bool canExecute = true;
        /// <summary>
        /// Setting this re-evaluates the enabled state of every command except
        /// OnDisappearingCommand, which has no predicate. The Save, SaveAndContinue and Delete
        /// handlers set it false on entry and back to true in finally.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                SaveCommand.ChangeCanExecute();
                SaveAndContinueCommand.ChangeCanExecute();
                DeleteCommand.ChangeCanExecute();
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Callbacks set by the page. NameFocus is invoked after save-and-continue to put the
        /// cursor back in the name field, and ShowDeleteToolbar is invoked when an existing project
        /// is shown. ShowDeleteToolbar is called without a null check, so the page must assign it
        /// before edit mode appears.
        /// </summary>
        public Action NameFocus { get; set; }
        public Action ShowDeleteToolbar { get; set; }
        #endregion
        #region Properties      
        public INavigation Navigation { get; set; }
        /// <summary>
        /// Customer to preselect in create mode. LoadMyCustomers matches it against the Id values
        /// of the loaded list, and CheckData reads it.
        /// </summary>
        public long MyCustomerId
        {
            get { return myCustomerId; }
            set { SetProperty(ref myCustomerId, value); }
        }
        /// <summary>
        /// Zero means a new project. ExecuteSaveCommand adds when it is 0 and updates otherwise,
        /// and ExecuteOnAppearingCommand treats values above 0 as edit mode.
        /// </summary>
        public long MyProjectId
        {
            get { return myProjectId; }
            set { SetProperty(ref myProjectId, value); }
        }
        public string NameText
        {
            get { return nameText; }
            set { SetProperty(ref nameText, value); }
        }
        public List<GetAllDTO> CustomersList
        {
            get { return customersList; }
            set { SetProperty(ref customersList, value); }
        }
        public GetAllDTO SelectedCustomer
        {
            get { return selectedCustomer; }
            set { SetProperty(ref selectedCustomer, value); }
        }
        public bool BtnSaveAndContinueIsVisible
        {
            get { return btnSaveAndContinueIsVisible; }
            set { SetProperty(ref btnSaveAndContinueIsVisible, value); }
        }
        public bool StackCustomerIsVisible
        {
            get { return stackCustomerIsVisible; }
            set { SetProperty(ref stackCustomerIsVisible, value); }
        }
        public bool StackDescriptionSaveAndContinueIsVisible
        {
            get { return stackDescriptionSaveAndContinueIsVisible; }
            set { SetProperty(ref stackDescriptionSaveAndContinueIsVisible, value); }
        }
        #endregion

        #region Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command SaveCommand { get; }
        public Command SaveAndContinueCommand { get; }
        public Command DeleteCommand { get; }
        #endregion

        #region Constructors
        /// <summary>
        /// All services default to null and are stored as passed, so any caller that uses the
        /// commands must supply them.
        /// </summary>
        public ProjectTemplateViewModel(MessagingService _messagingService = null, MyCustomersBL _myCustomersBL = null, MyProjectsBL _myProjectsBL = null)
        {       
            messagingService = _messagingService;
            myCustomersBL = _myCustomersBL;
            myProjectsBL = _myProjectsBL;
            Title = Resources.AppResources.MyProjectsPage_Title;

            OnAppearingCommand = new Command(() => ExecuteOnAppearingCommand(), () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            SaveCommand = new Command(async () => await ExecuteSaveCommand(), () => CanExecute);
            SaveAndContinueCommand = new Command(async () => await ExecuteSaveAndContinueCommand(), () => CanExecute);
            DeleteCommand = new Command(async () => await ExecuteDeleteCommand(), () => CanExecute);
        }
        #endregion
        #region Commands Methods
        /// <summary>
        /// Guards on IsBusy, validates, then adds or updates, notifies the list and pops the page.
        /// A validation failure returns from inside the try, so finally still resets IsBusy and
        /// CanExecute. The app's own exception type goes to ShowMessageAsync and every other
        /// exception goes to ShowWarningAsync.
        /// </summary>
        async Task ExecuteSaveCommand()
        {
            if (IsBusy) return;
            try
            {
                IsBusy = true;
                CanExecute = false;
                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    string strError = CheckData();
                    // CheckData returns an empty string when the input is valid; otherwise it
                    // returns the localized message to show.
                    if (strError != "")
                    {
                        await messagingService.ShowWarningAsync(strError);
                        return;
                    }
                    // Creating takes the customer from SelectedCustomer. Updating sends only Id
                    // and Name, so the project's customer is not changed here.
                    if(MyProjectId == 0)
                    {
                        AddMyProjectDTO parameters = new AddMyProjectDTO();
                        parameters.Name = NameText;
                        parameters.MyCustomerId = SelectedCustomer.Id;
                        await myProjectsBL.AddAsync(parameters);
                    }
                    else
                    {
                        MyProjectDTO parameters = new MyProjectDTO();
                        parameters.Id = MyProjectId;
                        parameters.Name = NameText;                        
                        await myProjectsBL.UpdateAsync(parameters);
                    }
                   
                    // Lets a subscriber to this message text reload its projects before the page
                    // is popped.
                    MessagingCenter.Send(this, "ProjectsListViewModel_UpdateProjects");
                    await Navigation.PopAsync();
                }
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
                CanExecute = true;
            }
        }
        /// <summary>
        /// Always adds a new project, whatever MyProjectId holds, and keeps the page open for
        /// another entry.
        /// </summary>
        async Task ExecuteSaveAndContinueCommand()
        {
            if (IsBusy) return;
            try
            {
                IsBusy = true;
                CanExecute = false;
                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    string strError = CheckData();
                    if (strError != "")
                    {
                        await messagingService.ShowWarningAsync(strError);
                        return;
                    }
                    AddMyProjectDTO parameters = new AddMyProjectDTO();
                    parameters.Name = NameText;
                    parameters.MyCustomerId = SelectedCustomer.Id;
                    await myProjectsBL.AddAsync(parameters);
                    // SelectedCustomer is kept, so clearing the name and refocusing lets the user
                    // type the next project for the same customer.
                    NameText = "";
                    NameFocus?.Invoke();
                    // SelectProjectViewModel subscribes to this message and adopts the customer
                    // Id. Example: adding under customer 7 sets its MyCustomerId to 7.
                    MessagingCenter.Send(this, "SelectProjectViewModel_UpdateCustomer", SelectedCustomer.Id);
                }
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
                CanExecute = true;
            }
        }
        /// <summary>
        /// This handler neither checks nor sets IsBusy; it only disables the commands while the
        /// confirmation dialog is open. Cancelling the dialog skips the delete, and finally
        /// re-enables the commands.
        /// </summary>
        async Task ExecuteDeleteCommand()
        {
            try
            {               
                CanExecute = false;
                if (await UserDialogs.Instance.ConfirmAsync(Resources.AppResources.MyProjectsPage_AllInformationWillBeDeleted, Resources.AppResources.Alert_Warning, Resources.AppResources.Proceed, Resources.AppResources.Cancel))
                {
                    using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                    {
                        // The myProjectId field is the backing store of MyProjectId, so this
                        // deletes the project being edited.
                        await myProjectsBL.DeleteAsync(myProjectId);
                        MessagingCenter.Send(this, "ProjectsListViewModel_UpdateProjects");
                        await Navigation.PopAsync();
                    }
                }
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
                CanExecute = true;
            }
        }
        void ExecuteOnDisappearingCommand()
        {

        }
        /// <summary>
        /// This is async void so it can serve as the Command's action, and every exception is
        /// caught here because nothing awaits it. The visibility flags are set before loading, so
        /// the layout switches even if loading fails.
        /// </summary>
        async void ExecuteOnAppearingCommand()
        {
            try
            {               
                // Edit mode hides customer selection and save-and-continue. Create mode shows them
                // and loads the customers to pick from.
                if (MyProjectId > 0)
                {
                    StackCustomerIsVisible = false;
                    BtnSaveAndContinueIsVisible = false;
                    StackDescriptionSaveAndContinueIsVisible = false;
                    ShowDeleteToolbar.Invoke();
                    await LoadMyProject();
                }
                else
                {
                    StackCustomerIsVisible = true;
                    StackDescriptionSaveAndContinueIsVisible = true;
                    BtnSaveAndContinueIsVisible = true;
                    await LoadMyCustomers();
                }
             

            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Fills CustomersList and picks the entry whose Id equals MyCustomerId. When none matches,
        /// SelectedCustomer becomes null and CheckData asks for a choice. Exceptions propagate to
        /// the caller's handlers.
        /// </summary>
        private async Task LoadMyCustomers()
        {
            try
            {
                CustomersList = await myCustomersBL.GetAllAsync();
                SelectedCustomer = CustomersList.FirstOrDefault(f => f.Id == MyCustomerId);              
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
        /// <summary>
        /// Fills only NameText. If the project is not found, the name keeps its previous value.
        /// </summary>
        private async Task LoadMyProject()
        {
            try
            {
                MyProjectDTO myProject = await myProjectsBL.GetByIdAsync(MyProjectId);
                if (myProject != null)
                {
                    NameText = myProject.Name;                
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
        }
        /// <summary>
        /// Returns the message of the first rule that fails, or "" when the input is valid. The
        /// name must be non-empty. A customer is required only when SelectedCustomer is null and
        /// either MyCustomerId &lt;= 0 or MyProjectId == 0. Example: MyProjectId 5, MyCustomerId 3
        /// and no selection give no error; MyProjectId 0, MyCustomerId 3 and no selection give the
        /// select-customer message.
        /// </summary>
        private string CheckData()
        {
            try
            {
                string strError = "";

                if (string.IsNullOrEmpty(NameText))
                {
                    strError = Resources.AppResources.MyProjectsPage_EnterProjectName;
                }
                else
                {
                    if((MyCustomerId <= 0 || MyProjectId == 0) && SelectedCustomer == null)
                    {
                        strError = Resources.AppResources.MyProjectsPage_SelectCustomer;
                    }
                }

                return strError;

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
