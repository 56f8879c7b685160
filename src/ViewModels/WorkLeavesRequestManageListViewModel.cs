/*
 * Drives a page that lists leave requests for the users returned by
 * workLeavesBL.GetUsersByApproverAsync, filtered by a year picker and a status picker. On the
 * first appearing it fills both pickers and loads once; after that, changing either picker reloads
 * through LoadData and LoadHolidaysRequests, which query the whole chosen year for the chosen
 * status set. Add, edit and tap push other pages and subscribe to a MessagingCenter message so the
 * list reloads when those pages send it. Justification and restore share one note panel, whose
 * target request and mode sit in fields that AcceptNoteCommand reads and CancelNoteCommand clears.
 * The CanExecute flag gates every command except OnDisappearingCommand.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    /// <summary>
    /// Holds the list, picker and note-panel state for the leave-request management list and
    /// exposes it for binding.
    /// </summary>
    public class WorkLeavesRequestManageListViewModel : BaseViewModel
    {
        #region Attributes
        /// <summary>
        /// Injected services default to null in the constructor, but they are dereferenced without
        /// checks, so callers must supply all three before any command or picker change runs.
        /// </summary>
        MessagingService messagingService;
        /// <summary>
        /// Lets ExecuteOnAppearingCommand load only once; a failed load sets it back to true so the
        /// next appearing retries.
        /// </summary>
        private bool firstAppearing = true;
        WorkLeavesRequestBL workLeavesRequestBL;
        WorkLeavesBL workLeavesBL;

        /// <summary>
        /// The last year and status actually loaded; ChangeYear and ChangeStatus compare the picker
        /// values against these and skip the reload when they match.
        /// </summary>
        private int yearSelected;
        private EWorkLeaveRequestStatusModel statusSelected;
        /// <summary>
        /// Bounds of the query, always one whole calendar year: for 2024 they are 1 Jan 2024
        /// 00:00:00 to 31 Dec 2024 23:59:59.
        /// </summary>
        private DateTime fromDate;
        private DateTime toDate;

        private List<GetWorkLeavesRequestDTO> workleavesrequests;
        /// <summary>
        /// Request the note panel acts on; set by the justification and restore commands, used by
        /// ExecuteAcceptNoteCommand, cleared to null by ExecuteCancelNoteCommand.
        /// </summary>
        private GetWorkLeavesRequestDTO workLeavesRequestToJustify;
        /// <summary>
        /// True while the note panel is open for a restore, false for a justification;
        /// ExecuteAcceptNoteCommand branches on it.
        /// </summary>
        private bool restoreWorkLeave;

        private bool canExecute = true;
        private ObservableCollection<int> pickerYearItemsSource;
        private ObservableCollection<EWorkLeaveRequestStatusModel> pickerStatusItemsSource;
        private int? pickerYearSelectedItem;
        private EWorkLeaveRequestStatusModel pickerStatusSelectedItem;

        private bool stackNoWorkLeavesRequestIsVisible;
        private bool workLeavesRequestsListIsVisible = true;
        private ObservableCollection<GetWorkLeavesRequestDTO> workLeavesRequestsListItemsSource;
        private GetWorkLeavesRequestDTO workLeavesRequestsListSelectedItem;

        private bool stackEntryNoteIsVisible;
        private string entryNoteText;
        #endregion

        #region Properties
        public INavigation Navigation { get; set; }

        /// <summary>
        /// The flag is a plain bool, not a counter: when one guarded method calls another, the
        /// inner method's finally sets it back to true before the outer method has finished.
        /// </summary>
        public bool CanExecute
        {
            get => canExecute;
            set
            {
                SetProperty(ref canExecute, value);
                // Each command's canExecute lambda reads this property, so every command must be
                // told to re-query it; OnDisappearingCommand is left out because it has no
                // canExecute.
                OnAppearingCommand.ChangeCanExecute();
                AddCommand.ChangeCanExecute();
                EditCommand.ChangeCanExecute();
                DeleteCommand.ChangeCanExecute();
                TapCommand.ChangeCanExecute();
                JustificationCommand.ChangeCanExecute();
                AcceptNoteCommand.ChangeCanExecute();
                CancelNoteCommand.ChangeCanExecute();
                RestoreCommand.ChangeCanExecute();
            }
        }

        public ObservableCollection<int> PickerYearItemsSource { get => pickerYearItemsSource; set => SetProperty(ref pickerYearItemsSource, value); }
        public ObservableCollection<EWorkLeaveRequestStatusModel> PickerStatusItemsSource { get => pickerStatusItemsSource; set => SetProperty(ref pickerStatusItemsSource, value); }
        /// <summary>
        /// Setting this runs ChangeYear, which is async void, so the setter returns before any
        /// reload finishes.
        /// </summary>
        public int? PickerYearSelectedItem
        {
            get => pickerYearSelectedItem;
            set
            {
                SetProperty(ref pickerYearSelectedItem, value);
                // A null value gives false in the lifted comparison, so clearing the picker does
                // not trigger a reload.
                if (value > 0)
                {
                    ChangeYear();
                }
            }
        }
        /// <summary>
        /// As with the year picker, ChangeStatus runs without being awaited, and a null selection
        /// is ignored.
        /// </summary>
        public EWorkLeaveRequestStatusModel PickerStatusSelectedItem
        {
            get => pickerStatusSelectedItem;
            set
            {
                SetProperty(ref pickerStatusSelectedItem, value);
                if (value != null)
                {
                    ChangeStatus();
                }
            }
        }

        public bool StackNoWorkLeavesRequestIsVisible { get => stackNoWorkLeavesRequestIsVisible; set => SetProperty(ref stackNoWorkLeavesRequestIsVisible, value); }
        public bool WorkLeavesRequestsListIsVisible { get => workLeavesRequestsListIsVisible; set => SetProperty(ref workLeavesRequestsListIsVisible, value); }
        public ObservableCollection<GetWorkLeavesRequestDTO> WorkLeavesRequestsListItemsSource { get => workLeavesRequestsListItemsSource; set => SetProperty(ref workLeavesRequestsListItemsSource, value); }
        /// <summary>
        /// Selecting an item only calls ChangeHolidaysRequest, which toggles CanExecute and does
        /// nothing else.
        /// </summary>
        public GetWorkLeavesRequestDTO WorkLeavesRequestsListSelectedItem
        {
            get => workLeavesRequestsListSelectedItem;
            set
            {
                SetProperty(ref workLeavesRequestsListSelectedItem, value);
                if (value != null)
                {
                    ChangeHolidaysRequest();
                }
            }
        }

        public bool StackEntryNoteIsVisible { get => stackEntryNoteIsVisible; set => SetProperty(ref stackEntryNoteIsVisible, value); }
        public string EntryNoteText { get => entryNoteText; set => SetProperty(ref entryNoteText, value); }
        #endregion

        #region Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command AddCommand { get; }
        public Command EditCommand { get; }
        public Command DeleteCommand { get; }
        public Command TapCommand { get; }
        public Command JustificationCommand { get; }
        public Command CancelNoteCommand { get; }
        public Command AcceptNoteCommand { get; }
        public Command RestoreCommand { get; }
        #endregion

        #region Built-In Methods
        /// <summary>
        /// All services are optional parameters defaulting to null; Navigation must also be set by
        /// the owning page before the add, edit or tap commands push pages.
        /// </summary>
        public WorkLeavesRequestManageListViewModel(MessagingService _messagingService = null, WorkLeavesRequestBL _workLeavesRequestBL = null, WorkLeavesBL _workLeavesBL = null)
        {
            this.messagingService = _messagingService;
            this.workLeavesRequestBL = _workLeavesRequestBL;
            this.workLeavesBL = _workLeavesBL;

            Title = AppResources.WorkLeavesRequestManageListPage_Title;

            // Starts with the note panel hidden; only the justification and restore commands open
            // it.
            StackEntryNoteIsVisible = false;

            #region Commands
            // Every command except OnDisappearingCommand shares the CanExecute gate, so disabling
            // it blocks them all at once.
            OnAppearingCommand = new Command(
                execute: async () => await ExecuteOnAppearingCommand(),
                canExecute: () => CanExecute
            );
            AddCommand = new Command(
                execute: async () => await ExecuteAddCommand(),
                canExecute: () => CanExecute
            );
            // The generic commands take the bound list item as their parameter; their canExecute
            // ignores it and checks only the shared flag.
            EditCommand = new Command<GetWorkLeavesRequestDTO>(
                execute: async (GetWorkLeavesRequestDTO workLeavesRequest) => await ExecuteEditCommand(workLeavesRequest),
                canExecute: (GetWorkLeavesRequestDTO workLeavesRequest) => CanExecute
            );
            DeleteCommand = new Command<GetWorkLeavesRequestDTO>(
                execute: async (GetWorkLeavesRequestDTO workLeavesRequest) => await ExecuteDeleteCommand(workLeavesRequest),
                canExecute: (GetWorkLeavesRequestDTO workLeavesRequest) => CanExecute
            );
            TapCommand = new Command<GetWorkLeavesRequestDTO>(
                execute: async (GetWorkLeavesRequestDTO workLeavesRequest) => await ExecuteTapCommand(workLeavesRequest),
                canExecute: (GetWorkLeavesRequestDTO workLeavesRequest) => CanExecute
            );
            JustificationCommand = new Command<GetWorkLeavesRequestDTO>(
                execute: async (GetWorkLeavesRequestDTO workLeavesRequest) => await ExecuteJustificationCommand(workLeavesRequest),
                canExecute: (GetWorkLeavesRequestDTO workLeavesRequest) => CanExecute
            );
            CancelNoteCommand = new Command(
                execute: async () => await ExecuteCancelNoteCommand(),
                canExecute: () => CanExecute
            );
            AcceptNoteCommand = new Command(
                execute: async () => await ExecuteAcceptNoteCommand(),
                canExecute: () => CanExecute
            );
            RestoreCommand = new Command<GetWorkLeavesRequestDTO>(
                execute: async (GetWorkLeavesRequestDTO workLeavesRequest) => await ExecuteRestoreCommand(workLeavesRequest),
                canExecute: (GetWorkLeavesRequestDTO workLeavesRequest) => CanExecute
            );
            // No canExecute is given, so this command is always enabled, and its handler is empty.
            OnDisappearingCommand = new Command(
                execute: () => ExecuteOnDisappearingCommand()
            );
            #endregion

        }
        #endregion

        #region Commands Methods
        /// <summary>
        /// Loads picker values and the first list under a loading dialog; the using block closes
        /// the dialog even when LoadInitValues throws.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            if (!firstAppearing)
            {
                return;
            }
            // Cleared before the awaited load so a second appearing during the load returns at
            // once instead of loading twice.
            firstAppearing = false;
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadInitValues();
                }
            }
            catch (RentariaException e)
            {
                firstAppearing = true;
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                firstAppearing = true;
                await messagingService.ShowWarningAsync(e);
            }
            finally
            {
                CanExecute = true;
            }
        }
        /// <summary>
        /// Removing any earlier subscription before subscribing keeps one handler, so repeated adds
        /// do not reload the list several times per message.
        /// </summary>
        private async Task ExecuteAddCommand()
        {
            MessagingCenter.Unsubscribe<WorkLeavesRequestViewModel>(this, "WorkLeavesRequestList_UpdateWorkLeavesRequest");
            MessagingCenter.Subscribe<WorkLeavesRequestViewModel>(this, "WorkLeavesRequestList_UpdateWorkLeavesRequest", async (obj) =>
            {
                await UpdateWorkLeavesRequest();
            });
            // A new, empty DTO opens the request page in create mode; its view model is expected
            // to send the message subscribed above.
            WorkLeavesRequestView workLeaveRequestView = new WorkLeavesRequestView(new GetWorkLeavesRequestDTO());
            await Navigation.PushAsync(workLeaveRequestView);
        }
        /// <summary>
        /// Deletion is allowed only for requests whose status is already WorkLeaveRequestDeleted,
        /// and it still needs the user's confirmation before the BL call and reload.
        /// </summary>
        private async Task ExecuteDeleteCommand(GetWorkLeavesRequestDTO workLeavesRequest)
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    if (workLeavesRequest.Status != EWorkLeaveRequestStatus.WorkLeaveRequestDeleted)
                    {
                        await messagingService.ShowWarningAsync(AppResources.WorkLeavesRequestListPage_ToDeleteStatusShouldBeDeleted);
                        // Returning inside the using still closes the loading dialog, and the
                        // finally still re-enables commands.
                        return;
                    }
                    if (await UserDialogs.Instance.ConfirmAsync(AppResources.WorkLeavesRequestListPage_RequestWillBeDeleted, AppResources.Alert_Warning, AppResources.Proceed, AppResources.Cancel))
                    {
                        await workLeavesRequestBL.WorkLeaveRequestDelete(workLeavesRequest.Id);
                        await LoadData();
                    }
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
            finally
            {
                CanExecute = true;
            }
        }
        /// <summary>
        /// Subscribes to the manage view model's message, not the one used by add, then pushes the
        /// manage page for the given request.
        /// </summary>
        private async Task ExecuteEditCommand(GetWorkLeavesRequestDTO workLeavesRequest)
        {
            try
            {
                CanExecute = false;
                MessagingCenter.Unsubscribe<WorkLeavesRequestManageViewModel>(this, "WorkLeavesRequestManageList_UpdateWorkLeavesRequest");
                MessagingCenter.Subscribe<WorkLeavesRequestManageViewModel>(this, "WorkLeavesRequestManageList_UpdateWorkLeavesRequest", async (obj) =>
                {
                    await UpdateWorkLeavesRequest();
                });
                WorkLeavesRequestManageView workLeaveRequestManageView = new WorkLeavesRequestManageView(workLeavesRequest);
                await Navigation.PushAsync(workLeaveRequestManageView);
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
            finally
            {
                // Commands are re-enabled as soon as PushAsync completes, not when the pushed page
                // closes.
                CanExecute = true;
            }
        }
        /// <summary>
        /// Delegates to the edit path; because of the shared flag, ExecuteEditCommand's finally
        /// re-enables commands before this method's own finally runs.
        /// </summary>
        private async Task ExecuteTapCommand(GetWorkLeavesRequestDTO workLeavesRequest)
        {
            try
            {
                CanExecute = false;
                await ExecuteEditCommand(workLeavesRequest);
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
            finally
            {
                CanExecute = true;
            }
        }
        /// <summary>
        /// Opens the note panel for a justification; restoreWorkLeave is left as it is, which after
        /// a cancel or at start is false.
        /// </summary>
        private async Task ExecuteJustificationCommand(GetWorkLeavesRequestDTO workLeavesRequest)
        {
            try
            {
                CanExecute = false;
                StackEntryNoteIsVisible = true;
                this.workLeavesRequestToJustify = workLeavesRequest;
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
            finally
            {
                CanExecute = true;
            }
        }
        /// <summary>
        /// Builds a WorkLeaveRequest from the stored DTO and the note text, saves it, reloads the
        /// list and closes the note panel.
        /// </summary>
        private async Task ExecuteAcceptNoteCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // The initial object is replaced in both branches below.
                    WorkLeaveRequest objectToDB = new WorkLeaveRequest();

                    // Restore mode puts the request back to the WorkLeaveRequest status, keeps its
                    // justification flag and marks the note as an undelete.
                    if (this.restoreWorkLeave)
                    {
                        objectToDB = new WorkLeaveRequest()
                        {
                            Id = this.workLeavesRequestToJustify.Id,
                            Name = this.workLeavesRequestToJustify.Name,
                            Description = "",
                            UserId = this.workLeavesRequestToJustify.UserId,
                            WorkLeaveId = this.workLeavesRequestToJustify.WorkLeaveId,
                            FromUtcDate = this.workLeavesRequestToJustify.FromDateInDateTime,
                            ToUtcDate = this.workLeavesRequestToJustify.ToDateInDateTime,
                            Note = this.EntryNoteText,
                            Status = EWorkLeaveRequestStatus.WorkLeaveRequest,
                            JustificationSubmitted = this.workLeavesRequestToJustify.JustificationSubmitted
                        };
                        objectToDB.NoteType = EWorkLeaveRequestNoteType.WorkLeaveNoteUnDeleted;
                    }
                    else
                    {
                        // Justification mode keeps the status and toggles the justification flag:
                        // a request with false is saved with true, and the reverse.
                        objectToDB = new WorkLeaveRequest()
                        {
                            Id = this.workLeavesRequestToJustify.Id,
                            Name = this.workLeavesRequestToJustify.Name,
                            Description = "",
                            UserId = this.workLeavesRequestToJustify.UserId,
                            WorkLeaveId = this.workLeavesRequestToJustify.WorkLeaveId,
                            FromUtcDate = this.workLeavesRequestToJustify.FromDateInDateTime,
                            ToUtcDate = this.workLeavesRequestToJustify.ToDateInDateTime,
                            Note = this.EntryNoteText,
                            Status = workLeavesRequestToJustify.Status,
                            JustificationSubmitted = this.workLeavesRequestToJustify.JustificationSubmitted == false
                        };
                        // Reads the flag from the unchanged DTO: true (being withdrawn) gives
                        // WorkLeaveNoteJustificationUnSubmitted, false (being submitted) gives
                        // WorkLeaveNoteJustificationSubmitted.
                        objectToDB.NoteType = this.workLeavesRequestToJustify.JustificationSubmitted ? EWorkLeaveRequestNoteType.WorkLeaveNoteJustificationUnSubmitted : EWorkLeaveRequestNoteType.WorkLeaveNoteJustificationSubmitted;
                    }

                    await workLeavesRequestBL.WorkLeaveRequestUpdate(objectToDB);
                    // Calls LoadHolidaysRequests directly; the surrounding using already shows the
                    // loading dialog.
                    await LoadHolidaysRequests();
                    // Runs the cancel handler to hide the panel and clear the target, mode and
                    // note; its body has no await on the normal path, so the reset is done before
                    // this method continues.
                    CancelNoteCommand.Execute(null);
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
            finally
            {
                CanExecute = true;
            }
        }
        /// <summary>
        /// Resets every piece of note-panel state so the next justification or restore starts
        /// clean.
        /// </summary>
        private async Task ExecuteCancelNoteCommand()
        {
            try
            {
                CanExecute = false;
                this.restoreWorkLeave = false;
                StackEntryNoteIsVisible = false;
                this.workLeavesRequestToJustify = null;
                this.EntryNoteText = "";
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
            finally
            {
                CanExecute = true;
            }
        }
        /// <summary>
        /// Opens the same note panel as justification but sets restore mode first, which changes
        /// what ExecuteAcceptNoteCommand saves.
        /// </summary>
        private async Task ExecuteRestoreCommand(GetWorkLeavesRequestDTO workLeavesRequest)
        {
            try
            {
                CanExecute = false;
                this.restoreWorkLeave = true;
                StackEntryNoteIsVisible = true;
                this.workLeavesRequestToJustify = workLeavesRequest;
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
            finally
            {
                CanExecute = true;
            }
        }
        private void ExecuteOnDisappearingCommand() { }
        #endregion

        #region Extra Methods
        /// <summary>
        /// Async void, so every exception must be handled here; nothing awaits this method.
        /// </summary>
        private async void ChangeYear()
        {
            try
            {
                CanExecute = false;
                // Compares an int with the int? picker value; it is called only when that value is
                // above zero, so .Value below is safe.
                if (yearSelected != PickerYearSelectedItem)
                {
                    // Example: picking 2025 sets the range to 1 Jan 2025 00:00:00 through 31 Dec
                    // 2025 23:59:59 before the reload.
                    this.yearSelected = PickerYearSelectedItem.Value;
                    this.fromDate = new DateTime(this.yearSelected, 1, 1, 0, 0, 0);
                    this.toDate = new DateTime(this.yearSelected, 12, 31, 23, 59, 59);
                    await LoadData();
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
            finally
            {
                CanExecute = true;
            }
        }
        /// <summary>
        /// Async void like ChangeYear; it reloads only when the picker holds a different status
        /// model than the one last loaded.
        /// </summary>
        private async void ChangeStatus()
        {
            try
            {
                CanExecute = false;
                if (this.statusSelected != PickerStatusSelectedItem)
                {
                    this.statusSelected = PickerStatusSelectedItem;
                    await LoadData();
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
            finally
            {
                CanExecute = true;
            }
        }
        /// <summary>
        /// Thin wrapper around LoadHolidaysRequests; errors go to the caller, which shows them
        /// through messagingService.
        /// </summary>
        private async Task LoadData()
        {
            try
            {
                await LoadHolidaysRequests();
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch(Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Queries requests for the approver's users in the current date range and status set, then
        /// switches between the list and the empty-state stack.
        /// </summary>
        private async Task LoadHolidaysRequests()
        {

            try
            {
                List<int> status = new List<int>();
                // 99 is the value of the extra all-statuses entry added in LoadInitValues; any
                // other value filters to that one status.
                if (statusSelected.Value != 99)
                {
                    status.Add(statusSelected.Value);
                }
                else
                {
                    // For the all entry, every picker value is sent, 99 included, so the query
                    // receives each real status plus 99.
                    status.AddRange(this.PickerStatusItemsSource.Select(x => x.Value).ToList());
                }
                List<long> users = await workLeavesBL.GetUsersByApproverAsync();
                workleavesrequests = await workLeavesRequestBL.GetWorkLeaveRequestGetByDatesUsersAsync(users, fromDate, toDate,status);

                // On null or an empty result only visibility changes; the previous items source is
                // kept but hidden.
                if ((workleavesrequests != null) && (workleavesrequests.Count > 0))
                {
                    StackNoWorkLeavesRequestIsVisible = false;
                    WorkLeavesRequestsListIsVisible = true;
                    // Sorted newest RequestedDate first, and the first element is flagged to
                    // animate on start.
                    this.WorkLeavesRequestsListItemsSource = new ObservableCollection<GetWorkLeavesRequestDTO>(workleavesrequests.OrderByDescending(o => o.RequestedDate));
                    this.WorkLeavesRequestsListItemsSource.ElementAt(0).AnimationOnStart = true;
                }
                else
                {
                    StackNoWorkLeavesRequestIsVisible = true;
                    WorkLeavesRequestsListIsVisible = false;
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
        /// Only sets CanExecute false and then true again; it makes no changes to data.
        /// </summary>
        private async void ChangeHolidaysRequest()
        {
            try
            {
                CanExecute = false;
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Fills both pickers, sets the year range and default status, then performs the single
        /// initial load.
        /// </summary>
        private async Task LoadInitValues()
        {
            try
            {
                //Load Year Picker
                List<int> years = new List<int>()
                {
                    DateTime.Today.Year-1,
                    DateTime.Today.Year,
                    DateTime.Today.Year+1
                };
                this.PickerYearItemsSource = new ObservableCollection<int>(years);
                // The chained assignment stores yearSelected first, so the setter's ChangeYear
                // sees equal values and skips a reload.
                PickerYearSelectedItem = yearSelected = DateTime.Today.Year;
                fromDate = new DateTime(this.yearSelected, 1, 1, 0, 0, 0);
                toDate = new DateTime(this.yearSelected, 12, 31, 23, 59, 59);
                //Load Status Picker
                var requestStatus = EWorkLeaveRequestStatusExtension.ToList();
                requestStatus.Add(new EWorkLeaveRequestStatusModel()
                {
                    Value = 99,
                    Text = AppResources.WorkLeaveRequestAll
                });
                this.PickerStatusItemsSource = new ObservableCollection<EWorkLeaveRequestStatusModel>(requestStatus);
                // Defaults to the WorkLeaveRequest status; First throws if the extension list has
                // no such entry. As above, statusSelected is set before the setter runs, so
                // ChangeStatus does not reload.
                PickerStatusSelectedItem = statusSelected = requestStatus.First(f => f.Value == (int)EWorkLeaveRequestStatus.WorkLeaveRequest);
                // The one reload of the initial load, after both filters and the date range are
                // set.
                await LoadData();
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
        /// Runs when an add or edit page sends its message: drops both subscriptions so each
        /// navigation reloads at most once, then reloads under a loading dialog.
        /// </summary>
        private async Task UpdateWorkLeavesRequest()
        {
            try
            {
                CanExecute = false;
                MessagingCenter.Unsubscribe<WorkLeavesRequestViewModel>(this, "WorkLeavesRequestList_UpdateWorkLeavesRequest");
                MessagingCenter.Unsubscribe<WorkLeavesRequestManageViewModel>(this, "WorkLeavesRequestManageList_UpdateWorkLeavesRequest");
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadData();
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
            finally
            {
                CanExecute = true;
            }
        }
        #endregion
    }
}
