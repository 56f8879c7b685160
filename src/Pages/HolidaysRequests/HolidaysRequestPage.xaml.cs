/*
 * Drives a Xamarin.Forms page where the logged-in user creates, edits or deletes a holidays
 * request by picking days on a calendar control. The constructor stores the request (null for a
 * new one) and its summary, then `Initialize` sets the pickers and the days-left label.
 * `Initialize` also starts background loads of the user's work calendar and holidays policy, which
 * `_loadLock` runs one at a time. Each toggle on the calendar raises `AddHolidaysSelected`, whose
 * handler updates the days-left counter and `holidaysRequestDays`. The save handlers turn those
 * day numbers into date strings for the holidays request BL. `HolidaysRequestModifiedEvent` tells
 * listeners after a save, a delete, or on leaving the page after a save-and-continue.
 */
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using RalleLia.Resources;
using RalleLia.Components;
using RalleLia.BL;
using RalleLia.Helpers;
using System.Globalization;

namespace RalleLia.Pages.HolidaysRequests
{
    public partial class HolidaysRequestPage : ContentPage
    {
        /// <summary>
        /// Replaced by a new instance on every `MakeCalendar` run; the selection handler writes the
        /// remaining count back to whichever instance is current.
        /// </summary>
        private ChronosCalendar Calendar;
        private GlobalVariables _gv;
        private WorkCalendar _workCalendar;
        public List<User> _users { get; set; }
        private List<WorkCalendar> _workCalendars;
        private long _workCalendarId;
        /// <summary>
        /// Set only after a save-and-continue succeeds; `OnDisappearing` reads it to raise
        /// `HolidaysRequestModifiedEvent` once. `Initialize` resets it to false.
        /// </summary>
        private bool _somethingSaved;
        private List<long> _assignedUsersTemp;
        /// <summary>
        /// Year the request counts against: sent as `Year` on save and used to fetch the days
        /// summary.
        /// </summary>
        private int _yearHolidaysSelected;
        /// <summary>
        /// Year the calendar shows. Selected day-of-year numbers are turned into dates against this
        /// year.
        /// </summary>
        private int _yearCalendarSelected;
        private int _monthSelected;
        /// <summary>
        /// Starts as `DaysPerYear` minus `DaysRequested`. It drops by one for each selected day and
        /// rises by one for each deselected day.
        /// </summary>
        private int _daysLeft;
        /// <summary>
        /// Days the calendar control shows; days already in the request are marked `UserHoliday`.
        /// </summary>
        private List<WorkCalendarDay> daysOfYear;
        /// <summary>
        /// Taken from `daysOfYear` before request days are marked, and handed to the calendar as
        /// `workCalendarDaysOrigin`.
        /// </summary>
        private List<WorkCalendarDay> daysWorkCalendar;
        /// <summary>
        /// Days currently picked for this request, identified only by `DayOfYear` with no year.
        /// </summary>
        private List<WorkCalendarDay> holidaysRequestDays;
        private HolidaysPolicy _holidaysPolicy;
        /// <summary>
        /// One-permit semaphore, so the work calendar load and the policy load never run at the
        /// same time. Both write `daysOfYear`. Which of them runs first is not fixed.
        /// </summary>
        private readonly SemaphoreSlim _loadLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Raised with null event args.
        /// </summary>
        public event EventHandler HolidaysRequestModifiedEvent;


        private GetHolidaysRequestDTO _holidaysRequest;
        private HolidaysRequestSummaryDTO _holidaysRequestSummary;

        /// <summary>
        /// `_holidaysRequestSummary` must not be null here, because `Initialize` reads its fields
        /// without a check. `Initialize` has no awaits, so it runs to the end before
        /// `ChangeSaveAndContinueElementsVisibility`. The calendar and policy loads it starts are
        /// still running on the thread pool when the constructor returns.
        /// </summary>
        public HolidaysRequestPage(GetHolidaysRequestDTO holidaysRequest, HolidaysRequestSummaryDTO holidaysRequestSummary)
        {
            InitializeComponent();
            _holidaysRequest = holidaysRequest;
            _holidaysRequestSummary = holidaysRequestSummary;
            Initialize(false);
            ChangeSaveAndContinueElementsVisibility();

        }



