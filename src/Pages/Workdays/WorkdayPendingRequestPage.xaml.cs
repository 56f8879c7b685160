/*
 * Shows one pending workday request next to the workday it would change, and lets the approver
 * accept or reject it. The constructor starts an asynchronous load that picks a branch by
 * operation type. The load builds a modified WorkdayItem from the request's time records and an
 * original WorkdayItem from the stored workday, each with pause pairs and worked project
 * intervals. The load also sets the workday id that two of the project loaders read, so those
 * loaders run after it. A switch moves the shared labels and lists between the two items, and a
 * successful accept or reject raises OnModifiedEvent and leaves the page.
 */
using RalleLia.BL;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.ChronosApi.Models;
using RalleLia.ChronosApi.Models.MyProjects;
using RalleLia.Components;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace RalleLia.Pages.Workdays
{
    public partial class WorkdayPendingRequestPage : ContentPage
    {
        /// <summary>
        /// Singleton taken from GlobalVariables.Instance; every server call on this page goes
        /// through its GetTimeRecordBL or GetMyProjectsBL accessors.
        /// </summary>
        private GlobalVariables _gv;
        private Xamarin.Forms.ViewCell lastCell;
        /// <summary>
        /// Identifies the request in every server call made here: loading the request, loading the
        /// projects of an added workday, approval and rejection.
        /// </summary>
        private long _pendingRequestId;
        /// <summary>
        /// Set during LoadInformation from the request or delete payload. LoadProjectModifiedASync
        /// and LoadProjectOriginalAsync read it, so it has to be assigned before either of them
        /// runs.
        /// </summary>
        private long _workdayId;
        /// <summary>
        /// Chooses the loading branch in LoadInformation. It also decides which side shows a
        /// placeholder label instead of data: a delete has no modified data and an add-new has no
        /// original.
        /// </summary>
        private EPendingRequestOperationType _operationType;
        /// <summary>
        /// The requested state of the workday. For a delete request only the note is filled, and
        /// ShowModifiedRecord reads nothing else from it in that case.
        /// </summary>
        private WorkdayItem workdayitemModified;
        /// <summary>
        /// The stored workday as it is now, read by ShowOriginalRecord. It is never created for
        /// add-new requests, and that view shows the added label instead of reading it.
        /// </summary>
        private WorkdayItem workdayitemOriginal;

        /// <summary>
        /// Raised with this page as sender and null arguments after an approval or rejection
        /// succeeds, just before the page is popped.
        /// </summary>
        public event EventHandler OnModifiedEvent;

        public WorkdayPendingRequestPage(long pendingRequestId, EPendingRequestOperationType operationType)
        {
            InitializeComponent();
            _gv = GlobalVariables.Instance;

            // Both values are stored before LoadInformation runs, because the load reads them to
            // choose its branch and its server calls.
            _pendingRequestId = pendingRequestId;
            _operationType = operationType;

            // LoadInformation is async void, so the constructor returns at the load's first await.
            // The page can appear before any data arrives, and errors are handled inside the load
            // instead of reaching the caller.
            LoadInformation();
        }

        /// <summary>
        /// Fetches and maps both sides of the request, then shows the modified side. Any exception
        /// from parsing, from a missing record type or from a server call ends in the catch, which
        /// shows an alert and pops the page.
        /// </summary>
        private async void LoadInformation()
        {
            try
            {
                // The finally block below hides the indicator again, whichever branch ran and
                // whether or not it threw.
                Waiting(true);
                _gv = GlobalVariables.Instance;

                //Loading the pending request information

                //We will get the request pending
                //If the request pending is an edit, we should load the original.
                //and the modified as well.
                //if the worday pending is a delete, we don't have
                //the modification information
                DateTime? startDate = null;
                // startDate and endDate are shared by every pause loop in this method; each pause
                // record overwrites startDate before its resume record reads it.
                DateTime? endDate = null;
                // An edit request has both sides: the requested records come from the pending
                // request and the original ones from the stored workday.
                if (_operationType == EPendingRequestOperationType.AddUpdateCompleteWorkday)
                {
                    workdayitemModified = new WorkdayItem();

                    //Loading workday information
                    var datosworkdayModified = await _gv.GetTimeRecordBL().GetUpdateCompleteWorkdayPendingRequest(_pendingRequestId);
                    // First throws if the list has no StartWorkday or EndWorkday record, and
                    // ParseExact throws unless the string matches the 14-digit pattern. Both reach
                    // the catch, which shows the error alert and leaves the page.
                    workdayitemModified.startWorkday = DateTime.ParseExact(datosworkdayModified.TimeRecordsList.First(f => f.Type == ETimeRecordType.StartWorkday).LocalDateInString, "yyyyMMddHHmmss", null);
                    workdayitemModified.startWorkdayId = datosworkdayModified.TimeRecordsList.First(f => f.Type == ETimeRecordType.StartWorkday).Id;
                    workdayitemModified.startWorkdayKeepPosition = datosworkdayModified.TimeRecordsList.First(f => f.Type == ETimeRecordType.StartWorkday).KeepGeoLocalization;
                    workdayitemModified.endWorkday = DateTime.ParseExact(datosworkdayModified.TimeRecordsList.First(f => f.Type == ETimeRecordType.EndWorkday).LocalDateInString, "yyyyMMddHHmmss", null);
                    workdayitemModified.endWorkdayId = datosworkdayModified.TimeRecordsList.First(f => f.Type == ETimeRecordType.EndWorkday).Id;
                    workdayitemModified.endWorkdayKeepPosition = datosworkdayModified.TimeRecordsList.First(f => f.Type == ETimeRecordType.EndWorkday).KeepGeoLocalization;
                    workdayitemModified.workdayId = datosworkdayModified.WorkdayId;

                    // Set before LoadProjectModifiedASync below, which reads the field rather than
                    // taking a parameter.
                    _workdayId = datosworkdayModified.WorkdayId;

                    workdayitemModified.noteToApprover = datosworkdayModified.PendingRequestNote;

                    //Loading pause time records
                    List<InsertUpdateTimeRecordDTO> timerecords = datosworkdayModified.TimeRecordsList.Where(w => w.Type == ETimeRecordType.PauseWorkday || w.Type == ETimeRecordType.ResumeWorkday).OrderBy(o => o.LocalDateInString).ToList<InsertUpdateTimeRecordDTO>();
                    List<PauseItem> pauses = new List<PauseItem>();
                    PauseItem pauseitem = new PauseItem();
                    // Records are paired in time order: a pause record opens a new PauseItem, and
                    // the next resume record completes it and adds it to the list. A pause
                    // followed by another pause replaces the first item before it is added, so
                    // only items closed by a resume are listed.
                    foreach (var time in timerecords)
                    {
                        if (time.Type == ETimeRecordType.PauseWorkday)
                        {
                            pauseitem = new PauseItem();
                            // PauseItemId is always 0 here; the record ids are kept in
                            // TimerecordIdStart and TimerecordIdEnd.
                            pauseitem.PauseItemId = 0;
                            pauseitem.PauseStartMaintainPosition = time.KeepGeoLocalization;
                            pauseitem.TimerecordIdStart = time.Id;
                            pauseitem.DateStartstring = DateTime.ParseExact(time.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("g");
                            pauseitem.DateStart = DateTime.ParseExact(time.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                            pauseitem.PauseReason = time.PauseReason;
                            pauseitem.PauseExtraInformation = time.PauseDescription;
                            pauseitem.Image = time.PauseReason.GetImageFile();

                            startDate = DateTime.ParseExact(time.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                            // Subtracting the current seconds truncates the time to the whole
                            // minute. For example, 10:15:40 becomes 10:15:00.
                            startDate = startDate.Value.AddSeconds(startDate.Value.Second * -1);
                        }
                        // A resume record that comes before any pause record reads startDate while
                        // it is still null. The .Value call then throws, and the outer catch
                        // handles it.
                        if (time.Type == ETimeRecordType.ResumeWorkday)
                        {
                            pauseitem.PauseEndMaintainPosition = time.KeepGeoLocalization;
                            pauseitem.TimerecordIdEnd = time.Id;
                            pauseitem.DateEndstring = DateTime.ParseExact(time.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("g");
                            pauseitem.DateEnd = DateTime.ParseExact(time.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                            endDate = DateTime.ParseExact(time.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                            endDate = endDate.Value.AddSeconds(endDate.Value.Second * -1);
                            // Both ends are truncated to the minute before subtracting, so the
                            // duration counts whole minutes. For example, a pause at 10:15:40 and
                            // a resume at 10:45:10 become 10:15:00 and 10:45:00, giving 1800
                            // seconds instead of 1770.
                            TimeSpan duration = endDate.Value.Subtract(startDate.Value);
                            // Convert.ToInt64 rounds the double number of seconds to a whole
                            // number before DateUtils.ToReadableString formats it.
                            pauseitem.Duration = DateUtils.ToReadableString(System.Convert.ToInt64(duration.TotalSeconds));
                            pauses.Add(pauseitem);
                        }

                    }
                    workdayitemModified.pauses = pauses;

                    // Runs only after _workdayId has been assigned above, because the loader looks
                    // the projects up by that id.
                    await LoadProjectModifiedASync();

                    //Loading the original part of the workday pending to modify.
                    workdayitemOriginal = new WorkdayItem();
                    // The original side is looked up by the workday id that the request carries,
                    // so both sides describe the same workday.
                    var originalTimeRecords = await _gv.GetTimeRecordBL().GetByWorkDayAsync(workdayitemModified.workdayId);
                    // When the stored workday has no records, the original side gets an empty
                    // pause list, its projects are not loaded and the pause list is collapsed.
                    if (originalTimeRecords.Count > 0)
                    {
                        workdayitemOriginal.startWorkday = originalTimeRecords.First(f => f.Type == ETimeRecordType.StartWorkday).LocalTime;
                        workdayitemOriginal.startWorkdayId = originalTimeRecords.First(f => f.Type == ETimeRecordType.StartWorkday).Id;
                        // The keep-position flags on the original side are set to true rather than
                        // read from the records.
                        workdayitemOriginal.startWorkdayKeepPosition = true;

                        workdayitemOriginal.endWorkday = originalTimeRecords.First(f => f.Type == ETimeRecordType.EndWorkday).LocalTime;
                        workdayitemOriginal.endWorkdayId = originalTimeRecords.First(f => f.Type == ETimeRecordType.EndWorkday).Id;

                        //IDWorkDay
                        workdayitemOriginal.workdayId = originalTimeRecords.First(f => f.Type == ETimeRecordType.StartWorkday).WorkDayId;
                        workdayitemOriginal.endWorkdayKeepPosition = true;

                        //We don't show the notes to approver
                        workdayitemOriginal.noteToApprover = "";

                        //Loading pause time records
                        var times = originalTimeRecords.Where(w => w.Type == ETimeRecordType.PauseWorkday || w.Type == ETimeRecordType.ResumeWorkday).OrderBy(o => o.LocalTime).ToList<TimeRecordExtended>();
                        List<PauseItem> pausesOriginal = new List<PauseItem>();
                        var pauseItemOriginal = new PauseItem();
                        foreach (var time in times)
                        {
                            if (time.Type == ETimeRecordType.PauseWorkday)
                            {
                                pauseItemOriginal = new PauseItem();
                                pauseItemOriginal.PauseItemId = 0;
                                pauseItemOriginal.PauseStartMaintainPosition = true;
                                pauseItemOriginal.TimerecordIdStart = time.Id;
                                // The display strings come from the record's own
                                // LocalDateTimeInString, whereas the modified side formats its own
                                // with "g". The two sides can therefore show different text
                                // formats.
                                pauseItemOriginal.DateStartstring = time.LocalDateTimeInString;
                                pauseItemOriginal.DateStart = time.LocalTime;
                                pauseItemOriginal.PauseReason = time.PauseReason;
                                pauseItemOriginal.PauseExtraInformation = time.PauseExtraInformation;
                                // PauseReason is nullable on stored records; a pause without a
                                // reason makes .Value throw, and the outer catch handles it.
                                pauseItemOriginal.Image = time.PauseReason.Value.GetImageFile();

                                startDate = time.LocalTime;
                                startDate = startDate.Value.AddSeconds(startDate.Value.Second * -1);
                            }
                            if (time.Type == ETimeRecordType.ResumeWorkday)
                            {
                                pauseItemOriginal.PauseEndMaintainPosition = true;
                                pauseItemOriginal.TimerecordIdEnd = time.Id;
                                pauseItemOriginal.DateEndstring = time.LocalDateTimeInString;
                                pauseItemOriginal.DateEnd = time.LocalTime;
                                endDate = time.LocalTime;
                                endDate = endDate.Value.AddSeconds(endDate.Value.Second * -1);
                                TimeSpan duration = endDate.Value.Subtract(startDate.Value);
                                pauseItemOriginal.Duration = DateUtils.ToReadableString(System.Convert.ToInt64(duration.TotalSeconds));
                                pausesOriginal.Add(pauseItemOriginal);
                            }
                        }
                        workdayitemOriginal.pauses = pausesOriginal;

                        // Also uses _workdayId, which already holds the same workday id that this
                        // method reads from the request.
                        await LoadProjectOriginalAsync();
                    }
                    else
                    {
                        workdayitemOriginal.pauses = new List<PauseItem>();
                        // Clearing the source and height keeps the list empty. ShowModifiedRecord
                        // below sets the list again for the modified side.
                        PauseList.ItemsSource = null;
                        PauseList.HeightRequest = 0;
                    }

                    // Show modified record...
                    ShowModifiedRecord();
                }
                else if (_operationType == EPendingRequestOperationType.DeleteWorkday)
                {
                    //Loading the original part of the workday pending to modify.
                    var workDayDelete = await _gv.GetTimeRecordBL().GetDeleteWorkdayPendingRequestAsync(_pendingRequestId);
                    // A null payload shows the error alert and leaves the page without showing
                    // anything.
                    if (workDayDelete != null)
                    {
                        _workdayId = workDayDelete.WorkDayId;
                        workdayitemModified = new WorkdayItem();

                        // Only the note is filled; ShowModifiedRecord shows the deleted label
                        // instead of times and lists for this operation type.
                        workdayitemModified.noteToApprover = workDayDelete.note;

                        workdayitemOriginal = new WorkdayItem();
                        // Builds the original side with the same mapping and pause pairing as the
                        // edit branch above.
                        var originalTimeRecords = await _gv.GetTimeRecordBL().GetByWorkDayAsync(workDayDelete.WorkDayId);
                        if (originalTimeRecords.Count > 0)
                        {
                            workdayitemOriginal.startWorkday = originalTimeRecords.First(f => f.Type == ETimeRecordType.StartWorkday).LocalTime;
                            workdayitemOriginal.startWorkdayId = originalTimeRecords.First(f => f.Type == ETimeRecordType.StartWorkday).Id;
                            workdayitemOriginal.startWorkdayKeepPosition = true;

                            workdayitemOriginal.endWorkday = originalTimeRecords.First(f => f.Type == ETimeRecordType.EndWorkday).LocalTime;
                            workdayitemOriginal.endWorkdayId = originalTimeRecords.First(f => f.Type == ETimeRecordType.EndWorkday).Id;

                            //IDWorkDay
                            workdayitemOriginal.workdayId = originalTimeRecords.First(f => f.Type == ETimeRecordType.StartWorkday).WorkDayId;
                            workdayitemOriginal.endWorkdayKeepPosition = true;

                            //We don't show the notes to approver
                            workdayitemOriginal.noteToApprover = "";

                            //Loading pause time records
                            var times = originalTimeRecords.Where(w => w.Type == ETimeRecordType.PauseWorkday || w.Type == ETimeRecordType.ResumeWorkday).OrderBy(o => o.LocalTime).ToList<TimeRecordExtended>();
                            List<PauseItem> pausesOriginal = new List<PauseItem>();
                            var pauseItemOriginal = new PauseItem();
                            foreach (var time in times)
                            {
                                if (time.Type == ETimeRecordType.PauseWorkday)
                                {
                                    pauseItemOriginal = new PauseItem();
                                    pauseItemOriginal.PauseItemId = 0;
                                    pauseItemOriginal.PauseStartMaintainPosition = true;
                                    pauseItemOriginal.TimerecordIdStart = time.Id;
                                    pauseItemOriginal.DateStartstring = time.LocalDateTimeInString;
                                    pauseItemOriginal.DateStart = time.LocalTime;
                                    pauseItemOriginal.PauseReason = time.PauseReason;
                                    pauseItemOriginal.PauseExtraInformation = time.PauseExtraInformation;
                                    pauseItemOriginal.Image = time.PauseReason.Value.GetImageFile();

                                    startDate = time.LocalTime;
                                    startDate = startDate.Value.AddSeconds(startDate.Value.Second * -1);
                                }
                                if (time.Type == ETimeRecordType.ResumeWorkday)
                                {
                                    pauseItemOriginal.PauseEndMaintainPosition = true;
                                    pauseItemOriginal.TimerecordIdEnd = time.Id;
                                    pauseItemOriginal.DateEndstring = time.LocalDateTimeInString;
                                    pauseItemOriginal.DateEnd = time.LocalTime;
                                    endDate = time.LocalTime;
                                    endDate = endDate.Value.AddSeconds(endDate.Value.Second * -1);
                                    TimeSpan duration = endDate.Value.Subtract(startDate.Value);
                                    pauseItemOriginal.Duration = DateUtils.ToReadableString(System.Convert.ToInt64(duration.TotalSeconds));
                                    pausesOriginal.Add(pauseItemOriginal);
                                }
                            }
                            workdayitemOriginal.pauses = pausesOriginal;

                            // Reads _workdayId, which was set from the delete payload at the start
                            // of this branch.
                            await LoadProjectOriginalAsync();

                        }
                        else
                        {
                            workdayitemOriginal.pauses = new List<PauseItem>();
                            PauseList.ItemsSource = null;
                            PauseList.HeightRequest = 0;
                        }

                        ShowModifiedRecord();
                    }
                    else
                    {
                        // Both awaits complete before the finally block hides the indicator.
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.ErrorException, AppResources.Alert_Ok);
                        await Navigation.PopAsync();
                    }
                }
                else if (_operationType == EPendingRequestOperationType.AddNewWorkDay)
                {
                    //Loading the workday pending to be added.
                    workdayitemModified = new WorkdayItem();


                    // Same mapping and pairing as the edit branch, but the payload comes from the
                    // add-workday request endpoint.
                    var addCompleteWorkDay = await _gv.GetTimeRecordBL().GetAddCompleteWorkdayPendingRequest(_pendingRequestId);
                    workdayitemModified.startWorkday = DateTime.ParseExact(addCompleteWorkDay.TimeRecordsList.First(f => f.Type == ETimeRecordType.StartWorkday).LocalDateInString, "yyyyMMddHHmmss", null);
                    workdayitemModified.startWorkdayId = addCompleteWorkDay.TimeRecordsList.First(f => f.Type == ETimeRecordType.StartWorkday).Id;
                    workdayitemModified.startWorkdayKeepPosition = addCompleteWorkDay.TimeRecordsList.First(f => f.Type == ETimeRecordType.StartWorkday).KeepGeoLocalization;
                    workdayitemModified.endWorkday = DateTime.ParseExact(addCompleteWorkDay.TimeRecordsList.First(f => f.Type == ETimeRecordType.EndWorkday).LocalDateInString, "yyyyMMddHHmmss", null);
                    workdayitemModified.endWorkdayId = addCompleteWorkDay.TimeRecordsList.First(f => f.Type == ETimeRecordType.EndWorkday).Id;
                    workdayitemModified.endWorkdayKeepPosition = addCompleteWorkDay.TimeRecordsList.First(f => f.Type == ETimeRecordType.EndWorkday).KeepGeoLocalization;
                    workdayitemModified.workdayId = addCompleteWorkDay.WorkdayId;

                    _workdayId = addCompleteWorkDay.WorkdayId;

                    workdayitemModified.noteToApprover = addCompleteWorkDay.PendingRequestNote;

                    //Loading pause time records
                    List<InsertUpdateTimeRecordDTO> timerecords = addCompleteWorkDay.TimeRecordsList.Where(w => w.Type == ETimeRecordType.PauseWorkday || w.Type == ETimeRecordType.ResumeWorkday).OrderBy(o => o.LocalDateInString).ToList<InsertUpdateTimeRecordDTO>();
                    List<PauseItem> pauses = new List<PauseItem>();
                    PauseItem pauseitem = new PauseItem();
                    foreach (var time in timerecords)
                    {
                        if (time.Type == ETimeRecordType.PauseWorkday)
                        {
                            pauseitem = new PauseItem();
                            pauseitem.PauseItemId = 0;
                            pauseitem.PauseStartMaintainPosition = time.KeepGeoLocalization;
                            pauseitem.TimerecordIdStart = time.Id;
                            pauseitem.DateStartstring = DateTime.ParseExact(time.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("g");
                            pauseitem.DateStart = DateTime.ParseExact(time.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                            pauseitem.PauseReason = time.PauseReason;
                            pauseitem.PauseExtraInformation = time.PauseDescription;
                            pauseitem.Image = time.PauseReason.GetImageFile();

                            startDate = DateTime.ParseExact(time.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                            startDate = startDate.Value.AddSeconds(startDate.Value.Second * -1);
                        }
                        if (time.Type == ETimeRecordType.ResumeWorkday)
                        {
                            pauseitem.PauseEndMaintainPosition = time.KeepGeoLocalization;
                            pauseitem.TimerecordIdEnd = time.Id;
                            pauseitem.DateEndstring = DateTime.ParseExact(time.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("g");
                            pauseitem.DateEnd = DateTime.ParseExact(time.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                            endDate = DateTime.ParseExact(time.LocalDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                            endDate = endDate.Value.AddSeconds(endDate.Value.Second * -1);
                            TimeSpan duration = endDate.Value.Subtract(startDate.Value);
                            pauseitem.Duration = DateUtils.ToReadableString(System.Convert.ToInt64(duration.TotalSeconds));
                            pauses.Add(pauseitem);
                        }

                    }
                    workdayitemModified.pauses = pauses;

                    // Projects for a new workday are fetched by _pendingRequestId rather than by
                    // _workdayId.
                    await LoadProjectAddedAsync();

                    // Show modified record...
                    ShowModifiedRecord();
                }
                else
                {
                    // Any other operation type has no loading branch; the page shows the error
                    // alert and closes.
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.ErrorException, AppResources.Alert_Ok);
                    await Navigation.PopAsync();
                }
            }
            catch (Exception e)
            {
                // The exception itself is not shown; every failure shows the same generic message.
                await DisplayAlert(AppResources.Alert_Warning, AppResources.ErrorException, AppResources.Alert_Ok);
                await Navigation.PopAsync();
            }
            finally
            {
                Waiting(false);
            }
        }

        /// <summary>
        /// Maps the pending work intervals of an add-new request into ProjectItem rows on the
        /// modified side. A null result leaves an empty project list.
        /// </summary>
        private async System.Threading.Tasks.Task LoadProjectAddedAsync()
        {
            //load the projects pending request information
            List<PendingRequestDTO> projectList = await _gv.GetMyProjectsBL().GetPendingWorkIntervalsByPendingRequestIdAsync(_pendingRequestId);

            //Logic code to order the projects based in StartDateLocal
            if (projectList != null && projectList.Count > 0)
            {
                // Sorts by the DateTime StartDateLocal value, unlike the other two loaders, which
                // sort by strings.
                projectList = projectList.OrderBy(o => o.StartDateLocal).ToList<PendingRequestDTO>();
            }

            List<ProjectItem> projectsResume = new List<ProjectItem>();
            if (projectList != null)
            {
                // Numbering starts at 1 in the sorted order, so three intervals get WorkItemId 1,
                // 2 and 3.
                int workItemId = 0;
                foreach (PendingRequestDTO project in projectList)
                {
                    ProjectItem projectItem = new ProjectItem();
                    workItemId++;
                    projectItem.WorkItemId = workItemId;

                    projectItem.startDate = project.StartDateLocal;
                    // "g" is the current culture's short date plus short time pattern, so seconds
                    // do not appear in the shown text.
                    projectItem.startDateInString = project.StartDateLocal.ToString("g");
                    projectItem.endDate = project.EndDateLocal;
                    projectItem.endDateInString = project.EndDateLocal.ToString("g");
                    projectItem.durationInSeconds = project.DurationInSeconds;
                    // The readable duration is built from the server's DurationInSeconds, not from
                    // the two dates.
                    projectItem.Duration = DateUtils.ToReadableString(System.Convert.ToInt64(project.DurationInSeconds));

                    projectItem.Image = ETaskTypeTypeExtension.GetImageFile(project.TaskType);

                    projectItem.taskType = project.TaskType;
                    projectItem.taskDescription = project.TaskDescription;
                    projectItem.taskTypeDescriptor = project.TaskTypeDescriptor;
                    projectItem.projectId = project.ProjectId;
                    projectItem.projectName = project.ProjectName;
                    projectItem.myCustomerId = project.MyCustomerId;
                    projectItem.myCustomerName = project.MyCustomerName;

                    projectsResume.Add(projectItem);
                }
            }

            workdayitemModified.projects = projectsResume;
        }

        /// <summary>
        /// Loads the intervals that a pending edit would leave for _workdayId and writes them to
        /// the modified side; this call has to come after _workdayId is set.
        /// </summary>
        private async System.Threading.Tasks.Task LoadProjectModifiedASync()
        {
            //load the projects modified information
            //Load projects worked in the workday
            WorkIntervalsDTO projectList = await _gv.GetMyProjectsBL().GetPendingRequestOrWorkintervalByWorkdayIdAsync(_workdayId);

            //Logic code to order the projects based in StartDateTime
            if (projectList != null && projectList.workIntervals.Count > 0)
            {
                // The 14-digit start strings sort in chronological order, as with the time
                // records.
                projectList.workIntervals = projectList.workIntervals.OrderBy(o => o.StartDateInString).ToList<WorkInterval_shortDTO>();
            }

            List<ProjectItem> projectsResume = new List<ProjectItem>();
            // A null result leaves an empty project list, and the project list then collapses to
            // height 0 when shown.
            if (projectList != null)
            {
                int workItemId = 0;
                foreach (WorkInterval_shortDTO project in projectList.workIntervals)
                {
                    ProjectItem projectItem = new ProjectItem();
                    workItemId++;
                    projectItem.WorkItemId = workItemId;

                    // ParseExact throws on a malformed string; because LoadInformation awaits this
                    // task, the exception reaches its catch.
                    projectItem.startDate = DateTime.ParseExact(project.StartDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                    projectItem.startDateInString = DateTime.ParseExact(project.StartDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("g");
                    projectItem.endDate = DateTime.ParseExact(project.EndDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                    projectItem.endDateInString = DateTime.ParseExact(project.EndDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("g");
                    projectItem.durationInSeconds = project.DurationInSeconds;
                    projectItem.Duration = DateUtils.ToReadableString(System.Convert.ToInt64(project.DurationInSeconds));

                    projectItem.Image = ETaskTypeTypeExtension.GetImageFile(project.TaskType);

                    projectItem.taskType = project.TaskType;
                    projectItem.taskDescription = project.TaskDescription;
                    projectItem.taskTypeDescriptor = project.TaskTypeDescriptor;
                    projectItem.projectId = project.ProjectId;
                    projectItem.projectName = project.ProjectName;
                    projectItem.myCustomerId = project.MyCustomerId;
                    projectItem.myCustomerName = project.MyCustomerName;

                    projectsResume.Add(projectItem);
                }
            }

            workdayitemModified.projects = projectsResume;
        }

        /// <summary>
        /// Same mapping as LoadProjectModifiedASync, but it loads the intervals already stored for
        /// _workdayId and writes them to the original side.
        /// </summary>
        private async System.Threading.Tasks.Task LoadProjectOriginalAsync()
        {
            //load the projects original information
            //Load projects worked in the workday
            WorkIntervalsDTO projectList = await _gv.GetMyProjectsBL().GetWorkIntervalsByWorkdayIdAsync(_workdayId);

            //Logic code to order the projects based in StartDateTime
            if (projectList != null && projectList.workIntervals.Count > 0)
            {
                projectList.workIntervals = projectList.workIntervals.OrderBy(o => o.StartDateInString).ToList<WorkInterval_shortDTO>();
            }

            List<ProjectItem> projectsResume = new List<ProjectItem>();
            if (projectList != null)
            {
                int workItemId = 0;
                foreach (WorkInterval_shortDTO project in projectList.workIntervals)
                {
                    ProjectItem projectItem = new ProjectItem();
                    workItemId++;
                    projectItem.WorkItemId = workItemId;

                    projectItem.startDate = DateTime.ParseExact(project.StartDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                    projectItem.startDateInString = DateTime.ParseExact(project.StartDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("g");
                    projectItem.endDate = DateTime.ParseExact(project.EndDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                    projectItem.endDateInString = DateTime.ParseExact(project.EndDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("g");
                    projectItem.durationInSeconds = project.DurationInSeconds;
                    projectItem.Duration = DateUtils.ToReadableString(System.Convert.ToInt64(project.DurationInSeconds));

                    projectItem.Image = ETaskTypeTypeExtension.GetImageFile(project.TaskType);

                    projectItem.taskType = project.TaskType;
                    projectItem.taskDescription = project.TaskDescription;
                    projectItem.taskTypeDescriptor = project.TaskTypeDescriptor;
                    projectItem.projectId = project.ProjectId;
                    projectItem.projectName = project.ProjectName;
                    projectItem.myCustomerId = project.MyCustomerId;
                    projectItem.myCustomerName = project.MyCustomerName;

                    projectsResume.Add(projectItem);
                }
            }

            workdayitemOriginal.projects = projectsResume;
        }

        /// <summary>
        /// Posts the change to the main thread with BeginInvokeOnMainThread, so it runs later
        /// rather than within the call. It sets ai.IsRunning and aiLayout.IsVisible to the value of
        /// wait.
        /// </summary>
        private void Waiting(bool wait)
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                ai.IsRunning = wait;
                aiLayout.IsVisible = wait;
            });
        }

        /// <summary>
        /// The switch value decides the side: on shows the modified data and off shows the original
        /// data.
        /// </summary>
        private void SwitchChangeTypeRecord_Toggled(object sender, ToggledEventArgs e)
        {
            try
            {
                Waiting(true);
                bool isToggled = e.Value;

                if (isToggled)
                {
                    ShowModifiedRecord();
                }
                else
                {
                    ShowOriginalRecord();
                }
            }
            catch (Exception ex)
            {
                // The alert is not awaited because this handler is synchronous.
                DisplayAlert(AppResources.Alert_Warning, AppResources.ErrorException, AppResources.Alert_Ok);
            }
            finally
            {
                Waiting(false);
            }
        }

        /// <summary>
        /// Fills the shared labels and lists from workdayitemModified, or for a delete shows only
        /// the deleted label and the note.
        /// </summary>
        private void ShowModifiedRecord()
        {
            if (_operationType == EPendingRequestOperationType.DeleteWorkday)
            {
                RecordAddDeleteLayout.IsVisible = true;
                RecordAddDeleteLbl.Text = AppResources.WorkdaysPendingRequestPage_RecordDeleted;

                // Hiding DataLayout is what hides the times and lists for a delete; the pause and
                // project lists keep whatever source they had.
                DataLayout.IsVisible = false;
                // The label text is a fixed string here rather than a value from AppResources.
                LblRecordType.Text = "Modificado";
                LblRecordType.TextColor = Xamarin.Forms.Color.Red;
                NoteToApprovers.Text = workdayitemModified.noteToApprover;

                //Start workday
                StartDate.Text = "";

                //End workday
                EndDate.Text = "";
            }
            else
            {
                RecordAddDeleteLayout.IsVisible = false;
                DataLayout.IsVisible = true;

                LblRecordType.Text = "Modificado";
                LblRecordType.TextColor = Xamarin.Forms.Color.Red;
                NoteToApprovers.Text = workdayitemModified.noteToApprover;

                //Start workday
                StartDate.Text = workdayitemModified.startWorkday.ToString("g");

                //End workday
                EndDate.Text = workdayitemModified.endWorkday.ToString("g");

                //Pause workday
                PauseList.ItemsSource = workdayitemModified.pauses;
                // List heights are the row count times RowHeight. For example, 3 pauses with a
                // RowHeight of 40 give 120, and an empty list gives 0.
                PauseList.HeightRequest = workdayitemModified.pauses.Count > 0 ? workdayitemModified.pauses.Count * PauseList.RowHeight : 0;

                //The worked intervals
                ProjectList.ItemsSource = workdayitemModified.projects;
                ProjectList.HeightRequest = workdayitemModified.projects.Count > 0 ? workdayitemModified.projects.Count * ProjectList.RowHeight : 0;
            }
        }

        /// <summary>
        /// Fills the shared labels and lists from workdayitemOriginal, or for an add-new request
        /// shows only the added label.
        /// </summary>
        private void ShowOriginalRecord()
        {

            if (_operationType == EPendingRequestOperationType.AddNewWorkDay)
            {
                RecordAddDeleteLayout.IsVisible = true;
                RecordAddDeleteLbl.Text = AppResources.WorkdaysPendingRequestPage_RecordAdded;

                DataLayout.IsVisible = false;
                LblRecordType.Text = "Original";
                LblRecordType.TextColor = Xamarin.Forms.Color.Green;
                // The note comes from the modified side because an added workday has no original
                // item.
                NoteToApprovers.Text = workdayitemModified.noteToApprover;

                //Start workday
                StartDate.Text = "";

                //End workday
                EndDate.Text = "";
            }
            else
            {
                RecordAddDeleteLayout.IsVisible = false;
                DataLayout.IsVisible = true;

                // The note label is not assigned in this branch, so it keeps the text from the
                // last ShowModifiedRecord call.
                LblRecordType.Text = "Original";
                LblRecordType.TextColor = Xamarin.Forms.Color.Green;

                //Start workday
                StartDate.Text = workdayitemOriginal.startWorkday.ToString("g");

                //End workday
                EndDate.Text = workdayitemOriginal.endWorkday.ToString("g");

                //Pause workday
                PauseList.ItemsSource = workdayitemOriginal.pauses;
                PauseList.HeightRequest = workdayitemOriginal.pauses.Count > 0 ? workdayitemOriginal.pauses.Count * PauseList.RowHeight : 0;

                //The worked intervals
                ProjectList.ItemsSource = workdayitemOriginal.projects;
                ProjectList.HeightRequest = workdayitemOriginal.projects.Count > 0 ? workdayitemOriginal.projects.Count * ProjectList.RowHeight : 0;
            }
        }

        //Log on Firebase Analytics the name of the screen
        protected override void OnAppearing()
        {
            // Runs the base handler first, then records the screen view under the screen name and
            // the "workdays" group.
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("WorkdayPendingRequestPage", "workdays");
        }

        /// <summary>
        /// Approves the request. On success it raises OnModifiedEvent and pops the page; on a false
        /// result it shows a validation alert and keeps the page open.
        /// </summary>
        private async void BtnAccept_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                Waiting(true);
                // The business layer returns false when the server does not accept the approval,
                // which leads to the validation alert.
                var result = await _gv.GetTimeRecordBL().ApprovePendingRequestAsync(_pendingRequestId);
                if (result)
                {
                    // The event is raised before the pop, so subscribers run while this page is
                    // still on the navigation stack.
                    OnModifiedEvent?.Invoke(this, null);
                    await Navigation.PopAsync();
                }
                else
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.WorkdaysPendingRequestPage_ValidationError, AppResources.Alert_Ok);
                }
            }
            catch (Exception exe)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.ErrorException, AppResources.Alert_Ok);
            }
            finally
            {
                Waiting(false);
            }
        }

        /// <summary>
        /// Rejects the request with the same flow as BtnAccept_Clicked. This handler does not show
        /// the indicator before the call, but the finally block still hides it.
        /// </summary>
        private async void BtnDeny_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                var result = await _gv.GetTimeRecordBL().RejectPendingRequestAsync(_pendingRequestId);
                if (result)
                {
                    OnModifiedEvent?.Invoke(this, null);
                    await Navigation.PopAsync();
                }
                else
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.WorkdaysPendingRequestPage_ValidationError, AppResources.Alert_Ok);
                }
            }
            catch (Exception exe)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.ErrorException, AppResources.Alert_Ok);
            }
            finally
            {
                Waiting(false);
            }
        }
    }
}
