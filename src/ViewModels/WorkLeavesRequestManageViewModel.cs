/*
 * Backs a page for reviewing one work-leave request. When the page appears, it fills its bound
 * properties from WorkLeavesRequest, which the caller assigns. Approve, Deny and flipping the
 * justification switch only open a note entry and record the chosen outcome. AcceptCommand then
 * sends either a justification change or an approve/deny status update through WorkLeavesRequestBL
 * and broadcasts a MessagingCenter message. Every command clears CanExecute while it runs and sets
 * it back in a finally block, so bound buttons stay disabled in between. Business exceptions are
 * shown as messages and all other exceptions as warnings.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.MessageService;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    /// <summary>
    /// Gives bound properties for the request header, the duration, the notes list and the
    /// note-entry panel, plus one Command per user action.
    /// </summary>
    public class WorkLeavesRequestManageViewModel : BaseViewModel
    {
        /// <summary>
        /// The three services default to null when the constructor gets no arguments, so callers
        /// must supply them before any command that uses them runs.
        /// </summary>
        private readonly MessagingService messagingService;
        private readonly WorkLeavesRequestBL workLeavesRequestBL;
        private readonly WorkLeavesBL workLeavesBL;

        /// <summary>
        /// Outcome picked by Approve, Deny or JustifyProcess. Only the status-update branch of
        /// ExecuteAcceptCommand reads it, to choose Approved or Denied for both the status and the
        /// note type.
        /// </summary>
        private bool isApproved;

        /// <summary>
        /// Set by the page so the view model can move keyboard focus to the note entry when the
        /// entry is shown. It is invoked with ?. so a null value is skipped.
        /// </summary>
        public Action NoteFocus { get; set; }
        public INavigation Navigation { get; set; }

        /// <summary>
        /// Must be assigned before OnAppearingCommand runs. Init, the IsJustified setter and
        /// ExecuteAcceptCommand all dereference it, and Accept replaces it with a fresh copy after
        /// a justification change.
        /// </summary>
        public GetWorkLeavesRequestDTO WorkLeavesRequest { get; set; }

        bool canExecute = true;
        /// <summary>
        /// Every command except OnDisappearingCommand uses this as its can-execute predicate. The
        /// setter calls ChangeCanExecute on each of them so bound controls re-query it whenever the
        /// flag flips.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                ApproveCommand.ChangeCanExecute();
                DenyCommand.ChangeCanExecute();
                DeleteCommand.ChangeCanExecute();
                AcceptCommand.ChangeCanExecute();
                CancelCommand.ChangeCanExecute();
            }
        }
        #region Bindings


        private string descriptionText;
        public string DescriptionText
        {
            get { return descriptionText; }
            set { SetProperty(ref descriptionText, value); }
        }

        private string statusDescription;
        public string StatusDescription
        {
            get { return statusDescription; }
            set { SetProperty(ref statusDescription, value); }
        }

        private Color statusColor;
        public Color StatusColor
        {
            get { return statusColor; }
            set { SetProperty(ref statusColor, value); }
        }

        private string workLeaveTypeName;
        public string WorkLeaveTypeName
        {
            get { return workLeaveTypeName; }
            set { SetProperty(ref workLeaveTypeName, value); }
        }

        private string workLeaveDateStart;
        public string WorkLeaveDateStart
        {
            get { return workLeaveDateStart; }
            set { SetProperty(ref workLeaveDateStart, value); }
        }

        private string workLeaveDateEnd;
        public string WorkLeaveDateEnd
        {
            get { return workLeaveDateEnd; }
            set { SetProperty(ref workLeaveDateEnd, value); }
        }

        private string workLeaveDuration;
        public string WorkLeaveDuration
        {
            get { return workLeaveDuration; }
            set { SetProperty(ref workLeaveDuration, value); }
        }

        private List<WorkLeaveRequestNotes> workLeavesRequestNotesListItemsSource;
        public List<WorkLeaveRequestNotes> WorkLeavesRequestNotesListItemsSource
        {
            get { return workLeavesRequestNotesListItemsSource; }
            set { SetProperty(ref workLeavesRequestNotesListItemsSource, value); }
        }

        private bool stackWorkLeavesRequestNotesIsVisible;
        public bool StackWorkLeavesRequestNotesIsVisible
        {
            get { return stackWorkLeavesRequestNotesIsVisible; }
            set { SetProperty(ref stackWorkLeavesRequestNotesIsVisible, value); }
        }

        private bool stackEntryNoteIsVisible;
        public bool StackEntryNoteIsVisible
        {
            get { return stackEntryNoteIsVisible; }
            set { SetProperty(ref stackEntryNoteIsVisible, value); }
        }

        private string entryNoteText;
        public string EntryNoteText
        {
            get { return entryNoteText; }
            set { SetProperty(ref entryNoteText, value); }
        }

        /// <summary>
        /// False while the note entry is open, so the rest of the form cannot be changed until the
        /// user accepts or cancels.
        /// </summary>
        private bool mainStackLayoutIsEnabled;
        public bool MainStackLayoutIsEnabled
        {
            get { return mainStackLayoutIsEnabled; }
            set { SetProperty(ref mainStackLayoutIsEnabled, value); }
        }

        private bool isJustified;
        /// <summary>
        /// Two-way bound to the justification toggle. A value that differs from the stored
        /// JustificationSubmitted starts JustifyProcess. Init and Cancel write back the stored
        /// value, so they never trigger it.
        /// </summary>
        public bool IsJustified
        {
            get { return isJustified; }
            set
            {
                SetProperty(ref isJustified, value);
                // WorkLeavesRequest must already be set here, because this comparison dereferences
                // it on every assignment.
                if (value != WorkLeavesRequest.JustificationSubmitted)
                    JustifyProcess();
            }
        }


        #endregion Bindings
        #region Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command ApproveCommand { get; }
        public Command DenyCommand { get; }
        public Command DeleteCommand { get; }
        public Command AcceptCommand { get; }
        public Command CancelCommand { get; }
        #endregion Commands


        /// <summary>
        /// The command lambdas capture CanExecute through a closure, so disabling commands only
        /// needs the property setter.
        /// </summary>
        public WorkLeavesRequestManageViewModel(MessagingService _messagingService = default(MessagingService),
            WorkLeavesRequestBL _workLeavesRequestBL = default(WorkLeavesRequestBL), WorkLeavesBL _workLeavesBL = default(WorkLeavesBL))
        {
            this.messagingService = _messagingService;
            this.workLeavesRequestBL = _workLeavesRequestBL;
            this.workLeavesBL = _workLeavesBL;

            Title = AppResources.WorkLeavesRequestManageEditPage_Title;
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => { return CanExecute; });
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            ApproveCommand = new Command(async () => await ExecuteApproveCommand(), () => { return CanExecute; });
            DenyCommand = new Command(async () => await ExecuteDenyCommand(), () => { return CanExecute; });
            DeleteCommand = new Command(async () => await ExecuteDeleteCommand(), () => { return CanExecute; });
            AcceptCommand = new Command(async () => await ExecuteAcceptCommand(), () => { return CanExecute; });
            CancelCommand = new Command(async () => await ExecuteCancelCommand(), () => { return CanExecute; });

            // The form starts editable with the note panel hidden. Init sets the same state again
            // once the request has loaded.
            MainStackLayoutIsEnabled = true;
            StackEntryNoteIsVisible = false;
        }

        #region Command Actions
        /// <summary>
        /// Fills the page from the in-memory request while a loading dialog is shown. Disposing the
        /// dialog at the end of the using block closes it even when Init throws, and the catch
        /// blocks then show the error.
        /// </summary>
        async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;
                using (Acr.UserDialogs.UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    Init();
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

        void ExecuteOnDisappearingCommand()
        {
        }

        /// <summary>
        /// Does not submit anything. It records an approval, locks the main form, opens an empty
        /// note entry and focuses it. The update is sent only when AcceptCommand runs.
        /// </summary>
        async Task ExecuteApproveCommand()
        {
            try
            {
                CanExecute = false;
                isApproved = true;
                MainStackLayoutIsEnabled = false;
                StackEntryNoteIsVisible = true;
                EntryNoteText = "";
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
        /// Same flow as Approve but records a denial. The choice is submitted later by
        /// AcceptCommand.
        /// </summary>
        async Task ExecuteDenyCommand()
        {
            try
            {
                canExecute = false;
                isApproved = false;
                MainStackLayoutIsEnabled = false;
                StackEntryNoteIsVisible = true;
                EntryNoteText = "";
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
        /// The finally block re-enables the main form and the commands after the loading dialog
        /// closes.
        /// </summary>
        async Task ExecuteDeleteCommand()
        {
            try
            {
                CanExecute = false;
                using (Acr.UserDialogs.UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    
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
                MainStackLayoutIsEnabled = true;
                CanExecute = true;
            }
        }

        /// <summary>
        /// Submits whatever the note entry was opened for. The branch depends on whether the
        /// justification toggle now differs from the stored request. The loading dialog stays open
        /// until either branch finishes or throws.
        /// </summary>
        async Task ExecuteAcceptCommand()
        {
            try
            {
                CanExecute = false;
                using (Acr.UserDialogs.UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Justification branch: the status is copied unchanged and the note type
                    // follows the new toggle value. Afterwards the request is reloaded and Init
                    // rebuilds the page, so the user stays here and sees the new note.
                    if (WorkLeavesRequest.JustificationSubmitted != IsJustified)
                    {
                        var workLeaveRequestNoteUpdate = new WorkLeaveRequest
                        {
                            Description = "",
                            Id = WorkLeavesRequest.Id,
                            FromUtcDate = WorkLeavesRequest.FromDateInDateTime,
                            ToUtcDate = WorkLeavesRequest.ToDateInDateTime,
                            JustificationSubmitted = IsJustified,
                            Name = WorkLeavesRequest.Name,
                            Status = WorkLeavesRequest.Status,
                            WorkLeaveId = WorkLeavesRequest.WorkLeaveId,
                            Note = EntryNoteText,
                            UserId = WorkLeavesRequest.UserId,
                            NoteType = IsJustified ? EWorkLeaveRequestNoteType.Justified: EWorkLeaveRequestNoteType.Unjustified      
                        };
                        await workLeavesRequestBL.WorkLeaveRequestUpdate(workLeaveRequestNoteUpdate);
                        WorkLeavesRequest = await workLeavesRequestBL.GetWorkLeaveRequestAsync(WorkLeavesRequest.Id);                       
                        // Sent after a successful update so anything subscribed to this key for
                        // this view model type can refresh its copy of the request.
                        MessagingCenter.Send<WorkLeavesRequestManageViewModel>(this, "WorkLeavesRequestManageList_UpdateWorkLeavesRequest");
                        // Init sets IsJustified from the reloaded request. The values now match,
                        // so JustifyProcess does not fire again.
                        Init();
                    }
                    else
                    {
                        // Status branch: the justification flag is kept as stored and the status
                        // comes from isApproved. After a successful update, the list is notified
                        // and the page is popped from the navigation stack.
                        var workLeaveRequestUpdate = new WorkLeaveRequest
                        {
                            Description = "",
                            Id = WorkLeavesRequest.Id,
                            FromUtcDate = WorkLeavesRequest.FromDateInDateTime,
                            ToUtcDate = WorkLeavesRequest.ToDateInDateTime,
                            JustificationSubmitted = WorkLeavesRequest.JustificationSubmitted,
                            Name = WorkLeavesRequest.Name,
                            Status = isApproved ? EWorkLeaveRequestStatus.Approved : EWorkLeaveRequestStatus.Denied,
                            WorkLeaveId = WorkLeavesRequest.WorkLeaveId,
                            Note = EntryNoteText,
                            UserId = WorkLeavesRequest.UserId,
                            NoteType = isApproved ? EWorkLeaveRequestNoteType.Approved : EWorkLeaveRequestNoteType.Denied
                        };
                        await workLeavesRequestBL.WorkLeaveRequestUpdate(workLeaveRequestUpdate);
                        MessagingCenter.Send<WorkLeavesRequestManageViewModel>(this, "WorkLeavesRequestManageList_UpdateWorkLeavesRequest");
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
        /// Discards the pending note and unlocks the form. Restoring IsJustified to the stored
        /// value undoes a toggled switch without re-entering JustifyProcess, because the setter
        /// sees equal values.
        /// </summary>
        async Task ExecuteCancelCommand()
        {
            try
            {
                CanExecute = false;
                EntryNoteText = "";
                StackEntryNoteIsVisible = false;
                MainStackLayoutIsEnabled = true;
                IsJustified = WorkLeavesRequest.JustificationSubmitted;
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
        #endregion Command Actions

        #region Methods
        /// <summary>
        /// Copies display values from WorkLeavesRequest into the bound properties.
        /// WorkLeavesRequest, its Notes and its WorkLeave must be non-null. Notes are sorted newest
        /// first by NoteDateTime, and the list is a new List each call.
        /// </summary>
        void Init()
        {
            try
            {
                DescriptionText = AppResources.WorkLeavesRequestManageEditPage_Description + WorkLeavesRequest.UserName;
                StatusDescription = WorkLeavesRequest.RequestStatusDescription;
                StatusColor = WorkLeavesRequest.RequestStatusColor;
                WorkLeaveTypeName = WorkLeavesRequest.RequestType + " / " + WorkLeavesRequest.Name;
                StackWorkLeavesRequestNotesIsVisible = true;
                // Set before the note panel is hidden. Since the value equals the stored one, this
                // only syncs the toggle and opens nothing.
                IsJustified = WorkLeavesRequest.JustificationSubmitted;
                StackEntryNoteIsVisible = false;
                MainStackLayoutIsEnabled = true;
                WorkLeavesRequestNotesListItemsSource = WorkLeavesRequest.Notes.OrderByDescending(o => o.NoteDateTime).ToList();
                CalculateDifDaysHoursMinutes();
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
        /// Started by the IsJustified setter without being awaited. As an async void method, its
        /// exceptions must be handled inside, which the catch blocks do. Unlike Approve and Deny,
        /// it keeps any existing note text.
        /// </summary>
        async void JustifyProcess()
        {
            try
            {
                isApproved = true;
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
        }

        /// <summary>
        /// Builds the duration text and formats both dates with the current culture. Hourly leave
        /// uses general date/time ("g"), and other leave uses the short date ("d").
        /// </summary>
        void CalculateDifDaysHoursMinutes()
        {
            try
            {
                if (WorkLeavesRequest.WorkLeave.IsPerHours)
                {
                    // Whole hours are truncated and leftover minutes are taken modulo 60. For
                    // example, 09:00 to 11:30 is 2.5 TotalHours, giving "2 h. ", and 150
                    // TotalMinutes % 60 = 30, giving "30 m.", so the result is "2 h. 30 m.".
                    var hours = ((int)((WorkLeavesRequest.ToDateInDateTime - WorkLeavesRequest.FromDateInDateTime).TotalHours)).ToString() + " h. ";
                    var minutes = ((int)((WorkLeavesRequest.ToDateInDateTime - WorkLeavesRequest.FromDateInDateTime).TotalMinutes) % 60).ToString() + " m.";
                    // A zero remainder drops the minutes part. For example, 09:00 to 11:00 gives
                    // "2 h. " with its trailing space.
                    WorkLeaveDuration = hours + (minutes == "0 m." ? "" : minutes);
                    WorkLeaveDateStart = WorkLeavesRequest.FromDateInDateTime.ToString("g");
                    WorkLeaveDateEnd = WorkLeavesRequest.ToDateInDateTime.ToString("g");
                }
                else
                {
                    // The day count is inclusive. A leave running from midnight of one day to
                    // midnight two days later has TotalDays = 2, shown as "3 d.", and the same
                    // start and end show "1 d.". Partial days are truncated before the 1 is added.
                    WorkLeaveDuration = ((int)((WorkLeavesRequest.ToDateInDateTime - WorkLeavesRequest.FromDateInDateTime).TotalDays) + 1).ToString() + " d.";
                    WorkLeaveDateStart = WorkLeavesRequest.FromDateInDateTime.ToString("d");
                    WorkLeaveDateEnd = WorkLeavesRequest.ToDateInDateTime.ToString("d");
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
        #endregion Methods
    }
}