        #region INITIALIZATION

        /// <summary>
        /// `SaveAndContinue` true keeps the years and month already chosen, so the page resets for
        /// a new request without moving the view.
        /// </summary>
        private async void Initialize(bool SaveAndContinue)
        {
            // The note editor is shown for a new or pending request. The notes list is hidden only
            // when there is no request yet.
            if (_holidaysRequest == null || _holidaysRequest.RequestStatusId == ERequestStatus.PENDING)
            {
                if (_holidaysRequest == null)
                    NotesList.IsVisible = false;

                StackNoteToApprovers.IsVisible = true;

            }
            else
            {
                NotesList.IsVisible = true;
                StackNoteToApprovers.IsVisible = false;
            }

            if (!SaveAndContinue)
            {

                if (_holidaysRequest == null)
                {
                    _yearHolidaysSelected = DateTime.Today.Year;
                    _yearCalendarSelected = DateTime.Today.Year;
                }
                else
                {
                    _yearHolidaysSelected = _holidaysRequest.Year;
                    _yearCalendarSelected = _holidaysRequest.YearDaysSelected;
                }

                _monthSelected = DateTime.Today.Month;
            }

          



            EditorNoteToApprovers.Text = "";


            // Detached while `LoadMonths`, `LoadYears` and `LoadHolidays` set the pickers, so
            // those settings don't start extra calendar or summary reloads. They are reattached at
            // the end.
            PickerMonth.SelectedIndexChanged -= PickerMonth_SelectedIndexChanged;
            PickerYearCalendar.SelectedIndexChanged -= PickerYearCalendar_SelectedIndexChanged;
            PickerYearHolidays.SelectedIndexChanged -= PickerYearHolidays_SelectedIndexChanged;


            // For example, 22 days per year with 5 already requested gives 17 days left.
            _daysLeft = _holidaysRequestSummary.DaysPerYear - _holidaysRequestSummary.DaysRequested;
            LabelDaysLeft.Text = _daysLeft.ToString() + " " + _holidaysRequestSummary.HolidaysTypeID.ToFriendlyString();
            _gv = GlobalVariables.Instance;

            daysOfYear = new List<WorkCalendarDay>();
            _somethingSaved = false;

            // `LoadHolidays` must run before `LoadWorkCalendar`. It fills `holidaysRequestDays`,
            // which `AddHolidaysToCalendar` marks, and may move `_monthSelected`, which
            // `MakeCalendar` reads.
            LoadMonths();
            LoadYears();
            VerifyAfterLoad();
            LoadHolidays();
            LoadWorkCalendar();
            LoadHolidaysPolicy();
            PickerMonth.SelectedIndexChanged += PickerMonth_SelectedIndexChanged;
            PickerYearCalendar.SelectedIndexChanged += PickerYearCalendar_SelectedIndexChanged;
            PickerYearHolidays.SelectedIndexChanged += PickerYearHolidays_SelectedIndexChanged;
        }

