/*
 * Shows one holidays request to an approver and lets them approve or reject it with a note. The
 * constructor stores the request and calls Initialize. Initialize fills the header labels, awaits
 * the requester's yearly summary, fills the month picker and turns the requested dates into
 * day-of-year entries. It then starts loading the work calendar and the holidays policy without
 * awaiting them. The unmarked work calendar days are copied before the requested days are marked,
 * and both lists are passed to a ChronosCalendar that is rebuilt on the main thread for the
 * selected month. Changing the month rebuilds the calendar; approving or rejecting sends the
 * request id and note, raises HolidaysApprovalsModifiedEvent and leaves the page.
 */
using RalleLia.Helpers;
using RalleLia.Components;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Resources;

namespace RalleLia.Pages.HolidaysRequests
{
    public partial class HolidaysApprovalsPage : ContentPage
    {
        private ChronosCalendar Calendar;
        private GlobalVariables _gv;
        private WorkCalendar _workCalendar;
        public List<User> _users { get; set; }
        private List<WorkCalendar> _workCalendars;
        private long _workCalendarId;
        /// <summary>
        /// Read and reset in OnDisappearing, where it decides whether the modified event is raised
        /// when the page goes away.
        /// </summary>
        private bool _somethingSaved;
        private List<long> _assignedUsersTemp;

        /// <summary>
        /// Raised after a successful approve or reject, and in OnDisappearing when _somethingSaved
        /// is set, so the caller can refresh its list.
        /// </summary>
        public event EventHandler HolidaysApprovalsModifiedEvent;

        /// <summary>
        /// Year of the request, used only to fetch the requester's yearly summary.
        /// </summary>
        private int _yearSelected;
        /// <summary>
        /// Year of the first requested date; it chooses between a default year and the assigned
        /// work calendar, and it sets the leap-year length of the default days.
        /// </summary>
        private int _yearSelectedCalendar;
        private int _monthSelected;
        /// <summary>
        /// Days per year minus days already requested, both taken from the summary; shown in labels
        /// and passed to the calendar.
        /// </summary>
        private int _daysLeft;
        /// <summary>
        /// Days shown by the calendar, with the requested days marked; it may be the work
        /// calendar's own list, so marking changes that list too.
        /// </summary>
        private List<WorkCalendarDay> daysOfYear;
        /// <summary>
        /// Copy of daysOfYear taken before the requested days are marked, passed to the calendar as
        /// the origin days.
        /// </summary>
        private List<WorkCalendarDay> daysWorkCalendar;
        /// <summary>
        /// One entry per requested date, keyed by day of year; rebuilt by LoadHolidays.
        /// </summary>
        private List<WorkCalendarDay> holidaysRequestDays;
        private HolidaysPolicy _holidaysPolicy;
        private GetHolidaysRequestDTO _holidaysRequest;
        private HolidaysRequestSummaryDTO _holidaysRequestSummary;

        public HolidaysApprovalsPage(GetHolidaysRequestDTO holidaysRequest)
        {
            InitializeComponent();
            _holidaysRequest = holidaysRequest;
            Initialize();
        }

        private async void Initialize()
        {
            // For a request starting 2024-03-15, the calendar opens on March 2024.
            _yearSelected = _holidaysRequest.Year;
            // Assumes the request holds at least one requested date; index 0 is read without a
            // check.
            _monthSelected = _holidaysRequest.DaysRequestedListInDate[0].Month;
            _yearSelectedCalendar = _holidaysRequest.DaysRequestedListInDate[0].Year;

            // Detached so that setting SelectedIndex in LoadMonths and LoadHolidays does not
            // reload the calendar; it is attached again once loading has started.
            PickerMonth.SelectedIndexChanged -= PickerMonth_SelectedIndexChanged;
            _gv = GlobalVariables.Instance;
            daysOfYear = new List<WorkCalendarDay>();
            _somethingSaved = false;

            // Notes are listed oldest first.
            NotesList.ItemsSource = this._holidaysRequest.Notes.OrderBy(o => o.NoteDateTime);

            LabelStatus.Text = _holidaysRequest.RequestStatusDescription;
            LabelStatus.TextColor = _holidaysRequest.RequestStatusColor;
            LabelRequester.Text = _holidaysRequest.UserName;
            LabelRequestedOn.Text = _holidaysRequest.RequestingDate;
            LabelRequestedLapse.Text = _holidaysRequest.DateRangeRequested + " " + _holidaysRequest.DaysRequestedText;

            // Awaited first because MakeCalendar reads _holidaysRequestSummary and _daysLeft.
            await LoadHolidaysSummaryAsync();
            // LoadMonths sets the month to today's month, and LoadHolidays then sets it to the
            // month of the first requested day, so this order decides the month shown.
            LoadMonths();
            LoadHolidays();
            LoadWorkCalendar();
            LoadHolidaysPolicy();

            PickerMonth.SelectedIndexChanged += PickerMonth_SelectedIndexChanged;
        }

