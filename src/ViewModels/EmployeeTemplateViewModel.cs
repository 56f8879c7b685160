/*
 * Backs the page that adds a new employee or edits an existing one. The page sets OperationType,
 * User and IsEmailNotificationActivated before it appears. The appearing command then loads the
 * roles, leave types, approvers and licence once, and in update mode copies the user's data into
 * the bound properties. Saving validates the input, checks the plan and free licences, then
 * registers or updates the user through provisioning. It then assigns managed users for team
 * leaders, toggles email notification, stores leave types and approvers, and pops the page. Every
 * command clears CanExecute while it runs and restores it in finally, and the CanExecute setter
 * re-evaluates six of the commands.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Xamarin.Forms;
using Acr.UserDialogs;

using RalleLia.BL;
using RalleLia.Models;
using RalleLia.Exceptions;
using RalleLia.Views;
using RalleLia.Resources;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models.Enums;
using RalleLia.Models.DTOs;

namespace RalleLia.ViewModels
{
    public class EmployeeTemplateViewModel : BaseViewModel
    {
        #region attributes   

        /// <summary>
        /// Shows every error, warning and info message, including those from each catch block, so
        /// it is dereferenced on every failure path.
        /// </summary>
        MessagingService messagingService;

        /// <summary>
        /// Supplies the licence: a fresh copy on each save, and in LoadLicenceAsync only when the
        /// session has none cached.
        /// </summary>
        LicencesBL licencesBL;
        UsersBL usersBL;
        ProvisioningBL provisioningBL;
        WorkLeavesBL workLeavesBL;

        /// <summary>
        /// Set by the page before it appears. Add and Update choose the header layout and the save
        /// branch. When it is null, Initialize returns at once and the save switch matches no case,
        /// so result stays false.
        /// </summary>
        public EEmployeeOperationType? OperationType;
        /// <summary>
        /// The employee being edited. It is read in LoadInit and by delete, and after an update of
        /// the logged-in user its fields are overwritten and pushed into SessionData.
        /// </summary>
        public User User;
        /// <summary>
        /// The notification state at load time. Save calls the add or remove service only when
        /// SwitchReceiveEmailIsToggled differs from it.
        /// </summary>
        public bool IsEmailNotificationActivated;

        /// <summary>
        /// Lets the appearing command load only once, so returning from the employee selection page
        /// does not reload and wipe the edited fields or selectedUsers.
        /// </summary>
        bool isFirstTime = true;
        /// <summary>
        /// Shared busy flag behind CanExecute; false while any command is running.
        /// </summary>
        bool canExecute = true;

        /// <summary>
        /// The cached licence plan. The photo and email switch setters test it. While it is null,
        /// turning either switch on shows nothing beyond the toggle itself.
        /// </summary>
        Licence licence;

        /// <summary>
        /// Re-entry guard for save: set true just before the server calls and reset in the finally
        /// of ExecuteSaveEmployeeCommand.
        /// </summary>
        bool isSavingEmployee;
        string userEmail;
        /// <summary>
        /// Id of the employee being saved: User.Id in update mode, the id returned by registration
        /// in add mode. Team assignment, email notification and both leave saves all use it.
        /// </summary>
        long userId;
        /// <summary>
        /// Ids of the users a team leader manages. It stays null until LoadInit fetches them or the
        /// selection page sends a list through MessagingCenter. A premium team-leader save is
        /// refused while it is null or empty.
        /// </summary>
        List<long> selectedUsers;

        bool premiumEmailBtnIsVisible;
        bool premiumPhotoBtnIsVisible;

        ObservableCollection<String> roles;
        ObservableCollection<WorkLeave> workleavesTypes;
        /// <summary>
        /// Selected leave types; SavingWorkleavesTypes casts every element to WorkLeave.
        /// </summary>
        ObservableCollection<object> selectedWorkleavesTypes;
        /// <summary>
        /// LoadInit sets this to a List&lt;int&gt; of positions in WorkleavesTypes to preselect the
        /// user's leave types.
        /// </summary>
        object selectedIndicesWorkleavesTypes;

        ObservableCollection<User> workleavesApprovers;
        /// <summary>
        /// Selected approvers; SavingWorkleavesApprovers casts every element to User.
        /// </summary>
        ObservableCollection<object> selectedWorkleavesApprovers;
        /// <summary>
        /// LoadInit sets this to a List&lt;int&gt; of positions in WorkleavesApprovers to preselect
        /// the user's approvers.
        /// </summary>
        object selectedIndicesWorkleavesApprovers;

        string selectedRole;

        bool headerIsVisible;
        bool headerAddIsVisible;
        bool stackEmailIsVisible;
        bool stackSeparatorEmailIsVisible;

        string entryUserNameText;
        string entryEmailText;
        string entrySSNText;
        string pinEntryText;
        string headerTitleText;

        bool switchRequestLocationIsToggled;
        bool switchRequestPhotoIsToggled;
        bool switchPinIsToggled;
        bool stackPinIsVisible;
        bool switchReceiveEmailIsToggled;
        bool selectEmployeesBtnIsVisible;

        string userPhotoPhoto;
        EWorkDayStatus userPhotoStatus;

        bool stackEmailNotificationIsVisible;
        bool stackLocationDescriptionIsVisible;
        bool stackRequestPhotoDescriptionIsVisible;

        string labelEmailErrorText;
        bool labelEmailErrorIsVisible;

        bool stackSavingBottomIsVisible;
        bool stackSavingIsVisible;

        bool labelUserNameErrorIsVisible;
        string labelUserNameErrorText;

        bool premiumWorkLeavesIsVisible;
        #endregion

        #region public methods

        /// <summary>
        /// Besides storing the flag, the setter calls ChangeCanExecute so that bound buttons grey
        /// out while a command runs and come back when it ends.
        /// </summary>
        public bool CanExecute 
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                PremiumEmailCommand.ChangeCanExecute();
                DeleteEmployeeCommand.ChangeCanExecute();
                PremiumPhotoCommand.ChangeCanExecute();
                SelectEmployeesCommand.ChangeCanExecute();
                SaveEmployeeCommand.ChangeCanExecute();
            }
        }

        public INavigation Navigation { get; set; }

        /// <summary>
        /// Supplied by the page. It is invoked without a null check when the PIN switch turns on
        /// while the PIN entry is empty.
        /// </summary>
        public Action PinEntryFocus { get; set; }

        /// <summary>
        /// Supplied by the page and invoked without a null check. Initialize passes false in add
        /// mode, and LoadInit passes true only when the edited user has the Employee role.
        /// </summary>
        public Action<bool> ShowDelete { get; set; }

        public bool PremiumEmailBtnIsVisible
        {
            get { return premiumEmailBtnIsVisible; }
            set => SetProperty(ref premiumEmailBtnIsVisible, value);
        }

        public bool PremiumPhotoBtnIsVisible
        {
            get { return premiumPhotoBtnIsVisible; }
            set => SetProperty(ref premiumPhotoBtnIsVisible, value);
        }

        public ObservableCollection<String> Roles
        {
            get { return roles; }
            set => SetProperty(ref roles, value);
        }

        public ObservableCollection<WorkLeave> WorkleavesTypes
        {
            get { return workleavesTypes; }
            set => SetProperty(ref workleavesTypes, value);
        }

        public ObservableCollection<object> SelectedWorkleavesTypes
        {
            get { return selectedWorkleavesTypes; }
            set => SetProperty(ref selectedWorkleavesTypes, value);
        }

        public object SelectedIndicesWorkleavesTypes
        {
            get { return selectedIndicesWorkleavesTypes; }
            set => SetProperty(ref selectedIndicesWorkleavesTypes, value);
        }


        public ObservableCollection<User> WorkleavesApprovers
        {
            get { return workleavesApprovers; }
            set => SetProperty(ref workleavesApprovers, value);
        }

        public ObservableCollection<object> SelectedWorkleavesApprovers
        {
            get { return selectedWorkleavesApprovers; }
            set => SetProperty(ref selectedWorkleavesApprovers, value);
        }

        public object SelectedIndicesWorkleavesApprovers
        {
            get { return selectedIndicesWorkleavesApprovers; }
            set => SetProperty(ref selectedIndicesWorkleavesApprovers, value);
        }

        /// <summary>
        /// Roles are identified by their localized display text, not by ERole. Picking the
        /// TeamLeader text shows the employee selection button, and any other text hides it.
        /// </summary>
        public String SelectedRole
        {
            get { return selectedRole; }
            set
            {
                SetProperty(ref selectedRole, value);

                SelectEmployeesBtnIsVisible = value == AppResources.TeamLeader;
            }
        }

        public bool HeaderIsVisible
        {
            get { return headerIsVisible; }
            set => SetProperty(ref headerIsVisible, value);
        }

        public bool HeaderAddIsVisible
        {
            get { return headerAddIsVisible; }
            set => SetProperty(ref headerAddIsVisible, value);
        }

        public bool StackEmailIsVisible
        {
            get { return stackEmailIsVisible; }
            set => SetProperty(ref stackEmailIsVisible, value);
        }

        public bool StackSeparatorEmailIsVisible
        {
            get { return stackSeparatorEmailIsVisible; }
            set => SetProperty(ref stackSeparatorEmailIsVisible, value);
        }

        public string EntryUserNameText
        {
            get { return entryUserNameText; }
            set => SetProperty(ref entryUserNameText, value);
        }

        public string EntryEmailText
        {
            get { return entryEmailText; }
            set => SetProperty(ref entryEmailText, value);
        }

        public string EntrySSNText
        {
            get { return entrySSNText; }
            set => SetProperty(ref entrySSNText, value);
        }

        public string PinEntryText
        {
            get { return pinEntryText; }
            set => SetProperty(ref pinEntryText, value);
        }

        public string HeaderTitleText
        {
            get { return headerTitleText; }
            set => SetProperty(ref headerTitleText, value);
        }

        /// <summary>
        /// The location description is shown exactly while this switch is on.
        /// </summary>
        public bool SwitchRequestLocationIsToggled
        {
            get { return switchRequestLocationIsToggled; }
            set
            {
                SetProperty(ref switchRequestLocationIsToggled, value);

                StackLocationDescriptionIsVisible = value;
            }
        }

        /// <summary>
        /// On the free plan, turning this on sets it straight back to false. That nested call takes
        /// the else branch and hides the description. The premium dialog then opens through an
        /// unawaited Task.Run, because a setter cannot await. The return keeps the description
        /// hidden.
        /// </summary>
        public bool SwitchRequestPhotoIsToggled
        {
            get { return switchRequestPhotoIsToggled; }
            set
            {
                SetProperty(ref switchRequestPhotoIsToggled, value);

                if (value)
                {
                    if (licence != null)
                    {
                        if (licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                        {
                            SwitchRequestPhotoIsToggled = false;
                            Task.Run(async () =>
                            {
                                await ShowPremiumInfo();
                            });
                            return;
                        }

                        StackRequestPhotoDescriptionIsVisible = value;
                    }
                }
                else
                {
                    StackRequestPhotoDescriptionIsVisible = false;
                }
            }
        }

        /// <summary>
        /// Shows the PIN area whenever the switch is on. Focus moves to the entry only if no PIN is
        /// typed, so LoadInit, which sets it on for a user with a PIN, does not steal focus.
        /// </summary>
        public bool SwitchPinIsToggled
        {
            get { return switchPinIsToggled; }
            set
            {
                SetProperty(ref switchPinIsToggled, value);

                StackPinIsVisible = value;

                if(value && string.IsNullOrEmpty(PinEntryText))
                {
                    PinEntryFocus();
                }
            }
        }

        public bool StackPinIsVisible
        {
            get { return stackPinIsVisible; }
            set => SetProperty(ref stackPinIsVisible, value);
        }

        /// <summary>
        /// Same free-plan guard as the photo switch: the switch resets to false, the notification
        /// area stays hidden, and the premium dialog opens in the background.
        /// </summary>
        public bool SwitchReceiveEmailIsToggled
        {
            get { return switchReceiveEmailIsToggled; }
            set
            {
                SetProperty(ref switchReceiveEmailIsToggled, value);

                if (value)
                {
                    if(licence != null)
                    {
                        if (licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                        {
                            SwitchReceiveEmailIsToggled = false;
                            Task.Run(async () => 
                            {
                                await ShowPremiumInfo();
                            });
                            return;
                        }

                        StackEmailNotificationIsVisible = value;
                    }
                }
                else
                {
                    StackEmailNotificationIsVisible = false;
                }
            }
        }

        public bool SelectEmployeesBtnIsVisible
        {
            get { return selectEmployeesBtnIsVisible; }
            set => SetProperty(ref selectEmployeesBtnIsVisible, value);
        }

        public string UserPhotoPhoto
        {
            get { return userPhotoPhoto; }
            set => SetProperty(ref userPhotoPhoto, value);
        }

        public bool StackEmailNotificationIsVisible
        {
            get { return stackEmailNotificationIsVisible; }
            set => SetProperty(ref stackEmailNotificationIsVisible, value);
        }

        public bool StackLocationDescriptionIsVisible
        {
            get { return stackLocationDescriptionIsVisible; }
            set => SetProperty(ref stackLocationDescriptionIsVisible, value);
        }

        public bool StackRequestPhotoDescriptionIsVisible
        {
            get { return stackRequestPhotoDescriptionIsVisible; }
            set => SetProperty(ref stackRequestPhotoDescriptionIsVisible, value);
        }

        public string LabelEmailErrorText
        {
            get { return labelEmailErrorText; }
            set => SetProperty(ref labelEmailErrorText, value);
        }

        public bool LabelEmailErrorIsVisible
        {
            get { return labelEmailErrorIsVisible; }
            set => SetProperty(ref labelEmailErrorIsVisible, value);
        }

        public bool StackSavingBottomIsVisible
        {
            get { return stackSavingBottomIsVisible; }
            set => SetProperty(ref stackSavingBottomIsVisible, value);
        }

        public bool StackSavingIsVisible
        {
            get { return stackSavingIsVisible; }
            set => SetProperty(ref stackSavingIsVisible, value);
        }

        public bool LabelUserNameErrorIsVisible
        {
            get { return labelUserNameErrorIsVisible; }
            set => SetProperty(ref labelUserNameErrorIsVisible, value);
        }
        public string LabelUserNameErrorText
        {
            get { return labelUserNameErrorText; }
            set => SetProperty(ref labelUserNameErrorText, value);
        }
        public EWorkDayStatus UserPhotoStatus
        {
            get { return userPhotoStatus; }
            set => SetProperty(ref userPhotoStatus, value);
        }

        public bool PremiumWorkLeavesIsVisible
        {
            get { return premiumWorkLeavesIsVisible; }
            set => SetProperty(ref premiumWorkLeavesIsVisible, value);
        }
        #endregion

        #region commands

        /// <summary>
        /// Every command except OnDisappearingCommand is gated by CanExecute.
        /// </summary>
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command PremiumEmailCommand { get; }
        public Command DeleteEmployeeCommand { get; }
        public Command PremiumPhotoCommand { get; }
        public Command SelectEmployeesCommand { get; }
        public Command SaveEmployeeCommand { get; }
        public Command PremiumWorkLeavesCommand { get; }

        #endregion

        #region constructors

        /// <summary>
        /// All dependencies default to null, but the commands dereference each one without a check,
        /// so callers must pass every service that the page's commands will reach.
        /// </summary>
        public EmployeeTemplateViewModel( MessagingService _messagingService = null,
                                          LicencesBL _licencesBL = null,
                                          UsersBL _usersBL = null,
                                          ProvisioningBL _provisioningBL = null,
                                          WorkLeavesBL _workLeavesBL = null)
        {
            messagingService = _messagingService;

            licencesBL = _licencesBL;
            usersBL = _usersBL;
            provisioningBL = _provisioningBL;
            workLeavesBL = _workLeavesBL;

            // Inicializamos propiedades
            Title = AppResources.PauseOptions_Title;
            // Null means "not yet known". LoadInit only fetches the assigned ids while it is still
            // null, so a list chosen on the selection page is kept.
            selectedUsers = null;

            // Each command wraps an async method. The second lambda is the CanExecute predicate
            // that ChangeCanExecute re-evaluates.
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            PremiumEmailCommand = new Command(async () => await ExecutePremiumEmailCommand(), () => CanExecute);
            DeleteEmployeeCommand = new Command(async () => await ExecuteDeleteEmployeeCommand(), () => CanExecute);
            PremiumPhotoCommand = new Command(async () => await ExecutePremiumPhotoCommand(), () => CanExecute);
            SelectEmployeesCommand = new Command(async () => await ExecuteSelectEmployeesCommand(), () => CanExecute);
            SaveEmployeeCommand = new Command(async () => await ExecuteSaveEmployeeCommand(), () => CanExecute);
            PremiumWorkLeavesCommand = new Command(async () => await ExecutePremiumWorkLeavesCommand(), () => CanExecute);
        }

        #endregion

        #region commands methods

        /// <summary>
        /// Loads the page data the first time it appears, behind a loading indicator, and reports
        /// any failure through messagingService.
        /// </summary>
        async Task ExecuteOnAppearingCommand()
        {
            try
            {                
                if (!isFirstTime)
                {
                    //Si la pantalla ya se ha creado no hacemos nada
                    return;
                }
                // Cleared before loading starts, so a failed load is reported once and not retried
                // on later appearances.
                isFirstTime = false;

                //No refrescamos hasta que no terminemos una tarea hecha en esta misma pantalla
                CanExecute = false;

                // Disposing the loading handle hides the indicator, even when LoadInit throws.
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadInit();
                }
            }
            catch (RentariaException rentariaEx)
            {
                // Application exceptions carry their own message. Anything else is shown as a
                // generic warning.
                await messagingService.ShowMessageAsync(rentariaEx);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Validates the input, checks the plan and licences, creates or updates the user, then
        /// saves the related settings. Each early return still runs the finally block, which resets
        /// CanExecute and isSavingEmployee.
        /// </summary>
        async Task ExecuteSaveEmployeeCommand()
        {
            try
            {
                //No refrescamos hasta que no terminemos una tarea hecha en esta misma pantalla
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Skips the whole save while an earlier save is still running.
                    if (!isSavingEmployee)
                    {
                        // validations:
                        if (string.IsNullOrEmpty(EntryEmailText))
                        {
                            LabelEmailErrorText = AppResources.EmployeeTemplate_EmailIncorrect;
                            LabelEmailErrorIsVisible = true;
                            return;
                        }

                        // A PIN is required only when the PIN switch is on. The saving indicators
                        // are hidden before the warning is shown.
                        if (string.IsNullOrEmpty(PinEntryText) && SwitchPinIsToggled)
                        {
                            StackSavingIsVisible = false;
                            StackSavingBottomIsVisible = false;
                            await messagingService.ShowWarningAsync(AppResources.EmployeeTemplate_IntroduceValidPin);
                            return;
                        }

                        // Fetches the licence from the service on every save rather than from the
                        // session cache, so plan and free-licence checks use current values.
                        licence = await licencesBL.GetLicenceAsync();

                        // Team leaders need a paid plan. On the free plan the user is only offered
                        // the premium page, and the save stops either way.
                        if (SelectedRole == AppResources.TeamLeader)
                        {
                            if (licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                            {
                                bool confirmed = await UserDialogs.Instance.ConfirmAsync(AppResources.EmployeeTemplate_RoleTeamLeaderOnlyInPremium, AppResources.Alert_Warning, AppResources.Alert_Ok, AppResources.Alert_Cancel);
                                if (confirmed)
                                {
                                    ShowPremiumPage();
                                }
                                return;
                            }

                            // If role is TeamLeader, need user assigned

                            if (licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM)
                            {
                                // Only the CHRONOS_PREMIUM plan requires at least one managed
                                // user; plans other than the two named here skip this check.
                                if (selectedUsers == null || selectedUsers.Count == 0)
                                {   
                                    await messagingService.ShowWarningAsync(AppResources.EmployeeTemplate_ErrorEmptyAssignedEmployees);
                                    return;
                                }
                            }
                        }

                        // Limit number of users
                        if ((licence.FreeLicences == 0) && (OperationType == EEmployeeOperationType.Add))
                        {
                            bool confirmed = await UserDialogs.Instance.ConfirmAsync(AppResources.EmployeeTemplate_DontHaveFreeLicences, AppResources.Alert_Warning, AppResources.Alert_BuyMoreLicences, AppResources.Alert_Cancel);
                            if (confirmed)
                            {
                                await Navigation.PushAsync(new PremiumAccountView());
                            }

                            return;
                        }                        

                        // Create user if operation type is ADD
                        // Execute global
                        isSavingEmployee = true;

                        // Shows the saving indicators and clears earlier field errors before
                        // calling the server.
                        StackSavingIsVisible = true;
                        StackSavingBottomIsVisible = true;
                        LabelEmailErrorIsVisible = false;
                        LabelUserNameErrorIsVisible = false;

                        string userName = EntryUserNameText;
                        string email = EntryEmailText;
                        // Maps the picker text to ERole. Any text other than the Manager or
                        // TeamLeader resource falls back to Employee.
                        ERole role = ERole.Employee;

                        if (SelectedRole == AppResources.Manager)
                            role = ERole.Manager;
                        else if (SelectedRole == AppResources.TeamLeader)
                            role = ERole.TeamLeader;

                        bool result = false;

                        // With the PIN switch off, an empty string is sent instead of
                        // PinEntryText. For the logged-in user it is also stored in User.Pin.
                        string pin = "";
                        if (SwitchPinIsToggled)
                        {
                            pin = PinEntryText;
                        }

                        // A null OperationType matches neither case, so result stays false and
                        // nothing is saved or popped.
                        switch (OperationType)
                        {
                            case EEmployeeOperationType.Add:

                                // Check if there is other user registered with this email
                                if (await usersBL.IsEmailAlreadyRegisteredAsync(email))
                                {
                                    // If email is already registered show error and cancel adding
                                    await messagingService.ShowWarningAsync(AppResources.EmployeeTemplate_EmailAlreadyRegistered);
                                    result = false;
                                    break;
                                }

                                // Pin code:
                                var userIdAdded = await provisioningBL.RegisterNewUserInCustomerAsync(EntryEmailText, EntryUserNameText, role, SwitchRequestLocationIsToggled, pin, SwitchRequestPhotoIsToggled, EntrySSNText);
                                // Registration returns the new id. For example, a return of 0
                                // gives result false and leaves userId 0.
                                result = userIdAdded > 0;
                                userId = userIdAdded;
                                break;

                            case EEmployeeOperationType.Update:

                                // Update user
                                // Push data
                                string timezoneId = Helpers.DateTimeHelper.DateUtils.GetTimeZoneId();
                                ELanguages language = LanguageUtils.Detect();

                                result = await provisioningBL.UpdateUserAsync(userId, role, userName, email, timezoneId, language, SwitchRequestLocationIsToggled, pin, SwitchRequestPhotoIsToggled, EntrySSNText);
                                break;
                        }

                        // Assign users to team manager
                        if (SelectedRole == AppResources.TeamLeader)
                            await usersBL.AssignManagedUsersAsync(userId, selectedUsers);

                        // Add or remove email notification for employee
                        if (SwitchReceiveEmailIsToggled != IsEmailNotificationActivated)
                        {
                            if (result)
                            {
                                if (SwitchReceiveEmailIsToggled)
                                {
                                    result = await usersBL.AddEmailNotificationOnTimeRecordAsync(userId);
                                }
                                else
                                {
                                    result = await usersBL.RemoveEmailNotificationOnTimeRecordAsync(userId);
                                }
                            }
                        }

                        // Leave types are saved before approvers. Either call can throw into the
                        // catch blocks below, and then the page is not popped.
                        if (result == true)
                        {
                            await SavingWorkleavesTypes(SelectedWorkleavesTypes);
                            await SavingWorkleavesApprovers(SelectedWorkleavesApprovers);
                            
                            if (OperationType == EEmployeeOperationType.Add)
                            {
                                await messagingService.ShowInfoAsync(AppResources.EmployeeTemplate_InstructionEmployeeAdded);
                            }
                            else if (OperationType == EEmployeeOperationType.Update)
                            {
                                // When an admin edits their own account, the in-memory User and
                                // the remembered session data are updated to match what was just
                                // saved.
                                if (userId == SessionData.LoggedUser.Id)             // If edit remember me user
                                {
                                    User.Email = email;
                                    User.Role = role;
                                    User.Name = userName;
                                    User.RequestLocationOnTimeRecord = SwitchRequestLocationIsToggled;
                                    User.Pin = pin;
                                    User.RequestPhotoOnTimeRecord = SwitchRequestPhotoIsToggled;

                                    // Refresh remember me data
                                    SessionData.RefreshUserData(User);

                                }
                            }                                                       

                            // Returns to the previous page only after every step has succeeded.
                            await Navigation.PopAsync();
                        }

                        // Reached on the success path and also when result was false, so the
                        // indicators never stay visible after a normal exit.
                        StackSavingIsVisible = false;
                        StackSavingBottomIsVisible = false;
                    }
                }
            }
            catch (InvalidEmailException)
            {
                StackSavingIsVisible = false;
                StackSavingBottomIsVisible = false;
                LabelEmailErrorText = AppResources.EmployeeTemplate_EmailIncorrect;
                LabelEmailErrorIsVisible = true;
            }
            catch (UsernameEmptyException)
            {
                StackSavingIsVisible = false;
                StackSavingBottomIsVisible = false;
                LabelUserNameErrorText = AppResources.EmployeeTemplate_UsernameEmpty;
                LabelUserNameErrorIsVisible = true;
            }
            catch (EmailAlreadyRegisteredException emailAlreadyRegisteredEx)
            {
                StackSavingIsVisible = false;
                StackSavingBottomIsVisible = false;
                await messagingService.ShowWarningAsync(AppResources.EmployeeTemplate_EmailAlreadyRegistered);
            }
            catch (NotLicencesFreeException notLicencesFreeEx)
            {
                StackSavingIsVisible = false;
                StackSavingBottomIsVisible = false;

                bool result = await UserDialogs.Instance.ConfirmAsync(AppResources.EmployeeTemplate_DontHaveFreeLicences, AppResources.Alert_Warning, AppResources.Alert_BuyMoreLicences, AppResources.Alert_Cancel);
                if (result)
                {
                    await Navigation.PushAsync(new PremiumInfoView(true));
                }
            }
            catch (InvalidPinCodeLengthException invalidPinCodeLengthEx)
            {
                StackSavingIsVisible = false;
                StackSavingBottomIsVisible = false;

                await messagingService.ShowWarningAsync(AppResources.EmployeeTemplate_IntroduceValidPin);
                return;
            }
            catch(PinAlreadyInUseException pinAlreadyInUseEx)
            {
                StackSavingIsVisible = false;

                await messagingService.ShowWarningAsync(AppResources.EmployeeTemplate_ErrorPinAlreadyInUse);
            }
            catch (LastManagerInAccountException lastManagerInAccountEx)
            {
                StackSavingIsVisible = false;

                await messagingService.ShowWarningAsync(AppResources.EmployeeTemplate_LastManagerInAccount);
            }
            catch (AnnualScheduleNotAssignedException noAnnualScheduleEx)
            {
                await messagingService.ShowWarningAsync(AppResources.EmployeeTemplate_AnnualScheduleNotAssignedError);
            }
            catch (RentariaException rentariaEx)
            {
                StackSavingIsVisible = false;
                StackSavingBottomIsVisible = false;
                await messagingService.ShowMessageAsync(rentariaEx);
            }
            catch (Exception ex)
            {
                StackSavingIsVisible = false;
                StackSavingBottomIsVisible = false;
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
                isSavingEmployee = false;
            }
        }

        /// <summary>
        /// Opens the premium information dialog from the email upsell button, with the buttons
        /// disabled while it opens.
        /// </summary>
        async Task ExecutePremiumEmailCommand()
        {
            try
            {
                //No refrescamos hasta que no terminemos una tarea hecha en esta misma pantalla
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await ShowPremiumInfo();
                }
            }
            catch (RentariaException rentariaEx)
            {
                await messagingService.ShowMessageAsync(rentariaEx);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true; 
            }
        }

        /// <summary>
        /// Asks for confirmation, then deletes User.Id and returns to the root page on success or
        /// shows a warning on failure.
        /// </summary>
        async Task ExecuteDeleteEmployeeCommand()
        {
            try
            {
                //No refrescamos hasta que no terminemos una tarea hecha en esta misma pantalla
                CanExecute = false;

                // Delete  -> Are you sure? delete user (all his information will be delete)

                bool resultConfirmation = await UserDialogs.Instance.ConfirmAsync(AppResources.EmployeeTemplate_AllInformationWillBeDeleted, AppResources.Alert_Warning, AppResources.Proceed, AppResources.Cancel);

                if(resultConfirmation)
                {
                    using (UserDialogs.Instance.Loading(AppResources.Loading))
                    {
                        bool deleteEmployee = await provisioningBL.DeleteUserAsync(User.Id);

                        // Hides the loading indicator before the result message is shown; the
                        // using block disposes it again on exit.
                        UserDialogs.Instance.HideLoading();

                        if (deleteEmployee)
                        {
                            await messagingService.ShowInfoAsync(AppResources.EmployeeTemplate_EmployeeDeleted);
                            await Navigation.PopToRootAsync();
                        }
                        else
                        {
                            await messagingService.ShowWarningAsync(AppResources.EmployeeTemplate_CannotDeleteEmployee);
                        }
                    }
                }
            }
            catch (RentariaException rentariaEx)
            {
                await messagingService.ShowMessageAsync(rentariaEx);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Opens the premium information dialog from the photo upsell button.
        /// </summary>
        async Task ExecutePremiumPhotoCommand()
        {
            try
            {
                //No refrescamos hasta que no terminemos una tarea hecha en esta misma pantalla
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await ShowPremiumInfo();
                }
            }
            catch (RentariaException rentariaEx)
            {
                await messagingService.ShowMessageAsync(rentariaEx);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Opens the employee picker with the current selection and listens for its result.
        /// CanExecute comes back as soon as the page is pushed, not when the selection ends.
        /// </summary>
        async Task ExecuteSelectEmployeesCommand()
        {
            try
            {
                //No refrescamos hasta que no terminemos una tarea hecha en esta misma pantalla
                CanExecute = false;

                EmployeeSelectionView employeeSelectionView = new EmployeeSelectionView(selectedUsers);

                // Unsubscribing first keeps a single handler even when the picker is opened
                // several times. The message key must match the one the selection view model
                // sends.
                MessagingCenter.Unsubscribe<EmployeeSelectionViewModel>(this, "EmployeeTemplateViewModel_UpdateSelectedUsers");
                MessagingCenter.Subscribe<EmployeeSelectionViewModel, List<long>>(this, "EmployeeTemplateViewModel_UpdateSelectedUsers", (obj, _selectedUsers) =>
                {
                    // The received list replaces selectedUsers entirely; it is read on the next
                    // save.
                    selectedUsers = _selectedUsers;
                });

                await Navigation.PushAsync(employeeSelectionView);
            }
            catch (RentariaException rentariaEx)
            {
                await messagingService.ShowMessageAsync(rentariaEx);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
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

        #region private methods

        /// <summary>
        /// The order matters. Initialize fills WorkleavesTypes and WorkleavesApprovers, which the
        /// index mapping below searches. CheckIsPremiumAccountAsync sets licence before the switch
        /// setters run, so a free-plan user whose photo switch was on sees it turned off and gets
        /// the premium dialog.
        /// </summary>
        async Task LoadInit()
        {
            try
            {
                await Initialize(OperationType);

                await CheckIsPremiumAccountAsync();

                if (OperationType == EEmployeeOperationType.Update)
                {
                    EntryUserNameText = User.Name;
                    EntryEmailText = User.Email;

                    // Starts from an empty string so a null social security number shows as an
                    // empty entry.
                    EntrySSNText = "";
                    if (!string.IsNullOrEmpty(User.SocialSecurityNumber))
                    {
                        EntrySSNText = User.SocialSecurityNumber;
                    }
                    
                    PinEntryText = User.Pin;

                    HeaderTitleText = User.Email;

                    SwitchRequestLocationIsToggled = User.RequestLocationOnTimeRecord;
                    SwitchRequestPhotoIsToggled = User.RequestPhotoOnTimeRecord;
                    // The PIN switch starts on exactly when the user already has a PIN.
                    SwitchPinIsToggled = !String.IsNullOrEmpty(User.Pin);
                    StackPinIsVisible = SwitchPinIsToggled;
                    SwitchReceiveEmailIsToggled = IsEmailNotificationActivated;

                    userEmail = User.Email;         

                    // Turns ERole back into the picker's display text. Any role other than Manager
                    // or TeamLeader shows as Employee.
                    if (User.Role == ERole.Manager)
                    {
                        SelectedRole = AppResources.Manager;
                        SelectEmployeesBtnIsVisible = false;
                    }
                    else if (User.Role == ERole.TeamLeader)
                    {
                        SelectedRole = AppResources.TeamLeader;
                        SelectEmployeesBtnIsVisible = true;

                        // Keeps a list already chosen on the selection page and fetches from the
                        // server only while nothing is known yet.
                        if(selectedUsers == null)
                            selectedUsers = await usersBL.GetAssignedUsersIdAsync(User.Id);
                    }
                    else
                    {
                        SelectedRole = AppResources.Employee;
                        SelectEmployeesBtnIsVisible = false;
                    }

                    userId = User.Id;

                    UserPhotoPhoto = User.Replicated.PhotoInfo.UrlLowResPhoto;
                    UserPhotoStatus = User.WorkdayStatus;

                    // Selected items in selector workleaves types
                    var resultGetWorkleavesufByUser = await workLeavesBL.WorkLeaveGetByUser(User.Id);

                    var workleavesForUserToShow = new List<int>();
                    foreach (var item in resultGetWorkleavesufByUser)
                    {
                        var userTemp = WorkleavesTypes.FirstOrDefault(f => f.Id == item.Id);
                        if (userTemp != null)
                        {
                            workleavesForUserToShow.Add(WorkleavesTypes.IndexOf(userTemp));
                        }
                    }
                    SelectedIndicesWorkleavesTypes = workleavesForUserToShow;


                    // Selected items in selector workleaves approvers
                    var resultGetWorkleaveApproversByUser = await workLeavesBL.WorkLeaveGetApproversByUserAsync(User.Id);

                    var workleavesApproversToShow = new List<int>();
                    foreach (var item in resultGetWorkleaveApproversByUser)
                    {
                        var userTemp = WorkleavesApprovers.FirstOrDefault(f => f.Id == item);
                        if (userTemp != null)
                        {
                            workleavesApproversToShow.Add(WorkleavesApprovers.IndexOf(userTemp));
                        }
                    }
                    SelectedIndicesWorkleavesApprovers = workleavesApproversToShow;

                    ShowDelete(User.Role == ERole.Employee);
                }
            }
            catch (RentariaException rentariaEx)
            {
                throw rentariaEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads the licence, then shows the upsell buttons only on the free plan. It never hides
        /// them.
        /// </summary>
        private async Task CheckIsPremiumAccountAsync()
        {
            try
            {
                await LoadLicenceAsync();

                if (licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                {
                    PremiumEmailBtnIsVisible = true;
                    PremiumPhotoBtnIsVisible = true;
                    PremiumWorkLeavesIsVisible = true;
                }
            }
            catch (RentariaException rentariaEx)
            {
                throw rentariaEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Prefers the licence cached in the session and calls the service only when none is
        /// cached.
        /// </summary>
        async Task LoadLicenceAsync()
        {
            if (SessionData.Licence == null)
            {
                licence = await licencesBL.GetLicenceAsync();
            }
            else
            {
                licence = SessionData.Licence;
            }
        }

        /// <summary>
        /// LoadInit passes OperationType, so the null check on the property and the Add test on the
        /// parameter see the same value.
        /// </summary>
        async Task Initialize(EEmployeeOperationType? operationType)
        {
            try
            {
                if (OperationType == null)
                    return;

                // Rellenar Spinner Role
                Roles = new ObservableCollection<string>();
                Roles.Add(AppResources.Manager);
                Roles.Add(AppResources.TeamLeader);
                Roles.Add(AppResources.Employee);

                SelectedRole = AppResources.Employee;

                // Workleaves types

                var workleaves = await workLeavesBL.WorkLeaveGetByCustomerAsync();
                WorkleavesTypes = new ObservableCollection<WorkLeave>(workleaves);

                // Workleaves approvers

                var resultUsers = await usersBL.GetAllAsync();

                // Only enabled users can be approvers, sorted by name. LoadInit's preselection
                // indexes into this exact order.
                WorkleavesApprovers = new ObservableCollection<User>(resultUsers.Where(w => w.Disabled == false).OrderBy(o => o.Name));

                // Clears the save guard for a freshly loaded page.
                isSavingEmployee = false;

                // Add mode shows the email entry and the add header and hides delete. Any other
                // mode shows the user header and hides the email entry.
                if (operationType == EEmployeeOperationType.Add)
                {
                    HeaderIsVisible = false;
                    HeaderAddIsVisible = true;
                    StackEmailIsVisible = true;
                    StackSeparatorEmailIsVisible = true;
                    ShowDelete(false);
                }
                else
                {
                    StackEmailIsVisible = false;
                    StackSeparatorEmailIsVisible = false;
                    HeaderAddIsVisible = false;
                    HeaderIsVisible = true;
                }
            }
            catch (RentariaException rentariaEx)
            {
                throw rentariaEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens the premium warning dialog modally.
        /// </summary>
        private async Task ShowPremiumInfo()
        {
            PremiumWarningDialogView premiumWarningDialogView = new PremiumWarningDialogView();

            await Navigation.PushModalAsync(premiumWarningDialogView);
        }

        /// <summary>
        /// Event handler that opens the premium information page.
        /// </summary>
        private void PremiumWarningDialog_GotoPremiumEvent(object sender, EventArgs e)
        {
            ShowPremiumPage();
        }

        /// <summary>
        /// The push is not awaited because this method is synchronous; the discard makes that
        /// explicit.
        /// </summary>
        private void ShowPremiumPage()
        {
            PremiumInfoView premiumInfoView = new PremiumInfoView(true);
            _ = Navigation.PushAsync(premiumInfoView);
        }

        /// <summary>
        /// Sends the full set of selected leave types for userId. A null selection sends nothing,
        /// while an empty one sends an empty list. A non-WorkLeave element makes the foreach cast
        /// throw InvalidCastException.
        /// </summary>
        async Task SavingWorkleavesTypes(ObservableCollection<object> workleavesTypes)
        {
            try
            {
                if (workleavesTypes == null)
                    return;

                var workleavesTypesDTO = new WorkLeaveAddWorkLeavesToRequesterUserDTO() { UserId = userId };
                var ids = new List<long>();

                if (workleavesTypes != null)
                {
                    foreach (WorkLeave item in workleavesTypes)
                    {
                        ids.Add(item.Id);
                    }
                }

                workleavesTypesDTO.workLeavesIds = ids;

                await workLeavesBL.WorkLeaveAddWorkLeavesToRequesterUserAsync(workleavesTypesDTO);
            }
            catch (RentariaException rentariaEx)
            {
                throw rentariaEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }

        /// <summary>
        /// Sends the full set of selected approver ids for userId, as the user leave-approver
        /// assignment. A null selection sends nothing, and each element must be a User.
        /// </summary>
        async Task SavingWorkleavesApprovers(ObservableCollection<object> workleavesApprovers)
        {
            try
            {
                if (workleavesApprovers == null)
                    return;

                var workleavesApproversDTO = new WorkLeaveAssignApproversToUserDTO() { WorkLeaveUserId = userId };
                var ids = new List<long>();

                if (workleavesApprovers != null)
                {
                    foreach (User item in workleavesApprovers)
                    {
                        ids.Add(item.Id);
                    }
                }

                workleavesApproversDTO.ApproverIds = ids;

                await workLeavesBL.WorkLeaveAssignApproversToUserAsync(workleavesApproversDTO);
            }
            catch (RentariaException rentariaEx)
            {
                throw rentariaEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Opens the premium information dialog from the leave upsell button, with the same busy
        /// handling as the other upsell commands.
        /// </summary>
        async Task ExecutePremiumWorkLeavesCommand()
        {
            try
            {
                //No refrescamos hasta que no terminemos una tarea hecha en esta misma pantalla
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await ShowPremiumInfo();
                }
            }
            catch (RentariaException rentariaEx)
            {
                await messagingService.ShowMessageAsync(rentariaEx);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        #endregion
    }
}