        /// <summary>
        /// Rebuilds `holidaysRequestDays` from the request's date strings, or leaves it empty for a
        /// new request. The list is emptied first, so a save-and-continue reset starts with no days
        /// picked.
        /// </summary>
        private void LoadHolidays()
        {

            holidaysRequestDays = new List<WorkCalendarDay>();

            if (_holidaysRequest == null)
                return;

            foreach (string day in _holidaysRequest.DaysRequestedList)
            {
                // Only the day of year is kept. "20240305000000" parses to 5 March 2024, giving
                // 31+29+5 = day 65. That number is later read against `_yearCalendarSelected`.
                DateTime d = DateTime.ParseExact(day, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                holidaysRequestDays.Add(new WorkCalendarDay() { DayOfYear=d.DayOfYear, Name="",TypeOfDay=EWorkCalendarDayType.UserHoliday});
            }

            
            
            if (_holidaysRequest.DaysRequestedList.Count > 0)
            {
                // Moves the calendar to the month of the first listed day, so the request's days
                // are in view when the page opens.
                _monthSelected = DateTime.ParseExact(_holidaysRequest.DaysRequestedList[0], "yyyyMMddHHmmss", CultureInfo.InvariantCulture).Month;
                PickerMonth.SelectedIndex = _monthSelected - 1;
            }
        }



        /// <summary>
        /// Fire-and-forget: it shows the busy indicator, then runs the load on the thread pool
        /// under `_loadLock`. Any exception becomes a warning alert, and the indicator is hidden in
        /// `finally` whether the load failed or not.
        /// </summary>
        private void LoadWorkCalendar()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                IndicatorPanel.IsVisible = true;
                indicator.IsRunning = true;
            });