        private async Task LoadHolidaysSummaryAsync()
        {
            // The summary covers the requester and year of the request, not the user viewing the
            // page.
            _holidaysRequestSummary = await _gv.GetHolidaysRequestBL().GetHolidaysRequestSummaryByUserYear(_holidaysRequest.UserId, _yearSelected);

            // For example, 22 days per year with 10 already requested gives 12.
            _daysLeft = (_holidaysRequestSummary.DaysPerYear - _holidaysRequestSummary.DaysRequested);

            // An approved or denied request shows only the remaining days and hides the note
            // editor; any other status shows the days before and after this request so the
            // approver can judge it.
            if (_holidaysRequest.RequestStatusId == EHolidaysRequestStatus.RequestApproved || _holidaysRequest.RequestStatusId == EHolidaysRequestStatus.RequestDenied)
            {
                StackNoteToUser.IsVisible = false;
                StackDaysLeft.IsVisible = true;
                GridCab.IsVisible = false;

                LabelDaysLeft.Text = _daysLeft + " " + _holidaysRequestSummary.HolidaysTypeID.ToFriendlyString();
            }
            else
            {
                // With 12 days left and a request of 3 days, the label after shows 9 and the label
                // before shows 12.
                int daysLeft = _daysLeft - _holidaysRequest.DaysRequested;
                StackNoteToUser.IsVisible = true;
                StackDaysLeft.IsVisible = false;
                GridCab.IsVisible = true;

                LabelDaysLeftAfter.Text = daysLeft + " " + _holidaysRequestSummary.HolidaysTypeID.ToFriendlyString();
                LabelDaysLeftBefore.Text = _daysLeft + " " + _holidaysRequestSummary.HolidaysTypeID.ToFriendlyString();
            }
        }

        private void LoadHolidays()
        {
            // Cleared before the null check, so a null request leaves an empty list rather than
            // stale days.
            holidaysRequestDays = new List<WorkCalendarDay>();
            if (_holidaysRequest == null)
            {
                return;
            }

            foreach (string day in _holidaysRequest.DaysRequestedList)
            {
                // Dates come as "yyyyMMddHHmmss" strings; "20240315000000" becomes day 75 of 2024,
                // since January has 31 days and the leap-year February has 29. A string in another
                // format makes ParseExact throw.
                var dateTime = DateTime.ParseExact(day, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                holidaysRequestDays.Add(new WorkCalendarDay() { DayOfYear = dateTime.DayOfYear, Name = "", TypeOfDay = 4 });//Status 4 - Holiday laid off
            }

            if (_holidaysRequest.DaysRequestedList.Count > 0)
            {
                // The picker index is zero-based, so March, month 3, is SelectedIndex 2.
                _monthSelected = DateTime.ParseExact(_holidaysRequest.DaysRequestedList[0], "yyyyMMddHHmmss", CultureInfo.InvariantCulture).Month;
                PickerMonth.SelectedIndex = _monthSelected - 1;
            }
        }

        /// <summary>
        /// Shows the busy indicator, runs the load on a worker thread, and reports any exception
        /// from it in a warning alert. The indicator is hidden in finally whether or not the load
        /// threw.
        /// </summary>
        private async void LoadWorkCalendar()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                IndicatorPanel.IsVisible = true;
                indicator.IsRunning = true;
            });

