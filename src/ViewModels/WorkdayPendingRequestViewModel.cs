/*
 * Drives a page where an approver inspects one pending workday request and accepts or rejects it.
 * When the page appears, LoadInformation uses PendingRequestId and OperationType to fetch the
 * requested workday (for add and update requests) and the stored workday (for update and delete
 * requests) through TimeRecordsBL and MyProjectsBL. It turns their time records and work intervals
 * into two WorkdayEditItem objects holding start and end times, pause rows and project rows.
 * ShowModifiedRecord and ShowOriginalRecord copy one of those objects into the bound properties,
 * and the switch property picks which one is on screen. The appearing, accept and deny commands
 * clear CanExecute while they run and restore it in a finally block, and accept and deny send the
 * request id back to TimeRecordsBL and close the page on success.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Acr.UserDialogs;
using System.Globalization;

using RalleLia.Models;
using RalleLia.BL;
using RalleLia.Views;
using RalleLia.Models.Enums;
using RalleLia.MessageService;
using RalleLia.Exceptions;
using RalleLia.Resources;
using RalleLia.Helpers.DateTimeHelper;

namespace RalleLia.ViewModels
{
    public partial class WorkdayPendingRequestViewModel : BaseViewModel
    {
        /// <summary>
        /// Shows errors caught by the commands: a RentariaException goes through ShowMessageAsync,
        /// any other exception through ShowWarningAsync.
        /// </summary>
        private readonly MessagingService messagingService;

        /// <summary>
        /// Set from outside; used to pop the page after a successful accept or deny, and when the
        /// request cannot be loaded or has an unknown operation type.
        /// </summary>
        public INavigation Navigation { get; set; }

        /// <summary>
        /// Both business-layer objects come from the constructor and cannot be replaced afterwards;
        /// LoadInformation and the project loaders read through them.
        /// </summary>
        private readonly TimeRecordsBL timeRecordsBL = null;
        private readonly MyProjectsBL myProjectsBL = null;

        /// <summary>
        /// Both must be set before OnAppearingCommand runs: PendingRequestId picks the request to
        /// load, approve or reject, and OperationType picks the branch of LoadInformation and the
        /// layout each Show method uses.
        /// </summary>
        public long PendingRequestId { get; set; }
        public EPendingRequestOperationType OperationType { get; set; }

        /// <summary>
        /// Requested (modified) and stored (original) versions of the workday, filled by
        /// LoadInformation and read by the Show methods. For an add request only the modified one
        /// is built; for a delete request the modified one only carries the note.
        /// </summary>
        WorkdayEditItem workdayitemModified;
        WorkdayEditItem workdayitemOriginal;
        /// <summary>
        /// Workday id taken from the loaded request; LoadProjectModifiedASync and
        /// LoadProjectOriginalAsync read this field, so it must be assigned before either is
        /// awaited.
        /// </summary>
        long workdayId;

        #region Properties

        #region Lists properties init

        /// <summary>
        /// Fixed row heights used to size the lists: the Show methods multiply them by the row
        /// count, so 3 pauses give 180 and 2 projects give 200.
        /// </summary>
        private long pauseListRowHeight = 60;
        private long projectListRowHeight = 100;

        #endregion

        #region Boolean properties init

        /// <summary>
        /// Last switch state acted on; the switch setter compares the new value against it so
        /// ChangeTypeRecord runs only on a real change.
        /// </summary>
        bool typeRecordModified;

        #endregion

        #region Fields

        /// <summary>
        /// Starts true so the appearing command is enabled as soon as the page binds to the view
        /// model.
        /// </summary>
        private bool canExecute = true;

        #endregion

        #region Properties

        private ObservableCollection<PauseEditItem> pauseListItemsSource;
        private ObservableCollection<ProjectEditItem> projectListItemsSource;
        private long pauseListHeightRequest;
        private long projectListHeightRequest;
        private bool recordAddDeleteLayoutIsVisible;
        private string recordAddDeleteLblText;
        private bool dataLayoutIsVisible;
        private string lblRecordTypeText;
        private string noteToApproversText;
        private string startDateText;
        private string endDateText;
        private bool switchChangeTypeRecordIsToggled;

        /// <summary>
        /// Shared enable flag for the appearing, accept and deny commands; the setter asks each of
        /// them to re-query its predicate so bound buttons refresh at once.
        /// </summary>
        public bool CanExecute
        {
            get
            {
                return canExecute;
            }
            set
            {
                // Stored first so the ChangeCanExecute calls below read the new value.
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                AcceptCommand.ChangeCanExecute();
                DenyCommand.ChangeCanExecute();
            }
        }

        public ObservableCollection<PauseEditItem> PauseListItemsSource { get { return pauseListItemsSource; } set { SetProperty(ref pauseListItemsSource, value); } }
        public ObservableCollection<ProjectEditItem> ProjectListItemsSource { get { return projectListItemsSource; } set { SetProperty(ref projectListItemsSource, value); } }
        public long PauseListHeightRequest { get { return pauseListHeightRequest; } set { SetProperty(ref pauseListHeightRequest, value); } }
        public long ProjectListHeightRequest { get { return projectListHeightRequest; } set { SetProperty(ref projectListHeightRequest, value); } }
        public bool RecordAddDeleteLayoutIsVisible { get { return recordAddDeleteLayoutIsVisible; } set { SetProperty(ref recordAddDeleteLayoutIsVisible, value); } }
        public string RecordAddDeleteLblText { get { return recordAddDeleteLblText; } set { SetProperty(ref recordAddDeleteLblText, value); } }
        public bool DataLayoutIsVisible { get { return dataLayoutIsVisible; } set { SetProperty(ref dataLayoutIsVisible, value); } }
        public string LblRecordTypeText { get { return lblRecordTypeText; } set { SetProperty(ref lblRecordTypeText, value); } }
        /// <summary>
        /// Red while the requested version is shown, green for the stored version.
        /// </summary>
        private Color lblRecordTypeTextColor;
        public Color LblRecordTypeTextColor { get { return lblRecordTypeTextColor; } set { SetProperty(ref lblRecordTypeTextColor, value); } }
        public string NoteToApproversText { get { return noteToApproversText; } set { SetProperty(ref noteToApproversText, value); } }
        public string StartDateText { get { return startDateText; } set { SetProperty(ref startDateText, value); } }
        public string EndDateText { get { return endDateText; } set { SetProperty(ref endDateText, value); } }
        /// <summary>
        /// Bound to the switch that flips between the requested version (true) and the stored
        /// version (false).
        /// </summary>
        public bool SwitchChangeTypeRecordIsToggled
        {
            get
            {
                return switchChangeTypeRecordIsToggled;
            }
            set
            {
                SetProperty(ref switchChangeTypeRecordIsToggled, value);

                // Only a change from the last applied state redraws; the constructor's initial
                // true and repeated equal values do not call ChangeTypeRecord.
                if (value != typeRecordModified)
                {
                    typeRecordModified = value;

                    ChangeTypeRecord();
                }
            }
        }

        #endregion

        #region Commands

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }

        public Command AcceptCommand { get; }
        public Command DenyCommand { get; }

        #endregion
        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Every dependency is an optional parameter, but the commands call messagingService,
        /// timeRecordsBL and myProjectsBL directly, so all three must be supplied before any
        /// command runs.
        /// </summary>
        public WorkdayPendingRequestViewModel(MessagingService _messagingService = null, TimeRecordsBL _timeRecordsBL = null, MyProjectsBL _myProjectsBL = null)
        {
            messagingService = _messagingService;
            timeRecordsBL = _timeRecordsBL;
            myProjectsBL = _myProjectsBL;

            // Page title comes from the resource file, so it follows the app's language.
            Title = AppResources.WorkdaysPendingRequestPage_Title;

            //Commands initialization
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => { return CanExecute; });
            // Has no predicate, so CanExecute never blocks it; its handler does nothing.
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());

            // Accept and deny share the CanExecute predicate with the appearing command, so none
            // of them can start while another is running.
            AcceptCommand = new Command(async () => await ExecuteAcceptCommand(), () => { return CanExecute; });
            DenyCommand = new Command(async () => await ExecuteDenyCommand(), () => { return CanExecute; });

            // The chained assignment sets typeRecordModified first and the switch second, so the
            // setter sees no change and skips ChangeTypeRecord while nothing is loaded;
            // LoadInformation later shows the requested version to match this initial true.
            SwitchChangeTypeRecordIsToggled = typeRecordModified = true;
        }

        #endregion Constructor/Destructor

        #region ICommands
        /// <summary>
        /// Loads the request when the page appears, under a loading dialog that the using block
        /// hides whether loading ends normally or throws.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                // Disables the three commands so no accept or deny can fire while the data is half
                // loaded.
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    //Load information
                    await LoadInformation();
                }
            }
            catch (RentariaException exc)
            {
                // Application exceptions, including the ones LoadInformation throws after closing
                // the page, are shown as a message; any other exception, such as a missing start
                // record, is shown as a warning.
                await messagingService.ShowMessageAsync(exc);
            }
            catch (Exception exc)
            {
                await messagingService.ShowWarningAsync(exc);
            }
            finally
            {
                // Runs after success and failure alike, so the buttons are always enabled again.
                CanExecute = true;
            }
        }

        private void ExecuteOnDisappearingCommand()
        {
        }

        /// <summary>
        /// Approves the request. A true result closes the page; false keeps it open and shows the
        /// validation warning, so the approver can try again or deny instead.
        /// </summary>
        private async Task ExecuteAcceptCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    // Uses PendingRequestId only; the loaded workday items play no part in the
                    // approval call.
                    if (await timeRecordsBL.ApprovePendingRequestAsync(PendingRequestId))
                    {
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        await messagingService.ShowWarningAsync(AppResources.WorkdaysPendingRequestPage_ValidationError);
                    }
                }
            }
            catch (RentariaException exc)
            {
                await messagingService.ShowMessageAsync(exc);
            }
            catch (Exception exc)
            {
                await messagingService.ShowWarningAsync(exc);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Rejects the request with the same flow as accept: close on true, validation warning on
        /// false, and exceptions shown by their type.
        /// </summary>
        private async Task ExecuteDenyCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    if (await timeRecordsBL.RejectPendingRequestAsync(PendingRequestId))
                    {
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        await messagingService.ShowWarningAsync(AppResources.WorkdaysPendingRequestPage_ValidationError);
                    }
                }
            }
            catch (RentariaException exc)
            {
                await messagingService.ShowMessageAsync(exc);
            }
            catch (Exception exc)
            {
                await messagingService.ShowWarningAsync(exc);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// async void because it is started from the switch setter, which cannot await; exceptions
        /// are caught here and shown through messagingService instead of escaping into the setter.
        /// </summary>
        private async void ChangeTypeRecord()
        {
            try
            {
                // Disabling the commands here also disables accept and deny for the short time the
                // view is redrawn.
                CanExecute = false;

                // The property and typeRecordModified hold the same value by the time this runs,
                // since the setter updates both first.
                if (SwitchChangeTypeRecordIsToggled)
                {
                    ShowModifiedRecord();
                }
                else
                {
                    ShowOriginalRecord();
                }
            }
            catch (RentariaException exc)
            {
                await messagingService.ShowMessageAsync(exc);
            }
            catch (Exception exc)
            {
                await messagingService.ShowWarningAsync(exc);
            }
            finally
            {
                CanExecute = true;
            }
        }
        
        #endregion

        #region Private Methos

        /// <summary>
        /// Builds the two workday items for the current OperationType and then shows the requested
        /// version. Update requests load requested and stored data, delete requests load the note
        /// and stored data, add requests load requested data only; any other type closes the page
        /// and throws. Exceptions are passed up to ExecuteOnAppearingCommand.
        /// </summary>
        private async Task LoadInformation()
        {
            try
            {
                // Shared by every pause loop below to hold the last pause start and the matching
                // resume time.
                DateTime? startDate = null;
                DateTime? endDate = null;

                if (OperationType == EPendingRequestOperationType.AddUpdateCompleteWorkday)
                {
                    workdayitemModified = new WorkdayEditItem();

                    //TimeRecords - project List
                    UpdateTimeRecordsWorkdayDTO record = await timeRecordsBL.GetUpdateCompleteWorkdayPendingRequest(PendingRequestId); //news data
                    // Requested start and end come from the first StartWorkday and EndWorkday
                    // records; First throws if either is missing. Dates use the fixed 14-digit
                    // yyyyMMddHHmmss layout, so a string ending in 081500 means 08:15:00.
                    workdayitemModified.startWorkday = DateTime.ParseExact(record.TimeRecordsList.First(f => f.Type == ETimeRecordType.StartWorkday).LocalDateInString, "yyyyMMddHHmmss", null);
                    workdayitemModified.startWorkdayId = record.TimeRecordsList.First(f => f.Type == ETimeRecordType.StartWorkday).Id;
                    workdayitemModified.startWorkdayKeepPosition = record.TimeRecordsList.First(f => f.Type == ETimeRecordType.StartWorkday).KeepGeoLocalization;
                    workdayitemModified.endWorkday = DateTime.ParseExact(record.TimeRecordsList.First(f => f.Type == ETimeRecordType.EndWorkday).LocalDateInString, "yyyyMMddHHmmss", null);
                    workdayitemModified.endWorkdayId = record.TimeRecordsList.First(f => f.Type == ETimeRecordType.EndWorkday).Id;
                    workdayitemModified.endWorkdayKeepPosition = record.TimeRecordsList.First(f => f.Type == ETimeRecordType.EndWorkday).KeepGeoLocalization;

                    workdayitemModified.workdayId = record.WorkdayId;
                    // Copied into the field because the project loaders read workdayId, not the
                    // item.
                    workdayId = record.WorkdayId;

                    // The requester's note travels with the modified item and is shown in both
                    // views of an update.
                    workdayitemModified.noteToApprover = record.PendingRequestNote;

                    //TimeRecords - project List
                    List<InsertUpdateTimeRecordDTO> Pauses = record.TimeRecordsList
                        .Where(w => w.Type == ETimeRecordType.PauseWorkday || w.Type == ETimeRecordType.ResumeWorkday)
                        .OrderBy(o => o.LocalDateInString)
                        .ToList();

                    // Pause and resume records were sorted by their yyyyMMddHHmmss strings, which
                    // sort in time order because each part is zero-padded and the largest unit
                    // comes first. The loop pairs them: a pause opens a new row and the following
                    // resume completes it and adds it, so a pause with no later resume is never
                    // listed.
                    List<PauseEditItem> pauseList = new List<PauseEditItem>();
                    // Placeholder only; the first pause record replaces it with a fresh row.
                    PauseEditItem newtimeRecordViewItem = new PauseEditItem();

                    foreach (InsertUpdateTimeRecordDTO item in Pauses)
                    {
                        if (item.Type == ETimeRecordType.PauseWorkday)
                        {
                            newtimeRecordViewItem = new PauseEditItem();
                            // Rows are not numbered here; every pause row gets 0.
                            newtimeRecordViewItem.PauseItemId = 0;
                            newtimeRecordViewItem.PauseStartMaintainPosition = item.KeepGeoLocalization;

                            newtimeRecordViewItem.TimerecordIdStart = item.Id;
                            // The "g" pattern of the current culture gives short date plus short
                            // time, so seconds are not shown.
                            newtimeRecordViewItem.DateStartstring =
                                DateTime.ParseExact(item.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("g");

                            newtimeRecordViewItem.DateStart = DateTime.ParseExact(item.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);

                            newtimeRecordViewItem.PauseReason = item.PauseReason;
                            newtimeRecordViewItem.PauseExtraInformation = item.PauseDescription;

                            newtimeRecordViewItem.Image = item.PauseReason.GetImageFile();
                            // Seconds are cut from the start here and from the end below, so
                            // durations count whole minutes: a pause at 10:15:40 resumed at
                            // 10:45:10 becomes 10:15:00 to 10:45:00, giving 1800 seconds.
                            startDate = DateTime.ParseExact(item.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                            startDate = startDate.Value.AddSeconds(startDate.Value.Second * -1);
                        }
                        else if (item.Type == ETimeRecordType.ResumeWorkday)
                        {
                            newtimeRecordViewItem.PauseEndMaintainPosition = item.KeepGeoLocalization;
                            newtimeRecordViewItem.TimerecordIdEnd = item.Id;
                            newtimeRecordViewItem.DateEndstring =
                                DateTime.ParseExact(item.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("g");

                            newtimeRecordViewItem.DateEnd = DateTime.ParseExact(item.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);

                            endDate = DateTime.ParseExact(item.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                            endDate = endDate.Value.AddSeconds(endDate.Value.Second * -1);
                            // Subtracts from the start of the most recent pause record, so a
                            // resume is expected to follow a pause.
                            var subTotal = endDate.Value.Subtract(startDate.Value);

                            // The whole-minute span in seconds is turned into display text by the
                            // ToReadableString extension.
                            newtimeRecordViewItem.Duration = Convert.ToInt64(subTotal.TotalSeconds).ToReadableString(false);

                            // The only place a row is added, so each listed pause has both ends
                            // filled.
                            pauseList.Add(newtimeRecordViewItem);
                        }

                    }

                    // Pauses are set before LoadProjectModifiedASync, which then sets projects on
                    // the same item.
                    workdayitemModified.pauses = pauseList;

                    // Reads the requested project intervals for the workdayId assigned above.
                    await LoadProjectModifiedASync(); //projects

                    //Original
                    workdayitemOriginal = new WorkdayEditItem();

                    // The stored workday is fetched with the requested workday id; an empty result
                    // means nothing is stored for it and the else branch applies.
                    List<TimeRecordExtended> timeRecordList = await timeRecordsBL.GetByWorkDayAsync(workdayitemModified.workdayId); //Original data
                    if (timeRecordList.Count > 0)
                    {
                        // Stored records carry no keep-position flag or note here, so both flags
                        // are set to true and the note to empty.
                        workdayitemOriginal.startWorkday = timeRecordList.First(f => f.Type == ETimeRecordType.StartWorkday).LocalTime;
                        workdayitemOriginal.startWorkdayId = timeRecordList.First(f => f.Type == ETimeRecordType.StartWorkday).Id;
                        workdayitemOriginal.startWorkdayKeepPosition = true;
                        workdayitemOriginal.endWorkday = timeRecordList.First(f => f.Type == ETimeRecordType.EndWorkday).LocalTime;
                        workdayitemOriginal.endWorkdayId = timeRecordList.First(f => f.Type == ETimeRecordType.EndWorkday).Id;
                        workdayitemOriginal.workdayId = timeRecordList.First(f => f.Type == ETimeRecordType.StartWorkday).WorkDayId;
                        workdayitemOriginal.endWorkdayKeepPosition = true;
                        workdayitemOriginal.noteToApprover = "";

                        //TimeRecords - project List
                        List<TimeRecordExtended> PausesOriginal = timeRecordList
                            .Where(w => w.Type == ETimeRecordType.PauseWorkday || w.Type == ETimeRecordType.ResumeWorkday)
                            .OrderBy(o => o.LocalTime).ToList();

                        // Same pairing as for the requested pauses, but stored records are ordered
                        // by LocalTime and take their display string and LocalTime as they are
                        // instead of parsing a string.
                        List<PauseEditItem> pauseListOriginal = new List<PauseEditItem>();
                        PauseEditItem newtimeRecordViewItemOriginal = new PauseEditItem();

                        foreach (TimeRecordExtended item in PausesOriginal)
                        {
                            if (item.Type == ETimeRecordType.PauseWorkday)
                            {
                                newtimeRecordViewItemOriginal = new PauseEditItem();
                                newtimeRecordViewItemOriginal.PauseItemId = 0;
                                // Keep-position is fixed to true for stored pauses, as for the
                                // stored start and end.
                                newtimeRecordViewItemOriginal.PauseStartMaintainPosition = true;
                                newtimeRecordViewItemOriginal.TimerecordIdStart = item.Id;
                                newtimeRecordViewItemOriginal.DateStartstring = item.LocalDateTimeInString;
                                newtimeRecordViewItemOriginal.DateStart =item.LocalTime;

                                newtimeRecordViewItemOriginal.PauseReason = item.PauseReason;
                                newtimeRecordViewItemOriginal.PauseExtraInformation = item.PauseExtraInformation;

                                // PauseReason is nullable on stored records and its Value is read,
                                // so every stored pause needs a reason.
                                newtimeRecordViewItemOriginal.Image = item.PauseReason.Value.GetImageFile();
                                startDate = item.LocalTime;
                                // Same second truncation as for the requested pauses, so both
                                // versions show durations in whole minutes.
                                startDate= startDate.Value.AddSeconds(startDate.Value.Second * -1);
                            }
                            // A plain if rather than else-if; a record has one type, so at most
                            // one of the two blocks runs.
                            if (item.Type == ETimeRecordType.ResumeWorkday)
                            {
                                newtimeRecordViewItemOriginal.PauseEndMaintainPosition = true;
                                newtimeRecordViewItemOriginal.TimerecordIdEnd = item.Id;

                                newtimeRecordViewItemOriginal.DateEndstring = item.LocalDateTimeInString;
                                newtimeRecordViewItemOriginal.DateEnd = item.LocalTime;

                                endDate = item.LocalTime;
                                endDate= endDate.Value.AddSeconds(endDate.Value.Second * -1);
                                var subTotal = endDate.Value.Subtract(startDate.Value);

                                newtimeRecordViewItemOriginal.Duration = Convert.ToInt64(subTotal.TotalSeconds).ToReadableString(false);

                                // Added only when the resume arrives, as in the requested loop.
                                pauseListOriginal.Add(newtimeRecordViewItemOriginal);
                            }

                        }

                        workdayitemOriginal.pauses = pauseListOriginal;

                        // Fills workdayitemOriginal.projects with the stored intervals for
                        // workdayId.
                        await LoadProjectOriginalAsync();
                    }
                    else
                    {
                        // With no stored records the original gets an empty pause list; the list
                        // bindings cleared here are replaced by ShowModifiedRecord right after.
                        workdayitemOriginal.pauses = new List<PauseEditItem>();
                        PauseListItemsSource = null;
                        PauseListHeightRequest = 0;
                    }

                    // Opens on the requested version, matching the switch's initial true.
                    ShowModifiedRecord();
                }
                else if(OperationType == EPendingRequestOperationType.DeleteWorkday)
                {
                    //Buscar el workdayID por pendingid

                    DeleteWorkDayPendingRequest deleteWorkDayPendingRequest = await timeRecordsBL.GetDeleteWorkdayPendingRequestAsync(PendingRequestId);

                    // A null delete request closes the page and throws, and
                    // ExecuteOnAppearingCommand shows the error.
                    if (deleteWorkDayPendingRequest != null)
                    {

                        // Assigned before LoadProjectOriginalAsync, which reads this field.
                        workdayId = deleteWorkDayPendingRequest.WorkDayId;

                        // A delete has no new times, so the requested side only keeps the note.
                        workdayitemModified = new WorkdayEditItem();
                        workdayitemModified.noteToApprover = deleteWorkDayPendingRequest.note;

                        //Original
                        workdayitemOriginal = new WorkdayEditItem();

                        // Builds the stored workday exactly as in the update branch.
                        List<TimeRecordExtended> timeRecordList = await timeRecordsBL.GetByWorkDayAsync(deleteWorkDayPendingRequest.WorkDayId); //Original data
                        if (timeRecordList.Count > 0)
                        {
                            workdayitemOriginal.startWorkday = timeRecordList.First(f => f.Type == ETimeRecordType.StartWorkday).LocalTime;
                            workdayitemOriginal.startWorkdayId = timeRecordList.First(f => f.Type == ETimeRecordType.StartWorkday).Id;
                            workdayitemOriginal.startWorkdayKeepPosition = true;
                            workdayitemOriginal.endWorkday = timeRecordList.First(f => f.Type == ETimeRecordType.EndWorkday).LocalTime;
                            workdayitemOriginal.endWorkdayId = timeRecordList.First(f => f.Type == ETimeRecordType.EndWorkday).Id;
                            workdayitemOriginal.workdayId = timeRecordList.First(f => f.Type == ETimeRecordType.StartWorkday).WorkDayId;
                            workdayitemOriginal.endWorkdayKeepPosition = true;
                            workdayitemOriginal.noteToApprover = "";

                            //TimeRecords - project List
                            List<TimeRecordExtended> PausesOriginal = timeRecordList
                                .Where(w => w.Type == ETimeRecordType.PauseWorkday || w.Type == ETimeRecordType.ResumeWorkday)
                                .OrderBy(o => o.LocalTime).ToList();

                            List<PauseEditItem> pauseListOriginal = new List<PauseEditItem>();
                            PauseEditItem newtimeRecordViewItemOriginal = new PauseEditItem();

                            foreach (TimeRecordExtended item in PausesOriginal)
                            {
                                if (item.Type == ETimeRecordType.PauseWorkday)
                                {
                                    newtimeRecordViewItemOriginal = new PauseEditItem();
                                    newtimeRecordViewItemOriginal.PauseItemId = 0;
                                    newtimeRecordViewItemOriginal.PauseStartMaintainPosition = true;
                                    newtimeRecordViewItemOriginal.TimerecordIdStart = item.Id;
                                    newtimeRecordViewItemOriginal.DateStartstring = item.LocalDateTimeInString;
                                    newtimeRecordViewItemOriginal.DateStart = item.LocalTime;                                    

                                    newtimeRecordViewItemOriginal.PauseReason = item.PauseReason;
                                    newtimeRecordViewItemOriginal.PauseExtraInformation = item.PauseExtraInformation;

                                    newtimeRecordViewItemOriginal.Image = item.PauseReason.Value.GetImageFile();
                                    
                                    // Seconds are cut from both ends, so durations are whole
                                    // minutes.
                                    startDate = item.LocalTime;
                                    startDate = startDate.Value.AddSeconds(startDate.Value.Second * -1);
                                }
                                if (item.Type == ETimeRecordType.ResumeWorkday)
                                {
                                    newtimeRecordViewItemOriginal.PauseEndMaintainPosition = true;
                                    newtimeRecordViewItemOriginal.TimerecordIdEnd = item.Id;

                                    newtimeRecordViewItemOriginal.DateEndstring = item.LocalDateTimeInString;
                                    newtimeRecordViewItemOriginal.DateEnd = item.LocalTime;
                                    
                                    endDate = item.LocalTime;
                                    endDate = endDate.Value.AddSeconds(endDate.Value.Second * -1);
                                    var subTotal = endDate.Value.Subtract(startDate.Value);

                                    newtimeRecordViewItemOriginal.Duration = Convert.ToInt64(subTotal.TotalSeconds).ToReadableString(false);

                                    // The row is listed only once its resume has been seen.
                                    pauseListOriginal.Add(newtimeRecordViewItemOriginal);
                                }

                            }

                            workdayitemOriginal.pauses = pauseListOriginal;

                            // Loads the stored project rows so the original view can show the
                            // workday that would be deleted.
                            await LoadProjectOriginalAsync();
                        }
                        else
                        {
                            // Here the cleared lists stay cleared, because ShowModifiedRecord does
                            // not touch the lists for a delete.
                            workdayitemOriginal.pauses = new List<PauseEditItem>();
                            PauseListItemsSource = null;
                            PauseListHeightRequest = 0;
                        }

                        // Shows the deleted-record label with the requester's note.
                        ShowModifiedRecord();
                    }
                    else
                    {
                        // Pops before throwing so the page closes; the exception then reaches the
                        // command's catch and is shown.
                        await Navigation.PopAsync();
                        throw new RentariaException(AppResources.ErrorException, EMessageType.Warning);
                    }

                }
                else if(OperationType == EPendingRequestOperationType.AddNewWorkday)
                {
                    // Builds the requested workday as the update branch does, but from the add
                    // request; no stored workday is loaded, since ShowOriginalRecord only shows an
                    // added label for this type.
                    workdayitemModified = new WorkdayEditItem();

                    //TimeRecords - project List
                    UpdateTimeRecordsWorkdayDTO record = await timeRecordsBL.GetAddCompleteWorkdayPendingRequest(PendingRequestId); //news data
                    // First throws if the request lacks a StartWorkday or EndWorkday record.
                    workdayitemModified.startWorkday = DateTime.ParseExact(record.TimeRecordsList.First(f => f.Type == ETimeRecordType.StartWorkday).LocalDateInString, "yyyyMMddHHmmss", null);
                    workdayitemModified.startWorkdayId = record.TimeRecordsList.First(f => f.Type == ETimeRecordType.StartWorkday).Id;
                    workdayitemModified.startWorkdayKeepPosition = record.TimeRecordsList.First(f => f.Type == ETimeRecordType.StartWorkday).KeepGeoLocalization;
                    workdayitemModified.endWorkday = DateTime.ParseExact(record.TimeRecordsList.First(f => f.Type == ETimeRecordType.EndWorkday).LocalDateInString, "yyyyMMddHHmmss", null);
                    workdayitemModified.endWorkdayId = record.TimeRecordsList.First(f => f.Type == ETimeRecordType.EndWorkday).Id;
                    workdayitemModified.endWorkdayKeepPosition = record.TimeRecordsList.First(f => f.Type == ETimeRecordType.EndWorkday).KeepGeoLocalization;

                    workdayitemModified.workdayId = record.WorkdayId;
                    // Kept in the field like the update branch, though LoadProjectAddedAsync reads
                    // PendingRequestId instead.
                    workdayId = record.WorkdayId;

                    workdayitemModified.noteToApprover = record.PendingRequestNote;

                    //TimeRecords - project List
                    List<InsertUpdateTimeRecordDTO> Pauses = record.TimeRecordsList
                        .Where(w => w.Type == ETimeRecordType.PauseWorkday || w.Type == ETimeRecordType.ResumeWorkday)
                        .OrderBy(o => o.LocalDateInString)
                        .ToList();

                    // Same pause pairing and whole-minute durations as the update branch.
                    List<PauseEditItem> pauseList = new List<PauseEditItem>();
                    PauseEditItem newtimeRecordViewItem = new PauseEditItem();

                    foreach (InsertUpdateTimeRecordDTO item in Pauses)
                    {
                        if (item.Type == ETimeRecordType.PauseWorkday)
                        {
                            newtimeRecordViewItem = new PauseEditItem();
                            newtimeRecordViewItem.PauseItemId = 0;
                            newtimeRecordViewItem.PauseStartMaintainPosition = item.KeepGeoLocalization;

                            newtimeRecordViewItem.TimerecordIdStart = item.Id;
                            newtimeRecordViewItem.DateStartstring =
                                DateTime.ParseExact(item.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("g"); ;

                            newtimeRecordViewItem.DateStart = DateTime.ParseExact(item.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);

                            newtimeRecordViewItem.PauseReason = item.PauseReason;
                            newtimeRecordViewItem.PauseExtraInformation = item.PauseDescription;

                            newtimeRecordViewItem.Image = item.PauseReason.GetImageFile();
                            // Start of the current pause with its seconds cut, used by the next
                            // resume.
                            startDate = DateTime.ParseExact(item.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                            startDate = startDate.Value.AddSeconds(startDate.Value.Second * -1);
                        }
                        else if (item.Type == ETimeRecordType.ResumeWorkday)
                        {
                            newtimeRecordViewItem.PauseEndMaintainPosition = item.KeepGeoLocalization;
                            newtimeRecordViewItem.TimerecordIdEnd = item.Id;
                            newtimeRecordViewItem.DateEndstring =
                                DateTime.ParseExact(item.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("g"); ;

                            newtimeRecordViewItem.DateEnd = DateTime.ParseExact(item.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);

                            endDate = DateTime.ParseExact(item.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                            endDate = endDate.Value.AddSeconds(endDate.Value.Second * -1);
                            var subTotal = endDate.Value.Subtract(startDate.Value);

                            newtimeRecordViewItem.Duration = Convert.ToInt64(subTotal.TotalSeconds).ToReadableString(false);

                            // A pause without a later resume never reaches the list.
                            pauseList.Add(newtimeRecordViewItem);
                        }

                    }

                    workdayitemModified.pauses = pauseList;

                    // Projects for a new workday are read by pending request id, since the request
                    // is the only source of its intervals.
                    await LoadProjectAddedAsync();

                    ShowModifiedRecord();
                }
                else
                {
                    // Any other operation type closes the page and reports a generic error.
                    await Navigation.PopAsync();
                    throw new RentariaException(AppResources.ErrorException, EMessageType.Warning);
                }
            }
            catch (RentariaException exc)
            {
                // Passes the exception up so ExecuteOnAppearingCommand decides how to show it.
                throw exc;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Builds the requested project rows for an add request from the pending intervals of
        /// PendingRequestId, sorted by local start time; a null result gives an empty list.
        /// </summary>
        private async Task LoadProjectAddedAsync()
        {
            try
            {
                List<PendingRequestDTO> intervalList = await myProjectsBL.GetPendingWorkIntervalsByPendingRequestIdAsync(PendingRequestId);

                // Sorting is skipped when the list is null or empty.
                if (intervalList != null && intervalList.Count > 0)
                {
                    intervalList = intervalList.OrderBy(o => o.StartDateLocal).ToList();
                }

                List<ProjectEditItem> projectList = new List<ProjectEditItem>();

                if (intervalList != null)
                {
                    // WorkItemId is the 1-based position in the sorted list (1, 2, 3, ...), not an
                    // id from the server.
                    int projectCont = 0;
                    foreach (PendingRequestDTO ti in intervalList)
                    {
                        ProjectEditItem newProjectViewItem = new ProjectEditItem();

                        projectCont += 1;
                        newProjectViewItem.WorkItemId = projectCont;
                        newProjectViewItem.startDate = ti.StartDateLocal;
                        // Display strings use the current culture's "g" pattern.
                        newProjectViewItem.startDateInString = ti.StartDateLocal.ToString("g");
                        newProjectViewItem.endDate = ti.EndDateLocal;
                        newProjectViewItem.endDateInString = ti.EndDateLocal.ToString("g");
                        // Duration comes from the server's seconds value, not from the start and
                        // end dates.
                        newProjectViewItem.durationInSeconds = ti.DurationInSeconds;
                        newProjectViewItem.Duration = ti.DurationInSeconds.ToReadableString(false);
                        newProjectViewItem.Image = ((ETaskType?)ti.TaskType).GetImageFile();

                        newProjectViewItem.taskType = ti.TaskType;
                        newProjectViewItem.taskDescription = ti.TaskDescription;
                        newProjectViewItem.taskTypeDescriptor = ti.TaskTypeDescriptor;
                        newProjectViewItem.projectId = ti.ProjectId;
                        newProjectViewItem.projectName = ti.ProjectName;
                        newProjectViewItem.myCustomerId = ti.MyCustomerId;
                        newProjectViewItem.myCustomerName = ti.MyCustomerName;

                        projectList.Add(newProjectViewItem);
                    }
                }

                // Always assigned, so the Show methods get at least an empty list.
                workdayitemModified.projects = projectList;
            }
            catch (RentariaException exc)
            {
                throw exc;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        /// <summary>
        /// Builds the requested project rows for an update request from workdayId; intervals are
        /// sorted by their yyyyMMddHHmmss start strings, which matches time order.
        /// </summary>
        private async Task LoadProjectModifiedASync()
        {
            try
            {
                WorkIntervalsDTO parentDetail = await myProjectsBL.GetPendingRequestOrWorkintervalByWorkdayIdAsync(workdayId);

                if (parentDetail != null && parentDetail.workIntervals.Count > 0)
                {
                    parentDetail.workIntervals = parentDetail.workIntervals.OrderBy(o => o.StartDateInString).ToList();
                }

                List<ProjectEditItem> projectList = new List<ProjectEditItem>();

                // A null result leaves the project list empty.
                if (parentDetail != null)
                {
                    int projectCont = 0;
                    foreach (WorkInterval_shortDTO ti in parentDetail.workIntervals)
                    {
                        ProjectEditItem newProjectViewItem = new ProjectEditItem();

                        projectCont += 1;
                        // Rows are numbered by sorted position, starting at 1.
                        newProjectViewItem.WorkItemId = projectCont;
                        // Each timestamp is parsed twice, once as a DateTime and once for its "g"
                        // display text.
                        newProjectViewItem.startDate = DateTime.ParseExact(ti.StartDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                        newProjectViewItem.startDateInString = DateTime.ParseExact(ti.StartDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("g");
                        newProjectViewItem.endDate = DateTime.ParseExact(ti.EndDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                        newProjectViewItem.endDateInString = DateTime.ParseExact(ti.EndDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("g");
                        newProjectViewItem.durationInSeconds = ti.DurationInSeconds;
                        newProjectViewItem.Duration = ti.DurationInSeconds.ToReadableString(false);
                        newProjectViewItem.Image = ((ETaskType?)ti.TaskType).GetImageFile();

                        newProjectViewItem.taskType = ti.TaskType;
                        newProjectViewItem.taskDescription = ti.TaskDescription;
                        newProjectViewItem.taskTypeDescriptor = ti.TaskTypeDescriptor;
                        newProjectViewItem.projectId = ti.ProjectId;
                        newProjectViewItem.projectName = ti.ProjectName;
                        newProjectViewItem.myCustomerId = ti.MyCustomerId;
                        newProjectViewItem.myCustomerName = ti.MyCustomerName;

                        projectList.Add(newProjectViewItem);
                    }
                }
                
                // Assigned even when empty so the Show methods always find a list.
                workdayitemModified.projects = projectList;
            }
            catch (RentariaException exc)
            {
                throw exc;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        /// <summary>
        /// Same as LoadProjectModifiedASync but reads the stored intervals and fills the original
        /// item instead.
        /// </summary>
        private async Task LoadProjectOriginalAsync()
        {
            try
            {
                // Reads workdayId, which LoadInformation sets before calling this.
                WorkIntervalsDTO parentDetail = await myProjectsBL.GetWorkIntervalsByWorkdayIdAsync(workdayId);

                if (parentDetail != null && parentDetail.workIntervals.Count > 0)
                {
                    parentDetail.workIntervals = parentDetail.workIntervals.OrderBy(o => o.StartDateInString).ToList();
                }

                List<ProjectEditItem> projectList = new List<ProjectEditItem>();

                if (parentDetail != null)
                {
                    int projectCont = 0;
                    foreach (WorkInterval_shortDTO ti in parentDetail.workIntervals)
                    {
                        ProjectEditItem newProjectViewItem = new ProjectEditItem();

                        projectCont += 1;
                        newProjectViewItem.WorkItemId = projectCont;
                        newProjectViewItem.startDate = DateTime.ParseExact(ti.StartDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                        newProjectViewItem.startDateInString = DateTime.ParseExact(ti.StartDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("g");
                        newProjectViewItem.endDate = DateTime.ParseExact(ti.EndDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                        newProjectViewItem.endDateInString = DateTime.ParseExact(ti.EndDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("g");
                        newProjectViewItem.durationInSeconds = ti.DurationInSeconds;
                        newProjectViewItem.Duration = ti.DurationInSeconds.ToReadableString(false);
                        newProjectViewItem.Image = ((ETaskType?)ti.TaskType).GetImageFile();

                        newProjectViewItem.taskType = ti.TaskType;
                        newProjectViewItem.taskDescription = ti.TaskDescription;
                        newProjectViewItem.taskTypeDescriptor = ti.TaskTypeDescriptor;
                        newProjectViewItem.projectId = ti.ProjectId;
                        newProjectViewItem.projectName = ti.ProjectName;
                        newProjectViewItem.myCustomerId = ti.MyCustomerId;
                        newProjectViewItem.myCustomerName = ti.MyCustomerName;
                        projectList.Add(newProjectViewItem);
                    }
                }

                // Assigned even when empty, matching the requested side.
                workdayitemOriginal.projects = projectList;
            }
            catch (RentariaException exc)
            {
                throw exc;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Copies the requested version into the bound properties. For a delete it hides the data
        /// layout and shows the deleted label with the note; otherwise it shows the dates and
        /// rebuilds both lists.
        /// </summary>
        private void ShowModifiedRecord()
        {
            try
            {
                if (OperationType == EPendingRequestOperationType.DeleteWorkday)
                {
                    RecordAddDeleteLayoutIsVisible = true;
                    RecordAddDeleteLblText = AppResources.WorkdaysPendingRequestPage_RecordDeleted;
                    DataLayoutIsVisible = false;

                    LblRecordTypeText = AppResources.WorkdayPendingRequestView_Modified;
                    LblRecordTypeTextColor = Color.Red;
                    NoteToApproversText = workdayitemModified.noteToApprover;
                    // A deleted workday has no requested times, so the date texts are cleared.
                    StartDateText = "";
                    EndDateText = "";
                }
                else
                {
                    RecordAddDeleteLayoutIsVisible = false;
                    DataLayoutIsVisible = true;

                    LblRecordTypeText = AppResources.WorkdayPendingRequestView_Modified;
                    LblRecordTypeTextColor = Color.Red;
                    NoteToApproversText = workdayitemModified.noteToApprover;
                    // Formatted with the current culture's "g" pattern, without seconds.
                    StartDateText = workdayitemModified.startWorkday.ToString("g");
                    EndDateText = workdayitemModified.endWorkday.ToString("g");

                    // A new ObservableCollection is built on every call, so the list views get a
                    // fresh source instead of an edited one.
                    PauseListItemsSource = new ObservableCollection<PauseEditItem>(workdayitemModified.pauses);
                    // Height is rows times the row height: 4 pauses give 240, none gives 0.
                    PauseListHeightRequest = workdayitemModified.pauses.Count > 0 ? workdayitemModified.pauses.Count * pauseListRowHeight : 0;

                    ProjectListItemsSource = new ObservableCollection<ProjectEditItem>(workdayitemModified.projects);
                    // Projects use the 100-unit row height: 2 rows give 200.
                    ProjectListHeightRequest = workdayitemModified.projects.Count > 0 ? workdayitemModified.projects.Count * projectListRowHeight : 0;
                }
            }
            catch (RentariaException exc)
            {
                throw exc;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        /// <summary>
        /// Copies the stored version into the bound properties. For an add request no stored
        /// workday exists, so it shows the added label with the requester's note; otherwise it
        /// shows the stored dates and lists.
        /// </summary>
        private void ShowOriginalRecord()
        {
            try
            {
                if(OperationType == EPendingRequestOperationType.AddNewWorkday)
                {
                    RecordAddDeleteLayoutIsVisible = true;
                    RecordAddDeleteLblText = AppResources.WorkdaysPendingRequestPage_RecordAdded;
                    DataLayoutIsVisible = false;

                    LblRecordTypeText = AppResources.WorkdayPendingRequestView_Original;
                    LblRecordTypeTextColor = Color.Green;
                    // The note still comes from the requested item, since nothing is stored for a
                    // new workday.
                    NoteToApproversText = workdayitemModified.noteToApprover;
                    StartDateText = "";
                    EndDateText = "";
                }
                else
                {
                    RecordAddDeleteLayoutIsVisible = false;
                    // NoteToApproversText is not set in this branch, so the note from the previous
                    // view stays on screen.
                    DataLayoutIsVisible = true;

                    LblRecordTypeText = AppResources.WorkdayPendingRequestView_Original;
                    LblRecordTypeTextColor = Color.Green;
                    // Stored start and end times, in the same "g" format as the requested ones.
                    StartDateText = workdayitemOriginal.startWorkday.ToString("g");
                    EndDateText = workdayitemOriginal.endWorkday.ToString("g");

                    // Rebuilt from the stored pauses, which may be an empty list when no stored
                    // records were found.
                    PauseListItemsSource = new ObservableCollection<PauseEditItem>(workdayitemOriginal.pauses);
                    PauseListHeightRequest = workdayitemOriginal.pauses.Count > 0 ? workdayitemOriginal.pauses.Count * pauseListRowHeight : 0;

                    ProjectListItemsSource = new ObservableCollection<ProjectEditItem>(workdayitemOriginal.projects);
                    // Same sizing as the requested view, 100 units per project row.
                    ProjectListHeightRequest = workdayitemOriginal.projects.Count > 0 ? workdayitemOriginal.projects.Count * projectListRowHeight : 0;
                }
            }
            catch(RentariaException exc)
            {
                throw exc;
            }
            catch(Exception exc)
            {
                throw exc;
            }
        }
        #endregion Private Methos
    }
}
