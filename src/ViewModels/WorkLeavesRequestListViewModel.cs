/*
 * Drives a page that lists the logged-in user's work leave requests, filtered by a year picker and
 * a status picker. On first appearance it fills both pickers, selects the current year and an "all
 * statuses" entry, and loads the requests through WorkLeavesRequestBL. Changing either picker
 * reloads the list. Adding or editing pushes a WorkLeavesRequestView and subscribes to a one-shot
 * MessagingCenter message that reloads the list when that screen reports back. Deleting takes two
 * steps: one command remembers the item and shows a note entry, and accepting the note sends the
 * request back with a deleted status before reloading.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.MessageService;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using Xamarin.Forms;
using RalleLia.Views;
using System.Collections.ObjectModel;

namespace RalleLia.ViewModels
{
    /// <summary>
    /// View model for the work leave request list page. A single CanExecute flag gates every
    /// command except OnDisappearingCommand while an operation runs.
    /// </summary>
    public class WorkLeavesRequestListViewModel:BaseViewModel
    {
        #region PRIVATE VALUES
        /// <summary>
        /// Guards the initial load so it runs on the first appearance only. It is set back to true
        /// when loading fails, so the next appearance retries.
        /// </summary>
        bool firstAppearing = true;

        MessagingService messagingService;
        WorkLeavesRequestBL workLeavesRequestBL;

        /// <summary>
        /// Last year and status actually loaded. ChangeYear and ChangeStatus compare the picker
        /// values against these to skip reloads when nothing changed.
        /// </summary>
        int yearSelected;
        EWorkLeaveRequestStatusModel statusSelected;
        /// <summary>
        /// Query range for the selected year, covering the whole calendar year from 1 January
        /// 00:00:00 to 31 December 23:59:59.
        /// </summary>
        DateTime fromDate;
        DateTime toDate;

        List<GetWorkLeavesRequestDTO> workleavesrequests;
        /// <summary>
        /// Request chosen by DeleteCommand. It is held until the note is accepted or cancelled, and
        /// CancelNote resets it to null.
        /// </summary>
        GetWorkLeavesRequestDTO workLeavesRequestToDelete;
        #endregion
        #region ----- PUBLIC VALUES ------
        /// <summary>
        /// Must be assigned by the page before AddCommand or EditCommand runs, because both push a
        /// view through it.
        /// </summary>
        public INavigation Navigation { get; set; }

        bool canExecute = true;
        public bool CanExecute
        {
            get { return canExecute; }
            // Each change re-queries the enabled state of every gated command, so the bound
            // controls disable or enable together.
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                AddCommand.ChangeCanExecute();
                EditCommand.ChangeCanExecute();
                DeleteCommand.ChangeCanExecute();
                TapCommand.ChangeCanExecute();
                AcceptNoteCommand.ChangeCanExecute();
                CancelNoteCommand.ChangeCanExecute();
            }
        }

        ObservableCollection<int> pickerYearItemsSource;
        public ObservableCollection<int> PickerYearItemsSource
        {
            get { return pickerYearItemsSource; }
            set { SetProperty(ref pickerYearItemsSource, value); }
        }
        ObservableCollection<EWorkLeaveRequestStatusModel> pickerStatusItemsSource;
        public ObservableCollection<EWorkLeaveRequestStatusModel> PickerStatusItemsSource
        {
            get { return pickerStatusItemsSource; }
            set { SetProperty(ref pickerStatusItemsSource, value); }
        }
        int? pickerYearSelectedItem;
        public int? PickerYearSelectedItem
        {
            get { return pickerYearSelectedItem; }
            // Reloads only for a positive year. A null value compares as not greater than zero, so
            // clearing the picker triggers nothing.
            set { SetProperty(ref pickerYearSelectedItem, value); if (value > 0) { ChangeYear(); } }
        }

        EWorkLeaveRequestStatusModel pickerStatusSelectedItem;
        public EWorkLeaveRequestStatusModel PickerStatusSelectedItem
        {
            get { return pickerStatusSelectedItem; }
            set { SetProperty(ref pickerStatusSelectedItem, value); if (value != null) { ChangeStatus(); } }
        }

        bool stackNoWorkLeavesRequestIsVisible = false;
        public bool StackNoWorkLeavesRequestIsVisible
        {
            get { return stackNoWorkLeavesRequestIsVisible; }
            set { SetProperty(ref stackNoWorkLeavesRequestIsVisible, value); }
        }

        bool workLeavesRequestsListIsVisible = true;
        public bool WorkLeavesRequestsListIsVisible
        {
            get { return workLeavesRequestsListIsVisible; }
            set { SetProperty(ref workLeavesRequestsListIsVisible, value); }
        }

        ObservableCollection<GetWorkLeavesRequestDTO> workLeavesRequestsListItemsSource;
        public ObservableCollection<GetWorkLeavesRequestDTO> WorkLeavesRequestsListItemsSource
        {
            get { return workLeavesRequestsListItemsSource; }
            set { SetProperty(ref workLeavesRequestsListItemsSource, value); }
        }

        GetWorkLeavesRequestDTO workLeavesRequestsListSelectedItem;
        public GetWorkLeavesRequestDTO WorkLeavesRequestsListSelectedItem
        {
            get { return workLeavesRequestsListSelectedItem; }
            // Selecting a row only toggles CanExecute off and on again. Opening an item goes
            // through TapCommand instead.
            set { SetProperty(ref workLeavesRequestsListSelectedItem, value); if (value != null) { ChangeHolidaysRequest(); } }
        }

        bool stackEntryNoteIsVisible;
        public bool StackEntryNoteIsVisible
        {
            get { return stackEntryNoteIsVisible; }
            set { SetProperty(ref stackEntryNoteIsVisible, value); }
        }

        string entryNoteText;
        public string EntryNoteText
        {
            get { return entryNoteText; }
            set { SetProperty(ref entryNoteText, value); }
        }
        #endregion
        #region COMMANDS 
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command AddCommand { get; }
        public Command EditCommand { get; }
        public Command DeleteCommand { get; }
        public Command TapCommand { get; }
        public Command AcceptNoteCommand { get; }
        public Command CancelNoteCommand { get; }
        #endregion
        #region CONSTRUCTORS
        /// <summary>
        /// Both dependencies are stored as given and no default is created. Callers must supply
        /// them, because loading, updating and error display all call through them.
        /// </summary>
        public WorkLeavesRequestListViewModel(MessagingService _messagingService = null, WorkLeavesRequestBL _workLeavesRequestBL = null)
        {
            messagingService = _messagingService;
            workLeavesRequestBL = _workLeavesRequestBL;
            Title = AppResources.WorkLeavesRequestListPage_Title;
            StackEntryNoteIsVisible = false;

            // Each command except OnDisappearingCommand uses CanExecute as its predicate. The
            // generic commands receive the tapped or swiped request as their parameter.
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(),
                        () => { return CanExecute; });
            AddCommand = new Command(async () => await ExecuteAddCommand(),
                         () => { return CanExecute; });
            EditCommand = new Command<GetWorkLeavesRequestDTO>(async (workLeavesRequest) => await ExecuteEditCommand(workLeavesRequest),
                        (workLeavesRequest) => { return CanExecute; });
            DeleteCommand = new Command<GetWorkLeavesRequestDTO>(async (workLeavesRequest) => await ExecuteDeleteCommand(workLeavesRequest),
                        (workLeavesRequest) => { return CanExecute; });                        
            TapCommand = new Command<GetWorkLeavesRequestDTO>(async (workLeavesRequest) => await ExecuteTapCommand(workLeavesRequest),
                        (workLeavesRequest) => { return CanExecute; });
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            AcceptNoteCommand = new Command(async () => await ExecuteAcceptNoteCommand(),
                        () => { return CanExecute; });
            CancelNoteCommand = new Command(async () => await ExecuteCancelNoteCommand(),
                        () => { return CanExecute; });
        }
        #endregion
        #region EXECUTE COMMANDS

        /// <summary>
        /// Runs the picker setup and first data load under a loading dialog. Later appearances
        /// return at once, so returning from the detail screen does not reload here; that reload
        /// happens through the MessagingCenter subscription instead.
        /// </summary>
        async Task ExecuteOnAppearingCommand()
        {
            if (firstAppearing == false)
            {
                return;
            }
            firstAppearing = false;
            try
            {
                CanExecute = false;
                // Disposing the handle returned by Loading closes the dialog, even when
                // LoadInitValues throws.
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadInitValues();
                }
            }
            catch (RentariaException exception)
            {
                // Re-arms the first-load guard. RentariaException is shown as a message and any
                // other exception as a warning, the same split used throughout this class.
                firstAppearing = true;
                await messagingService.ShowMessageAsync(exception);
            }
            catch (Exception ex)
            {
                firstAppearing = true;
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Opens an empty detail view, passing null for a new request. It subscribes first so the
        /// list reloads when WorkLeavesRequestViewModel sends the update message.
        /// UpdateWorkLeavesRequest unsubscribes, so each subscription serves one round trip.
        /// </summary>
        async Task ExecuteAddCommand()
        {
            MessagingCenter.Subscribe<WorkLeavesRequestViewModel>(this, "WorkLeavesRequestList_UpdateWorkLeavesRequest", async (obj) =>
            {
                await UpdateWorkLeavesRequest();
            });

            WorkLeavesRequestView view = new WorkLeavesRequestView(null);
            await Navigation.PushAsync(view);
        }

	    /// <summary>
	    /// Only starts the delete: it shows the note entry panel and remembers the request. The
	    /// actual status change happens in ExecuteAcceptNoteCommand.
	    /// </summary>
	    async Task ExecuteDeleteCommand(GetWorkLeavesRequestDTO workLeavesRequest)
        {
            try
            {
                CanExecute = false;
                StackEntryNoteIsVisible = true;
                workLeavesRequestToDelete = workLeavesRequest;
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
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
        /// Finishes the delete. It copies the remembered request into a WorkLeaveRequest with
        /// deleted status, deleted note type and the typed note, sends it as an update, reloads the
        /// list, then hides and clears the note panel. If no request is remembered, the property
        /// access throws and the general catch shows it as a warning.
        /// </summary>
        async Task ExecuteAcceptNoteCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    WorkLeaveRequest workLeaveRequest = new WorkLeaveRequest()
                    {
                        Id = workLeavesRequestToDelete.Id,
                        Name = workLeavesRequestToDelete.Name,
                        Description = "",
                        UserId = workLeavesRequestToDelete.UserId,
                        WorkLeaveId = workLeavesRequestToDelete.WorkLeaveId,
                        FromUtcDate = workLeavesRequestToDelete.FromDateInDateTime,
                        ToUtcDate = workLeavesRequestToDelete.ToDateInDateTime,
                        Note = EntryNoteText,
                        Status = EWorkLeaveRequestStatus.WorkLeaveRequestDeleted,
                        JustificationSubmitted = workLeavesRequestToDelete.JustificationSubmitted,
                        NoteType = EWorkLeaveRequestNoteType.WorkLeaveNoteDeleted
                    };

                    // Deletion is expressed as an update with the deleted status, not as a removal
                    // call.
                    await workLeavesRequestBL.WorkLeaveRequestUpdate(workLeaveRequest);

                    // Refrezcar la lista de holidays
                    await LoadHolidaysRequests();

                    // Reuses the cancel logic to hide the panel, drop the remembered request and
                    // clear the note text after a successful update.
                    CancelNoteCommand.Execute(null);
                }
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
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
        /// Closes the note panel without deleting. It forgets the remembered request and empties
        /// the note text, so the next delete starts blank.
        /// </summary>
        async Task ExecuteCancelNoteCommand()
        {
            try
            {
                CanExecute = false;
                StackEntryNoteIsVisible = false;
                workLeavesRequestToDelete = null;
                EntryNoteText = "";
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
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
        /// Opens the detail view for an existing request. It subscribes to the same one-shot update
        /// message as AddCommand, so saving there reloads this list.
        /// </summary>
        async Task ExecuteEditCommand(GetWorkLeavesRequestDTO workLeavesRequest)
        {
            try
            {
                CanExecute = false;

                MessagingCenter.Subscribe<WorkLeavesRequestViewModel>(this, "WorkLeavesRequestList_UpdateWorkLeavesRequest", async (obj) =>
                {
                    await UpdateWorkLeavesRequest();
                });

                WorkLeavesRequestView view = new WorkLeavesRequestView(workLeavesRequest);
                await Navigation.PushAsync(view);

            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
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
        /// Tapping a row opens it for editing. The nested ExecuteEditCommand turns CanExecute back
        /// on in its own finally, before this method's finally does the same.
        /// </summary>
        async Task ExecuteTapCommand(GetWorkLeavesRequestDTO workLeavesRequest)
        {
            try
            {
                CanExecute = false;
                // Editar el elemento.
                await ExecuteEditCommand(workLeavesRequest);
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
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
        #region  private methods ---

        /// <summary>
        /// Called from the year picker setter; being async void, its errors are handled here rather
        /// than by the setter. A reload happens only when the picked year differs from
        /// yearSelected, which is updated first, along with the date range.
        /// </summary>
        private async void ChangeYear()
        {
            try
            {
                CanExecute = false;
                if (yearSelected != PickerYearSelectedItem)
                {
                    // The cast is valid because the setter only calls this for a value greater
                    // than zero.
                    yearSelected = (int)PickerYearSelectedItem;
                    fromDate = new DateTime(yearSelected, 1, 1, 0, 0, 0);
                    toDate = new DateTime(yearSelected, 12, 31, 23, 59, 59);

                    await LoadData();
                }
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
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
        /// Called from the status picker setter. It reloads only when the picked entry differs from
        /// statusSelected. LoadInitValues assigns statusSelected first, so its own assignment of
        /// the picker does not trigger a second load.
        /// </summary>
        private async void ChangeStatus()
        {
            try
            {
                CanExecute = false;
                if (statusSelected != PickerStatusSelectedItem)
                {
                    statusSelected = PickerStatusSelectedItem;
                    await LoadData();
                }
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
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
        /// Single reload entry point shared by the pickers, the first load and the update message.
        /// Errors are rethrown so each caller shows them in its own way.
        /// </summary>
        async Task LoadData()
        {
            try
            {
                await LoadHolidaysRequests();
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
        /// Queries the logged-in user's requests within fromDate and toDate for the chosen
        /// statuses, then switches between the list and the empty-state panel.
        /// </summary>
        private async Task LoadHolidaysRequests()
        {
            try
            {
                List<int> lstStatus = new List<int>();
                // Value 99 is the synthetic "all" entry added in LoadInitValues. When it is
                // picked, every value in the status picker is sent, including the 99 entry itself.
                if (statusSelected.Value != 99)
                {
                    lstStatus.Add(statusSelected.Value);
                }
                else
                {
                    lstStatus.AddRange(PickerStatusItemsSource.Select(x => x.Value).ToList());
                }


                var result = await workLeavesRequestBL.GetWorkLeaveRequestGetByDatesUsersAsync(new List<long>() { SessionData.LoggedUser.Id }, fromDate, toDate, lstStatus);

                workleavesrequests = result;

                // A null or empty result shows the empty-state panel and hides the list. The
                // previous items source is left in place but is not visible.
                if(workleavesrequests == null || workleavesrequests.Count==0)
                {
                    StackNoWorkLeavesRequestIsVisible = true;
                    WorkLeavesRequestsListIsVisible = false;
                }
                else
                {
                    StackNoWorkLeavesRequestIsVisible = false;
                    WorkLeavesRequestsListIsVisible = true;
                    // Newest requests come first, ordered by RequestedDate. The first row is then
                    // flagged with AnimationOnStart; the list holds at least one item here, so
                    // index 0 exists.
                    WorkLeavesRequestsListItemsSource = new ObservableCollection<GetWorkLeavesRequestDTO>(workleavesrequests.OrderByDescending(o => o.RequestedDate));
                    WorkLeavesRequestsListItemsSource[0].AnimationOnStart = true;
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
        /// Selection handler, which only cycles CanExecute so every command refreshes its enabled
        /// state.
        /// </summary>
        private async void ChangeHolidaysRequest()
        {
            try
            {
                CanExecute = false;
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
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
        /// Builds both pickers and the initial filter, then loads once. If today falls in year Y,
        /// the year picker holds Y-1, Y and Y+1, and Y is selected.
        /// </summary>
        private async Task LoadInitValues()
        {
            try
            {
                List<int> lstYears = new List<int>() { DateTime.Today.Year - 1, DateTime.Today.Year, DateTime.Today.Year + 1 };
                PickerYearItemsSource = new ObservableCollection<int>(lstYears);
                // yearSelected is assigned before the picker property. When the setter calls
                // ChangeYear, the two already match and no extra load starts.
                PickerYearSelectedItem = yearSelected = DateTime.Today.Year;
                fromDate = new DateTime(yearSelected, 1, 1, 0, 0, 0);
                toDate = new DateTime(yearSelected, 12, 31, 23, 59, 59);
                var statusList = EWorkLeaveRequestStatusExtension.ToList();
                // The deleted status is removed from the picker, so deleted requests are returned
                // only through the "all" entry's value list if it contains them. First throws if
                // the status list has no deleted entry.
                statusList.Remove(statusList.First(f => f.Value == (int)EWorkLeaveRequestStatus.WorkLeaveRequestDeleted));
                // The "all" entry uses the sentinel value 99, which LoadHolidaysRequests checks
                // for.
                statusList.Add(new EWorkLeaveRequestStatusModel() { Value = 99, Text = AppResources.WorkLeaveRequestAll });
                PickerStatusItemsSource = new ObservableCollection<EWorkLeaveRequestStatusModel>(statusList);
                PickerStatusSelectedItem = statusSelected = statusList.First(f => f.Value == 99);

                await LoadData();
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
	    /// Handler for the update message sent by WorkLeavesRequestViewModel. It unsubscribes
	    /// before reloading, so one save from the detail screen causes one reload. Add and Edit
	    /// resubscribe on each navigation.
	    /// </summary>
	    async Task UpdateWorkLeavesRequest()
        {
            try
            {
                CanExecute = false;
                MessagingCenter.Unsubscribe<WorkLeavesRequestViewModel>(this, "WorkLeavesRequestList_UpdateWorkLeavesRequest");
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadData();
                }
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync(exception);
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