            try
            {
                await Task.Run(async () =>
                {
                    await LoadWorkCalendarAsync();
                });
            }
            catch (Exception ex)
            {
                await DisplayAlert(AppResources.Alert_Warning, ex.Message, AppResources.Alert_Ok);
            }
            finally
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    IndicatorPanel.IsVisible = false;
                    indicator.IsRunning = false;
                });
            }
        }

        /// <summary>
        /// Runs again on every month change, so the work calendar is fetched again each time.
        /// </summary>
        private async Task LoadWorkCalendarAsync()
        {
            // Only a request in the current year uses the assigned work calendar; other years get
            // the default days built in AddHolidaysToCalendar.
            if (_yearSelectedCalendar != DateTime.Today.Year)
            {
                daysOfYear = new List<WorkCalendarDay>();
            }
            else
            {
                _workCalendar = await _gv.GetWorkCalendarsBL().GetWorkCalendarAssignedToUserAsync(_holidaysRequest.UserId);

                if (_workCalendar != null)
                {
                    daysOfYear = _workCalendar.CalendarDays;
                }
                else
                {
                    daysOfYear = new List<WorkCalendarDay>();
                }
            }

            AddHolidaysToCalendar();
            MakeCalendar();
        }

        /// <summary>
        /// An empty day list is first filled with default days so that every requested day has an
        /// entry to mark.
        /// </summary>
        private void AddHolidaysToCalendar()
        {
            if (daysOfYear.Count == 0)
            {
                InitDaysOfYear(daysOfYear);
            }

            // Taken before marking so that the calendar also gets the days as they were before the
            // request.
            daysWorkCalendar = daysOfYear.DeepCopy();

            foreach (var Day in holidaysRequestDays)
            {
                // First throws InvalidOperationException if no day has that day of year, for
                // example a day the work calendar does not contain.
                daysOfYear.First(f => f.DayOfYear == Day.DayOfYear).TypeOfDay = 4;//Status 4 - Holiday laid off
            }
        }

        public void InitDaysOfYear(List<WorkCalendarDay> _workCalendarDays)
        {
            // Builds one entry per day with DayOfYear from 1 to 365, or 366 in a leap year, all
            // with TypeOfDay 3.
            int daysInYear = DateTime.IsLeapYear(_yearSelectedCalendar) ? 366 : 365;

            for (int i = 1; i < daysInYear + 1; i++)
            {
                _workCalendarDays.Add(new WorkCalendarDay() { DayOfYear = i, Name = "", TypeOfDay = 3 });
            }
        }

        /// <summary>
        /// Runs on the main thread because it changes the visual tree, while LoadWorkCalendarAsync
        /// runs on a worker thread.
        /// </summary>
        private void MakeCalendar()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                CalendarContainer.Children.Clear();

                // Weeks start on Monday; the calendar shows _monthSelected of
                // _yearSelectedCalendar.
                Calendar = new ChronosCalendar(_yearSelectedCalendar, _monthSelected, DayOfWeek.Monday, daysOfYear);
                Calendar.TypeDay = EWorkCalendarDayType.Unknow;
                Calendar.HolidaysType = _holidaysRequestSummary.HolidaysTypeID;
                Calendar.HolidaysLeft = _daysLeft;
                Calendar.workCalendarDaysOrigin = daysWorkCalendar;

                CalendarContainer.Children.Add(Calendar);
            });
        }

        /// <summary>
        /// Started without being awaited; the indicator is hidden in finally whether or not the
        /// fetch throws.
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
                try
                {
                    await LoadHolidaysPolicyAsync();
                }
                finally
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        IndicatorPanel.IsVisible = false;
                        indicator.IsRunning = false;
                    });
                }
            });
        }

        private async Task LoadHolidaysPolicyAsync()
        {
            _holidaysPolicy = await _gv.GetHolidaysBL().GetPolicyByUserAsync(_holidaysRequest.UserId);

            // With no policy, the calendar days are taken from the work calendar loaded earlier.
            if (_holidaysPolicy == null) daysOfYear = _workCalendar.CalendarDays;
        }

        /// <summary>
        /// Marks Approve as busy and disables Reject until the call ends, then restores both
        /// buttons in the outer finally.
        /// </summary>
        private async void HandleApprove_Clicked(object sender, EventArgs e)
        {
            try
            {
                ButtonApprove.IsBusy = true;
                ButtonReject.IsEnable = false;

                var holidaysApprovalRequest = new ApproveRejectRequestDTO();
                holidaysApprovalRequest.HolidaysRequestId = this._holidaysRequest.HolidaysRequestId;
                // The note typed in the editor is sent with the decision; it may be empty.
                holidaysApprovalRequest.Note = EditorNoteToUser.Text;

                try
                {
                    await _gv.GetHolidaysRequestBL().ApproveRequestAsync(holidaysApprovalRequest);
                    // Listeners are told before the page is popped, so they can refresh the list
                    // the user returns to.
                    HolidaysApprovalsModifiedEvent?.Invoke(this, null);
                    this.Navigation.PopAsync();
                }
                catch (HolidaysPolicyIsNULLException hpNULLexcep)
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestListPage_NoHolidaysPolicyMessage, AppResources.Alert_Ok);
                }
                catch (HolidaysRequestIsNULLException hrNulEx)
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestIsNULLException, AppResources.Alert_Ok);
                }
                catch (HolidaysRequestWorkingDaysNotSeletedException hrWDNSelEx)
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestWorkingDaysNotSeletedException, AppResources.Alert_Ok);
                }
                catch (HolidaysRequestMaxDaysPolicyExceededException hrMDPEEx)
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestMaxDaysPolicyExceededException, AppResources.Alert_Ok);
                }
                catch (HolidaysRequestRequestedDaysAlreadyRequestedException hrrdaEx)
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestRequestedDaysAlreadyRequestedException, AppResources.Alert_Ok);
                }
                catch (HolidaysRequestMaxValidDateExceededException hrmvsdExceptionh)
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestMaxValidDateExceededException, AppResources.Alert_Ok);
                }
                catch (HolidaysRequestOverlapsTimeRecordsException hrOvTimRec)
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestOverlapsTimeRecordsException, AppResources.Alert_Ok);
                }
            }
            finally
            {
                ButtonApprove.IsBusy = false;
                ButtonReject.IsEnable = true;
            }
        }

        /// <summary>
        /// Mirrors HandleApprove_Clicked with the button roles swapped, and sends the same request
        /// id and note to the reject call.
        /// </summary>
        private async void HandleReject_Clicked(object sender, EventArgs e)
        {
            try
            {
                ButtonApprove.IsEnable = false;
                ButtonReject.IsBusy = true;

                var holidaysApprovalRequest = new ApproveRejectRequestDTO();
                holidaysApprovalRequest.HolidaysRequestId = this._holidaysRequest.HolidaysRequestId;
                holidaysApprovalRequest.Note = EditorNoteToUser.Text;

                try
                {
                    await _gv.GetHolidaysRequestBL().RejectRequestAsync(holidaysApprovalRequest);
                    HolidaysApprovalsModifiedEvent?.Invoke(this, null);
                    this.Navigation.PopAsync();
                }
                catch (HolidaysPolicyIsNULLException hpNULLexcep)
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestListPage_NoHolidaysPolicyMessage, AppResources.Alert_Ok);
                }
                catch (HolidaysRequestIsNULLException hrNulEx)
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestIsNULLException, AppResources.Alert_Ok);
                }
                catch (HolidaysRequestWorkingDaysNotSeletedException hrWDNSelEx)
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestWorkingDaysNotSeletedException, AppResources.Alert_Ok);
                }
                catch (HolidaysRequestMaxDaysPolicyExceededException hrMDPEEx)
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestMaxDaysPolicyExceededException, AppResources.Alert_Ok);
                }
                catch (HolidaysRequestRequestedDaysAlreadyRequestedException hrrdaEx)
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestRequestedDaysAlreadyRequestedException, AppResources.Alert_Ok);
                }
                catch (HolidaysRequestMaxValidDateExceededException hrmvsdExceptionh)
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestMaxValidDateExceededException, AppResources.Alert_Ok);
                }
                catch (HolidaysRequestOverlapsTimeRecordsException hrOvTimRec)
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestOverlapsTimeRecordsException, AppResources.Alert_Ok);
                }
            }
            finally
            {
                ButtonApprove.IsEnable = true;
                ButtonReject.IsBusy = false;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Logs a screen view for analytics each time the page appears.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("HolidaysApprovalsPage", "holidaysrequests");
        }

        protected override void OnDisappearing()
        {
            // The flag is reset after raising the event, so one save notifies listeners only once.
            if (_somethingSaved)
            {
                HolidaysApprovalsModifiedEvent?.Invoke(this, null);
                _somethingSaved = false;
            }

            base.OnDisappearing();
        }

        /// <summary>
        /// Fills the twelve month names in calendar order, so a picker index plus one is the month
        /// number.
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

            // Today's month is only a default; LoadHolidays replaces it with the month of the
            // first requested day.
            PickerMonth.SelectedIndex = DateTime.Today.Month - 1;
            _monthSelected = DateTime.Today.Month;
        }

        private void PickerMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (ChronosPicker)sender;
            // Converts the zero-based index back to a month from 1 to 12.
            _monthSelected = picker.SelectedIndex + 1;
            // Cleared here as well as in MakeCalendar so the old month is gone while the new one
            // loads.
            CalendarContainer.Children.Clear();

            LoadWorkCalendar();
        }
    }
}
