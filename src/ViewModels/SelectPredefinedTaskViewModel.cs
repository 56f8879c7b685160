/*
 * Lets the user pick a task type for a project and then starts work on that project, either for
 * the logged-in user or on behalf of another user. On appearing it loads the project and its
 * customer for display. Choosing any task type except Other saves at once, broadcasts an update
 * message and returns to the navigation root. Choosing Other opens an overlay where a description
 * is entered and confirmed with ExtraInfoOkCommand, or dismissed with ExtraInfoCancelledCommand.
 * Each handler disables the predicated commands through CanExecute while it runs and re-enables
 * them in finally.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.MessageService;
using Xamarin.Forms;
using RalleLia.Helpers;
namespace RalleLia.ViewModels
{
    public class SelectPredefinedTaskViewModel : BaseViewModel
    {
        #region Attributes
        private MessagingService messagingService;
        private MyProjectsBL myProjectsBL;
        private MyCustomersBL myCustomersBL;
        private string customerText;
        private string projectText;
        private string descriptionText;
        private bool stackProjectIsVisible;
        private bool overlayIsVisible;

        /// <summary>
        /// Initialized on the field rather than through the setter, because the setter touches
        /// commands that are created in the constructor.
        /// </summary>
        private bool canExecute = true;
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                ExtraInfoCancelledCommand.ChangeCanExecute();
                ExtraInfoOkCommand.ChangeCanExecute();
                SelectTaskCommand.ChangeCanExecute();
            }
        }
        #endregion
        #region Events
        public Action DescriptionFocus { get; set; }

        #endregion
        #region Properties

        public INavigation Navigation { get; set; }
        /// <summary>
        /// User the work is started for. SaveResult compares its Id with the logged-in user's Id to
        /// choose between the self call and the supplanted-user call, so it must be set before a
        /// task is selected.
        /// </summary>
        public User User { get; set; }
        /// <summary>
        /// Project being worked on, read by both LoadProject and SaveResult.
        /// </summary>
        public long ProjectId { get; set; }
        public string CustomerText
        {
            get { return customerText; }
            set { SetProperty(ref customerText, value); }
        }
        public string ProjectText
        {
            get { return projectText; }
            set { SetProperty(ref projectText, value); }
        }
        public string DescriptionText
        {
            get { return descriptionText; }
            set { SetProperty(ref descriptionText, value); }
        }
        public bool StackProjectIsVisible
        {
            get { return stackProjectIsVisible; }
            set { SetProperty(ref stackProjectIsVisible, value); }
        }
        public bool OverlayIsVisible
        {
            get { return overlayIsVisible; }
            set { SetProperty(ref overlayIsVisible, value); }
        }
        #endregion
        #region Commands

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command SelectTaskCommand { get; }

        public Command ExtraInfoCancelledCommand { get; }
        public Command ExtraInfoOkCommand { get; }
        #endregion

        #region Constructors
        /// <summary>
        /// Services default to null and are stored as passed. SelectTaskCommand is a
        /// Command&lt;ETaskType&gt;, so the view passes the chosen task type as the command
        /// parameter.
        /// </summary>
        public SelectPredefinedTaskViewModel( MessagingService _messagingService = null,  MyProjectsBL _myProjectsBL = null, MyCustomersBL _myCustomersBL = null)
        {
            messagingService = _messagingService;
            myProjectsBL = _myProjectsBL;
            myCustomersBL = _myCustomersBL;
            Title = Resources.AppResources.SelectPredefinedTaskPage_Title;
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            ExtraInfoCancelledCommand = new Command(async () => await ExecuteExtraInfoCancelledCommand(), () => CanExecute);
            ExtraInfoOkCommand = new Command(async () => await ExecuteExtraInfoOkCommand(), () => CanExecute);
            SelectTaskCommand = new Command<ETaskType>(async(ETaskType task) => await ExecuteSelectTaskCommandCommand(task), (ETaskType task) => CanExecute);    
        }
        #endregion

        #region Commands Methods
        /// <summary>
        /// Disables the commands and shows a loading indicator while the project is fetched.
        /// Finally re-enables the commands even when loading fails.
        /// </summary>
        async Task ExecuteOnAppearingCommand()
        {
           
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    await LoadProject();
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
        /// <summary>
        /// The Other branch only prepares the overlay and defers saving to
        /// ExecuteExtraInfoOkCommand. It clears the description first so an earlier entry is not
        /// reused, then focuses the field and shows the overlay.
        /// </summary>
        async Task ExecuteSelectTaskCommandCommand(ETaskType task)
        {
           
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    if (task == ETaskType.Other)
                    {
                        DescriptionText = "";
                        DescriptionFocus?.Invoke();
                        OverlayIsVisible = true;
                    }
                    else
                    {
                        // Non-Other types save with whatever DescriptionText currently holds, then
                        // notify the time-record panel and pop back to the root page.
                        await SaveResult(task);
                        MessagingCenter.Send<Object>(this, "TimeRecordPanel_UpdateProject");
                        await Navigation.PopToRootAsync();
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

        /// <summary>
        /// Hides the overlay and clears the description, so the next Other selection starts empty.
        /// </summary>
        async Task ExecuteExtraInfoCancelledCommand()
        {
            try
            {
                CanExecute = false;
                OverlayIsVisible = false;
                DescriptionText = "";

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
        /// <summary>
        /// Confirms the Other overlay. With a non-empty description it saves as Other and returns
        /// to the root; otherwise it warns and leaves the overlay open for input. On this path the
        /// page is popped before the update message is sent.
        /// </summary>
        async Task ExecuteExtraInfoOkCommand()
        {

            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    if (!string.IsNullOrEmpty(DescriptionText))
                    {
                        await SaveResult(ETaskType.Other);
                        await Navigation.PopToRootAsync();
                        MessagingCenter.Send<Object>(this, "TimeRecordPanel_UpdateProject");
                    }
                    else
                    {
                        await messagingService.ShowWarningAsync(Resources.AppResources.SelectPredefinedTaskPage_Other_PleaseInsertDescription);                       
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
        #endregion

        #region Methods
      
        
        /// <summary>
        /// Fetches the project and then its customer through project.MyCustomerId, and shows both
        /// names. If the project is not found nothing changes, and StackProjectIsVisible keeps its
        /// prior value. Exceptions propagate to ExecuteOnAppearingCommand.
        /// </summary>
        private async Task LoadProject()
        {
            try
            {
                MyProjectDTO project = await myProjectsBL.GetByIdAsync(ProjectId);              
                if (project != null)
                {
                    MyCustomerDTO customer = await myCustomersBL.GetByIdAsync(project.MyCustomerId);
                    CustomerText = customer.Name;
                    ProjectText = project.Name;
                    StackProjectIsVisible = true;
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
        /// Chooses the business-layer call by comparing SessionData.LoggedUser.Id with User.Id.
        /// Equal Ids start work for the logged-in user. Different Ids send the same project,
        /// description and task type, plus User.Id as SupplantedUserId. Example: logged-in Id 4 and
        /// User.Id 9 take the supplanted-user path.
        /// </summary>
        private async Task SaveResult(ETaskType task)
        {
            try
            {

                if (SessionData.LoggedUser.Id == User.Id)
                {
                    StartWorkingInProjectDTO parameters = new StartWorkingInProjectDTO();
                    parameters.ProjectId = ProjectId;
                    parameters.TaskDescription = DescriptionText;
                    parameters.TaskType = task;
                    await myProjectsBL.StartWorkingInProjectAsync(parameters);
                }
                else
                {
                    StartWorkingInProjectForSupplantedUserDTO parameters = new StartWorkingInProjectForSupplantedUserDTO();
                    parameters.ProjectId = ProjectId;
                    parameters.SupplantedUserId = User.Id;                    
                    parameters.TaskDescription = DescriptionText;
                    parameters.TaskType = task;
                    await myProjectsBL.StartWorkingInProjectForSupplantedUserAsync(parameters);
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
        #endregion
    }
}
