/*
 * Backs a page that creates, edits and deletes one holidays policy: a name, a holidays type, total
 * days per year, a validity day, month and year, and lists of approver and assigned user ids. On
 * first appearance it fills the picker sources and loads all users. When HolidaysPolicyId is set,
 * it loads that policy into the bound fields; otherwise it shows the save-and-continue controls
 * for entering several policies in a row. Saving runs CheckData for local rules, copies the fields
 * into holidaysPolicy, asks HolidaysBL to check affected users, then adds or updates. User lists
 * are picked on a separate select-users page whose answer comes back through MessagingCenter into
 * approversTemp and assignedUsersTemp, and the command handlers hold CanExecute false while they
 * work.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.MessageService;
using RalleLia.Resources;
using RalleLia.Views;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    /// <summary>
    /// The view must assign Navigation, NameFocus and ShowDeleteToolbar before OnAppearingCommand
    /// runs, because they are invoked directly as delegates and objects.
    /// </summary>
    public class HolidaysPoliciesViewModel : BaseViewModel
    {
        /// <summary>
        /// The three services come from optional constructor parameters and are used without
        /// checks, so the caller must supply them.
        /// </summary>
        private MessagingService messagingService;
        private UsersBL usersBL;
        private HolidaysBL holidaysBL;
        /// <summary>
        /// Makes the OnAppearing load run once per instance; it is set back to true when loading
        /// fails so the next appearance tries again.
        /// </summary>
        private bool firstTime = true;
        /// <summary>
        /// Set to true after save-and-continue has added a policy.
        /// </summary>
        private bool somethingSaved = false;
        private bool canExecute = true;
        /// <summary>
        /// All users from UsersBL, loaded on first appearance; it turns user ids into names for the
        /// entry texts and for the messages in CheckDataBeforeInsertEdit, and stays null until
        /// LoadUsers completes.
        /// </summary>
        private List<User> users;
        /// <summary>
        /// Working list of approver ids, filled from the loaded policy or from the select-users
        /// page and written into the policy on save; CheckData requires it to be non-empty.
        /// </summary>
        private List<long> approversTemp;
        /// <summary>
        /// Working list of assigned user ids, filled the same way as approversTemp and written into
        /// the policy on save.
        /// </summary>
        private List<long> assignedUsersTemp;
        /// <summary>
        /// The policy being edited: set by LoadHolidaysPolicy, created on demand by save, replaced
        /// by save-and-continue and set back to null after it. Whether it is null changes
        /// CheckData's duplicate-name rule, and its Id decides add versus update.
        /// </summary>
        private HolidaysPolicy holidaysPolicy;

        public INavigation Navigation { get; set; }
        /// <summary>
        /// Supplied by the view to focus the name entry; called on first load and after each
        /// save-and-continue.
        /// </summary>
        public Action NameFocus { get; set; }
        /// <summary>
        /// Existing policies used for CheckData's duplicate-name test; each policy added by
        /// save-and-continue is appended here, and an empty collection is created on first
        /// appearance if none was supplied.
        /// </summary>
        public ObservableCollection<HolidaysPolicy> HolidaysPolicies { get; set; }
        /// <summary>
        /// Set before the page appears to open an existing policy; null means a new policy. Delete
        /// casts it to long, so it must hold a value when delete runs.
        /// </summary>
        public long? HolidaysPolicyId { get; set; }
        /// <summary>
        /// Supplied by the view; called when an existing policy is opened so it can be deleted.
        /// </summary>
        public Action ShowDeleteToolbar { get; set; }

        /// <summary>
        /// Shared busy flag: the can-execute delegate of every command except OnDisappearingCommand
        /// returns this value.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);

                // ChangeCanExecute makes bound controls re-read the predicate; without these calls
                // buttons would keep their previous enabled state after the flag changes.
                OnAppearingCommand.ChangeCanExecute();
                SaveCommand.ChangeCanExecute();
                DeleteCommand.ChangeCanExecute();
                SaveAndContinueCommand.ChangeCanExecute();
                ApproversCommand.ChangeCanExecute();
                AssignedUsersCommand.ChangeCanExecute();
            }
        }

        private ObservableCollection<string> pickerHolidaysTypeItemsSource;
        public ObservableCollection<string> PickerHolidaysTypeItemsSource
        {
            get { return pickerHolidaysTypeItemsSource; }
            set { SetProperty(ref pickerHolidaysTypeItemsSource, value); }
        }

        /// <summary>
        /// Index into the two types in the order LoadHolidaysTypes adds them; -1 means nothing
        /// chosen. It is saved as HolidaysTypeId and loaded back unchanged, so list position and
        /// stored id are the same number.
        /// </summary>
        private int pickerHolidaysTypeSelectedIndex = -1;
        public int PickerHolidaysTypeSelectedIndex
        {
            get { return pickerHolidaysTypeSelectedIndex; }
            set { SetProperty(ref pickerHolidaysTypeSelectedIndex, value); }
        }

        private ObservableCollection<string> pickerHolidaysValidityDayItemsSource;
        public ObservableCollection<string> PickerHolidaysValidityDayItemsSource
        {
            get { return pickerHolidaysValidityDayItemsSource; }
            set { SetProperty(ref pickerHolidaysValidityDayItemsSource, value); }
        }

        /// <summary>
        /// Index 0..30 into the day list, so the day is index + 1 (index 14 is day 15); -1 means
        /// nothing chosen.
        /// </summary>
        private int pickerHolidaysValidityDaySelectedIndex = -1;
        public int PickerHolidaysValidityDaySelectedIndex
        {
            get { return pickerHolidaysValidityDaySelectedIndex; }
            set { SetProperty(ref pickerHolidaysValidityDaySelectedIndex, value); }
        }

        private ObservableCollection<string> pickerHolidaysValidityMonthItemsSource;
        public ObservableCollection<string> PickerHolidaysValidityMonthItemsSource
        {
            get { return pickerHolidaysValidityMonthItemsSource; }
            set { SetProperty(ref pickerHolidaysValidityMonthItemsSource, value); }
        }

        /// <summary>
        /// Index 0..11 into the month list in January-to-December order; -1 means nothing chosen.
        /// </summary>
        private int pickerHolidaysValidityMonthSelectedIndex = -1;
        public int PickerHolidaysValidityMonthSelectedIndex
        {
            get { return pickerHolidaysValidityMonthSelectedIndex; }
            set { SetProperty(ref pickerHolidaysValidityMonthSelectedIndex, value); }
        }

        private ObservableCollection<string> pickerHolidaysValidityYearItemsSource;
        public ObservableCollection<string> PickerHolidaysValidityYearItemsSource
        {
            get { return pickerHolidaysValidityYearItemsSource; }
            set { SetProperty(ref pickerHolidaysValidityYearItemsSource, value); }
        }

        /// <summary>
        /// 0 is the current year and 1 the next year, matching the order in LoadYearsType; -1 means
        /// nothing chosen.
        /// </summary>
        private int pickerHolidaysValidityYearSelectedIndex = -1;
        public int PickerHolidaysValidityYearSelectedIndex
        {
            get { return pickerHolidaysValidityYearSelectedIndex; }
            set { SetProperty(ref pickerHolidaysValidityYearSelectedIndex, value); }
        }

        private string entryNameText;
        public string EntryNameText
        {
            get { return entryNameText; }
            set { SetProperty(ref entryNameText, value); }
        }

        /// <summary>
        /// Held as text and parsed with int.Parse in CheckData and on save; CheckData rejects empty
        /// text, the exact text "0" and values above 365.
        /// </summary>
        private string entryTotalDaysPerYearText;
        public string EntryTotalDaysPerYearText
        {
            get { return entryTotalDaysPerYearText; }
            set { SetProperty(ref entryTotalDaysPerYearText, value); }
        }

        /// <summary>
        /// Comma-separated names of the chosen approvers, built by GetUsersNames; CheckData also
        /// requires it to be non-empty.
        /// </summary>
        private string entryApproversText;
        public string EntryApproversText
        {
            get { return entryApproversText; }
            set { SetProperty(ref entryApproversText, value); }
        }


        /// <summary>
        /// Comma-separated names of the assigned users, or the no-users text from GetUsersNames.
        /// </summary>
        private string entryAssignedUsersText;
        public string EntryAssignedUsersText
        {
            get { return entryAssignedUsersText; }
            set { SetProperty(ref entryAssignedUsersText, value); }
        }

        /// <summary>
        /// False when an existing policy is opened, so its type cannot be changed on this page;
        /// true for a new policy.
        /// </summary>
        private bool pickerHolidaysTypeIsEnabled;
        public bool PickerHolidaysTypeIsEnabled
        {
            get { return pickerHolidaysTypeIsEnabled; }
            set { SetProperty(ref pickerHolidaysTypeIsEnabled, value); }
        }

        /// <summary>
        /// Shown only for new policies; set together with LabelSaveAndContinueIsVisible by
        /// ChangeSaveAndContinueElementsVisibility.
        /// </summary>
        private bool btnSaveAndContinueIsVisible;
        public bool BtnSaveAndContinueIsVisible
        {
            get { return btnSaveAndContinueIsVisible; }
            set { SetProperty(ref btnSaveAndContinueIsVisible, value); }
        }


        private bool labelSaveAndContinueIsVisible;
        public bool LabelSaveAndContinueIsVisible
        {
            get { return labelSaveAndContinueIsVisible; }
            set { SetProperty(ref labelSaveAndContinueIsVisible, value); }
        }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command SaveCommand { get; }
        public Command DeleteCommand { get; }
        public Command SaveAndContinueCommand { get; }
        public Command ApproversCommand { get; }
        public Command AssignedUsersCommand { get; }

        /// <summary>
        /// Each command except OnDisappearingCommand is created with CanExecute as its predicate;
        /// each handler catches its own exceptions and shows them.
        /// </summary>
        public HolidaysPoliciesViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null,
                                        HolidaysBL _holidaysBL = null)
        {
            //Init variables
            messagingService = _messagingService;
            usersBL = _usersBL;
            holidaysBL = _holidaysBL;

            //Load Page Texts
            Title = AppResources.HolidaysPoliciesPage_Title;

            //Load Command
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            ApproversCommand = new Command(async () => await ExecuteApproversCommand(), () => CanExecute);
            AssignedUsersCommand = new Command(async () => await ExecuteAssignedUsersCommand(), () => CanExecute);
            SaveCommand = new Command(async () => await ExecuteSaveCommand(), () => CanExecute);
            DeleteCommand = new Command(async () => await ExecuteDeleteCommand(), () => CanExecute);
            SaveAndContinueCommand = new Command(async () => await ExecuteSaveAndContinueCommand(), () => CanExecute);
        }

        private async Task ExecuteOnAppearingCommand()
        {
            // Only the first appearance loads, so later appearances leave the fields as edited.
            if (firstTime == false)
            {
                return;
            }

            // Cleared before the awaits so another appearance during loading does not start a
            // second load; both catch blocks set it back on failure.
            firstTime = false;

            try
            {
                CanExecute = false;

                NameFocus();

                if (HolidaysPolicies == null)
                {
                    HolidaysPolicies = new ObservableCollection<HolidaysPolicy>();
                }

                // Picker sources are filled before the policy loads, so the indexes set in
                // LoadHolidaysPolicy point into filled lists.
                LoadHolidaysTypes();
                LoadDaysAndMonths();
                LoadYearsType();

                // Users must load before the policy, because LoadHolidaysPolicy turns approver and
                // assigned ids into names using this list.
                await LoadUsers();

                if (HolidaysPolicyId != null)
                {
                    // Edit mode: hides save-and-continue and shows the delete toolbar.
                    ChangeSaveAndContinueElementsVisibility(false);

                    await LoadHolidaysPolicy((long)HolidaysPolicyId);

                    PickerHolidaysTypeIsEnabled = false;
                }
                else
                {
                    ChangeSaveAndContinueElementsVisibility(true);

                    PickerHolidaysTypeIsEnabled = true;
                }
            }
            catch (RentariaException ex)
            {
                // Reset so the next appearance retries the whole load.
                firstTime = true;

                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                firstTime = true;

                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        private void ExecuteOnDisappearingCommand()
        {

        }

        /// <summary>
        /// Adds a new policy or updates the loaded one, then pops the page. On any exception the
        /// page stays open: a RentariaException is shown as a message, anything else as a warning.
        /// </summary>
        private async Task ExecuteSaveCommand()
        {
            try
            {
                CanExecute = false;

                // The loading dialog is disposed when the using block ends, including when an
                // exception leaves it.
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Runs before the fields are copied, so a rejected save leaves holidaysPolicy
                    // unchanged, and int.Parse below only sees text CheckData has already parsed.
                    CheckData();

                    // Null when the page opened without an id or the id's policy was not found;
                    // such a policy goes down the add branch below when its Id is 0.
                    if (holidaysPolicy == null)
                    {
                        holidaysPolicy = new HolidaysPolicy();
                    }
                    holidaysPolicy.Name = EntryNameText;
                    holidaysPolicy.HolidaysTypeId = PickerHolidaysTypeSelectedIndex;
                    holidaysPolicy.TotalDaysPerYear = int.Parse(EntryTotalDaysPerYearText);
                    holidaysPolicy.MaxMonthValid = PickerHolidaysValidityMonthSelectedIndex + 1; //+1 so January is 1 etc...;
                    holidaysPolicy.MaxDayValid = PickerHolidaysValidityDaySelectedIndex + 1; //+1 so first day is 1 etc...;
                    // Index 0 is the current-year entry, so any other choice stores false.
                    holidaysPolicy.MaxValidDateIsCurrentYear = PickerHolidaysValidityYearSelectedIndex == 0;
                    // The temp lists are assigned by reference, so the policy and the fields share
                    // the same list objects.
                    holidaysPolicy.Approvers = approversTemp;
                    holidaysPolicy.AssignedUsers = assignedUsersTemp;

                    // Asks HolidaysBL whether existing users conflict with the new values; it
                    // throws with their names when they do, which stops the save before anything
                    // is stored.
                    await CheckDataBeforeInsertEdit();

                    // Id 0 marks a policy that has not been stored yet.
                    if (holidaysPolicy.Id == 0)
                    {
                        await holidaysBL.AddPolicyAsync(holidaysPolicy);
                    }
                    else
                    {
                        await holidaysBL.UpdatePolicyAsync(holidaysPolicy);
                    }

                    // The page is left only after the add or update has succeeded.
                    await Navigation.PopAsync();
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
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
        /// Adds a new policy, keeps the page open and clears the form for the next entry. The added
        /// policy joins HolidaysPolicies, so CheckData rejects its name on the next entry.
        /// </summary>
        private async Task ExecuteSaveAndContinueCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    CheckData();

                    // A fresh object every time, so this path never updates an existing policy.
                    holidaysPolicy = new HolidaysPolicy
                    {
                        Name = EntryNameText,
                        HolidaysTypeId = PickerHolidaysTypeSelectedIndex,
                        TotalDaysPerYear = int.Parse(EntryTotalDaysPerYearText),
                        MaxMonthValid = PickerHolidaysValidityMonthSelectedIndex + 1, //+1 so January is 1 etc...
                        MaxDayValid = PickerHolidaysValidityDaySelectedIndex + 1, //+1 so first day is 1 etc...
                        MaxValidDateIsCurrentYear = PickerHolidaysValidityYearSelectedIndex == 0,
                        Approvers = approversTemp,
                        AssignedUsers = assignedUsersTemp
                    };

                    await CheckDataBeforeInsertEdit();

                    await holidaysBL.AddPolicyAsync(holidaysPolicy);
                    HolidaysPolicies.Add(holidaysPolicy);
                    // Back to null so the next save on this page builds a new policy and CheckData
                    // applies the new-policy duplicate rule.
                    holidaysPolicy = null;

                    // Clears the form; -1 puts every picker back to nothing chosen, which
                    // CheckData rejects until a new choice is made.
                    EntryNameText = "";
                    EntryTotalDaysPerYearText = "";
                    PickerHolidaysTypeSelectedIndex = -1;
                    PickerHolidaysValidityDaySelectedIndex = -1;
                    PickerHolidaysValidityMonthSelectedIndex = -1;
                    PickerHolidaysValidityYearSelectedIndex = -1;
                    EntryApproversText = "";
                    EntryAssignedUsersText = "";
                    // The assigned ids are cleared along with their display text.
                    assignedUsersTemp = null;

                    NameFocus();

                    somethingSaved = true;

                    await messagingService.ShowInfoAsync(AppResources.HolidaysPoliciesPage_SaveSuccessfully);
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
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
        /// Opens the select-users page for approvers and waits for its answer under the message
        /// "HolidaysPolicies_UpdateApprovers", sent by HolidaysPoliciesSelectUsersViewModel with
        /// the selected ids.
        /// </summary>
        private async Task ExecuteApproversCommand()
        {
            try
            {
                CanExecute = false;

                // Unsubscribing first leaves a single subscription however often the command runs;
                // UpdateApprovers unsubscribes again after the first answer.
                MessagingCenter.Unsubscribe<HolidaysPoliciesSelectUsersViewModel, List<long>>(this, "HolidaysPolicies_UpdateApprovers");
                MessagingCenter.Subscribe<HolidaysPoliciesSelectUsersViewModel, List<long>>(this, "HolidaysPolicies_UpdateApprovers", async (obj, selectedUsers) =>
                {
                    await UpdateApprovers(selectedUsers);
                });

                // The same view serves both lists; this command passes "Approver" and the
                // assigned-users command passes "Assigned", with holidaysPolicy null for a new
                // policy.
                HolidaysPoliciesSelectUsersView view = new HolidaysPoliciesSelectUsersView(approversTemp, "Approver", holidaysPolicy);
                // CanExecute returns to true once the push completes, not when the pushed page
                // closes.
                await Navigation.PushAsync(view);
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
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
        /// Same flow as ExecuteApproversCommand for assigned users, with its own message name and
        /// UpdateAssignedUsers as the callback.
        /// </summary>
        private async Task ExecuteAssignedUsersCommand()
        {
            try
            {
                CanExecute = false;

                MessagingCenter.Unsubscribe<HolidaysPoliciesSelectUsersViewModel, List<long>>(this, "HolidaysPolicies_UpdateAssignedUsers");
                MessagingCenter.Subscribe<HolidaysPoliciesSelectUsersViewModel, List<long>>(this, "HolidaysPolicies_UpdateAssignedUsers", async (obj, selectedUsers) =>
                {
                    await UpdateAssignedUsers(selectedUsers);
                });

                HolidaysPoliciesSelectUsersView view = new HolidaysPoliciesSelectUsersView(assignedUsersTemp, "Assigned", holidaysPolicy);
                await Navigation.PushAsync(view);
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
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
        /// Asks for confirmation, then deletes the policy with HolidaysPolicyId and pops the page;
        /// cancelling the dialog changes nothing.
        /// </summary>
        private async Task ExecuteDeleteCommand()
        {
            try
            {
                CanExecute = false;

                if (await UserDialogs.Instance.ConfirmAsync(AppResources.HolidaysPoliciesPage_AllInformationWillBeDeleted, AppResources.Alert_Warning, AppResources.Proceed, AppResources.Cancel))
                {
                    using (UserDialogs.Instance.Loading(AppResources.Loading))
                    {
                        await holidaysBL.DeletePolicyAsync((long)HolidaysPolicyId);

                        await Navigation.PopAsync();
                    }
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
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
        /// Index 0 is WorkingDay and 1 is CalendarDay; PickerHolidaysTypeSelectedIndex and the
        /// stored HolidaysTypeId rely on this order.
        /// </summary>
        private void LoadHolidaysTypes()
        {
            try
            {
                PickerHolidaysTypeItemsSource = new ObservableCollection<string>();

                PickerHolidaysTypeItemsSource.Add(EHolidaysType.WorkingDay.ToFriendlyString());
                PickerHolidaysTypeItemsSource.Add(EHolidaysType.CalendarDay.ToFriendlyString());
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void LoadDaysAndMonths()
        {
            try
            {
                PickerHolidaysValidityDayItemsSource = new ObservableCollection<string>();
                // Days 1 to 31 as text, so list index i holds day i + 1; days past a month's end
                // are rejected later in CheckData.
                for (int i = 1; i < 32; i++)
                {
                    PickerHolidaysValidityDayItemsSource.Add(i.ToString());
                }

                PickerHolidaysValidityMonthItemsSource = new ObservableCollection<string>();
                // Calendar order makes index + 1 the month number used by MaxMonthValid and
                // DateTime.DaysInMonth.
                PickerHolidaysValidityMonthItemsSource.Add(EMonths.JANUARY.ToFriendlyString());
                PickerHolidaysValidityMonthItemsSource.Add(EMonths.FEBRUARY.ToFriendlyString());
                PickerHolidaysValidityMonthItemsSource.Add(EMonths.MARCH.ToFriendlyString());
                PickerHolidaysValidityMonthItemsSource.Add(EMonths.APRIL.ToFriendlyString());
                PickerHolidaysValidityMonthItemsSource.Add(EMonths.MAY.ToFriendlyString());
                PickerHolidaysValidityMonthItemsSource.Add(EMonths.JUNE.ToFriendlyString());
                PickerHolidaysValidityMonthItemsSource.Add(EMonths.JULY.ToFriendlyString());
                PickerHolidaysValidityMonthItemsSource.Add(EMonths.AUGUST.ToFriendlyString());
                PickerHolidaysValidityMonthItemsSource.Add(EMonths.SEPTEMBER.ToFriendlyString());
                PickerHolidaysValidityMonthItemsSource.Add(EMonths.OCTOBER.ToFriendlyString());
                PickerHolidaysValidityMonthItemsSource.Add(EMonths.NOVEMBER.ToFriendlyString());
                PickerHolidaysValidityMonthItemsSource.Add(EMonths.DECEMBER.ToFriendlyString());
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void LoadYearsType()
        {
            try
            {
                PickerHolidaysValidityYearItemsSource = new ObservableCollection<string>();

                // Current year first: index 0 maps to MaxValidDateIsCurrentYear true, index 1 to
                // false.
                PickerHolidaysValidityYearItemsSource.Add(AppResources.CurrentYear);
                PickerHolidaysValidityYearItemsSource.Add(AppResources.NextYear);
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Stores every user in users; exceptions pass up to ExecuteOnAppearingCommand, which shows
        /// them and allows a retry.
        /// </summary>
        private async Task LoadUsers()
        {
            try
            {
                users = await usersBL.GetAllAsync();
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Copies a stored policy into the form and temp lists. If none is found, the fields stay
        /// as they are and holidaysPolicy stays null, so a later save takes the new-policy path.
        /// </summary>
        private async Task LoadHolidaysPolicy(long holidaysPolicyId)
        {
            try
            {
                holidaysPolicy = await holidaysBL.GetPolicyByIdAsync(holidaysPolicyId);

                if (holidaysPolicy != null)
                {
                    EntryNameText = holidaysPolicy.Name;
                    EntryTotalDaysPerYearText = holidaysPolicy.TotalDaysPerYear.ToString();
                    PickerHolidaysTypeSelectedIndex = holidaysPolicy.HolidaysTypeId;
                    // Example: MaxMonthValid 3 selects index 2, which is March.
                    PickerHolidaysValidityMonthSelectedIndex = holidaysPolicy.MaxMonthValid - 1; //-1 so January is 0 not 1;
                    PickerHolidaysValidityDaySelectedIndex = holidaysPolicy.MaxDayValid - 1; //-1 so first day is 0 not 1
                    // true selects index 0 (current year), false selects index 1.
                    PickerHolidaysValidityYearSelectedIndex = holidaysPolicy.MaxValidDateIsCurrentYear ? 0 : 1;
                    EntryApproversText = GetUsersNames(holidaysPolicy.Approvers, "Approvers");
                    // Kept so a save without visiting the select-users page writes the same ids
                    // back.
                    approversTemp = holidaysPolicy.Approvers;
                    EntryAssignedUsersText = GetUsersNames(holidaysPolicy.AssignedUsers, "Users");
                    assignedUsersTemp = holidaysPolicy.AssignedUsers;
                }
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Joins the names of users whose id is in _users, in _users order, separated by ", "; ids
        /// with no loaded user are skipped. For example, ids [7, 3], where user 3 is named X and
        /// user 7 is named Y, give "Y, X". With no match or no loaded users, it returns the
        /// no-approvers text for userType "Approvers" and the no-users text for any other value.
        /// </summary>
        private string GetUsersNames(List<long> _users, string userType)
        {
            try
            {
                string userNames = "";

                if (users != null)
                {
                    foreach (long item in _users)
                    {
                        var listUser = users.FirstOrDefault(f => f.Id == item);

                        if (listUser != null)
                        {
                            // The first name gets no leading separator.
                            if (userNames == "")
                            {
                                userNames = listUser.Name;
                            }
                            else
                            {
                                userNames = userNames + ", " + listUser.Name;
                            }
                        }
                    }
                }

                if (userNames != "")
                {
                    return userNames;
                }

                if (userType == "Approvers")
                {
                    return AppResources.HolidaysPoliciesPage_NoApproversSelected;
                }

                return AppResources.HolidaysPoliciesPage_NoUsersSelected;
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Shows or hides both save-and-continue controls; hiding them also asks the view to show
        /// the delete toolbar, since only an opened existing policy hides them.
        /// </summary>
        private void ChangeSaveAndContinueElementsVisibility(bool isVisible)
        {
            try
            {
                BtnSaveAndContinueIsVisible = isVisible;
                LabelSaveAndContinueIsVisible = isVisible;

                if (isVisible == false)
                {
                    ShowDeleteToolbar();
                }
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// MessagingCenter callback for approvers: unsubscribes at once so only one answer is
        /// handled, then shows the names and keeps the ids for saving. Errors are shown here
        /// because no command handler surrounds this call.
        /// </summary>
        private async Task UpdateApprovers(List<long> selectedUsers)
        {
            try
            {
                CanExecute = false;

                MessagingCenter.Unsubscribe<HolidaysPoliciesSelectUsersViewModel, List<long>>(this, "HolidaysPolicies_UpdateApprovers");

                EntryApproversText = GetUsersNames(selectedUsers, "Approvers");
                approversTemp = selectedUsers;
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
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
        /// MessagingCenter callback for assigned users, mirroring UpdateApprovers with the "Users"
        /// fallback text.
        /// </summary>
        private async Task UpdateAssignedUsers(List<long> selectedUsers)
        {
            try
            {
                CanExecute = false;

                MessagingCenter.Unsubscribe<HolidaysPoliciesSelectUsersViewModel, List<long>>(this, "HolidaysPolicies_UpdateAssignedUsers");

                EntryAssignedUsersText = GetUsersNames(selectedUsers, "Users");
                assignedUsersTemp = selectedUsers;
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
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
        /// Local checks in a fixed order that throw a RentariaException warning at the first
        /// failure, so the user sees one problem at a time: name, duplicate name, total days, each
        /// picker, approvers, then day against month. Duplicates are looked up only in the
        /// in-memory HolidaysPolicies.
        /// </summary>
        private void CheckData()
        {
            try
            {
                if (string.IsNullOrEmpty(EntryNameText))
                {
                    throw new RentariaException(AppResources.HolidaysPoliciesPage_EnterPolicyName, EMessageType.Warning);
                }

                // Editing: a clash counts only when the name was changed and another policy in
                // HolidaysPolicies already has the new name; keeping the policy's own name passes.
                if (holidaysPolicy != null && holidaysPolicy.Name != EntryNameText && HolidaysPolicies.FirstOrDefault(f => f.Name == EntryNameText) != null)
                {
                    throw new RentariaException(AppResources.HolidaysPoliciesPage_EnterPolicyNameDuplicate, EMessageType.Warning);
                }

                // New policy: any policy in HolidaysPolicies with the same name is a clash.
                if (holidaysPolicy == null && HolidaysPolicies.FirstOrDefault(f => f.Name == EntryNameText) != null)
                {
                    throw new RentariaException(AppResources.HolidaysPoliciesPage_EnterPolicyNameDuplicate, EMessageType.Warning);
                }

                // Only the exact text "0" is caught here; text that is not a whole number makes
                // int.Parse below throw, which the calling command shows as a general warning.
                if (string.IsNullOrEmpty(EntryTotalDaysPerYearText) || EntryTotalDaysPerYearText == "0")
                {
                    throw new RentariaException(AppResources.HolidaysPoliciesPage_EnterTotalDaysPerYear, EMessageType.Warning);
                }

                // "365" passes and "366" is rejected.
                if (int.Parse(EntryTotalDaysPerYearText) > 365)
                {
                    throw new RentariaException(AppResources.HolidaysPoliciesPage_EnterTotalDaysPerYearGreaterThan, EMessageType.Warning);
                }

                if (PickerHolidaysTypeSelectedIndex == -1)
                {
                    throw new RentariaException(AppResources.HolidaysPoliciesPage_PickerHolidaysType, EMessageType.Warning);
                }

                if (PickerHolidaysValidityDaySelectedIndex == -1)
                {
                    throw new RentariaException(AppResources.HolidaysPoliciesPage_PickerHolidaysValidityDay, EMessageType.Warning);
                }

                if (PickerHolidaysValidityMonthSelectedIndex == -1)
                {
                    throw new RentariaException(AppResources.HolidaysPoliciesPage_PickerHolidaysValidityMonth, EMessageType.Warning);
                }

                if (PickerHolidaysValidityYearSelectedIndex == -1)
                {
                    throw new RentariaException(AppResources.HolidaysPoliciesPage_PickerHolidaysValidityYear, EMessageType.Warning);
                }

                // Both the display text and the id list must be non-empty; GetUsersNames returns a
                // fallback text even when nothing matches, so the id count is what rules out an
                // empty choice.
                if (EntryApproversText == "" || EntryApproversText == null || approversTemp == null || approversTemp.Count == 0)
                {
                    throw new RentariaException(AppResources.HolidaysPoliciesPage_WithoutApprovers, EMessageType.Warning);
                }

                // True at this point, because the -1 cases have already thrown above.
                if (PickerHolidaysValidityDaySelectedIndex != -1 && PickerHolidaysValidityMonthSelectedIndex != -1)
                {
                    bool isValid = true;

                    int day = PickerHolidaysValidityDaySelectedIndex + 1;
                    int month = PickerHolidaysValidityMonthSelectedIndex + 1;

                    // February allows at most day 28 in every year, so 29 February is rejected
                    // even in a leap year.
                    if (month == 2)
                    {
                        if (day > 28)
                        {
                            isValid = false;
                        }
                    }
                    else
                    {
                        // For months other than February the year does not change the day count;
                        // for example, day 31 with month 4 (April, 30 days) is rejected.
                        int daysInMonth = DateTime.DaysInMonth(DateTime.Now.Year, month);
                        if (day > daysInMonth)
                        {
                            isValid = false;
                        }
                    }

                    if (!isValid)
                    {
                        throw new RentariaException(AppResources.HolidaysPoliciesPage_PickerHolidaysValidityDayAndMonth, EMessageType.Warning);
                    }
                }
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Asks HolidaysBL to check holidaysPolicy against existing data. When the result is false,
        /// the message comes from the first non-empty list in this order: users exceeding max days,
        /// users whose holiday type would change, and users with requests past the max date; later
        /// lists are not reported. Ids become names through users, and if none match, the message
        /// stays empty and nothing is thrown.
        /// </summary>
        private async Task CheckDataBeforeInsertEdit()
        {
            try
            {
                string message = "";

                // holidaysPolicy must already hold the new values, which is why both save paths
                // fill it before calling this method.
                var checkData = await holidaysBL.GetHolidaysPolicyCheckBeforeInsertUpdateAsync(holidaysPolicy);
                if (!checkData.Result)
                {
                    if (checkData.UserIdsExceedMaxDays.Count > 0)
                    {
                        foreach (var userId in checkData.UserIdsExceedMaxDays)
                        {
                            User user = users.FirstOrDefault(f => f.Id == userId);
                            if (user != null)
                            {
                                if (message == "")
                                {
                                    // A heading and a line break come before the first name;
                                    // further names follow with ", ".
                                    message = AppResources.HolidaysPoliciesPage_UserIdsExceedMaxDays + Environment.NewLine;
                                    message += user.Name;
                                }
                                else
                                {
                                    message = message + ", " + user.Name;
                                }
                            }
                        }
                    }
                    else if (checkData.UserIdsHolidayTypeChanges.Count > 0)
                    {
                        foreach (var userId in checkData.UserIdsHolidayTypeChanges)
                        {
                            User user = users.FirstOrDefault(f => f.Id == userId);
                            if (user != null)
                            {
                                if (message == "")
                                {
                                    message = AppResources.HolidaysPoliciesPage_UserIdsHolidayTypeChanges + Environment.NewLine;
                                    message += user.Name;
                                }
                                else
                                {
                                    message = message + ", " + user.Name;
                                }
                            }
                        }
                    }
                    else if (checkData.UserIdsRequestExceedMaxDate.Count > 0)
                    {
                        foreach (var userId in checkData.UserIdsRequestExceedMaxDate)
                        {
                            User user = users.FirstOrDefault(f => f.Id == userId);
                            if (user != null)
                            {
                                if (message == "")
                                {
                                    message = AppResources.HolidaysPoliciesPage_UserIdsRequestExceedMaxDate + Environment.NewLine;
                                    message += user.Name;
                                }
                                else
                                {
                                    message = message + ", " + user.Name;
                                }
                            }
                        }
                    }
                }

                if (message != "")
                {
                    // Throwing stops the caller before AddPolicyAsync or UpdatePolicyAsync runs.
                    throw new RentariaException(message, EMessageType.Warning);
                }
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
