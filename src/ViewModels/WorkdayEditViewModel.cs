/*
 * Drives the page that creates or edits one workday for a user: its start and end times, its
 * pauses and its work intervals (shown as projects). When the page first appears, LoadInfo loads
 * the enabled users and then either the workday (a pending change request if there is one,
 * otherwise the recorded time records) with its intervals, or blank defaults for a new workday. It
 * then takes a deep copy of the working item and sets panels and toolbars by role, ownership,
 * validation state and licence plan. Pauses and projects are edited on child pages: before pushing
 * one, this view model subscribes to a MessagingCenter message, and the update handler
 * unsubscribes and merges the returned item by its item id. Save checks the input, compares the
 * serialized state with the copy and, only if they differ, sends one DTO holding every time record
 * and interval. The CanExecute busy flag is shared by every command handler except the
 * disappearing one.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Styles;
using RalleLia.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    /// <summary>
    /// View model bound to the workday edit page. The page must set Navigation, ShowAcceptToolbar,
    /// ShowDeleteToolbar, IsNew, UserId and WorkdayId before OnAppearingCommand runs, because
    /// LoadInfo reads or invokes all of them.
    /// </summary>
    public class WorkdayEditViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// The constructor defaults all five business-layer services to null. The handlers call
        /// them with no null check, so a working page needs all of them passed in.
        /// </summary>
        private readonly MessagingService messagingService;
        private readonly UsersBL usersBL;
        private readonly TimeRecordsBL timeRecordsBL;
        private readonly MyProjectsBL myProjectsBL;
        private readonly AssistedTimeRecordsBL assistedTimeRecordsBL;

        /// <summary>
        /// Id of the logged-in user, taken in LoadInfo. It is compared with UserId to grant edit
        /// rights and to decide whether to offer unvalidating records.
        /// </summary>
        private long userIdWhoEdit;
        /// <summary>
        /// Reset to false by LoadInfo and set to true by LoadWorkdayAsync when a pending change
        /// request exists. While it is true, only the workday's own user can edit.
        /// </summary>
        private bool pendingRequest;
        /// <summary>
        /// Working model that Save turns into DTOs. Picker values are copied into it by
        /// HavePendingChanges and by the add/edit commands, not when the pickers change.
        /// </summary>
        private WorkdayEditItem workdayItem;
        /// <summary>
        /// Deep copy of workdayItem taken at the end of LoadInfo. HavePendingChanges compares the
        /// JSON of both to decide whether anything needs saving.
        /// </summary>
        private WorkdayEditItem workdayItemCopy;
        /// <summary>
        /// Enabled users from the last load. SelectedUser is mapped back to an id by matching Name
        /// against this list.
        /// </summary>
        private List<User> users;
        /// <summary>
        /// Set by LoadWorkdayAsync when either data source returned the workday. If it stays false,
        /// the page warns and pops.
        /// </summary>
        private bool exist;
        /// <summary>
        /// Running counter that numbers pauses built during loading. Nothing resets it, so a
        /// refresh keeps counting up from the previous ids.
        /// </summary>
        private int pauseItemId;

        #endregion Fields

        #region Variables

        /// <summary>
        /// Raw time records from the last GetByWorkDayAsync call, stored only when no pending
        /// request was found.
        /// </summary>
        private List<TimeRecordExtended> records;
        private bool stackNoteToApproversIsVisible;
        private bool usersPanelIsVisible;

        //Fields---------------------------------

        private ObservableCollection<PauseEditItem> pauseItems;
        /// <summary>
        /// Bound lists for the page. They are replaced with a new collection on every change
        /// instead of being mutated, and set to null when nothing is shown.
        /// </summary>
        private ObservableCollection<ProjectEditItem> projectItems;
        /// <summary>
        /// Backing fields for list selection. Their setters open the matching editor page.
        /// </summary>
        private PauseEditItem selectedPause;
        private ProjectEditItem selectedProject;
        /// <summary>
        /// Height requested for each list, computed as item count times row height. For example, 3
        /// pauses at 60 give 180, so every row shows without the list scrolling.
        /// </summary>
        private long pauseListHeightRequest;
        private long projectListHeightRequest;

        //Panel----------------------------------

        private bool infoValidatePanelIsVisible;

        //Panel----------------------------------
        private bool noEditPanelIsVisible;

        /// <summary>
        /// Starts as the generic no-edit text from the constructor. LoadInfo swaps in the
        /// permission text when the user is neither a manager nor the workday's owner.
        /// </summary>
        private string noEditPanelLabelText;

        //Panel----------------------------------
        private bool premiumInfoIsVisible;

        /// <summary>
        /// Set by the licence check in LoadInfo: a free or missing licence hides the add-work
        /// button and shows the premium-info button instead.
        /// </summary>
        private bool addWorkButtonIsVisible;
        private bool premiumInfoBtnIsVisible;

        /// <summary>
        /// Premium explanation text, chosen by LoadInfo with separate wording for managers and
        /// other roles.
        /// </summary>
        private string textPremiumText;

        //UI fields
        private ObservableCollection<User> userItems;

        /// <summary>
        /// True only for new workdays, so the owner of an existing workday cannot be changed.
        /// </summary>
        private bool pickerUsersIsEnabled;
        private User selectedUser;
        private string editorNoteToApproversText;
        private DateTime pickerStartDateDate;
        private TimeSpan pickerStartTimeTime;
        private bool pickerStartDateIsEnabled;
        /// <summary>
        /// Each picker background is set to light red only when the matching record is validated,
        /// alongside disabling that picker.
        /// </summary>
        private Color pickerStartDateBackgroundColor;

        private bool pickerStartTimeIsEnabled;
        private Color pickerStartTimeBackgroundColor;

        private DateTime pickerEndDateDate;
        private TimeSpan pickerEndTimeTime;
        private bool pickerEndDateIsEnabled;
        private Color pickerEndDateBackgroundColor;

        private bool pickerEndTimeIsEnabled;
        private Color pickerEndTimeBackgroundColor;
        /// <summary>
        /// Enabled and toggled states of the keep-position switches. The toggled values become
        /// KeepGeoLocalization on the start and end records when saving.
        /// </summary>
        private bool switchMaintainPositionStartIsEnabled;
        private bool switchMaintainPositionStartIsToggled;
        private bool switchMaintainPositionEndIsEnabled;
        private bool switchMaintainPositionEndIsToggled;
        /// <summary>
        /// Fixed row heights that the lists' height requests are multiplied by. The constructor
        /// sets 60 for pauses and 100 for projects.
        /// </summary>
        private long pauseListRowHeight;
        private long projectListRowHeight;
        /// <summary>
        /// Visibility of the pause and work sections. LoadInfo hides the work section for free or
        /// missing licences.
        /// </summary>
        private bool stackWorksIsVisible;
        private bool stackPausesIsVisible;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Navigation stack of the hosting page, used to push the child editors and to pop after
        /// saving, deleting or failing to load.
        /// </summary>
        public INavigation Navigation { get; set; }

        /// <summary>
        /// Callbacks into the page that add toolbar items. LoadInfo invokes them without a null
        /// check, so the page must set both.
        /// </summary>
        public Action ShowAcceptToolbar { get; set; }
        public Action ShowDeleteToolbar { get; set; }
        /// <summary>
        /// When true, LoadInfo builds a blank workday for the logged-in user. Otherwise it loads
        /// the workday with WorkdayId.
        /// </summary>
        public bool IsNew { get; set; }
        /// <summary>
        /// Recomputed near the end of LoadInfo. In this class it only decides which panels and
        /// toolbars are shown.
        /// </summary>
        public bool CanEdit { get; set; }
        /// <summary>
        /// Owner of the workday. For a new workday, LoadInfo overwrites it with the logged-in
        /// user's id.
        /// </summary>
        public long UserId { get; set; }
        public long WorkdayId { get; set; }

        /// <summary>
        /// Busy flag shared by every command. The setter re-queries can-execute on the listed
        /// commands so bound buttons grey out while work is running. OnAppearingCommand and
        /// OnDisappearingCommand are not re-queried here.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                AddPauseCommand.ChangeCanExecute();
                AddWorkCommand.ChangeCanExecute();
                DeleteCommand.ChangeCanExecute();
                DeletePauseCommand.ChangeCanExecute();
                EditPauseCommand.ChangeCanExecute();
                TapPauseCommand.ChangeCanExecute();
                DeleteProjectCommand.ChangeCanExecute();
                EditProjectCommand.ChangeCanExecute();
                TapProjectCommand.ChangeCanExecute();
                PremiumInfoCommand.ChangeCanExecute();
                RefreshCommand.ChangeCanExecute();
                SaveCommand.ChangeCanExecute();
            }
        }

        /// <summary>
        /// Shows the note-to-approvers box, which LoadInfo makes visible only for roles other than
        /// manager and team leader.
        /// </summary>
        public bool StackNoteToApproversIsVisible
        {
            get => stackNoteToApproversIsVisible;
            set => SetProperty(ref stackNoteToApproversIsVisible, value);
        }

        /// <summary>
        /// Shows the user picker, which LoadInfo makes visible only for managers and team leaders.
        /// </summary>
        public bool UsersPanelIsVisible
        {
            get => usersPanelIsVisible;
            set => SetProperty(ref usersPanelIsVisible, value);
        }

        public ObservableCollection<PauseEditItem> PauseItems
        {
            get => pauseItems;
            set => SetProperty(ref pauseItems, value);
        }

        public ObservableCollection<ProjectEditItem> ProjectItems
        {
            get => projectItems;
            set => SetProperty(ref projectItems, value);
        }

        /// <summary>
        /// Selecting a row runs ChangePause, which clears the selection in its finally block. That
        /// clearing re-enters this setter with null, and ChangePause then returns at once.
        /// </summary>
        public PauseEditItem SelectedPause
        {
            get => selectedPause;
            set
            {
                SetProperty(ref selectedPause, value);
                ChangePause();
            }
        }

        /// <summary>
        /// Same pattern as SelectedPause: selecting a row opens the project editor, and the
        /// selection is cleared afterwards so the same row can be tapped again.
        /// </summary>
        public ProjectEditItem SelectedProject
        {
            get => selectedProject;
            set
            {
                SetProperty(ref selectedProject, value);
                ChangeProject();
            }
        }

        /// <summary>
        /// Written whenever the pause list is rebuilt or emptied; 0 collapses the list.
        /// </summary>
        public long PauseListHeightRequest
        {
            get { return pauseListHeightRequest; }
            set
            {
                SetProperty(ref pauseListHeightRequest, value);
            }
        }

        public long ProjectListHeightRequest
        {
            get { return projectListHeightRequest; }
            set
            {
                SetProperty(ref projectListHeightRequest, value);
            }
        }

        //Panel
        public bool InfoValidatePanelIsVisible
        {
            get => infoValidatePanelIsVisible;
            set => SetProperty(ref infoValidatePanelIsVisible, value);
        }

        //Panel
        public bool NoEditPanelIsVisible
        {
            get => noEditPanelIsVisible;
            set => SetProperty(ref noEditPanelIsVisible, value);
        }

        /// <summary>
        /// Label shown inside the no-edit panel when CanEdit is false.
        /// </summary>
        public string NoEditPanelLabelText
        {
            get => noEditPanelLabelText;
            set => SetProperty(ref noEditPanelLabelText, value);
        }

        //Panel
        public bool PremiumInfoIsVisible
        {
            get => premiumInfoIsVisible;
            set => SetProperty(ref premiumInfoIsVisible, value);
        }

        /// <summary>
        /// Visibility of the add-work button, false under a free or missing licence.
        /// </summary>
        public bool AddWorkButtonIsVisible
        {
            get { return addWorkButtonIsVisible; }
            set { SetProperty(ref addWorkButtonIsVisible, value); }
        }

        public bool PremiumInfoBtnIsVisible
        {
            get { return premiumInfoBtnIsVisible; }
            set { SetProperty(ref premiumInfoBtnIsVisible, value); }
        }

        public string TextPremiumText
        {
            get => textPremiumText;
            set => SetProperty(ref textPremiumText, value);
        }

        //UI-----------------------------
        public ObservableCollection<User> UserItems
        {
            get
            {
                return userItems;
            }
            set
            {
                SetProperty(ref userItems, value);
            }
        }

        public bool PickerUsersIsEnabled
        {
            get
            {
                return pickerUsersIsEnabled;
            }
            set
            {
                SetProperty(ref pickerUsersIsEnabled, value);
            }
        }

        /// <summary>
        /// Set by LoadUsersAsync and by the picker. The setter runs ChangeUser, which may set it
        /// back to null if the chosen user has pending assisted records.
        /// </summary>
        public User SelectedUser
        {
            get
            {
                return selectedUser;
            }
            set
            {
                SetProperty(ref selectedUser, value);
                ChangeUser();
            }
        }

        /// <summary>
        /// Note to approvers. HavePendingChanges copies it into workdayItem, and Save sends it as
        /// the pending request note.
        /// </summary>
        public string EditorNoteToApproversText
        {
            get
            {
                return editorNoteToApproversText;
            }
            set
            {
                SetProperty(ref editorNoteToApproversText, value);
            }
        }

        /// <summary>
        /// Setting the start day also overwrites the end day with the same value, so picking a new
        /// start day moves the end day with it. Code that sets both must set the start first.
        /// </summary>
        public DateTime PickerStartDateDate
        {
            get
            {
                return pickerStartDateDate;
            }
            set
            {
                SetProperty(ref pickerStartDateDate, value);
                PickerEndDateDate = value;
            }
        }

        public TimeSpan PickerStartTimeTime
        {
            get
            {
                return pickerStartTimeTime;
            }
            set
            {
                SetProperty(ref pickerStartTimeTime, value);
            }
        }

        public bool PickerStartDateIsEnabled
        {
            get
            {
                return pickerStartDateIsEnabled;
            }
            set
            {
                SetProperty(ref pickerStartDateIsEnabled, value);
            }
        }

        public Color PickerStartDateBackgroundColor
        {
            get
            {
                return pickerStartDateBackgroundColor;
            }
            set
            {
                SetProperty(ref pickerStartDateBackgroundColor, value);
            }
        }

        public bool PickerStartTimeIsEnabled
        {
            get
            {
                return pickerStartTimeIsEnabled;
            }
            set
            {
                SetProperty(ref pickerStartTimeIsEnabled, value);
            }
        }

        public Color PickerStartTimeBackgroundColor
        {
            get
            {
                return pickerStartTimeBackgroundColor;
            }
            set
            {
                SetProperty(ref pickerStartTimeBackgroundColor, value);
            }
        }

        /// <summary>
        /// Only the end day's own value is kept here; PickerStartDateDate's setter also writes it.
        /// </summary>
        public DateTime PickerEndDateDate
        {
            get
            {
                return pickerEndDateDate;
            }
            set
            {
                SetProperty(ref pickerEndDateDate, value);
            }
        }

        public TimeSpan PickerEndTimeTime
        {
            get
            {
                return pickerEndTimeTime;
            }
            set
            {
                SetProperty(ref pickerEndTimeTime, value);
            }
        }

        public bool PickerEndDateIsEnabled
        {
            get
            {
                return pickerEndDateIsEnabled;
            }
            set
            {
                SetProperty(ref pickerEndDateIsEnabled, value);
            }
        }

        public Color PickerEndDateBackgroundColor
        {
            get
            {
                return pickerEndDateBackgroundColor;
            }
            set
            {
                SetProperty(ref pickerEndDateBackgroundColor, value);
            }
        }

        public bool PickerEndTimeIsEnabled
        {
            get
            {
                return pickerEndTimeIsEnabled;
            }
            set
            {
                SetProperty(ref pickerEndTimeIsEnabled, value);
            }
        }

        public Color PickerEndTimeBackgroundColor
        {
            get
            {
                return pickerEndTimeBackgroundColor;
            }
            set
            {
                SetProperty(ref pickerEndTimeBackgroundColor, value);
            }
        }

        /// <summary>
        /// Disabled when the start record is validated, so its keep-position flag cannot change.
        /// </summary>
        public bool SwitchMaintainPositionStartIsEnabled
        {
            get
            {
                return switchMaintainPositionStartIsEnabled;
            }
            set
            {
                SetProperty(ref switchMaintainPositionStartIsEnabled, value);
            }
        }

        /// <summary>
        /// Toggled on in the constructor. For existing workdays LoadWorkdayAsync overwrites it with
        /// the loaded flag.
        /// </summary>
        public bool SwitchMaintainPositionStartIsToggled
        {
            get
            {
                return switchMaintainPositionStartIsToggled;
            }
            set
            {
                SetProperty(ref switchMaintainPositionStartIsToggled, value);
            }
        }

        public bool SwitchMaintainPositionEndIsEnabled
        {
            get
            {
                return switchMaintainPositionEndIsEnabled;
            }
            set
            {
                SetProperty(ref switchMaintainPositionEndIsEnabled, value);
            }
        }

        /// <summary>
        /// Left false by the constructor and set by LoadInfo, either from the loaded flag or to
        /// true for a new workday.
        /// </summary>
        public bool SwitchMaintainPositionEndIsToggled
        {
            get
            {
                return switchMaintainPositionEndIsToggled;
            }
            set
            {
                SetProperty(ref switchMaintainPositionEndIsToggled, value);
            }
        }

        /// <summary>
        /// Row height multiplied by pause count to size the pause list.
        /// </summary>
        public long PauseListRowHeight
        {
            get { return pauseListRowHeight; }
            set { SetProperty(ref pauseListRowHeight, value); }
        }

        public long ProjectListRowHeight
        {
            get { return projectListRowHeight; }
            set { SetProperty(ref projectListRowHeight, value); }
        }

        /// <summary>
        /// Visibility of the works section, tied to the licence plan by LoadInfo.
        /// </summary>
        public bool StackWorksIsVisible
        {
            get => stackWorksIsVisible;
            set => SetProperty(ref stackWorksIsVisible, value);
        }

        public bool StackPausesIsVisible
        {
            get => stackPausesIsVisible;
            set => SetProperty(ref stackPausesIsVisible, value);
        }

        //UI-----------------------------

        #endregion Properties

        #region Commands

        public Command OnAppearingCommand { get; }
        /// <summary>
        /// The disappearing handler does nothing and is not guarded by the busy flag.
        /// </summary>
        public Command OnDisappearingCommand { get; }
        /// <summary>
        /// Every command below except OnDisappearingCommand can execute only while the canExecute
        /// field is true.
        /// </summary>
        public Command SaveCommand { get; }
        public Command AddPauseCommand { get; }
        public Command AddWorkCommand { get; }
        public Command PremiumInfoCommand { get; }
        public Command DeleteCommand { get; }
        public Command DeletePauseCommand { get; }
        public Command DeleteProjectCommand { get; }
        public Command RefreshCommand { get; }
        public Command EditPauseCommand { get; }
        public Command EditProjectCommand { get; }
        public Command TapPauseCommand { get; }
        public Command TapProjectCommand { get; }

        #endregion Commands

        #region Lifecycle
        /// <summary>
        /// Stores the services, builds the commands and sets the initial panel state. Each
        /// parameter defaults to null, but the handlers use the services unchecked.
        /// </summary>
        public WorkdayEditViewModel
        (
            MessagingService _messagingService = null,
            UsersBL _usersBL = null,
            TimeRecordsBL _timeRecordsBL = null,
            MyProjectsBL _myProjectsBL = null,
            AssistedTimeRecordsBL _assistedTimeRecordsBL = null
        )
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            timeRecordsBL = _timeRecordsBL;
            myProjectsBL = _myProjectsBL;
            assistedTimeRecordsBL = _assistedTimeRecordsBL;

            // Each can-execute lambda reads the canExecute field directly, so it sees the value
            // set through the CanExecute property.
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => canExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            SaveCommand = new Command(async () => await ExecuteSaveCommand(), () => canExecute);
            AddPauseCommand = new Command(async () => await ExecuteAddPauseCommand(), () => canExecute);
            AddWorkCommand = new Command(async () => await ExecuteAddWorkCommand(), () => canExecute);
            PremiumInfoCommand = new Command(async () => await ExecutePremiumInfoCommand(), () => canExecute);
            DeleteCommand = new Command(async () => await ExecuteDeleteCommand(), () => canExecute);
            // The pause and project commands are typed so the list row passes its item as the
            // command parameter.
            DeletePauseCommand = new Command<PauseEditItem>(async (pauseItem) => await ExecuteDeletePauseCommand(pauseItem), (pauseItem) => canExecute);
            EditPauseCommand = new Command<PauseEditItem>(async (pauseItem) => await ExecuteEditPauseCommand(pauseItem), (pauseItem) => canExecute);
            TapPauseCommand = new Command<PauseEditItem>(async (pauseItem) => await ExecuteTapPauseCommand(pauseItem), (pauseItem) => canExecute);
            DeleteProjectCommand = new Command<ProjectEditItem>(async (projectItem) => await ExecuteDeleteProjectCommand(projectItem), (projectItem) => canExecute);
            EditProjectCommand = new Command<ProjectEditItem>(async (projectItem) => await ExecuteEditProjectCommand(projectItem), (projectItem) => canExecute);
            TapProjectCommand = new Command<ProjectEditItem>(async (projectItem) => await ExecuteTapProjectCommand(projectItem), (projectItem) => canExecute);
            RefreshCommand = new Command(async () => await ExecuteRefreshCommand(), () => canExecute);

            // Initial state before loading: validation info and premium panels hidden, default
            // no-edit text, both sections visible.
            InfoValidatePanelIsVisible = false;
            NoEditPanelLabelText = AppResources.WorkdayEditPage_NoEdit;
            PremiumInfoIsVisible = false;
            // Only the start switch is toggled here. The end switch's toggle stays false until
            // LoadInfo sets it.
            SwitchMaintainPositionStartIsToggled = true;
            // Default row heights, used in every list height calculation.
            PauseListRowHeight = 60;
            ProjectListRowHeight = 100;
            SwitchMaintainPositionEndIsEnabled = true;

            // The title is always the edit title, even when IsNew is true.
            Title = AppResources.WorkdayEditPage_TitleEdit;

            StackPausesIsVisible = true;
            StackWorksIsVisible = true;
        }

        #endregion Lifecycle

        #region CommandMethods

        /// <summary>
        /// Reloads all data through LoadInfo without the loading overlay. The app's own exceptions
        /// are shown as messages and anything else as warnings, and the busy flag is always
        /// restored.
        /// </summary>
        private async Task ExecuteRefreshCommand()
        {
            try
            {
                // Disables every command during the reload so nothing edits workdayItem while
                // LoadInfo replaces it.
                CanExecute = false;
                await LoadInfo();
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync(exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Makes loading run only on the first appearance. Returning from the pause or project
        /// editor raises appearing again, and reloading then would discard unsaved edits.
        /// </summary>
        private bool firstTime = true;

        /// <summary>
        /// Backing field for CanExecute. It starts true so the appearing command can run.
        /// </summary>
        private bool canExecute = true;

        /// <summary>
        /// Loads the page once under a loading overlay. On failure firstTime is set back to true so
        /// the next appearance retries the load.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                if (!firstTime)
                {
                    return;
                }

                firstTime = false;

                // The overlay stays up until the using block ends, whether LoadInfo completes or
                // throws.
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    CanExecute = false;

                    await LoadInfo();
                }
            }
            catch (RentariaException exception)
            {
                // Re-arms the first-time load so a failed load is retried on the next appearance
                // instead of leaving an empty page.
                firstTime = true;

                await messagingService.ShowMessageAsync(exception);
            }
            catch (Exception exception)
            {
                firstTime = true;

                await messagingService.ShowWarningAsync(exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Intentionally empty handler for the disappearing event.
        /// </summary>
        private void ExecuteOnDisappearingCommand()
        {
        }

        /// <summary>
        /// Saves the workday. It validates, builds the records only if something changed, sends
        /// them in one call, then notifies the list screens and pops the page. A validation failure
        /// is shown as a message and the page stays open.
        /// </summary>
        private async Task ExecuteSaveCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    // Throws the app's exception when no user is chosen or start is not before
                    // end, which skips the rest of the save.
                    IsOK();

                    // Besides comparing, this copies the pickers, switches and note into
                    // workdayItem. The DTOs below read those copied values, so this call must come
                    // first.
                    if (HavePendingChanges())
                    {
                        // Records are added in a fixed order: start, then each pause as a
                        // pause/resume pair, then end.
                        List<InsertUpdateTimeRecordDTO> timeRecordsList = new List<InsertUpdateTimeRecordDTO>();

                        // Dates are sent as invariant yyyyMMddHHmmss text, so a time of 08:30:00
                        // ends in 083000. The Id comes from the loaded record.
                        InsertUpdateTimeRecordDTO timeRecordStartWorkday =
                            new InsertUpdateTimeRecordDTO
                            {
                                Id = workdayItem.startWorkdayId,
                                KeepGeoLocalization = workdayItem.startWorkdayKeepPosition,
                                LocalDateInString = workdayItem.startWorkday.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                                Type = ETimeRecordType.StartWorkday,
                                PauseDescription = ""
                            };

                        timeRecordsList.Add(timeRecordStartWorkday);

                        foreach (PauseEditItem item in workdayItem.pauses)
                        {
                            // PauseReason is nullable, and .Value throws if a pause has no reason.
                            // That exception is caught below and shown as a warning.
                            InsertUpdateTimeRecordDTO timeRecordStartPauseItem = new InsertUpdateTimeRecordDTO
                            {
                                Id = item.TimerecordIdStart,
                                KeepGeoLocalization = item.PauseStartMaintainPosition,
                                LocalDateInString = item.DateStart.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                                PauseDescription = item.PauseExtraInformation,
                                PauseReason = item.PauseReason.Value,
                                Type = ETimeRecordType.PauseWorkday
                            };

                            timeRecordsList.Add(timeRecordStartPauseItem);

                            // The resume record reuses the same pause item's end date and end
                            // record id, keeping each pause as one pair.
                            InsertUpdateTimeRecordDTO timeRecordEndPauseItem = new InsertUpdateTimeRecordDTO
                            {
                                Id = item.TimerecordIdEnd,
                                KeepGeoLocalization = item.PauseEndMaintainPosition,
                                LocalDateInString = item.DateEnd.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                                PauseDescription = "",
                                Type = ETimeRecordType.ResumeWorkday
                            };

                            timeRecordsList.Add(timeRecordEndPauseItem);
                        }

                        // The end record closes the list after all pauses.
                        InsertUpdateTimeRecordDTO timeRecordEndWorkday =
                            new InsertUpdateTimeRecordDTO
                            {
                                Id = workdayItem.endWorkdayId,
                                KeepGeoLocalization = workdayItem.endWorkdayKeepPosition,
                                LocalDateInString = workdayItem.endWorkday.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                                Type = ETimeRecordType.EndWorkday,
                                PauseDescription = ""
                            };

                        timeRecordsList.Add(timeRecordEndWorkday);

                        // Projects become work intervals. Only ids, dates, task type, description
                        // and customer id carry data; names, duration and descriptor go out empty
                        // or zero.
                        List<WorkInterval_shortDTO> taskList = new List<WorkInterval_shortDTO>();

                        // As with pauses, taskType.Value throws if a project has no task type.
                        foreach (ProjectEditItem item in workdayItem.projects)
                        {
                            WorkInterval_shortDTO task = new WorkInterval_shortDTO
                            {
                                ProjectId = item.projectId,
                                StartDateInString = item.startDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                                EndDateInString = item.endDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                                TaskType = item.taskType.Value,
                                TaskDescription = item.taskDescription,
                                MyCustomerId = item.myCustomerId,
                                MyCustomerName = "",
                                ProjectName = "",
                                DurationInSeconds = 0,
                                TaskTypeDescriptor = ""
                            };

                            taskList.Add(task);
                        }

                        // The user id is found by matching SelectedUser's Name in users, and the
                        // first match wins if names repeat. If no user matches, FirstOrDefault
                        // gives null and reading Id throws.
                        UpdateTimeRecordsWorkdayWithWorkIntervalDTO updateDTO = new UpdateTimeRecordsWorkdayWithWorkIntervalDTO
                        {
                            UserId = users.FirstOrDefault(f => f.Name == SelectedUser.Name).Id,
                            WorkdayId = workdayItem.workdayId,
                            PendingRequestNote = workdayItem.noteToApprover,
                            TimeRecordsList = timeRecordsList,
                            WorkIntervals = taskList
                        };

                        // Sends the complete workday, its time records and its intervals in a
                        // single call.
                        await timeRecordsBL.InsertUpdateCompleteWorkdayWithWorkintervalsAsync(updateDTO);

                        // Managers get a different success text from other roles.
                        if (SessionData.LoggedUser.Role == ERole.Manager)
                        {
                            await messagingService.ShowInfoAsync(AppResources.WorkdayEditPage_SavedSuccesfullyManager);
                        }
                        else
                        {
                            await messagingService.ShowInfoAsync(AppResources.WorkdayEditPage_SavedSuccesfullyEmployee);
                        }
                    }

                    // Both refresh messages and the pop happen even when nothing changed and
                    // nothing was sent.
                    MessagingCenter.Send(this, "WorkdayList_UpdateWorkdays");
                    MessagingCenter.Send(this, "TimeRecordDetail_UpdateRecord");
                    await Navigation.PopAsync();
                }
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync(exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Opens the pause editor for a new pause. The current picker values are copied into
        /// workdayItem first so the editor receives the workday's current bounds.
        /// </summary>
        private async Task ExecuteAddPauseCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    // Date plus time of day. The date pickers hold midnight values from LoadInfo,
                    // so this gives the chosen moment.
                    workdayItem.startWorkday = PickerStartDateDate + PickerStartTimeTime;
                    workdayItem.endWorkday = PickerEndDateDate + PickerEndTimeTime;

                    // The editor receives workdayItem's pause and project lists along with the
                    // workday bounds.
                    WorkdayEditPausesView view = new WorkdayEditPausesView(workdayItem.pauses, workdayItem.projects, workdayItem.startWorkday, workdayItem.endWorkday);

                    // Subscribes before pushing so the editor's reply reaches UpdatePauses.
                    // UpdatePauses unsubscribes, so each subscription handles one reply.
                    MessagingCenter.Subscribe<WorkdayEditPausesViewModel, PauseEditItem>(this, "WorkdayEdit_UpdatePauses", async (obj, _pauseItem) =>
                    {
                        await UpdatePauses(_pauseItem);
                    });

                    await Navigation.PushAsync(view);
                }
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync(exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Same flow as adding a pause, but it opens the project editor and listens for project
        /// updates.
        /// </summary>
        private async Task ExecuteAddWorkCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    workdayItem.startWorkday = PickerStartDateDate + PickerStartTimeTime;
                    workdayItem.endWorkday = PickerEndDateDate + PickerEndTimeTime;

                    // The project editor receives projects first and pauses second, the reverse of
                    // the pause editor's argument order.
                    WorkdayEditProjectsView view = new WorkdayEditProjectsView(workdayItem.projects, workdayItem.pauses, workdayItem.startWorkday, workdayItem.endWorkday);

                    // UpdateProjects unsubscribes when the reply arrives, ending this
                    // subscription.
                    MessagingCenter.Subscribe<WorkdayEditProjectsViewModel, ProjectEditItem>(this, "WorkdayEdit_UpdateProjects", async (obj, _projectItem) =>
                    {
                        await UpdateProjects(_projectItem);
                    });

                    await Navigation.PushAsync(view);
                }
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync(exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Pushes the premium information page, passing true to its constructor.
        /// </summary>
        private async Task ExecutePremiumInfoCommand()
        {
            try
            {
                CanExecute = false;

                PremiumInfoView view = new PremiumInfoView(true);

                await Navigation.PushAsync(view);
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync(exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Deletes the whole workday after confirmation. The confirmation text depends on whether
        /// the workday has projects, but both branches make the same server call, refresh the list
        /// and pop to the root page. Cancelling does nothing.
        /// </summary>
        private async Task ExecuteDeleteCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    // A null project list is treated the same as an empty one.
                    if (workdayItem.projects == null || workdayItem.projects.Count == 0)
                    {
                        if (await UserDialogs.Instance.ConfirmAsync(AppResources.WorkdayEditPage_DeleteConfirmation, AppResources.Alert_Warning, AppResources.Alert_Ok, AppResources.Alert_Cancel))
                        {
                            // Deletes on the server by WorkdayId, not by the loaded workdayItem's
                            // id.
                            await timeRecordsBL.DeleteWorkdayAsync(WorkdayId);

                            MessagingCenter.Send(this, "WorkdayList_UpdateWorkdays");

                            // Pops to the root, past any detail page that sits under this one.
                            await Navigation.PopToRootAsync();
                        }
                    }
                    else
                    {
                        if (await UserDialogs.Instance.ConfirmAsync(AppResources.WorkdayEditPage_DeleteConfirmationWithProjects, AppResources.Alert_Warning, AppResources.Alert_Ok, AppResources.Alert_Cancel))
                        {
                            #region Revision cambio borrar fichaje

                            await timeRecordsBL.DeleteWorkdayAsync(WorkdayId);

                            #endregion Revision cambio borrar fichaje

                            MessagingCenter.Send(this, "WorkdayList_UpdateWorkdays");

                            await Navigation.PopToRootAsync();
                        }
                    }
                }
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync(exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Removes the pause only from the local model. The server sees the removal when Save sends
        /// the remaining pairs.
        /// </summary>
        private async Task ExecuteDeletePauseCommand(PauseEditItem pauseItem)
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    workdayItem.pauses.Remove(pauseItem);

                    // Rebuilds the bound list sorted by start time. With no pauses left, the
                    // height below becomes 0.
                    PauseItems = new ObservableCollection<PauseEditItem>(workdayItem.pauses.OrderBy(o => o.DateStart));
                    PauseListHeightRequest = workdayItem.pauses.Count * PauseListRowHeight;
                }
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync(exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Opens the pause editor for an existing pause. The picker dates are rebuilt at midnight
        /// before the times are added, so any time part stored in a date picker is dropped. For
        /// example, a day plus 08:30 gives exactly 08:30 on that day.
        /// </summary>
        private async Task ExecuteEditPauseCommand(PauseEditItem pauseItem)
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    DateTime start = new DateTime(PickerStartDateDate.Year, PickerStartDateDate.Month, PickerStartDateDate.Day, 0, 0, 0);
                    DateTime end = new DateTime(PickerEndDateDate.Year, PickerEndDateDate.Month, PickerEndDateDate.Day, 0, 0, 0);

                    workdayItem.startWorkday = start + PickerStartTimeTime;
                    workdayItem.endWorkday = end + PickerEndTimeTime;

                    // The extra argument tells the editor which pause is being changed.
                    WorkdayEditPausesView view = new WorkdayEditPausesView(workdayItem.pauses, workdayItem.projects, workdayItem.startWorkday, workdayItem.endWorkday, pauseItem);

                    // Same one-reply subscription as adding a pause. The reply replaces the pause
                    // with the matching PauseItemId.
                    MessagingCenter.Subscribe<WorkdayEditPausesViewModel, PauseEditItem>(this, "WorkdayEdit_UpdatePauses", async (obj, _pauseItem) =>
                    {
                        await UpdatePauses(_pauseItem);
                    });

                    await Navigation.PushAsync(view);
                }
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync(exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Row tap handler that passes the item to EditPauseCommand, so tapping and the edit action
        /// open the same page.
        /// </summary>
        private async Task ExecuteTapPauseCommand(PauseEditItem pauseItem)
        {
            try
            {
                CanExecute = false;

                // Command.Execute runs the edit handler, which sets the busy flag itself.
                EditPauseCommand.Execute(pauseItem);
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync(exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Local removal of a project, mirroring pause deletion. The list is re-sorted by start
        /// date and resized.
        /// </summary>
        private async Task ExecuteDeleteProjectCommand(ProjectEditItem projectItem)
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    workdayItem.projects.Remove(projectItem);

                    ProjectItems = new ObservableCollection<ProjectEditItem>(workdayItem.projects.OrderBy(o => o.startDate));
                    ProjectListHeightRequest = workdayItem.projects.Count * ProjectListRowHeight;
                }
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync(exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Opens the project editor for an existing project, using the same midnight-plus-time
        /// rebuild of the workday bounds as pause editing.
        /// </summary>
        private async Task ExecuteEditProjectCommand(ProjectEditItem projectItem)
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    DateTime start = new DateTime(PickerStartDateDate.Year, PickerStartDateDate.Month, PickerStartDateDate.Day, 0, 0, 0);
                    DateTime end = new DateTime(PickerEndDateDate.Year, PickerEndDateDate.Month, PickerEndDateDate.Day, 0, 0, 0);

                    workdayItem.startWorkday = start + PickerStartTimeTime;
                    workdayItem.endWorkday = end + PickerEndTimeTime;

                    // The project argument marks which item the editor updates. Its WorkItemId
                    // matches the reply back to the list.
                    WorkdayEditProjectsView view = new WorkdayEditProjectsView(workdayItem.projects, workdayItem.pauses, workdayItem.startWorkday, workdayItem.endWorkday, projectItem);

                    MessagingCenter.Subscribe<WorkdayEditProjectsViewModel, ProjectEditItem>(this, "WorkdayEdit_UpdateProjects", async (obj, _projectItem) =>
                    {
                        await UpdateProjects(_projectItem);
                    });

                    await Navigation.PushAsync(view);
                }
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync(exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Row tap handler that passes the item to EditProjectCommand.
        /// </summary>
        private async Task ExecuteTapProjectCommand(ProjectEditItem projectItem)
        {
            try
            {
                CanExecute = false;

                EditProjectCommand.Execute(projectItem);
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync(exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        #endregion CommandMethods

        #region Methods

        /// <summary>
        /// Input check run by Save. It throws a warning-type app exception when no user is chosen
        /// or when start is not strictly before end.
        /// </summary>
        private void IsOK()
        {
            try
            {
                // Both UserId 0 and a null SelectedUser count as no user; ChangeUser can null the
                // selection.
                if ((UserId == 0) | (SelectedUser == null))
                {
                    throw new RentariaException(AppResources.WorkdayEditPage_NoUserSelected, EMessageType.Warning);
                }

                // Equal start and end also fail. For example, start 17:00 and end 09:00 on the
                // same day throw, while 09:00 to 17:00 passes.
                if (PickerStartDateDate + PickerStartTimeTime >= PickerEndDateDate + PickerEndTimeTime)
                {
                    throw new RentariaException(AppResources.WorkdayEditPage_ErrorStartEndDate, EMessageType.Warning);
                }
            }
            catch (RentariaException exception)
            {
                // Both catches rethrow, so Save's handlers decide how the error is shown.
                throw exception;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Copies the current UI values into workdayItem and reports whether its JSON differs from
        /// the copy taken after loading. Any difference counts, including a pause or project added,
        /// removed, replaced or reordered.
        /// </summary>
        private bool HavePendingChanges()
        {
            bool output;

            // Dates are rebuilt at midnight and the picker times added, the same way as in the
            // edit commands.
            DateTime start = new DateTime(PickerStartDateDate.Year, PickerStartDateDate.Month, PickerStartDateDate.Day, 0, 0, 0);
            DateTime end = new DateTime(PickerEndDateDate.Year, PickerEndDateDate.Month, PickerEndDateDate.Day, 0, 0, 0);

            // These writes change workdayItem even when it turns out nothing differs.
            workdayItem.noteToApprover = EditorNoteToApproversText;
            workdayItem.startWorkday = start + PickerStartTimeTime;
            workdayItem.startWorkdayKeepPosition = SwitchMaintainPositionStartIsToggled;
            workdayItem.endWorkday = end + PickerEndTimeTime;
            workdayItem.endWorkdayKeepPosition = SwitchMaintainPositionEndIsToggled;

            // Serializing both objects compares them by value without needing an equality method
            // on the item types.
            var aux1 = JsonConvert.SerializeObject(workdayItem);
            var aux2 = JsonConvert.SerializeObject(workdayItemCopy);

            output = aux1 != aux2;

            return output;
        }

        /// <summary>
        /// Loads everything the page shows. It sets panels by role, loads users, then loads the
        /// workday and its tasks or creates defaults, snapshots the item, works out CanEdit and
        /// applies the licence plan. Errors are rethrown to the calling command.
        /// </summary>
        private async Task LoadInfo()
        {
            try
            {
                // The logged-in user's id is the reference for ownership checks below and in
                // LoadWorkdayAsync.
                userIdWhoEdit = SessionData.LoggedUser.Id;

                // Managers and team leaders choose a user. Other roles instead get the note field
                // for approvers.
                if ((SessionData.LoggedUser.Role == ERole.Manager) || (SessionData.LoggedUser.Role == ERole.TeamLeader))
                {
                    UsersPanelIsVisible = true;
                    StackNoteToApproversIsVisible = false;
                }
                else
                {
                    UsersPanelIsVisible = false;
                    StackNoteToApproversIsVisible = true;
                }

                // Users must load before the workday, because LoadUsersAsync selects the picker
                // entry from UserId.
                await LoadUsersAsync();

                // Cleared before loading so a refresh starts without an old pending state.
                // LoadWorkdayAsync sets it again if a request exists.
                pendingRequest = false;

                // Existing workdays load the workday first, then its tasks, which are attached to
                // the workday item just built.
                if (!IsNew)
                {
                    await LoadWorkdayAsync();
                    await LoadTasksAsync();
                }
                else
                {
                    // The start day is set before the end day because the start setter also writes
                    // the end day.
                    PickerStartDateDate = DateTime.Today;
                    // A new workday starts at the current minute and ends 59 seconds later, so
                    // untouched defaults pass IsOK. For example, at 09:15 start is 09:15:00 and
                    // end is 09:15:59.
                    PickerStartTimeTime = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, 0);
                    PickerEndDateDate = DateTime.Today;
                    PickerEndTimeTime = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, 59);
                    PickerUsersIsEnabled = true;
                    PickerStartDateIsEnabled = true;
                    PickerStartTimeIsEnabled = true;
                    PickerEndDateIsEnabled = true;
                    PickerEndTimeIsEnabled = true;
                    SwitchMaintainPositionStartIsEnabled = true;
                    SwitchMaintainPositionEndIsEnabled = true;
                    SwitchMaintainPositionStartIsToggled = true;
                    SwitchMaintainPositionEndIsToggled = true;

                    // A new workday has no pauses or projects, so both lists collapse.
                    PauseListHeightRequest = 0;
                    ProjectListHeightRequest = 0;

                    UserId = SessionData.LoggedUser.Id;
                    // Writing the field skips the setter, so ChangeUser does not run and the
                    // picker gets no change notification.
                    selectedUser = SessionData.LoggedUser;

                    // Fresh item with empty lists, so later code can add to pauses and projects
                    // without null checks.
                    workdayItem = new WorkdayEditItem();
                    workdayItem.pauses = new List<PauseEditItem>();
                    PauseItems = null;
                    workdayItem.projects = new List<ProjectEditItem>();
                    ProjectItems = null;
                }

                // Must come after every load step, including any unvalidation in LoadWorkdayAsync,
                // so the baseline matches what the page shows.
                workdayItemCopy = workdayItem.DeepCopy();

                // Starts false and is granted only by the rules below.
                CanEdit = false;

                // A pending change request can be edited only by the workday's own user, whatever
                // their role.
                if (pendingRequest)
                {
                    if (UserId == userIdWhoEdit)
                    {
                        CanEdit = true;
                    }
                }
                else
                {
                    // Without a pending request, managers, team leaders and the owner may edit.
                    if (SessionData.LoggedUser.Role == ERole.Manager | SessionData.LoggedUser.Role == ERole.TeamLeader | UserId == userIdWhoEdit)
                    {
                        CanEdit = true;
                    }
                }

                if (CanEdit)
                {
                    // If the workday start or end, or any pause start or end, is validated, the
                    // info panel is shown and no delete toolbar is added.
                    if ((workdayItem.startValidate | workdayItem.endValidate) | workdayItem.pauses.Where(w => (w.StartValidate | w.EndValidate)).ToList().Count > 0)
                    {
                        InfoValidatePanelIsVisible = true;
                    }
                    else
                    {
                        // Delete is offered only for an existing workday with no validated
                        // records.
                        if (!IsNew)
                        {
                            ShowDeleteToolbar();
                        }
                    }

                    NoEditPanelIsVisible = false;

                    // The accept toolbar is added whenever editing is allowed, including when
                    // validated records are present.
                    ShowAcceptToolbar();
                }
                else
                {
                    // The permission text replaces the default only when the user is neither a
                    // manager nor the owner. Team leaders blocked by a pending request keep the
                    // default text.
                    if (!(SessionData.LoggedUser.Role == ERole.Manager) && !(UserId == userIdWhoEdit))
                    {
                        NoEditPanelLabelText = AppResources.WorkdayEditPage_NoEditPermission;
                    }

                    NoEditPanelIsVisible = true;
                }

                // A missing licence is treated the same as the free plan: the works section is
                // hidden and premium information is shown.
                if (SessionData.Licence == null || (ProductPlanType)SessionData.Licence.ProductPlan == ProductPlanType.FREE)
                {
                    StackWorksIsVisible = false;
                    PremiumInfoIsVisible = true;
                    AddWorkButtonIsVisible = false;
                    PremiumInfoBtnIsVisible = true;

                    // Managers and other roles get different premium texts.
                    if (SessionData.LoggedUser.Role == ERole.Manager)
                    {
                        TextPremiumText = AppResources.WorkdayEditPage_InfoPremiumManager;
                    }
                    else
                    {
                        TextPremiumText = AppResources.WorkdayEditPage_InfoPremiumEmployee;
                    }
                }
                else
                {
                    StackWorksIsVisible = true;
                    PremiumInfoIsVisible = false;
                    AddWorkButtonIsVisible = true;
                    PremiumInfoBtnIsVisible = false;
                }
            }
            catch (RentariaException exception)
            {
                throw exception;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Handles the pause editor's reply. It unsubscribes, then replaces the pause with the same
        /// PauseItemId or, if none matches, appends it under a new id. The bound list and height
        /// are rebuilt afterwards.
        /// </summary>
        private async Task UpdatePauses(PauseEditItem pauseItem)
        {
            try
            {
                CanExecute = false;

                // Unsubscribing first limits each subscription to a single reply.
                MessagingCenter.Unsubscribe<WorkdayEditPausesViewModel, PauseEditItem>(this, "WorkdayEdit_UpdatePauses");

                // FindIndex returns -1 when no pause has this id, which means the item is new.
                int index = workdayItem.pauses.FindIndex(f => f.PauseItemId == pauseItem.PauseItemId);

                if (index < 0)
                {
                    // The new id is one more than the highest existing id. For example, ids 1, 2
                    // and 5 give 6, and an empty list gives 1.
                    int id = workdayItem.pauses.Count == 0 ? 0 : workdayItem.pauses.OrderByDescending(o => o.PauseItemId).First().PauseItemId;

                    id = id + 1;

                    pauseItem.PauseItemId = id;

                    workdayItem.pauses.Add(pauseItem);
                }
                else
                {
                    // Replacing the list entry keeps the pause's position in the list.
                    workdayItem.pauses[index] = pauseItem;
                }

                // Built in list order, not re-sorted by start time as the delete path is.
                PauseItems = new ObservableCollection<PauseEditItem>(workdayItem.pauses);
                // Zero pauses give a height of 0; otherwise count times row height, for example 2
                // × 60 = 120.
                PauseListHeightRequest = workdayItem.pauses.Count > 0 ? workdayItem.pauses.Count * PauseListRowHeight : 0;
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync(exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Project counterpart of UpdatePauses, keyed by WorkItemId and resized with the project
        /// row height.
        /// </summary>
        private async Task UpdateProjects(ProjectEditItem projectItem)
        {
            try
            {
                CanExecute = false;

                MessagingCenter.Unsubscribe<WorkdayEditProjectsViewModel, ProjectEditItem>(this, "WorkdayEdit_UpdateProjects");

                int index = workdayItem.projects.FindIndex(f => f.WorkItemId == projectItem.WorkItemId);

                if (index < 0)
                {
                    // New project id is the highest WorkItemId plus one. For example, 1 and 3 give
                    // 4, and an empty list gives 1.
                    int id = workdayItem.projects.Count == 0 ? 0 : workdayItem.projects.OrderByDescending(o => o.WorkItemId).First().WorkItemId;

                    id = id + 1;

                    projectItem.WorkItemId = id;

                    workdayItem.projects.Add(projectItem);
                }
                else
                {
                    workdayItem.projects[index] = projectItem;
                }

                // Like pauses, the list is shown in storage order here. Only deletion re-sorts by
                // start date.
                ProjectItems = new ObservableCollection<ProjectEditItem>(workdayItem.projects);
                ProjectListHeightRequest = workdayItem.projects.Count > 0 ? workdayItem.projects.Count * ProjectListRowHeight : 0;
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync(exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Loads all users, drops disabled ones, binds them to the picker and selects the one
        /// matching UserId. The picker is enabled only for new workdays. Errors are rethrown.
        /// </summary>
        private async Task LoadUsersAsync()
        {
            try
            {
                users = await usersBL.GetAllAsync();

                // Disabled users are removed, so a workday owned by a disabled user gets no
                // selection.
                users = users.Where(w => !w.Disabled).ToList();

                if (users != null)
                {
                    UserItems = new ObservableCollection<User>(users);

                    // Find returns null when UserId is not among the enabled users. The assignment
                    // goes through the setter, so ChangeUser runs.
                    SelectedUser = users.Find(f => f.Id == UserId);

                    // The owner can be chosen only while creating a workday.
                    PickerUsersIsEnabled = IsNew;
                }
            }
            catch (RentariaException exception)
            {
                throw exception;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Builds workdayItem and its pauses from a pending change request if one exists, otherwise
        /// from the recorded time records. It then optionally offers the owner to unvalidate
        /// records and fills the pickers, locking validated ones. If neither source has the
        /// workday, it warns and pops.
        /// </summary>
        private async Task LoadWorkdayAsync()
        {
            try
            {
                StackPausesIsVisible = true;
                exist = false;
                // LoadInfo sets CanEdit again after this method returns, so this value does not
                // last.
                CanEdit = true;
                workdayItem = new WorkdayEditItem();

                // A non-null result means a change request is waiting, and it takes priority over
                // the recorded time records.
                UpdateTimeRecordsWorkdayDTO updateDTO = await timeRecordsBL.GetUpdateCompleteWorkdayPendingRequestByWorkdayId(WorkdayId);

                if (updateDTO != null)
                {
                    pendingRequest = true;
                    exist = true;

                    // First throws if the request has no start record. The same applies to the end
                    // record below.
                    workdayItem.startWorkday = DateTime.ParseExact(updateDTO.TimeRecordsList.First(f => f.Type == ETimeRecordType.StartWorkday).LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                    workdayItem.startWorkdayId = updateDTO.TimeRecordsList.First(f => f.Type == ETimeRecordType.StartWorkday).Id;
                    workdayItem.startWorkdayKeepPosition = updateDTO.TimeRecordsList.First(f => f.Type == ETimeRecordType.StartWorkday).KeepGeoLocalization;
                    workdayItem.startValidate = updateDTO.TimeRecordsList.First(f => f.Type == ETimeRecordType.StartWorkday).Validated;

                    workdayItem.endWorkday = DateTime.ParseExact(updateDTO.TimeRecordsList.First(f => f.Type == ETimeRecordType.EndWorkday).LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                    workdayItem.endWorkdayId = updateDTO.TimeRecordsList.First(f => f.Type == ETimeRecordType.EndWorkday).Id;
                    workdayItem.endWorkdayKeepPosition = updateDTO.TimeRecordsList.First(f => f.Type == ETimeRecordType.EndWorkday).KeepGeoLocalization;
                    workdayItem.endValidate = updateDTO.TimeRecordsList.First(f => f.Type == ETimeRecordType.EndWorkday).Validated;

                    workdayItem.workdayId = updateDTO.WorkdayId;
                    workdayItem.noteToApprover = updateDTO.PendingRequestNote;

                    // Pause and resume records sorted by their yyyyMMddHHmmss text. That
                    // fixed-width format sorts in time order as plain text.
                    List<InsertUpdateTimeRecordDTO> pauses =
                        updateDTO.TimeRecordsList
                            .Where(w => (w.Type == ETimeRecordType.PauseWorkday) | (w.Type == ETimeRecordType.ResumeWorkday))
                            .OrderBy(o => o.LocalDateInString)
                            .ToList();

                    var selectedPauses = new List<PauseEditItem>();

                    var selectedPause = new PauseEditItem();

                    DateTime? from = null;
                    DateTime? to = null;

                    // Each pause record starts a new item and the following resume record
                    // completes and adds it. A pause with no later resume is never added.
                    foreach (InsertUpdateTimeRecordDTO item in pauses)
                    {
                        if (item.Type == ETimeRecordType.PauseWorkday)
                        {
                            // Ids come from the shared counter, which keeps growing across
                            // reloads.
                            pauseItemId = pauseItemId + 1;

                            selectedPause = new PauseEditItem();
                            selectedPause.PauseItemId = pauseItemId;
                            selectedPause.PauseStartMaintainPosition = item.KeepGeoLocalization;
                            // The display string uses the current culture's short date and time
                            // format "g".
                            selectedPause.DateStartstring = DateTime.ParseExact(item.LocalDateInString, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture).ToString("g");
                            selectedPause.DateStart = DateTime.ParseExact(item.LocalDateInString, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                            selectedPause.StartValidate = item.Validated;
                            selectedPause.TimerecordIdStart = item.Id;

                            selectedPause.PauseReason = item.PauseReason;
                            selectedPause.PauseExtraInformation = item.PauseDescription;
                            // Unlike the time-record branch, the nullable reason is passed
                            // directly to GetImageFile without .Value.
                            selectedPause.Image = item.PauseReason.GetImageFile();

                            from = DateTime.ParseExact(item.LocalDateInString, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                            // Drops the seconds so durations count whole minutes. For example,
                            // 10:15:42 becomes 10:15:00.
                            from = from.Value.AddSeconds(from.Value.Second * -1);
                        }

                        if (item.Type == ETimeRecordType.ResumeWorkday)
                        {
                            selectedPause.PauseEndMaintainPosition = item.KeepGeoLocalization;
                            selectedPause.DateEndstring = DateTime.ParseExact(item.LocalDateInString, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture).ToString("g");
                            selectedPause.DateEnd = DateTime.ParseExact(item.LocalDateInString, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                            selectedPause.EndValidate = item.Validated;
                            selectedPause.TimerecordIdEnd = item.Id;

                            to = DateTime.ParseExact(item.LocalDateInString, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                            to = to.Value.AddSeconds(to.Value.Second * -1);

                            // Duration of minute-truncated times. A pause from 10:15:42 to
                            // 10:45:10 counts as 10:15 to 10:45, which is 1800 seconds.
                            TimeSpan ts = to.Value.Subtract(from.Value);

                            selectedPause.Duration = System.Convert.ToInt64(ts.TotalSeconds).ToReadableString();

                            selectedPauses.Add(selectedPause);
                        }
                    }

                    // Marks the first pause for the list's start-up animation.
                    if (selectedPauses.Count > 0)
                    {
                        selectedPauses[0].AnimationOnStart = true;
                    }

                    workdayItem.pauses = selectedPauses;
                }
                else
                {
                    // No pending request, so the recorded time records are used.
                    List<TimeRecordExtended> records = await timeRecordsBL.GetByWorkDayAsync(WorkdayId);

                    this.records = records;

                    if (records.Count > 0)
                    {
                        TimeRecordExtended endWorkday = records.FirstOrDefault(f => f.Type == ETimeRecordType.EndWorkday);

                        // A workday with no end record cannot be edited. The method warns, pops
                        // and returns with exist still false, and LoadInfo then continues with
                        // tasks and permissions.
                        if (endWorkday == null)
                        {
                            await messagingService.ShowWarningAsync(AppResources.WorkdayEditPage_WorkdayNotEnded);
                            await Navigation.PopAsync();
                            workdayItem.pauses = new List<PauseEditItem>();
                            return;
                        }

                        // Set only after the end record check, so unfinished workdays never reach
                        // the picker setup below.
                        exist = true;

                        workdayItem.startWorkday = records.First(f => f.Type == ETimeRecordType.StartWorkday).LocalTime;
                        workdayItem.startWorkdayId = records.First(f => f.Type == ETimeRecordType.StartWorkday).Id;
                        // A record counts as validated when it has a ValidationDate.
                        workdayItem.startValidate = records.First(f => f.Type == ETimeRecordType.StartWorkday).ValidationDate == null ? false : true;
                        workdayItem.startWorkdayKeepPosition = true; //Override

                        workdayItem.endWorkday = records.First(f => f.Type == ETimeRecordType.EndWorkday).LocalTime;
                        workdayItem.endWorkdayId = records.First(f => f.Type == ETimeRecordType.EndWorkday).Id;
                        workdayItem.endValidate = records.First(f => f.Type == ETimeRecordType.EndWorkday).ValidationDate == null ? false : true;

                        workdayItem.workdayId = records.First(f => f.Type == ETimeRecordType.StartWorkday).WorkDayId;
                        workdayItem.endWorkdayKeepPosition = true; //Override
                        workdayItem.noteToApprover = ""; //No proviene del pending

                        // Sorted by LocalTime, then paired exactly as in the request branch.
                        List<TimeRecordExtended> pauses =
                            records
                                .Where(w => (w.Type == ETimeRecordType.PauseWorkday) | (w.Type == ETimeRecordType.ResumeWorkday))
                                .OrderBy(o => o.LocalTime)
                                .ToList();

                        var selectedPauses = new List<PauseEditItem>();

                        var selectedPause = new PauseEditItem();

                        DateTime? from = null;
                        DateTime? to = null;

                        foreach (TimeRecordExtended item in pauses)
                        {
                            if (item.Type == ETimeRecordType.PauseWorkday)
                            {
                                pauseItemId = pauseItemId + 1;

                                selectedPause = new PauseEditItem();
                                selectedPause.PauseItemId = pauseItemId;
                                selectedPause.PauseStartMaintainPosition = true; //Override
                                selectedPause.TimerecordIdStart = item.Id;
                                selectedPause.DateStartstring = item.LocalDateTimeInString;
                                selectedPause.DateStart = item.LocalTime;
                                selectedPause.StartValidate = item.ValidationDate == null ? false : true;

                                selectedPause.PauseReason = item.PauseReason;
                                selectedPause.PauseExtraInformation = item.PauseExtraInformation;
                                selectedPause.Image = item.PauseReason.Value.GetImageFile();

                                // Same minute truncation as in the request branch, so both sources
                                // give the same durations.
                                from = item.LocalTime;
                                from = from.Value.AddSeconds(from.Value.Second * -1);
                            }

                            if (item.Type == ETimeRecordType.ResumeWorkday)
                            {
                                selectedPause.PauseEndMaintainPosition = true; //Override
                                selectedPause.TimerecordIdEnd = item.Id;
                                selectedPause.DateEndstring = item.LocalDateTimeInString;
                                selectedPause.DateEnd = item.LocalTime;
                                selectedPause.EndValidate = item.ValidationDate == null ? false : true;

                                to = item.LocalTime;
                                to = to.Value.AddSeconds(to.Value.Second * -1);

                                TimeSpan ts = to.Value.Subtract(from.Value);

                                selectedPause.Duration = System.Convert.ToInt64(ts.TotalSeconds).ToReadableString();

                                selectedPauses.Add(selectedPause);
                            }
                        }

                        if (selectedPauses.Count > 0)
                        {
                            selectedPauses[0].AnimationOnStart = true;
                        }

                        workdayItem.pauses = selectedPauses;
                    }
                    else
                    {
                        // No records at all leaves exist false, so the warning and pop below
                        // follow.
                        workdayItem.pauses = new List<PauseEditItem>();
                        PauseItems = null;
                        PauseListHeightRequest = 0;
                    }
                }

                // Only a found workday fills the pickers. Otherwise the user is told it does not
                // exist and the page pops.
                if (exist)
                {
                    // Only the owner is offered to unvalidate records before editing.
                    if (UserId == userIdWhoEdit)
                    {
                        // Called with false, this only checks whether any record is validated and
                        // makes no server calls.
                        if (await RecordsValidated(false))
                        {
                            if (await UserDialogs.Instance.ConfirmAsync(AppResources.WorkdayEditPage_TimeRecordsValidatedMessage, AppResources.Alert_Warning, AppResources.Yes, AppResources.No))
                            {
                                // Called with true, this unvalidates each validated record on the
                                // server and clears its flag.
                                await RecordsValidated(true);

                                // Clearing these flags unlocks the pickers below, and the snapshot
                                // taken afterwards in LoadInfo records the cleared state.
                                workdayItem.startValidate = false;
                                workdayItem.endValidate = false;

                                foreach (PauseEditItem item in workdayItem.pauses)
                                {
                                    item.StartValidate = false;
                                    item.EndValidate = false;
                                }
                            }
                        }
                    }

                    EditorNoteToApproversText = workdayItem.noteToApprover;

                    // Start first, because the start day setter also writes the end day.
                    PickerStartDateDate = workdayItem.startWorkday.Date;
                    PickerStartTimeTime = workdayItem.startWorkday.TimeOfDay;

                    // A validated start locks its date, time and keep-position switch and tints
                    // the pickers light red.
                    if (workdayItem.startValidate)
                    {
                        PickerStartDateIsEnabled = false;
                        PickerStartDateBackgroundColor = RentariaColors.LightRed;

                        PickerStartTimeIsEnabled = false;
                        PickerStartTimeBackgroundColor = RentariaColors.LightRed;

                        SwitchMaintainPositionStartIsEnabled = false;
                    }
                    else
                    {
                        PickerStartDateIsEnabled = true;
                        PickerStartTimeIsEnabled = true;
                        SwitchMaintainPositionStartIsEnabled = true;
                    }

                    SwitchMaintainPositionStartIsToggled = workdayItem.startWorkdayKeepPosition;

                    // Set after the start day so the end day keeps its own value instead of the
                    // copied one.
                    PickerEndDateDate = workdayItem.endWorkday.Date;
                    PickerEndTimeTime = workdayItem.endWorkday.TimeOfDay;

                    SwitchMaintainPositionEndIsToggled = workdayItem.endWorkdayKeepPosition;

                    // A validated end is locked in the same way as the start.
                    if (workdayItem.endValidate)
                    {
                        PickerEndDateIsEnabled = false;
                        PickerEndDateBackgroundColor = RentariaColors.LightRed;

                        PickerEndTimeIsEnabled = false;
                        PickerEndTimeBackgroundColor = RentariaColors.LightRed;

                        SwitchMaintainPositionEndIsEnabled = false;
                    }
                    else
                    {
                        PickerEndDateIsEnabled = true;
                        PickerEndTimeIsEnabled = true;
                        SwitchMaintainPositionEndIsEnabled = true;
                    }

                    // Pauses were built from time-sorted records, so the list appears in
                    // start-time order.
                    PauseItems = new ObservableCollection<PauseEditItem>(workdayItem.pauses);
                    PauseListHeightRequest = workdayItem.pauses.Count > 0 ? workdayItem.pauses.Count * PauseListRowHeight : 0;
                }
                else
                {
                    await messagingService.ShowWarningAsync(AppResources.WorkdayEditPage_NotExistWorkday);
                    await Navigation.PopAsync();
                }
            }
            catch (RentariaException exception)
            {
                throw exception;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Loads the workday's pending request intervals or its recorded intervals and turns them
        /// into project items numbered from 1 in start order. A null result gives an empty,
        /// collapsed list.
        /// </summary>
        private async Task LoadTasksAsync()
        {
            try
            {
                // A single call returns either the pending request's intervals or the recorded
                // ones.
                WorkIntervalsDTO workIntervalsDTO = await myProjectsBL.GetPendingRequestOrWorkintervalByWorkdayIdAsync(WorkdayId);

                if (workIntervalsDTO != null && workIntervalsDTO.workIntervals.Count > 0)
                {
                    // Sorting the yyyyMMddHHmmss text sorts the intervals by start time.
                    workIntervalsDTO.workIntervals = workIntervalsDTO.workIntervals.OrderBy(o => o.StartDateInString).ToList();
                }

                List<ProjectEditItem> projectEditItems = new List<ProjectEditItem>();

                if (workIntervalsDTO != null)
                {
                    // Ids restart at 1 on each load, so WorkItemId matches list position until
                    // items are added or removed.
                    int id = 0;
                    foreach (WorkInterval_shortDTO task in workIntervalsDTO.workIntervals)
                    {
                        ProjectEditItem project = new ProjectEditItem();

                        id++;
                        project.WorkItemId = id;

                        // Dates are parsed from invariant text, and the display strings use the
                        // current culture's "g" format.
                        project.startDate = DateTime.ParseExact(task.StartDateInString, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture); //Override
                        project.startDateInString = DateTime.ParseExact(task.StartDateInString, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture).ToString("g"); //Override
                        project.endDate = DateTime.ParseExact(task.EndDateInString, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture); //Override
                        project.endDateInString = DateTime.ParseExact(task.EndDateInString, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture).ToString("g"); //Override
                        // Duration comes from the server and is not recalculated from the dates.
                        project.durationInSeconds = task.DurationInSeconds;
                        project.Duration = task.DurationInSeconds.ToReadableString(); //Override
                        project.Image = ETaskTypeTypeExtension.GetImageFile(task.TaskType);
                        project.taskType = task.TaskType;
                        project.taskDescription = task.TaskDescription;
                        project.taskTypeDescriptor = task.TaskTypeDescriptor;
                        project.projectId = task.ProjectId;
                        project.projectName = task.ProjectName;
                        project.myCustomerId = task.MyCustomerId;
                        project.myCustomerName = task.MyCustomerName;

                        projectEditItems.Add(project);
                    }

                    // Marks the first project for the list's start-up animation.
                    if (projectEditItems.Count > 0)
                    {
                        projectEditItems[0].AnimationOnStart = true;
                    }

                    // Replaces whatever project list LoadWorkdayAsync or an earlier load left
                    // behind.
                    workdayItem.projects = projectEditItems;

                    ProjectItems = new ObservableCollection<ProjectEditItem>(projectEditItems);
                    ProjectListHeightRequest = projectEditItems.Count * ProjectListRowHeight;
                }
                else
                {
                    workdayItem.projects = new List<ProjectEditItem>();
                    ProjectItems = null;
                    ProjectListHeightRequest = 0;
                }
            }
            catch (RentariaException exception)
            {
                throw exception;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// With Validate false, returns true as soon as any record (start, end, or a pause's start
        /// or end) is validated, and false otherwise. With Validate true, it unvalidates each
        /// validated record on the server in that order, clears its flag and returns false. If a
        /// server call fails, records already processed stay unvalidated and the exception
        /// propagates.
        /// </summary>
        private async Task<bool> RecordsValidated(bool Validate)
        {
            try
            {
                // Returns false when there is no workday item to check.
                if (workdayItem == null)
                {
                    return false;
                }

                // With a validated start and nothing else validated, the check call returns true
                // here without looking at pauses.
                if ((workdayItem.startValidate | workdayItem.endValidate))
                {
                    if (Validate)
                    {
                        if (workdayItem.startValidate)
                        {
                            await timeRecordsBL.UnvalidateTimeRecordAsync(workdayItem.startWorkdayId);
                            workdayItem.startValidate = false;
                        }

                        if (workdayItem.endValidate)
                        {
                            await timeRecordsBL.UnvalidateTimeRecordAsync(workdayItem.endWorkdayId);
                            workdayItem.endValidate = false;
                        }
                    }
                    else return true;

                }

                // Pauses are checked only after the start and end records, in list order.
                foreach (PauseEditItem item in workdayItem.pauses)
                {
                    if ((item.StartValidate | item.EndValidate))
                    {
                        if (Validate)
                        {
                            if (item.StartValidate)
                            {
                                await timeRecordsBL.UnvalidateTimeRecordAsync(item.TimerecordIdStart);
                                item.StartValidate = false;
                            }

                            if (item.EndValidate)
                            {
                                await timeRecordsBL.UnvalidateTimeRecordAsync(item.TimerecordIdEnd);
                                item.EndValidate = false;
                            }
                        }
                        else return true;
                    }
                }

                // Reached when nothing was validated, or after unvalidating everything.
                return false;
            }
            catch (RentariaException exception)
            {
                throw exception;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Runs from the SelectedUser setter as async void, so all errors are caught here. For new
        /// workdays, a user with generated assisted time records is rejected with a warning and the
        /// selection is cleared.
        /// </summary>
        private async void ChangeUser()
        {
            // Skips the check for a cleared selection, which also ends the re-entry caused by
            // setting SelectedUser to null below.
            if (SelectedUser == null)
            {
                return;
            }

            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    // Existing workdays cannot change owner, so the check applies only to new
                    // ones.
                    if (IsNew)
                    {
                        // The user is matched by Name, as Save does, not by the selected object's
                        // Id.
                        User user = users.FirstOrDefault(f => f.Name == SelectedUser.Name);

                        if (user != null && await HasPendingAssistanceTimeRecordsAsync(user.Id))
                        {
                            await messagingService.ShowWarningAsync(AppResources.WorkdayEditPage_HasPendingAssistanceTimeRecords);
                            // Clearing the selection makes IsOK reject a save until another user
                            // is chosen.
                            SelectedUser = null;
                        }
                    }
                }
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync(exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Runs from the SelectedPause setter. It opens the pause editor for the selected row with
        /// the current workdayItem bounds, which are not refreshed from the pickers as
        /// EditPauseCommand does.
        /// </summary>
        private async void ChangePause()
        {
            if (SelectedPause == null)
            {
                return;
            }

            try
            {
                CanExecute = false;

                WorkdayEditPausesView view = new WorkdayEditPausesView(workdayItem.pauses, workdayItem.projects, workdayItem.startWorkday, workdayItem.endWorkday, SelectedPause);

                // The same one-reply subscription used by the pause commands.
                MessagingCenter.Subscribe<WorkdayEditPausesViewModel, PauseEditItem>(this, "WorkdayEdit_UpdatePauses", async (obj, _pauseItem) =>
                {
                    await UpdatePauses(_pauseItem);
                });

                await Navigation.PushAsync(view);
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync(exception);
            }
            finally
            {
                CanExecute = true;
                // Clearing the selection lets the same row be selected again. It re-enters this
                // method, which returns at the null check.
                SelectedPause = null;
            }
        }

        /// <summary>
        /// Project counterpart of ChangePause: opens the project editor for the selected row and
        /// clears the selection afterwards.
        /// </summary>
        private async void ChangeProject()
        {
            if (SelectedProject == null)
            {
                return;
            }

            try
            {
                CanExecute = false;

                WorkdayEditProjectsView view = new WorkdayEditProjectsView(workdayItem.projects, workdayItem.pauses, workdayItem.startWorkday, workdayItem.endWorkday, SelectedProject);

                MessagingCenter.Subscribe<WorkdayEditProjectsViewModel, ProjectEditItem>(this, "WorkdayEdit_UpdateProjects", async (obj, _projectItem) =>
                {
                    await UpdateProjects(_projectItem);
                });

                await Navigation.PushAsync(view);
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync(exception);
            }
            finally
            {
                CanExecute = true;
                // Clearing re-enters ChangeProject, which returns at its null check.
                SelectedProject = null;
            }
        }

        /// <summary>
        /// Reports whether any assisted time records have been generated for the user. An id of 0
        /// returns false without a server call.
        /// </summary>
        private async Task<bool> HasPendingAssistanceTimeRecordsAsync(long userId)
        {
            if (userId == 0)
            {
                return false;
            }

            // Any count above zero blocks choosing this user for a new workday in ChangeUser.
            int generatedAssistedTimeRecords = await assistedTimeRecordsBL.GetNumberAssistedTimeRecordsGeneratedForUserAsync(userId);

            return generatedAssistedTimeRecords > 0;
        }

        #endregion Methods
    }
}
