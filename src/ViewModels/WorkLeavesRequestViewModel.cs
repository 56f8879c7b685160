/*
 * Drives a page for creating or editing an absence request. When the page appears, Init sets the
 * form up in one of three modes: a new request for the logged user, an approver choosing a user
 * first, or editing a stored request. Choosing a leave type clears the cached date and time parts,
 * and CalculateDateTime fills defaults, builds the combined start and end, writes them back to the
 * bound pickers and formats the duration. Save only validates and then reveals the note entry.
 * Accept sends the request to WorkLeavesRequestBL, broadcasts two MessagingCenter messages and
 * pops the page. Each command turns CanExecute off while it runs and back on in its finally block.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    /// <summary>
    /// Derives from BaseViewModel, whose SetProperty and Title hold the bound state here. All form
    /// state lives in this one instance, shared by the setters, Init and CalculateDateTime.
    /// </summary>
    public class WorkLeavesRequestViewModel : BaseViewModel
    {
        #region properties
        
        #region fields
        
        /// <summary>
        /// Supplied by the constructor, where each parameter defaults to null. The command
        /// handlers, Init and GetWorkleaveTypesForThisUser call these directly, so a caller must
        /// pass the ones it will use.
        /// </summary>
        MessagingService messagingService;
        WorkLeavesRequestBL workLeavesRequestBL;
        WorkLeavesBL workLeavesBL;
        UsersBL usersBL;

        #endregion

        /// <summary>
        /// Invoked by Save after validation passes, so the view can move focus to the note entry.
        /// It is called through a null-conditional, so leaving it unset is harmless.
        /// </summary>
        public Action NoteFocus { get; set; }

        /// <summary>
        /// Accept calls PopAsync on this after saving, so it must be set before the Accept command
        /// can run.
        /// </summary>
        public INavigation Navigation { get; set; }

        /// <summary>
        /// Selects the mode Init uses. Null means a new request. A UserId of 0 means an approver
        /// must first pick a user. Any other value edits the stored request. Accept treats both
        /// null and an Id of 0 as a new request.
        /// </summary>
        public GetWorkLeavesRequestDTO WorkLeavesRequest { get; set; }

        private bool canExecute = true;
        /// <summary>
        /// The setter re-queries the four commands built with the CanExecute predicate, so their
        /// bound buttons disable while one command runs. OnDisappearingCommand has no predicate and
        /// is not re-queried.
        /// </summary>
        public bool CanExecute
        {
            get => canExecute;
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                SaveCommand.ChangeCanExecute();
                AcceptCommand.ChangeCanExecute();
                CancelCommand.ChangeCanExecute();
            }
        }

        #region Date/Time validation
        /// <summary>
        /// The combined start and end at minute precision, written only by CalculateDateTime. Save
        /// rejects the request unless start is before end, and Accept sends them as FromUtcDate and
        /// ToUtcDate.
        /// </summary>
        private DateTime _TotalTimeStart;
        private DateTime _TotalTimeEnd;

        /// <summary>
        /// Cached date and time parts. Null means no value has been chosen yet, and
        /// CalculateDateTime then fills in a default. The picker setters compare against these to
        /// tell a real change from an echo of the same value.
        /// </summary>
        private DateTime? _workleaveDateStart;
        private TimeSpan? _workleaveTimeStart;
        private DateTime? _workleaveDateEnd;
        private TimeSpan? _workleaveTimeEnd;

        /// <summary>
        /// Uso esta variable para no recalcular las horas al hacer un posible change del UI
        /// </summary>
        private bool vmChange = false;
        #endregion
        
        #region title
        
        /// <summary>
        /// Header text. It is built from a resource prefix plus the name of whichever user the
        /// request is for.
        /// </summary>
        private string descriptionText;
        public string DescriptionText
        {
            get => descriptionText;
            set => SetProperty(ref descriptionText, value);
        }

        #endregion

        #region WorkLeavesRequest details


        #region Picker WorkLeaves

        /// <summary>
        /// Replaced with a new collection each time types are loaded, by Init for the logged user
        /// or by GetWorkleaveTypesForThisUser for a chosen user.
        /// </summary>
        private ObservableCollection<WorkLeave> pickerWorkLeavesTypeItemsSource;
        public ObservableCollection<WorkLeave> PickerWorkLeavesTypeItemsSource
        {
            get => pickerWorkLeavesTypeItemsSource;
            set => SetProperty(ref pickerWorkLeavesTypeItemsSource, value);
        }

        private WorkLeave pickerWorkLeavesTypeSelectedItem;
        /// <summary>
        /// Besides storing the value, the setter derives the help texts, the time-picker visibility
        /// and the hours-or-days label from IsPaid and IsPerHours. A null value hides the details
        /// and empties the texts. Any dates chosen under a previous type are dropped, so switching
        /// type always restarts from defaults.
        /// </summary>
        public WorkLeave PickerWorkLeavesTypeSelectedItem
        {
            get => pickerWorkLeavesTypeSelectedItem;
            set
            {
                SetProperty(ref pickerWorkLeavesTypeSelectedItem, value);
                StackToHideIsVisible = value != null;
                HelpForTypeIsVisible = value == null;
                HelpIsPaidText = value != null ? (value.IsPaid == false ? AppResources.WorkLeavesRequestEditPage_IsNotPaidDescription : AppResources.WorkLeavesRequestEditPage_IsPaidDescription): "";
                HelpTypeText = value != null ? (value.IsPerHours == false ? AppResources.WorkLeavesRequestEditPage_IsPerDaysDescription : AppResources.WorkLeavesRequestEditPage_IsPerHoursDescription): "";
                // Time pickers and the minute part of the duration appear only for per-hours
                // types. Per-days types span whole days, from 00:00 to 23:59.
                WorkLeaveTimeStartIsVisible = value != null ? (value.IsPerHours == true ? true : false) : false;
                WorkLeaveTimeEndIsVisible = value != null ? (value.IsPerHours == true ? true : false) : false;
                WorkLeaveDurationMinutesIsVisisble = value != null ? (value.IsPerHours == true ? true : false) : false;
                LabelWorkLeaveDurationHoursOrDays = value != null ? (value.IsPerHours == false ? AppResources.DateUtils_Days : AppResources.DateUtils_Hours) : "";
                // Vuelvo a poner a cero los días para que los calcule en función de el worlkeave seleccionado
                _workleaveDateStart = null;
                _workleaveDateEnd = null;
                _workleaveTimeStart =  null;
                _workleaveTimeEnd = null;

                // With a null selection, this returns at once and leaves the cached parts null.
                // With a non-null selection, it computes defaults from the current time.
                CalculateDateTime();
            }
        }

        /// <summary>
        /// Save requires this to be non-blank, and Accept sends it as Name.
        /// </summary>
        private string entryNameText;
        public string EntryNameText
        {
            get => entryNameText;
            set => SetProperty(ref entryNameText, value);
        }
        
        private bool stackToHideIsVisible;
        public bool StackToHideIsVisible
        {
            get => stackToHideIsVisible;
            set => SetProperty(ref stackToHideIsVisible, value);
        }
        
        private bool helpForTypeIsVisible;
        public bool HelpForTypeIsVisible
        {
            get => helpForTypeIsVisible;
            set => SetProperty(ref helpForTypeIsVisible, value);
        }

        /// <summary>
        /// Enabled for new requests and disabled when editing, so the type of a stored request
        /// cannot be changed here.
        /// </summary>
        private bool pickerWorkLeavesTypeIsEnabled;
        public bool PickerWorkLeavesTypeIsEnabled
        {
            get => pickerWorkLeavesTypeIsEnabled;
            set => SetProperty(ref pickerWorkLeavesTypeIsEnabled, value);
        }

        
        private string helpIsPaidText;
        public string HelpIsPaidText
        {
            get => helpIsPaidText;
            set => SetProperty(ref helpIsPaidText, value);
        }
        
        private string helpTypeText;
        public string HelpTypeText
        {
            get => helpTypeText;
            set => SetProperty(ref helpTypeText, value);
        }

        #endregion

        #region DatePickers

        private DateTime workLeaveDateStart;
        /// <summary>
        /// The bound field is always updated so the picker shows the value. It counts as user input
        /// only when it differs from the cached part, is not the 1900-01-01 value, a type is
        /// selected, and CalculateDateTime is not the one writing it.
        /// </summary>
        public DateTime WorkLeaveDateStart
        {
            get => workLeaveDateStart;
            set
            {
                SetProperty(ref workLeaveDateStart, value);

                // Input inválido no procesado: Lo ignoramos (la ejecución se detiene ignorando el update). Ocurre al seleccionarlo en el UI, sólo cuando el valor es inválido
                if (_workleaveDateStart != value && value != new DateTime(1900, 1, 1) && PickerWorkLeavesTypeSelectedItem != null && !vmChange)
                {
                    // Only the start is replaced. The cached end stays as it was, so moving the
                    // start past the end gives a negative duration, and Save then refuses it with
                    // the dates error.
                    _workleaveDateStart = value;
                    CalculateDateTime();
                }
            }
        }

        private DateTime workLeaveDateEnd;
        public DateTime WorkLeaveDateEnd
        {
            get => workLeaveDateEnd;
            set
            {
                SetProperty(ref workLeaveDateEnd, value);

                // Input inválido no procesado: Lo ignoramos (la ejecución se detiene ignorando el update). Ocurre al seleccionarlo en el UI, sólo cuando el valor es inválido
                if (_workleaveDateEnd != value && value != new DateTime(1900, 1, 1) && PickerWorkLeavesTypeSelectedItem != null && !vmChange)
                {
                    // Likewise, only the end changes. The start and both times keep their cached
                    // values in the recalculation.
                    _workleaveDateEnd = value;
                    CalculateDateTime();
                }
            }
        }

        private TimeSpan workLeaveTimeStart;
        public TimeSpan WorkLeaveTimeStart
        {
            get => workLeaveTimeStart;
            set
            {
                SetProperty(ref workLeaveTimeStart, value);
                // The comparison is against a nullable value, so a null cached time always counts
                // as a change. There is no sentinel check here, unlike the date setters.
                if (_workleaveTimeStart != value && PickerWorkLeavesTypeSelectedItem != null && !vmChange)
                {
                    _workleaveTimeStart = value;
                    CalculateDateTime();
                }
            }
        }

        private TimeSpan workLeaveTimeEnd;
        public TimeSpan WorkLeaveTimeEnd
        {
            get => workLeaveTimeEnd;
            set
            {
                SetProperty(ref workLeaveTimeEnd, value);
                if (_workleaveTimeEnd != value && PickerWorkLeavesTypeSelectedItem != null && !vmChange)
                {
                    _workleaveTimeEnd = value;
                    // Recalculates with the new end time. The start time and both dates keep their
                    // cached values.
                    CalculateDateTime();
                }
            }
        }

        #endregion
        
        #region DataPicker visibilitys

        private bool workLeaveTimeStartIsVisible;
        public bool WorkLeaveTimeStartIsVisible
        {
            get => workLeaveTimeStartIsVisible;
            set => SetProperty(ref workLeaveTimeStartIsVisible, value);
        }

        private bool workLeaveTimeEndIsVisible;
        public bool WorkLeaveTimeEndIsVisible
        {
            get => workLeaveTimeEndIsVisible;
            set => SetProperty(ref workLeaveTimeEndIsVisible, value);
        }

        private bool workLeaveDurationMinutesIsVisisble;
        public bool WorkLeaveDurationMinutesIsVisisble
        {
            get => workLeaveDurationMinutesIsVisisble;
            set => SetProperty(ref workLeaveDurationMinutesIsVisisble, value);
        }

        private string labelWorkLeaveDurationHoursOrDays;
        public string LabelWorkLeaveDurationHoursOrDays
        {
            get => labelWorkLeaveDurationHoursOrDays;
            set => SetProperty(ref labelWorkLeaveDurationHoursOrDays, value);
        }

        #endregion
        
        #region datetime duration
        
        /// <summary>
        /// Text such as "1 h. 30 m." or "2 d.", set by CalculateDateTime. Init's new-request branch
        /// clears it.
        /// </summary>
        private string workLeaveDuration;
        public string WorkLeaveDuration
        {
            get => workLeaveDuration;
            set => SetProperty(ref workLeaveDuration, value);
        }

        #endregion

        #region status
        /// <summary>
        /// Shown only in edit mode, where it and StatusColor come from the stored request.
        /// </summary>
        private string statusDescription;
        public string StatusDescription
        {
            get => statusDescription;
            set => SetProperty(ref statusDescription, value);
        }

        private Color statusColor;
        public Color StatusColor
        {
            get => statusColor;
            set => SetProperty(ref statusColor, value);
        }

        
        private bool statusIsVisible;
        public bool StatusIsVisible
        {
            get => statusIsVisible;
            set => SetProperty(ref statusIsVisible, value);
        }

        #endregion

        #region notes
        
        /// <summary>
        /// Filled only in edit mode, with the stored request's notes ordered newest first.
        /// </summary>
        private List<WorkLeaveRequestNotes> workLeavesRequestNotesListItemsSource;
        public List<WorkLeaveRequestNotes> WorkLeavesRequestNotesListItemsSource
        {
            get => workLeavesRequestNotesListItemsSource;
            set => SetProperty(ref workLeavesRequestNotesListItemsSource, value);
        }
        
        private bool stackWorkLeavesRequestNotesIsVisible;
        public bool StackWorkLeavesRequestNotesIsVisible
        {
            get => stackWorkLeavesRequestNotesIsVisible;
            set => SetProperty(ref stackWorkLeavesRequestNotesIsVisible, value);
        }

        /// <summary>
        /// Shown by Save once validation passes and hidden again by Cancel. Accept sends whatever
        /// EntryNoteText holds as the note.
        /// </summary>
        private bool stackEntryNoteIsVisible;
        public bool StackEntryNoteIsVisible
        {
            get => stackEntryNoteIsVisible;
            set => SetProperty(ref stackEntryNoteIsVisible, value);
        }

        private string entryNoteText;
        public string EntryNoteText
        {
            get => entryNoteText;
            set => SetProperty(ref entryNoteText, value);
        }

        #endregion
        
        /// <summary>
        /// Turned off by Save while the note entry is open. Cancel and Accept's finally block turn
        /// it back on.
        /// </summary>
        private bool mainStackLayoutIsEnabled;
        public bool MainStackLayoutIsEnabled
        {
            get => mainStackLayoutIsEnabled;
            set => SetProperty(ref mainStackLayoutIsEnabled, value);
        } 
        
        private bool usersIsVisible;
        public bool UsersIsVisible
        {
            get => usersIsVisible;
            set => SetProperty(ref usersIsVisible, value);
        }
        private ObservableCollection<User> userItems;
        public ObservableCollection<User> UserItems
        {
            get => userItems;
            set => SetProperty(ref userItems, value);
        }

        private User selectedUser;
        /// <summary>
        /// Picking a non-null user starts GetWorkleaveTypesForThisUser without waiting for it. The
        /// setter returns before the types have loaded.
        /// </summary>
        public User SelectedUser
        {
            get => selectedUser;
            set
            {
                SetProperty(ref selectedUser, value);
                if (value != null)
                {
                    GetWorkleaveTypesForThisUser(value);
                }
            }
        }

        /// <summary>
        /// The user the request is for. Init sets it to the logged user, and it is replaced only
        /// after types load successfully for a user the approver picked. Accept reads its Id for
        /// new requests.
        /// </summary>
        User userWorkLeave;


        /// <summary>
        /// Set by CalculateDateTime from the selected type's EmployeeCanEdit flag.
        /// </summary>
        private bool dateTimeEndIsEnabled;
        public bool DateTimeEndIsEnabled
        {
            get => dateTimeEndIsEnabled;
            set => SetProperty(ref dateTimeEndIsEnabled, value);
        }

        #endregion

        #region commands

        /// <summary>
        /// OnDisappearingCommand takes no predicate, and its handler does nothing.
        /// </summary>
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command SaveCommand { get; }
        public Command CancelCommand { get; }
        public Command AcceptCommand { get; }

        #endregion

        #endregion

        #region constructors

        /// <summary>
        /// Every service parameter is optional. The four main commands share the CanExecute
        /// predicate. The form starts enabled, with the user list and the note entry hidden.
        /// </summary>
        public WorkLeavesRequestViewModel(MessagingService _messagingService = null, WorkLeavesRequestBL _workLeavesRequestBL = null, WorkLeavesBL _workLeavesBL = null, UsersBL _usersBL = null)
        {
            this.messagingService = _messagingService;
            this.workLeavesRequestBL = _workLeavesRequestBL;
            this.workLeavesBL = _workLeavesBL;
            this.usersBL = _usersBL;

            Title = AppResources.WorkLeavesRequestPage_Title;
            
            OnAppearingCommand = new Command(
                async () => await ExecuteOnAppearingCommand(),
                () => CanExecute
            );
            OnDisappearingCommand = new Command(
                () => ExecuteOnDisappearingCommand()
            );
            SaveCommand = new Command(
                async () => await ExecuteSaveCommand(),
                () => CanExecute
            );
            CancelCommand = new Command(
                async () => await ExecuteCancelCommand(),
                () => CanExecute
            );
            AcceptCommand = new Command(
                async () => await ExecuteAcceptCommand(),
                () => CanExecute
            );

            UsersIsVisible = false; 
            MainStackLayoutIsEnabled = true;
            StackEntryNoteIsVisible = false;
        }

        #endregion

        #region commandsFunc

        #region Base Commands

        /// <summary>
        /// Init runs inside a loading dialog. A RentariaException goes to ShowMessageAsync and any
        /// other exception to ShowWarningAsync. Init's early returns, such as when no leave types
        /// exist, end here normally, and CanExecute is restored either way.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await Init();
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


        private void ExecuteOnDisappearingCommand()
        {
        }

        /// <summary>
        /// Nothing is saved here. Three checks run in order: type, then name, then date order. The
        /// first failure shows a warning and returns, and finally still re-enables the commands. On
        /// success the form locks and the note entry opens, so the request is written later by
        /// Accept.
        /// </summary>
        private async Task ExecuteSaveCommand()
        {
            try
            {
                CanExecute = false;

                if (PickerWorkLeavesTypeSelectedItem == null)
                {
                    await messagingService.ShowWarningAsync(AppResources.WorkLeavesRequestEditPage_TypeRequired);
                    return;
                }
                else if (string.IsNullOrWhiteSpace(EntryNameText))
                {
                    await messagingService.ShowWarningAsync(AppResources.WorkLeavesRequestEditPage_NameRequired);
                    return;
                }
                else if(this._TotalTimeStart >= this._TotalTimeEnd)
                {
                    await messagingService.ShowWarningAsync(AppResources.WorkLeavesRequestEditPage_ErrorDates);
                    return;
                }
                MainStackLayoutIsEnabled = false;
                StackEntryNoteIsVisible = true;
                NoteFocus?.Invoke();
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
        /// Discards the typed note and reopens the form. The request fields keep their values, so
        /// Save can be pressed again.
        /// </summary>
        private async Task ExecuteCancelCommand()
        {
            try
            {
                CanExecute = false;
                EntryNoteText = "";
                StackEntryNoteIsVisible = false;
                MainStackLayoutIsEnabled = true;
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
        /// Both branches send the request through WorkLeaveRequestUpdate. The new-request branch
        /// carries a UserId and no Id. The edit branch carries the Id, resets Status to the request
        /// state, clears JustificationSubmitted and marks the note as an update. On an exception,
        /// the page stays open with the form re-enabled.
        /// </summary>
        private async Task ExecuteAcceptCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // An approver-mode request (UserId 0) whose Id is also 0 takes this branch, so
                    // it is filed for the user chosen from the list.
                    if (WorkLeavesRequest == null || WorkLeavesRequest.Id == 0)
                    {
                        WorkLeaveRequest wlr = new WorkLeaveRequest()
                        {
                            Name = EntryNameText,
                            Description = "",
                            UserId = userWorkLeave.Id,
                            WorkLeaveId = PickerWorkLeavesTypeSelectedItem.Id,
                            FromUtcDate = _TotalTimeStart,
                            ToUtcDate = _TotalTimeEnd,
                            Note = EntryNoteText
                        };
                        // UserId comes from userWorkLeave, which is the logged user unless an
                        // approver's selection replaced it. PickerWorkLeavesTypeSelectedItem
                        // cannot be null here, because Save had to pass validation first.
                        await workLeavesRequestBL.WorkLeaveRequestUpdate(wlr);
                    }
                    else
                    {
                        WorkLeaveRequest wlr = new WorkLeaveRequest()
                        {
                            Description = "",
                            Id = WorkLeavesRequest.Id,
                            FromUtcDate = _TotalTimeStart,
                            ToUtcDate = _TotalTimeEnd,
                            JustificationSubmitted = false,
                            Name = EntryNameText,
                            Status = EWorkLeaveRequestStatus.WorkLeaveRequest,
                            WorkLeaveId = PickerWorkLeavesTypeSelectedItem.Id,
                            Note = EntryNoteText,
                            NoteType = EWorkLeaveRequestNoteType.WorkLeaveNoteUpdated
                        };
                        await workLeavesRequestBL.WorkLeaveRequestUpdate(wlr);
                    }
                    
                    // These message names must match the strings the subscribing pages listen for,
                    // so the list and the time-record panel reload.
                    MessagingCenter.Send(this, "WorkLeavesRequestList_UpdateWorkLeavesRequest");
                    MessagingCenter.Send(this, "TimeRecordPanel_UpdateWorkLeavesRequest");
                    
                    // The pop happens inside the loading scope, so the dialog closes only after
                    // navigation completes.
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
                this.MainStackLayoutIsEnabled = true;
                CanExecute = true;
            }
        }

        #endregion

        /// <summary>
        /// Picks one of three setups from WorkLeavesRequest, and every branch ends with a return.
        /// The setup determines which user the request is for, whether the type can change, and
        /// whether status and notes are shown.
        /// </summary>
        private async Task Init()
        {
            // El usuario logado es el primer usuario afectado siempre
            this.userWorkLeave = SessionData.LoggedUser;

            #region nueva solicitud
            
            if (this.WorkLeavesRequest == null)
            {
                // Types are loaded for the logged user. If the list is empty, a warning is shown
                // and the method returns, leaving the picker empty and the form as the constructor
                // left it.
                var wl = await workLeavesBL.WorkLeaveGetByUser(SessionData.LoggedUser.Id);
                if (wl.Count == 0)
                {
                    await messagingService.ShowWarningAsync(AppResources.WorkLEavesRequestEditPage_NoWorkleaveTypesTitle, AppResources.WorkLeavesRequestEditPage_NoWorkleaveTypesDescription);
                    return;
                }
                this.PickerWorkLeavesTypeItemsSource = new ObservableCollection<WorkLeave>(wl);
                UsersIsVisible = false;
                DescriptionText = AppResources.WorkLeavesRequestPage_NewDescription + this.userWorkLeave.Name;
                StatusIsVisible = false;
                StatusDescription = "";
                this.statusColor = Color.Black;
                EntryNameText = "";
                this._workleaveDateStart = null;
                this._workleaveDateEnd = null;
                this._workleaveTimeStart = null;
                this._workleaveTimeEnd = null;
                // Running this setter clears the cached parts and hides the type details.
                // CalculateDateTime then returns at once, because nothing is selected.
                PickerWorkLeavesTypeSelectedItem = null;
                PickerWorkLeavesTypeIsEnabled = true;
                WorkLeaveDuration = "";
                StackWorkLeavesRequestNotesIsVisible = false;
                
                return;

            }
            #endregion
            
            #region actualizar solicitud
            else
            {
                #region responsable
                
                // Approver mode: this branch loads only the users the approver handles, sorted by
                // name, and loads no leave types. Types arrive when a user is picked, through
                // SelectedUser.
                if(WorkLeavesRequest.UserId == 0)
                {
                    UsersIsVisible = true;
                    var retProfiles = await workLeavesRequestBL.WorkLeaveGetUsersByApproverAsync();
                    this.UserItems = new ObservableCollection<User>(retProfiles.OrderBy(o => o.Name));
                    DescriptionText = AppResources.WorkLeavesRequestPage_NewDescription + this.userWorkLeave.Name;
                    StatusIsVisible = false;
                    StatusDescription = "";
                    this.statusColor = Color.Black;
                    EntryNameText = "";
                    this._workleaveDateStart = null;
                    this._workleaveDateEnd = null;
                    this._workleaveTimeStart = null;
                    this._workleaveTimeEnd = null;
                    PickerWorkLeavesTypeSelectedItem = null;
                    PickerWorkLeavesTypeIsEnabled = true;
                    StackWorkLeavesRequestNotesIsVisible = false;

                    return;
                }
                #endregion
                
                #region usuario normal
                else
                {
                    // Types are loaded for the logged user, not for the request's UserId, so the
                    // stored type is found only if that user can use it.
                    var wl = await workLeavesBL.WorkLeaveGetByUser(SessionData.LoggedUser.Id);
                    if (wl.Count == 0)
                    {
                        await messagingService.ShowWarningAsync(AppResources.WorkLeavesRequestEditPage_NoWorkleaveTypesDescription, AppResources.WorkLEavesRequestEditPage_NoWorkleaveTypesTitle);
                        return;
                    }
                    this.PickerWorkLeavesTypeItemsSource = new ObservableCollection<WorkLeave>(wl);
                    this.usersIsVisible = false;
                    this.DescriptionText = AppResources.WorkLeavesRequestPage_EditDescription + SessionData.LoggedUser.Name;
                    this.StatusIsVisible = true;
                    this.StatusDescription = WorkLeavesRequest.RequestStatusDescription;
                    this.StatusColor = WorkLeavesRequest.RequestStatusColor;
                    this.EntryNameText = WorkLeavesRequest.Name;
                    // Order matters here. Setting the selection clears the cached parts and
                    // computes defaults from now, and the next four lines then overwrite them with
                    // the stored values before recalculating. If the stored type is not among the
                    // loaded ones, the selection is null and both calculations return without
                    // doing anything.
                    this.PickerWorkLeavesTypeSelectedItem = this.PickerWorkLeavesTypeItemsSource.FirstOrDefault(f => f.Id == WorkLeavesRequest.WorkLeaveId);
                    this._workleaveDateStart = WorkLeavesRequest.FromDateInDateTime;
                    this._workleaveDateEnd = WorkLeavesRequest.ToDateInDateTime;
                    // Both time parts come from the same stored values. CalculateDateTime drops
                    // any seconds when it rebuilds the combined start and end.
                    this._workleaveTimeStart = WorkLeavesRequest.FromDateInDateTime.TimeOfDay;
                    this._workleaveTimeEnd = WorkLeavesRequest.ToDateInDateTime.TimeOfDay;
                    CalculateDateTime();
                    PickerWorkLeavesTypeIsEnabled = false;
                    StackWorkLeavesRequestNotesIsVisible = true;
                    // The stored notes are shown newest first.
                    WorkLeavesRequestNotesListItemsSource = WorkLeavesRequest.Notes.OrderByDescending(o => o.NoteDateTime).ToList();
                    
                    return;
                }
                #endregion
            }
            #endregion
        }

       
        /// <summary>
        /// This is async void, so callers cannot await it, and its exceptions are handled here. It
        /// reads the selectedUser field, which the SelectedUser setter has just set to value. The
        /// user list is hidden and the target user switched only when types exist, so with no types
        /// the approver can pick someone else.
        /// </summary>
        private async void GetWorkleaveTypesForThisUser(User value)
        {
            try
            {
                var wl = await workLeavesBL.WorkLeaveGetByUser(selectedUser.Id);
                if (wl.Count == 0)
                {
                    await messagingService.ShowWarningAsync(AppResources.WorkLEavesRequestEditPage_NoWorkleaveTypesTitle, AppResources.WorkLeavesRequestEditPage_NoWorkleaveTypesDescription);
                    return;
                }
                this.PickerWorkLeavesTypeItemsSource = new ObservableCollection<WorkLeave>(wl);
                this.UsersIsVisible = false;
                this.userWorkLeave = value;
                this.DescriptionText = AppResources.WorkLeavesRequestPage_NewDescription + this.userWorkLeave.Name;
              

            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
        }

        /// <summary>
        /// Calcula el inicio y el fin de la ausencia
        /// </summary>
        private void CalculateDateTime()
        {
            try
            {
                // Without a type there are no defaults to apply, and the cached parts stay
                // untouched.
                if (this.PickerWorkLeavesTypeSelectedItem == null)
                {
                    return;
                }
                // This keeps the current time of day as well as the date. Later date defaults are
                // derived from it, and WorkLeaveDateStart receives that full value.
                if (!_workleaveDateStart.HasValue)
                {
                    _workleaveDateStart = DateTime.Now;
                }
                // Per-hours types start at the current time, and per-days types at midnight.
                if (!_workleaveTimeStart.HasValue)
                {
                    if (this.PickerWorkLeavesTypeSelectedItem.IsPerHours)
                    {
                        _workleaveTimeStart = DateTime.Now.TimeOfDay;
                    }
                    else
                    {
                        _workleaveTimeStart = new TimeSpan(0, 0, 0);
                    }
                }

                // Per-hours types add the default duration to the start, so crossing midnight
                // moves the end to the next day. For example, 23:00 plus 7200 seconds lands on the
                // next day. Per-days types subtract one day so the range is inclusive: 172800
                // seconds from day D ends on D+1.
                if (!_workleaveDateEnd.HasValue)
                {
                    if (this.PickerWorkLeavesTypeSelectedItem.IsPerHours)
                    {
                        this._workleaveDateEnd = _workleaveDateStart.Value.AddSeconds(this.PickerWorkLeavesTypeSelectedItem.DefaultTimeInSeconds);
                    }
                    else
                    {
                        this._workleaveDateEnd = _workleaveDateStart.Value.AddSeconds(this.PickerWorkLeavesTypeSelectedItem.DefaultTimeInSeconds).AddDays(-1);
                    }
                }

                if (!_workleaveTimeEnd.HasValue)
                {
                    if (this.PickerWorkLeavesTypeSelectedItem.IsPerHours)
                    {
                        // Rebuilt with seconds set to zero, so the default end time is a whole
                        // minute. For example, a 09:40 start with 5400 seconds gives 11:10.
                        var hours = new DateTime(this._workleaveDateEnd.Value.Year, this._workleaveDateEnd.Value.Month, this._workleaveDateEnd.Value.Day, this._workleaveTimeStart.Value.Hours, this._workleaveTimeStart.Value.Minutes, 0);

                        this._workleaveTimeEnd = hours.AddSeconds(this.PickerWorkLeavesTypeSelectedItem.DefaultTimeInSeconds).TimeOfDay;
                    }
                    else
                    {
                        // Per-days types end at 23:59, the last minute the combined end can
                        // represent.
                        var hours = new DateTime(this._workleaveDateEnd.Value.Year, this._workleaveDateEnd.Value.Month, this._workleaveDateEnd.Value.Day, 23, 59, 0);
                        this._workleaveTimeEnd = hours.TimeOfDay;
                    }
                }

                // Las de totalTime empiezan por día y hora de inicio, y terminan por la fecha / hora de fin
                this._TotalTimeStart = new DateTime(this._workleaveDateStart.Value.Year, this._workleaveDateStart.Value.Month, this._workleaveDateStart.Value.Day,
                                                this._workleaveTimeStart.Value.Hours, this._workleaveTimeStart.Value.Minutes, 0);
                // Combined with the start line above, a two-day per-days type gives D 00:00 to D+1
                // 23:59.
                this._TotalTimeEnd = new DateTime(this._workleaveDateEnd.Value.Year, this._workleaveDateEnd.Value.Month, this._workleaveDateEnd.Value.Day,
                                            this._workleaveTimeEnd.Value.Hours, this._workleaveTimeEnd.Value.Minutes, 0);

                // The flag makes the four setters below refresh only their bound fields. Without
                // it, each assignment could re-enter this method with partly updated values.
                vmChange = true;
                WorkLeaveDateStart = this._workleaveDateStart.Value;
                WorkLeaveDateEnd = this._workleaveDateEnd.Value;
                WorkLeaveTimeStart = this._workleaveTimeStart.Value;
                WorkLeaveTimeEnd = this._workleaveTimeEnd.Value;
                vmChange = false;

                // Example: 09:40 to 11:10 is 1.5 hours, which becomes "1 h. " plus 90 % 60 = 30,
                // giving "1 h. 30 m.". A whole number of hours leaves off the minutes part.
                if (this.PickerWorkLeavesTypeSelectedItem.IsPerHours)
                {
                    var hs = ((int)(this._TotalTimeEnd - this._TotalTimeStart).TotalHours).ToString() + " h. ";
                    var ms = ((int)(this._TotalTimeEnd - this._TotalTimeStart).TotalMinutes % 60).ToString() + " m.";
                    this.WorkLeaveDuration = hs + (ms == "0 m." ? "" : ms);
                }
                else
                {
                    // Example: D 00:00 to D+1 23:59 gives a TotalDays of about 1.999. The cast
                    // truncates it to 1, and adding 1 makes "2 d.". A single day gives "1 d.".
                    this.WorkLeaveDuration = ((int)(this._TotalTimeEnd - this._TotalTimeStart).TotalDays + 1).ToString() + " d.";
                }

                // Whether the end can be edited follows the selected type's EmployeeCanEdit flag
                // and is re-applied on every recalculation.
                if (!this.PickerWorkLeavesTypeSelectedItem.EmployeeCanEdit)
                {
                    this.DateTimeEndIsEnabled = false;
                }
                else
                {
                    this.DateTimeEndIsEnabled = true;
                }
            }
            catch (Exception)
            {

                // Errors propagate unchanged to whichever setter or Init call triggered the
                // calculation. Those raised through Init are caught by the appearing command.
                throw;
            }
        }

        #endregion
    }
}
