/*
 * Add-or-edit form for one user in the customer account, with name, email, SSN, PIN, role and
 * three switches for location, photo and email notification. The licence loads in the background
 * into _licence, and the toggle handlers read it to block premium-only options on the free plan.
 * SaveEmployee validates the form and fetches the licence again. It then registers or updates the
 * user through the provisioning layer, assigns managed users for team leaders and syncs the
 * notification setting. On success it raises EmployeeModifiedEvent and pops the page. _userId and
 * _selectedUsers are shared between the constructors, the selection page, the save path and the
 * delete path.
 */
using RalleLia.BL;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Exceptions;
using RalleLia.Pages.InAppPurchase;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages
{

    public partial class EmployeeTemplatePage : ContentPage
    {
        /// <summary>
        /// Add or Update, fixed at construction; it decides which header shows, whether free
        /// licences are checked and which provisioning call SaveEmployee makes.
        /// </summary>
        EEmployeeOperationType _operationType;
        string _userEmail;
        public event EventHandler EmployeeModifiedEvent;
        public event EventHandler EmployeeDeletedEvent;
        /// <summary>
        /// Re-entry guard: SaveEmployee returns at once while this is true, so a second tap on OK
        /// cannot start a second save.
        /// </summary>
        bool _isSavingEmployee;
        /// <summary>
        /// Notification state when the page opened; SaveEmployee calls add or remove only when the
        /// switch differs from it. In Add mode it stays false, so turning the switch on leads to an
        /// add call.
        /// </summary>
        bool _emailNotificationActivated;
        User _user;
        /// <summary>
        /// Filled by LoadLicenceAsync in the background and replaced on every save; the toggle
        /// handlers read it and make no plan check while it is still null.
        /// </summary>
        Licence _licence;
        /// <summary>
        /// Ids of the users a team leader manages, filled by LoadAssignedUsersId or by the
        /// selection page. They are sent to AssignManagedUsers and passed back to the selection
        /// page as its preselection.
        /// </summary>
        List<long> _selectedUsers;
        EmployeeSelectionPage _employeeSelectionPage;
        GlobalVariables _gv;

        /// <summary>
        /// Positions of the roles in PickerRole, matching the order in which Initialize adds them;
        /// both role mappings in this class depend on that order.
        /// </summary>
        const int ROLE_MANAGER_INDEX = 0;
        const int ROLE_TEAMLEADER_INDEX = 1;
        const int ROLE_EMPLOYEE_INDEX = 2;

        /// <summary>
        /// Id of the user being edited; it is 0 until the update constructor sets it or a
        /// successful Add stores the new id. Assignment, notification and delete calls all use it.
        /// </summary>
        long _userId;
        /// <summary>
        /// Only takes the singleton; no XAML is loaded and no handlers are attached.
        /// </summary>
        public EmployeeTemplatePage()
        {
            _gv = GlobalVariables.Instance;
        }

        public EmployeeTemplatePage(EEmployeeOperationType operationType)
        {
            _gv = GlobalVariables.Instance;
            // The premium check is started without awaiting, so the constructor returns before the
            // licence is known.
            Initialize(operationType);
            CheckIsPremiumAccountAsync();
        }

        /// <summary>
        /// Uses the licence already held by GlobalVariables when present, otherwise fetches it
        /// through the licence business layer.
        /// </summary>
        private async Task LoadLicenceAsync()
        {
            GlobalVariables gv = GlobalVariables.Instance;

            if (gv.Licence == null)
            {
                _licence = await gv.GetLicenceBL().GetLicenceAsync();
            }
            else
            {
                _licence = GlobalVariables.Instance.Licence;
            }
        }

        private async Task CheckIsPremiumAccountAsync()
        {
            // The licence load runs on the thread pool, so the button changes are marshalled back
            // to the main thread, where UI properties must be set.
            Task.Run(async () =>
            {
                await LoadLicenceAsync();

                if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        PremiumEmailBtn.IsVisible = true;
                        PremiumPhotoBtn.IsVisible = true;
                    });
                }

            });

        }

        private void InitializeToolBar()
        {
            // The OK item is the only trigger for SaveEmployee.
            ToolbarItem addItem = new ToolbarItem(AppResources.Ok, "", SaveEmployee);
            ToolbarItems.Add(addItem);
        }

        private void Initialize(EEmployeeOperationType operationType)
        {
            // Must run first, because it creates the named controls used below.
            InitializeComponent();
            _operationType = operationType;
            _userId = 0;
            InitializeToolBar();
            PickerRole.Items.Add(AppResources.Manager);
            PickerRole.Items.Add(AppResources.TeamLeader);
            PickerRole.Items.Add(AppResources.Employee);
            // The default is set before the handler is attached, so the handler does not run for
            // the initial selection.
            PickerRole.SelectedIndex = ROLE_EMPLOYEE_INDEX;
            PickerRole.SelectedIndexChanged += PickerRole_SelectedIndexChanged;
            _isSavingEmployee = false;
            SwitchPin.Toggled += SwitchPin_Toggled;
            SwitchReceiveEmail.Toggled += SwitchReceiveEmail_Toggled;
            SwitchRequestLocation.Toggled += SwitchRequestLocation_Toggled;
            SwitchRequestPhoto.Toggled += SwitchRequestPhoto_Toggled;
            // Add shows the add header and hides account deletion; any other operation hides the
            // email entry and shows the edit header.
            if (operationType == EEmployeeOperationType.Add)
            {
                Header.IsVisible = false;
                HeaderAdd.IsVisible = true;
                StackDeleteAccount.IsVisible = false;
            }
            else
            {
                StackEmail.IsVisible = false;
                StackSeparatorEmail.IsVisible = false;
                HeaderAdd.IsVisible = false;
                Header.IsVisible = true;
            }
        }

        private void PickerRole_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The managed-employee chooser is offered only while Team Leader is selected.
            SelectEmployeesBtn.IsVisible = PickerRole.SelectedIndex == ROLE_TEAMLEADER_INDEX;
        }

        /// Constructor to update employee
        public EmployeeTemplatePage(EEmployeeOperationType operationType, User user, bool isEmailNotificationActivated)
        {
            Initialize(operationType);
            CheckIsPremiumAccountAsync();
            // Controls are filled only for Update; any other operation type gets the bare form.
            if (operationType == EEmployeeOperationType.Update)
            {
                _user = user;
                _emailNotificationActivated = isEmailNotificationActivated;

                EntryUserName.Text = user.Name;
                EntryEmail.Text = user.Email;
                //Ssn
                EntrySSN.Text = "";
                if (!string.IsNullOrEmpty(user.SocialSecurityNumber))
                {
                    EntrySSN.Text = user.SocialSecurityNumber;
                }
                PinEntry.Text = user.Pin;
                HeaderTitle.Text = user.Email;
                // Initialize has already attached the Toggled handlers, so these assignments run
                // them whenever the value changes. While _licence is still null, the photo and
                // email handlers leave their description stacks as they are.
                SwitchRequestLocation.IsToggled = user.RequestLocationOnTimeRecord;
                SwitchRequestPhoto.IsToggled = user.RequestPhotoOnTimeRecord;
                // A non-empty stored PIN turns the PIN switch on and shows its entry.
                SwitchPin.IsToggled = !string.IsNullOrEmpty(user.Pin);
                StackPin.IsVisible = SwitchPin.IsToggled;
                SwitchReceiveEmail.IsToggled = _emailNotificationActivated;

                _userEmail = user.Email;

                // Maps the stored role back to a picker index; any role other than Manager or
                // TeamLeader selects Employee.
                if (user.Role == ERole.Manager)
                {
                    PickerRole.SelectedIndex = ROLE_MANAGER_INDEX;
                    SelectEmployeesBtn.IsVisible = false;
                }
                else if (user.Role == ERole.TeamLeader)
                {
                    PickerRole.SelectedIndex = ROLE_TEAMLEADER_INDEX;
                    SelectEmployeesBtn.IsVisible = true;
                    // The team leader's assigned ids load in the background into _selectedUsers.
                    Task.Run(async () =>
                    {
                        LoadAssignedUsersId(user.Id);
                    });

                }
                else
                {
                    PickerRole.SelectedIndex = ROLE_EMPLOYEE_INDEX;
                    SelectEmployeesBtn.IsVisible = false;
                }



                _userId = user.Id;
                // Shows the low-resolution photo URL from the replicated photo info, together with
                // the user's workday status.
                UserPhoto.Photo = user.Replicated.PhotoInfo.UrlLowResPhoto;
                UserPhoto.Status = user.WorkdayStatus;
                // The delete section is shown only for users whose role is Employee.
                StackDeleteAccount.IsVisible = user.Role == ERole.Employee;

            }
        }

        private async Task LoadAssignedUsersId(long userId)
        {
            // Replaces _selectedUsers with the ids the users layer reports as assigned to userId.
            _selectedUsers = await GlobalVariables.Instance.GetUsersBL().GetAssignedUsersId(userId);
        }

        private void SwitchPin_Toggled(object sender, ToggledEventArgs e)
        {
            // The PIN entry follows the switch, and turning the switch on moves focus to it so the
            // PIN can be typed at once.
            StackPin.IsVisible = e.Value;
            if (SwitchPin.IsToggled)
            {
                PinEntry.Focus();
            }
        }

        private void SwitchReceiveEmail_Toggled(object sender, ToggledEventArgs e)
        {
            // Turning the switch on when the plan is free is reverted. Setting IsToggled to false
            // runs this handler again with false, which hides the stack. The handler then logs an
            // analytics event and opens the premium dialog. On a paid plan the notification stack
            // is shown.
            if (e.Value)
            {
                if (_licence != null)
                {
                    if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                    {
                        SwitchReceiveEmail.IsToggled = false;

                        GlobalVariables.Instance.FirebaseAnalytics.LogEvent("premium_notification", new Analytics.FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _licence).Params, "EmployeeTemplatePage", "root");
                        ShowPremiumInfo();
                    }
                    else
                    {
                        StackEmailNotification.IsVisible = e.Value;
                    }
                }
            }
            else
            {
                StackEmailNotification.IsVisible = false;
            }
        }

        private void SwitchRequestLocation_Toggled(object sender, ToggledEventArgs e)
        {
            // The location description follows the switch with no licence check.
            StackLocationDescription.IsVisible = e.Value;
        }

        private void SwitchRequestPhoto_Toggled(object sender, ToggledEventArgs e)
        {
            // Same gate as the email switch: on the free plan the switch is reverted and the
            // premium dialog opens; on other plans the photo description is shown.
            if (e.Value)
            {
                if (_licence != null)
                {
                    if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                    {
                        SwitchRequestPhoto.IsToggled = false;

                        GlobalVariables.Instance.FirebaseAnalytics.LogEvent("premium_photo", new Analytics.FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _licence).Params, "EmployeeTemplatePage", "root");
                        ShowPremiumInfo();
                    }
                    else
                    {
                        StackRequestPhotoDescription.IsVisible = e.Value;
                    }
                }
            }
            else
            {
                StackRequestPhotoDescription.IsVisible = false;
            }
        }

        private async void SaveEmployee()
        {
            // A save is already in progress, so this tap is ignored.
            if (_isSavingEmployee)
            {
                return;
            }
            // Email is required; an empty value shows the inline error and no save starts.
            if (string.IsNullOrEmpty(EntryEmail.Text))
            {
                LabelEmailError.Text = AppResources.EmployeeTemplate_EmailIncorrect;
                LabelEmailError.IsVisible = true;
                return;
            }

            // With the PIN switch on, an empty PIN blocks the save with an alert.
            if (string.IsNullOrEmpty(PinEntry.Text) && SwitchPin.IsToggled)
            {
                StackSaving.IsVisible = false;
                StackSavingBottom.IsVisible = false;
                await DisplayAlert(AppResources.Alert_Warning, AppResources.EmployeeTemplate_IntroduceValidPin, AppResources.Alert_Ok);
                return;
            }

            // The licence is fetched again on every save, so the plan and FreeLicences checks
            // below use the latest values rather than the background copy.
            _licence = await GlobalVariables.Instance.GetLicenceBL().GetLicenceAsync();

            // Team leader: on the free plan the save stops after offering the premium page. On
            // premium it needs at least one assigned user. Any other plan passes with no check.
            if (PickerRole.SelectedIndex == ROLE_TEAMLEADER_INDEX)
            {
                if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                {
                    GlobalVariables.Instance.FirebaseAnalytics.LogEvent("premium_team_leader", new Analytics.FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _licence).Params, "EmployeeTemplatePage", "root");

                    if (await DisplayAlert(AppResources.Alert_Warning, AppResources.EmployeeTemplate_RoleTeamLeaderOnlyInPremium, AppResources.Alert_Ok, AppResources.Alert_Cancel))
                    {
                        ShowPremiumPage();
                    }
                    return;
                }
                else if (_licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM)
                {
                    if (_selectedUsers == null || _selectedUsers.Count == 0)
                    {
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.EmployeeTemplate_ErrorEmptyAssignedEmployees, AppResources.Alert_Ok);
                        return;
                    }
                }
            }

            // Adding with zero free licences offers the purchase page and saves nothing; updates
            // skip this check.
            if (_licence.FreeLicences == 0 && _operationType == EEmployeeOperationType.Add)
            {
                if (await DisplayAlert(AppResources.Alert_Warning, AppResources.EmployeeTemplate_DontHaveFreeLicences, AppResources.Alert_BuyMoreLicences, AppResources.Alert_Cancel))
                {
                    await Navigation.PushAsync(new PremiumAccountPage());
                }
            }
            else
            {
                // Only this branch sets the guard, so the early returns above need no reset.
                _isSavingEmployee = true;
                StackSaving.IsVisible = true;
                StackSavingBottom.IsVisible = true;
                LabelEmailError.IsVisible = false;
                LabelUsernameError.IsVisible = false;
                // Picker index to role: 0 gives Manager, 1 gives TeamLeader, and every other index
                // keeps Employee.
                string userName = EntryUserName.Text;
                string email = EntryEmail.Text;

                //Role and permitions
                ERole role = ERole.Employee;
                if (PickerRole.SelectedIndex == ROLE_MANAGER_INDEX)
                {
                    role = ERole.Manager;
                }
                else if (PickerRole.SelectedIndex == ROLE_TEAMLEADER_INDEX)
                {
                    role = ERole.TeamLeader;
                }

                GlobalVariables gv = GlobalVariables.Instance;
                ProvisioningBL provisioningBL = gv.GetProvisioningBL();
                bool result = false;

                // When the PIN switch is off, an empty string is sent as the PIN.
                string pin = "";
                if (SwitchPin.IsToggled)
                {
                    pin = PinEntry.Text;
                }

                try
                {

                    switch (_operationType)
                    {
                        case EEmployeeOperationType.Add:
                            // The email is checked before registering; if it is already taken, an
                            // alert is shown and result stays false. Otherwise a new id greater
                            // than 0 counts as success and becomes _userId for the calls below.
                            bool isRegistered = await gv.GetUsersBL().IsEmailAlreadyRegistered(email);
                            if (isRegistered)
                            {
                                await DisplayAlert(AppResources.Alert_Warning, AppResources.EmployeeTemplate_EmailAlreadyRegistered, AppResources.Alert_Ok);
                                result = false;
                            }
                            else
                            {
                                long newUserId = await provisioningBL.RegisterNewUserInCustomerAsync(EntryEmail.Text, EntryUserName.Text, role, SwitchRequestLocation.IsToggled, pin, SwitchRequestPhoto.IsToggled, EntrySSN.Text);
                                result = newUserId > 0 ? true : false;
                                _userId = newUserId;
                            }
                            break;
                        case EEmployeeOperationType.Update:

                            // The update also sends this device's time-zone id and its detected
                            // language.
                            result = await provisioningBL.UpdateUserAsync(_userId, role, userName, email, DateUtils.GetTimeZoneId(), LanguageUtils.Detect(), SwitchRequestLocation.IsToggled, pin, SwitchRequestPhoto.IsToggled, EntrySSN.Text);
                            break;
                    }

                    // Managed users are assigned to _userId after either operation while Team
                    // Leader is selected.
                    if (PickerRole.SelectedIndex == ROLE_TEAMLEADER_INDEX)
                    {
                        await gv.GetUsersBL().AssignManagedUsers(_userId, _selectedUsers);
                    }
                }
                catch (InvalidEmailException)
                {
                    // An exception from the register or update call leaves result false, so the
                    // notification sync and the success path below are skipped and the page stays
                    // open.
                    StackSaving.IsVisible = false;
                    StackSavingBottom.IsVisible = false;
                    LabelEmailError.Text = AppResources.EmployeeTemplate_EmailIncorrect;
                    LabelEmailError.IsVisible = true;

                }
                catch (UsernameEmptyException)
                {
                    StackSaving.IsVisible = false;
                    StackSavingBottom.IsVisible = false;
                    LabelUsernameError.Text = AppResources.EmployeeTemplate_UsernameEmpty;
                    LabelUsernameError.IsVisible = true;
                }
                catch (EmailAlreadyRegisteredException)
                {
                    StackSaving.IsVisible = false;
                    StackSavingBottom.IsVisible = false;
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.EmployeeTemplate_EmailAlreadyRegistered, AppResources.Alert_Ok);
                }
                catch (NotLicencesFreeException)
                {
                    StackSaving.IsVisible = false;
                    StackSavingBottom.IsVisible = false;
                    if (await DisplayAlert(AppResources.Alert_Warning, AppResources.EmployeeTemplate_DontHaveFreeLicences, AppResources.Alert_BuyMoreLicences, AppResources.Alert_Cancel))
                    {
                        await Navigation.PushAsync(new PremiumInfoPage(true));
                    }
                }
                catch (InvalidPinCodeLengthException)
                {
                    StackSaving.IsVisible = false;
                    StackSavingBottom.IsVisible = false;
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.EmployeeTemplate_IntroduceValidPin, AppResources.Alert_Ok);
                }
                catch (PinAlreadyInUseException)
                {
                    StackSaving.IsVisible = false;
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.EmployeeTemplate_ErrorPinAlreadyInUse, AppResources.Alert_Ok);
                }
                catch (LastManagerInAccountException)
                {
                    StackSaving.IsVisible = false;
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.EmployeeTemplate_LastManagerInAccount, AppResources.Alert_Ok);
                }
                catch (Exception ex)
                {
                    StackSaving.IsVisible = false;
                    StackSavingBottom.IsVisible = false;
                    // Any other exception shows its own message to the user.
                    await DisplayAlert(AppResources.Alert_Warning, ex.Message, AppResources.Alert_Ok);
                }
                // Runs only when the switch differs from its starting state and the save
                // succeeded. Its return value replaces result, so a failed add or remove also
                // skips the success path.
                if (SwitchReceiveEmail.IsToggled != _emailNotificationActivated)
                {
                    if (result)
                    {
                        if (SwitchReceiveEmail.IsToggled)
                        {
                            result = await gv.GetUsersBL().AddEmailNotificationOnTimeRecordAsync(_userId);
                        }
                        else
                        {
                            result = await gv.GetUsersBL().RemoveEmailNotificationOnTimeRecordAsync(_userId);
                        }
                    }
                }
                if (result)
                {
                    try
                    {
                        // Subscribers are told first, then Add shows the instructions alert.
                        EmployeeModifiedEvent?.Invoke(this, EventArgs.Empty);
                        if (_operationType == EEmployeeOperationType.Add)
                        {
                            await DisplayAlert(AppResources.EmployeeTemplate_InstructionEmployeeAddedTitle, AppResources.EmployeeTemplate_InstructionEmployeeAdded, AppResources.Alert_Ok);
                        }
                        // When users edit themselves, the changed fields are copied into _user and
                        // pushed to the global session data.
                        if (_operationType == EEmployeeOperationType.Update && _userId == gv.LoggedUser.Id)
                        {
                            _user.Email = email;
                            _user.Role = role;
                            _user.Name = userName;
                            _user.RequestLocationOnTimeRecord = SwitchRequestLocation.IsToggled;
                            _user.Pin = pin;
                            _user.RequestPhotoOnTimeRecord = SwitchRequestPhoto.IsToggled;
                            gv.RefreshUserData(_user);
                        }
                        await Navigation.PopAsync();
                    }
                    catch (AnnualScheduleNotAssignedException)
                    {
                        // Thrown by any call in this block; if it comes before PopAsync, the page
                        // stays open with the alert.
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.EmployeeTemplate_AnnualScheduleNotAssignedError, AppResources.Alert_Ok);
                    }
                }
                // The saving indicators are hidden on every path through the save branch, whether
                // it succeeded or failed.
                StackSaving.IsVisible = false;
                StackSavingBottom.IsVisible = false;

            }
            _isSavingEmployee = false;
        }



        private void _employeeSelectionPage_EmployeesSelectedEvent(object sender, EventArgs e)
        {
            // Copies the selection when the selection page raises its event; null means no
            // selection page has been opened.
            if (_employeeSelectionPage != null)
            {
                _selectedUsers = _employeeSelectionPage.GetSelected();
            }
        }

        private async void HandleSelectEmployees_Clicked(object sender, EventArgs e)
        {
            // A new selection page is created on each click, preselected with the current ids and
            // subscribed so its result comes back here.
            _employeeSelectionPage = new EmployeeSelectionPage(_selectedUsers);
            _employeeSelectionPage.EmployeesSelectedEvent += _employeeSelectionPage_EmployeesSelectedEvent;
            await Navigation.PushAsync(_employeeSelectionPage, true);
        }

        private async void BtnSetNewPassword_Clicked(object sender, EventArgs e)
        {
        }
        private async void BtnDeleteEmployee_Clicked(object sender, EventArgs e)
        {
            // Runs only after confirmation. It swaps the button for a spinner while the delete is
            // pending, then restores the button.
            if (await DisplayAlert(AppResources.Alert_Warning, AppResources.EmployeeTemplate_AllInformationWillBeDeleted, AppResources.Proceed, AppResources.Cancel))
            {
                GlobalVariables gv = GlobalVariables.Instance;
                ActivityDeleteAccount.IsVisible = true;
                BtnDeleteEmployee.IsVisible = false;
                bool employeeDeleted = await gv.GetProvisioningBL().DeleteUserAsync(_userId);
                ActivityDeleteAccount.IsVisible = false;
                BtnDeleteEmployee.IsVisible = true;
                // On success, subscribers are notified and the user is informed. Two pages are
                // then popped, leaving both this page and the one beneath it.
                if (employeeDeleted)
                {
                    if (EmployeeDeletedEvent != null)
                    {
                        EmployeeDeletedEvent.Invoke(this, EventArgs.Empty);
                    }
                    await DisplayAlert(AppResources.Alert_Informative, AppResources.EmployeeTemplate_EmployeeDeleted, AppResources.Alert_Ok);
                    Navigation.PopAsync();
                    Navigation.PopAsync();
                }
                else
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.EmployeeTemplate_CannotDeleteEmployee, AppResources.Alert_Ok);
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Logs a screen view each time the page appears, not only the first time.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("EmployeeTemplatePage", "root");
        }

        async System.Threading.Tasks.Task ShowPremiumInfo()
        {
            // Shows the premium warning modally; its GotoPremiumEvent opens the premium info page
            // on this page's stack.
            PremiumWarningDialogPage premiumWarningDialog = new PremiumWarningDialogPage();

            Navigation.PushModalAsync(premiumWarningDialog);
            premiumWarningDialog.GotoPremiumEvent += PremiumWarningDialog_GotoPremiumEvent;

        }
        void ShowPremiumPage()
        {
            // Pushes the premium info page onto this page's navigation stack.
            PremiumInfoPage premiumPage = new PremiumInfoPage(true);
            Navigation.PushAsync(premiumPage);
        }
        private void PremiumWarningDialog_GotoPremiumEvent(object sender, EventArgs e)
        {
            ShowPremiumPage();
        }

        private async void HandlePremiumPhoto_Clicked(object sender, EventArgs e)
        {
            // The premium buttons log the same events as the switch handlers and open the same
            // dialog.
            GlobalVariables.Instance.FirebaseAnalytics.LogEvent("premium_photo", new Analytics.FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _licence).Params, "EmployeeTemplatePage", "root");
            ShowPremiumInfo();
        }

        private async void HandlePremiumEmail_Clicked(object sender, EventArgs e)
        {
            GlobalVariables.Instance.FirebaseAnalytics.LogEvent("premium_notification", new Analytics.FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _licence).Params, "EmployeeTemplatePage", "root");
            ShowPremiumInfo();
        }
    }
}