            Task.Run(async () =>
            {
                await _loadLock.WaitAsync();
                try
                {
                    await LoadWorkCalendarAsync();
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await DisplayAlert(AppResources.Alert_Warning, ex.Message, AppResources.Alert_Ok);
                    });
                }
                finally
                {
                    _loadLock.Release();
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        IndicatorPanel.IsVisible = false;
                        indicator.IsRunning = false;
                    });
                }
            });
        }


        /// <summary>
        /// Uses the assigned calendar's days only when its `Year` equals the calendar year on
        /// screen. Otherwise, or when no calendar is assigned, it starts from an empty list that
        /// `AddHolidaysToCalendar` fills with default work days.
        /// </summary>
        private async Task LoadWorkCalendarAsync()
        {
            _workCalendar = await _gv.GetWorkCalendarsBL().GetWorkCalendarAssignedToUserAsync(_gv.LoggedUser.Id);

            if (_workCalendar != null)
            {
                if (_workCalendar.Year == _yearCalendarSelected)
                {
                    daysOfYear = _workCalendar.CalendarDays;
                }
                else
                {
                    daysOfYear = new List<WorkCalendarDay>();
                }
                

            }
            else
            {
                daysOfYear = new List<WorkCalendarDay>();
            }


            AddHolidaysToCalendar();
            MakeCalendar();


           
        }

        /// <summary>
        /// Marks request days on `daysOfYear` after taking the origin snapshot, so
        /// `daysWorkCalendar` keeps each day's type from before marking.
        /// </summary>
        private void AddHolidaysToCalendar()
        {
            if (daysOfYear.Count == 0)
            {
                
                // An empty list means no usable work calendar, so every day of the year becomes a
                // plain work day.
                InitDaysOfYear(daysOfYear);

            }

            daysWorkCalendar = daysOfYear.DeepCopy();

            foreach(var Day in holidaysRequestDays)
            {
                // `First` throws when a request day has no matching entry, for example day 366
                // against a 365-day year. `LoadWorkCalendar` then catches it and shows it as an
                // alert.
                daysOfYear.First(f => f.DayOfYear == Day.DayOfYear).TypeOfDay = EWorkCalendarDayType.UserHoliday;
            }
        }

        /// <summary>
        /// Appends one `WorkDay` entry per day of `_yearCalendarSelected`, numbered from 1. It
        /// gives 365 entries, or 366 in a leap year such as 2024. The passed list is not cleared
        /// first.
        /// </summary>
        public void InitDaysOfYear(List<WorkCalendarDay> _workCalendarDays)
        {
            int Days = DateTime.IsLeapYear(_yearCalendarSelected) ? 366 : 365;

            for (int i = 1; i < Days + 1; i++)
            {
                _workCalendarDays.Add(new WorkCalendarDay() { DayOfYear = i, Name = "", TypeOfDay = EWorkCalendarDayType.WorkDay });
            }
        }

        /// <summary>
        /// Runs on the main thread because it replaces the UI children. It builds a calendar for
        /// the selected year and month with weeks starting on Monday, over the current
        /// `daysOfYear`.
        /// </summary>
        private void MakeCalendar()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                CalendarContainer.Children.Clear();
                Calendar = new ChronosCalendar(_yearCalendarSelected, _monthSelected, DayOfWeek.Monday, daysOfYear);

                // Taps on this calendar mark days as `UserHoliday`. It also receives the remaining
                // count, and the origin days when the day list is built.
                Calendar.TypeDay = EWorkCalendarDayType.UserHoliday;
                if (_holidaysRequestSummary != null)
                    Calendar.HolidaysType = _holidaysRequestSummary.HolidaysTypeID;
                Calendar.HolidaysLeft = _daysLeft;
                Calendar.workCalendarDaysOrigin = daysWorkCalendar;


                // Removing before adding leaves exactly one subscription to the selection event.
                Calendar.AddHolidaysSelected -= Calendar_AddHolidaysSelected;
                Calendar.AddHolidaysSelected += Calendar_AddHolidaysSelected;
                CalendarContainer.Children.Add(Calendar);
            });
        }

        /// <summary>
        /// Same pattern as `LoadWorkCalendar`, sharing `_loadLock` so the two loads never write
        /// `daysOfYear` together.
        /// </summary>
        private void LoadHolidaysPolicy()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                IndicatorPanel.IsVisible = true;
                indicator.IsRunning = true;
            });

            Task.Run(async () =>
            {
                await _loadLock.WaitAsync();
                try
                {
                    await LoadHolidaysPolicyAsync();
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await DisplayAlert(AppResources.Alert_Warning, ex.Message, AppResources.Alert_Ok);
                    });
                }
                finally
                {
                    _loadLock.Release();
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        IndicatorPanel.IsVisible = false;
                        indicator.IsRunning = false;
                    });
                }
            });
        }

        /// <summary>
        /// When the user has no policy but does have a work calendar, `daysOfYear` is set to that
        /// calendar's days without the year check `LoadWorkCalendarAsync` applies.
        /// </summary>
        private async Task LoadHolidaysPolicyAsync()
        {
            _holidaysPolicy = await _gv.GetHolidaysBL().GetPolicyByUserAsync(_gv.LoggedUser.Id);

            if(_holidaysPolicy == null && _workCalendar != null)
            {
                daysOfYear = _workCalendar.CalendarDays;
            }
            
        }


        /// <summary>
        /// An existing request shows its notes, oldest first by `NoteDateTime`, and enables delete.
        /// A new request hides both.
        /// </summary>
        private void VerifyAfterLoad()
        {
            if (_holidaysRequest != null)
            {
                LabelNotesToApproversTitle.IsVisible = true;
                NotesList.ItemsSource = _holidaysRequest.Notes.OrderBy(o => o.NoteDateTime);
                BtnDelete.IsVisible = true;

            }
            else
            {
                LabelNotesToApproversTitle.IsVisible = false;
                BtnDelete.IsVisible = false;
            }

            

        }


        /// <summary>
        /// Save-and-continue is offered only while creating a new request. The constructor is the
        /// only caller shown.
        /// </summary>
        private void ChangeSaveAndContinueElementsVisibility()
        {
            if(_holidaysRequest == null)
            {
                BtnSaveAndContinue.IsVisible = true;
                LabelSaveAndContinue.IsVisible = true;
               
            }
            else
            {
                BtnSaveAndContinue.IsVisible = false;
                LabelSaveAndContinue.IsVisible = false;
            }
        }

        /// <summary>
        /// Requires at least one picked day. The alert is not awaited, so the method returns false
        /// while the alert is still open.
        /// </summary>
        private bool CheckData()
        {
            bool valid = true;
            if (holidaysRequestDays.Count == 0)
            {
                DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestPage_DaysNotSelected, AppResources.Ok);
                valid = false;
            }

           

            return valid;
        }

        #endregion

        #region EVENTS

        /// <summary>
        /// `UserHoliday` in the event args means a day was selected; any other known type means it
        /// was deselected. For example, 17 left, select two days gives 15, then deselect one gives
        /// 16. The counter moves on every event. The list only adds a missing day and only removes
        /// a present one, so it never holds duplicates.
        /// </summary>
        private void Calendar_AddHolidaysSelected(object sender, ChronosCalendar.WorkCalendarEventArgs e)
        {
            
            // `Unknow` changes neither the counter nor the list.
            if (e.DayType == EWorkCalendarDayType.Unknow)
                return;

            if (e.DayType == EWorkCalendarDayType.UserHoliday)
                _daysLeft--;
            else
                _daysLeft++;

            LabelDaysLeft.Text = _daysLeft.ToString() + " " + _holidaysRequestSummary?.HolidaysTypeID.ToFriendlyString();

            var day = holidaysRequestDays.FirstOrDefault(f => f.DayOfYear == e.DayOfYear);

            if (day == null && e.DayType == EWorkCalendarDayType.UserHoliday)
            {
                holidaysRequestDays.Add(new WorkCalendarDay() { DayOfYear = e.DayOfYear, Name = "", TypeOfDay = EWorkCalendarDayType.UserHoliday });
            }
            else if(day!=null && e.DayType != EWorkCalendarDayType.UserHoliday)
            {
                holidaysRequestDays.Remove(day);
            }
            
            // The calendar year is locked while any day is picked. Saving turns day numbers into
            // dates with `_yearCalendarSelected`, so changing it would move every picked day to
            // another year.
            if(holidaysRequestDays.Count > 0)
            {
                PickerYearCalendar.IsEnabled = false;
            }
            else
            {
                PickerYearCalendar.IsEnabled = true;
            }

            // Sends the new count back so the calendar knows how many days remain.
            Calendar.HolidaysLeft = _daysLeft;

        }


        /// <summary>
        /// Reloads the days summary for `_yearHolidaysSelected` in the background, showing the
        /// indicator only when asked. It takes no lock because it does not touch `daysOfYear`.
        /// </summary>
        private void LoadHolidaysRequests(bool showIndicator)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (showIndicator)
                {
                    IndicatorPanel.IsVisible = true;
                    indicator.IsRunning = true;
                }

            });

            Task.Run(async () =>
            {

                try
                {
                    await LoadHolidaysRequestsAsync();
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await DisplayAlert(AppResources.Alert_Warning, ex.Message, AppResources.Alert_Ok);
                    });
                }
                finally
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (showIndicator)
                        {
                            IndicatorPanel.IsVisible = false;
                            indicator.IsRunning = false;
                        }
                    });
                }

            });

           

        }

        /// <summary>
        /// Replaces `_holidaysRequestSummary`, which the next `MakeCalendar` and the label read. A
        /// null summary gives 0 days left.
        /// </summary>
        private async Task LoadHolidaysRequestsAsync()
        {

            _holidaysRequestSummary = await _gv.GetHolidaysRequestBL().GetHolidaysRequestSummaryByUserYear(_gv.LoggedUser.Id, _yearHolidaysSelected);

            if (_holidaysRequestSummary == null)
            {
                _daysLeft = 0;
            }
            else
            {
                _daysLeft = _holidaysRequestSummary.DaysPerYear - _holidaysRequestSummary.DaysRequested;
                
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                // Runs on the main thread because this method runs on the thread pool. The
                // null-conditional call leaves only the number when there is no summary.
                LabelDaysLeft.Text = _daysLeft.ToString() + " " + _holidaysRequestSummary?.HolidaysTypeID.ToFriendlyString();
            });



        }


        #endregion

        #region BUTTONS

        /// <summary>
        /// The other buttons are disabled while saving. A failed `CheckData` returns through
        /// `finally`, which enables them again.
        /// </summary>
        private async void HandleSave_Clicked(object sender, EventArgs e)
        {
            try
            {
                BtnSave.IsBusy = true;
                BtnSaveAndContinue.IsEnable = false;
                BtnDelete.IsEnable = false;

                if (!CheckData())
                    return;


                var updHolidaysRequestDto = new UpdateHolidaysRequestDTO();

                // For a new request `HolidaysRequestId` keeps its default, which the check below
                // treats as "add".
                if (this._holidaysRequest != null)
                    updHolidaysRequestDto.HolidaysRequestId = this._holidaysRequest.HolidaysRequestId;

                updHolidaysRequestDto.RequestedUserId = _gv.LoggedUser.Id;
                updHolidaysRequestDto.Year = _yearHolidaysSelected;

                List<string> days = new List<string>();
                foreach (var d in holidaysRequestDays)
                {
                    // Rebuilds each date as 1 January of the calendar year plus `DayOfYear` minus
                    // 1. For example, day 60 in 2025 becomes 1 March 2025, sent as
                    // "20250301000000".
                    var newDate = new DateTime(_yearCalendarSelected, 1, 1);
                    newDate = newDate.AddDays(d.DayOfYear - 1);
                    days.Add(newDate.ToString("yyyyMMddHHmmss"));
                }

                updHolidaysRequestDto.DaysRequested = days;

                updHolidaysRequestDto.Note = EditorNoteToApprovers.Text;

                // Zero means there is no stored request yet, so it is added; otherwise the
                // existing one is updated.
                if(updHolidaysRequestDto.HolidaysRequestId == 0)
                {
                    await _gv.GetHolidaysRequestBL().AddHolidaysRequestAsync(updHolidaysRequestDto);
                }
                else
                {
                    await _gv.GetHolidaysRequestBL().UpdateHolidaysRequestAsync(updHolidaysRequestDto);
                }

               



                // Listeners are told before the page pops. `PopAsync` is not awaited.
                if (HolidaysRequestModifiedEvent != null)
                    HolidaysRequestModifiedEvent(this, null);


                Navigation.PopAsync();

            }
            catch (HolidaysPolicyIsNULLException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestListPage_NoHolidaysPolicyMessage, AppResources.Alert_Ok);
            }
            catch (HolidaysRequestIsNULLException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestIsNULLException, AppResources.Alert_Ok);
            }
            catch (HolidaysRequestWorkingDaysNotSeletedException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestWorkingDaysNotSeletedException, AppResources.Alert_Ok);
            }
            catch (HolidaysRequestMaxDaysPolicyExceededException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestMaxDaysPolicyExceededException, AppResources.Alert_Ok);
            }
            catch (HolidaysRequestRequestedDaysAlreadyRequestedException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestRequestedDaysAlreadyRequestedException, AppResources.Alert_Ok);
            }
            catch (HolidaysRequestMaxValidDateExceededException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestMaxValidDateExceededException, AppResources.Alert_Ok);
            }
            catch (HolidaysRequestOverlapsTimeRecordsException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestOverlapsTimeRecordsException, AppResources.Alert_Ok);
            }

            catch (HolidaysRequestBelowMinDayException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestBelowMinDayException, AppResources.Alert_Ok);
            }
            finally
            {
                BtnSave.IsBusy = false;
                BtnSaveAndContinue.IsEnable = true;
                BtnDelete.IsEnable = true;
            }
        }

        /// <summary>
        /// Sends the request like the save handler, then stays on the page and resets it for
        /// another new request.
        /// </summary>
        private async void HandleSaveAndContinue_Clicked(object sender, EventArgs e)
        {
            try
            {
                BtnSaveAndContinue.IsBusy = true;
                BtnSave.IsEnable = false;
                BtnDelete.IsEnable = false;

                if (!CheckData())
                    return;


                var updHolidaysRequestDto = new UpdateHolidaysRequestDTO();

                if (this._holidaysRequest != null)
                    updHolidaysRequestDto.HolidaysRequestId = this._holidaysRequest.HolidaysRequestId;

                updHolidaysRequestDto.RequestedUserId = _gv.LoggedUser.Id;
                updHolidaysRequestDto.Year = _yearHolidaysSelected;

                List<string> days = new List<string>();
                foreach (var d in holidaysRequestDays)
                {
                    var newDate = new DateTime(_yearCalendarSelected, 1, 1);
                    newDate = newDate.AddDays(d.DayOfYear - 1);
                    days.Add(newDate.ToString("yyyyMMddHHmmss"));
                }

                updHolidaysRequestDto.DaysRequested = days;


                updHolidaysRequestDto.Note = EditorNoteToApprovers.Text;

                if (updHolidaysRequestDto.HolidaysRequestId == 0)
                {
                    await _gv.GetHolidaysRequestBL().AddHolidaysRequestAsync(updHolidaysRequestDto);
                }
                else
                {
                    await _gv.GetHolidaysRequestBL().UpdateHolidaysRequestAsync(updHolidaysRequestDto);
                }

                // Reloads the summary first so `Initialize` works out the new days left, including
                // the days just sent.
                _holidaysRequestSummary = await _gv.GetHolidaysRequestBL().GetHolidaysRequestSummaryByUserYear(_gv.LoggedUser.Id, _yearHolidaysSelected);

                // Clearing the request puts `Initialize` in new-request mode, so `LoadHolidays`
                // leaves no days picked. The calendar year picker is enabled again because nothing
                // is selected.
                _holidaysRequest = null;
                PickerYearCalendar.IsEnabled = true;
                Initialize(true);
                
                // Set after `Initialize`, because `Initialize` resets it to false.
                _somethingSaved = true;

                await DisplayAlert(AppResources.Alert_Informative, AppResources.HolidaysRequestPage_RequestSentSuccessfully, AppResources.Alert_Ok);



            }
            catch (HolidaysPolicyIsNULLException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestListPage_NoHolidaysPolicyMessage, AppResources.Alert_Ok);
            }
            catch (HolidaysRequestIsNULLException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestIsNULLException, AppResources.Alert_Ok);
            }
            catch (HolidaysRequestWorkingDaysNotSeletedException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestWorkingDaysNotSeletedException, AppResources.Alert_Ok);
            }
            catch (HolidaysRequestMaxDaysPolicyExceededException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestMaxDaysPolicyExceededException, AppResources.Alert_Ok);
            }
            catch (HolidaysRequestRequestedDaysAlreadyRequestedException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestRequestedDaysAlreadyRequestedException, AppResources.Alert_Ok);
            }
            catch (HolidaysRequestMaxValidDateExceededException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestMaxValidDateExceededException, AppResources.Alert_Ok);
            }
            catch (HolidaysRequestOverlapsTimeRecordsException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestOverlapsTimeRecordsException, AppResources.Alert_Ok);
            }

            catch(HolidaysRequestBelowMinDayException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestBelowMinDayException, AppResources.Alert_Ok);
            }
            finally
            {
                BtnSaveAndContinue.IsBusy = false;
                BtnSave.IsEnable = true;
                BtnDelete.IsEnable = true;
            }
        }

        /// <summary>
        /// The delete button is visible only when a request exists (`VerifyAfterLoad`), so
        /// `_holidaysRequest` is read here without a null check.
        /// </summary>
        private async void HandleDelete_Clicked(object sender, EventArgs e)
        {

            try
            {
                BtnDelete.IsBusy = true;
                BtnSaveAndContinue.IsEnable = false;
                BtnSave.IsEnable = false;

                // Only pending requests may be deleted; any other status gets a warning and
                // nothing is sent.
                if(_holidaysRequest.RequestStatusId != ERequestStatus.PENDING)
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestPage_ForbiddenByStatus, AppResources.Ok);
                    return;
                }

                // Nothing is deleted unless the user picks Proceed.
                if (await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestPage_AllInformationWillBeDeleted, AppResources.Proceed, AppResources.Cancel))
                {

                    try
                    {
                        await _gv.GetHolidaysRequestBL().DeleteHolidaysRequestAsync(_holidaysRequest.HolidaysRequestId);

                        if (HolidaysRequestModifiedEvent != null)
                            HolidaysRequestModifiedEvent(this, null);
                        Navigation.PopAsync();
                    }
                    catch (HolidaysRequestDeleteModifiedRequestException)
                    {
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestDeleteModifiedRequestException, AppResources.Alert_Ok);
                    }
                    catch
                    {
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestPage_DeleteError,AppResources.Ok);

                    }
                }
            }
            finally
            {
                BtnDelete.IsBusy = false;
                BtnSaveAndContinue.IsEnable = true;
                BtnSave.IsEnable = true;
            }

        }

        #endregion

        #region BACK

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("HolidaysRequestPage", "holidaysrequests");
        }

        /// <summary>
        /// After one or more save-and-continue saves, listeners are told once when the page goes
        /// away, and the flag is cleared.
        /// </summary>
        protected override void OnDisappearing()
        {

            if (_somethingSaved)
            {
                if (HolidaysRequestModifiedEvent != null)
                    HolidaysRequestModifiedEvent(this, null);
                _somethingSaved = false;
            }
            
            base.OnDisappearing();
        }

        #endregion

        #region FILTERS EVENTS



        /// <summary>
        /// Month names are added January to December, so the picker index is the month number minus
        /// one. For example, March is index 2.
        /// </summary>
        private void LoadMonths()
        {
            PickerMonth.Items.Clear();
            PickerMonth.Items.Add(EMonths.JANUARY.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.FEBRUARY.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.MARCH.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.APRIL.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.MAY.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.JUNE.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.JULY.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.AUGUST.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.SEPTEMBER.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.OCTOBER.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.NOVEMBER.ToFriendlyString());
            PickerMonth.Items.Add(EMonths.DECEMBER.ToFriendlyString());
            PickerMonth.SelectedIndex = _monthSelected - 1;
        }

        /// <summary>
        /// Offers the previous, current and next year to both year pickers.
        /// </summary>
        private void LoadYears()
        {

            List<int> Years = new List<int> { DateTime.Today.Year - 1, DateTime.Today.Year, DateTime.Today.Year + 1 };

            // The pickers' handlers return on a null `ItemsSource`, so clearing the source first
            // does not load anything.
            PickerYearCalendar.ItemsSource = null;
            PickerYearCalendar.ItemsSource = Years;
            PickerYearCalendar.SelectedItem = _yearCalendarSelected;

            PickerYearHolidays.ItemsSource = null;
            PickerYearHolidays.ItemsSource = Years;
            PickerYearHolidays.SelectedItem = _yearHolidaysSelected;
           


        }



        /// <summary>
        /// Index plus one gives the month number. The whole calendar is then rebuilt through
        /// `LoadWorkCalendar`.
        /// </summary>
        private void PickerMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (ChronosPicker)sender;
            _monthSelected = picker.SelectedIndex + 1;

            CalendarContainer.Children.Clear();
            LoadWorkCalendar();

        }

        /// <summary>
        /// A change of calendar year reloads the work calendar. `LoadWorkCalendarAsync` applies its
        /// year match against the new value.
        /// </summary>
        private void PickerYearCalendar_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (ChronosPicker)sender;


            if (picker.ItemsSource == null)
            {
                return;
            }

            _yearCalendarSelected = (int)picker.SelectedItem;
            CalendarContainer.Children.Clear();
            LoadWorkCalendar();


        }

        /// <summary>
        /// Changing the holidays year only reloads the days-left summary for that year; the
        /// calendar is not rebuilt.
        /// </summary>
        private void PickerYearHolidays_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (ChronosPicker)sender;

            if (picker.ItemsSource == null)
            {
                return;
            }

            _yearHolidaysSelected = (int)picker.SelectedItem;
            LoadHolidaysRequests(true);
        }

        #endregion

    }
}
