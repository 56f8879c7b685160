/*
 * xUnit tests that drive the app's screens through their view models and check the results both on
 * screen and in the business layer. Each test first builds a fresh company with the shared
 * AppFixture and seeds time records through TimeRecordsBL inside f.Main. It then starts the app,
 * opens a menu entry and waits for the screen's view model. Every interaction is a tap on a
 * command or a picker change inside f.Main, followed by polling with Until until the screen's
 * CanExecute is true again. Outcomes are read back through BL queries, and dialog texts are read
 * from the Acr.UserDialogs.UserDialogs.Shown list. Signing in and granting premium happen before
 * StartAppAsync, so the started app sees the current user and plan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using RalleLia.BL;
using RalleLia.Helpers;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.ViewModels;
using RalleLia.Views;
using Stubs.Platform;
using Xamarin.Forms;
using Xunit;

using static RalleLia.Tests.AppFixture;

namespace RalleLia.Tests
{
    /// <summary>
    /// Membership in the xUnit collection named App gives each test the AppFixture that collection
    /// supplies, and tests in one collection run one after another rather than in parallel.
    /// </summary>
    [Collection("App")]
    public class WorkdayJobsTests
    {
        /// <summary>
        /// The fixture that creates companies and users, starts the app and runs work on the main
        /// thread through Main.
        /// </summary>
        readonly AppFixture f;
        public WorkdayJobsTests(AppFixture f) { this.f = f; }

        /// <summary>
        /// Calls Get on every read rather than keeping a reference, so each use resolves the
        /// service again.
        /// </summary>
        static TimeRecordsBL Records => Get<TimeRecordsBL>();

        /// <summary>Clocks the signed-in user's workdays through the app's BL: 3 and 2 days ago with a lunch pause, and a short one today.</summary>
        Task ClockWorkdaysAsync() => f.Main(async () =>
        {
            // Read inside f.Main, so the records go to whoever signed in last, such as the
            // employee in the approval test.
            var me = SessionData.LoggedUser;
            // Each of the two past days gives four records: start at 9:00, lunch pause at 12:00,
            // resume at 12:30 and end at 17:00, so 7.5 hours of work. With today's two records the
            // helper stores 10 records in all, the count the validation test expects.
            foreach (var day in new[] { DateTime.Today.AddDays(-3), DateTime.Today.AddDays(-2) })
            {
                // Every Register call must return true, so a refused clocking fails the test here
                // instead of in a later assertion.
                Assert.True(await Records.RegisterStartWorkdayAsync(me, day.AddHours(9), null));
                Assert.True(await Records.RegisterPauseWorkdayAsync(me, day.AddHours(12), EPauseReason.Lunch, "", null));
                Assert.True(await Records.RegisterResumeWorkdayAsync(me, day.AddHours(12.5), null));
                Assert.True(await Records.RegisterEndWorkdayAsync(me, day.AddHours(17), null));
            }
            // Today's workday is placed relative to Now, from 10 to 5 minutes ago, so both records
            // precede the current moment whatever hour the test runs.
            Assert.True(await Records.RegisterStartWorkdayAsync(me, DateTime.Now.AddMinutes(-10), null));
            Assert.True(await Records.RegisterEndWorkdayAsync(me, DateTime.Now.AddMinutes(-5), null));
        });

        /// <summary>
        /// BindingContext is typed object, so == here compares references: it is true only for that
        /// exact view model instance.
        /// </summary>
        static bool Showing(App app, object viewModel) => Screen.Current(app).BindingContext == viewModel;
        /// <summary>
        /// Workdays holds groups, so they are flattened first. Single throws if no workday, or more
        /// than one, starts on that date.
        /// </summary>
        static TimeRecordWorkDay WorkdayOn(WorkdayListViewModel list, DateTime day) => list.Workdays.SelectMany(g => g).Single(w => w.StartLocalDate.Date == day);

        /// <summary>
        /// Matches by substring, so a dialog line that embeds the resource text alongside other
        /// text still counts.
        /// </summary>
        static bool Told(string message)
        {
            // The scan runs under a lock on the Shown list itself, so a writer that locks the same
            // object cannot change it mid-enumeration.
            lock (Acr.UserDialogs.UserDialogs.Shown) return Acr.UserDialogs.UserDialogs.Shown.Any(line => line.Contains(message));
        }

        /// <summary>
        /// Three refusals in one run: an end before the start, a pause outside the workday, and a
        /// workday that is still running. Each refusal must leave the current screen and the stored
        /// data unchanged.
        /// </summary>
        [Fact]
        public async Task A_workday_ending_before_its_start_or_a_pause_outside_it_is_refused_with_the_codes_message()
        {
            // NewCompanyAsync must run first because it sets up the signed-in user that
            // ClockWorkdaysAsync reads.
            await f.NewCompanyAsync();
            await ClockWorkdaysAsync();
            var (app, list) = await WorkdayListAsync();
            await Tap(list.AddCommand);
            var edit = await OnScreenAsync<WorkdayEditViewModel>(app);
            await LoadedAsync(edit);
            var day = DateTime.Today.AddDays(-1);
            // Only the start date is set, then 16:00 as the start and 8:00 as the end, so the end
            // precedes the start.
            await f.Main(() => { edit.PickerStartDateDate = day; edit.PickerStartTimeTime = TimeSpan.FromHours(16); edit.PickerEndTimeTime = TimeSpan.FromHours(8); });
            await Tap(edit.SaveCommand);
            // CanExecute returning to true shows the refused save has finished, so the next
            // pickers are not changed while it runs.
            await Until(() => Told(AppResources.WorkdayEditPage_ErrorStartEndDate) && edit.CanExecute);

            await f.Main(() => { edit.PickerStartTimeTime = TimeSpan.FromHours(8); edit.PickerEndTimeTime = TimeSpan.FromHours(16); });
            await Tap(edit.AddPauseCommand);
            var pause = await OnScreenAsync<WorkdayEditPausesViewModel>(app);
            await Until(() => pause.PickerPauseReasonItems != null && pause.CanExecute);
            // The workday now runs 8:00 to 16:00 yesterday, so a pause from 17:00 to 18:00 lies
            // wholly after its end.
            await f.Main(() => { pause.PickerStartTimeTime = TimeSpan.FromHours(17); pause.PickerEndDateDate = day; pause.PickerEndTimeTime = TimeSpan.FromHours(18); pause.PickerPauseReasonSelectedIndex = 1; });
            await Tap(pause.SaveCommand);
            await Until(() => Told(AppResources.WorkdayEditPausesPage_ErrorDateOutWorkday) && pause.CanExecute);
            // A refused pause keeps its own page on screen instead of going back to the workday
            // editor.
            Assert.Same(pause, Screen.Current(app).BindingContext);
            // Because the editor's save was never tapped, yesterday still has no stored workday.
            Assert.Empty(await WorkdaysOnAsync(day));

            // A workday still running opens with its one warning and goes back to the list.
            await f.Main(() => Records.RegisterStartWorkdayAsync(SessionData.LoggedUser, DateTime.Now, null));
            (app, list) = await WorkdayListAsync();
            // The dialog count is taken before the tap, so the check below can require exactly one
            // new dialog.
            int shown = Dialogs();
            // The running workday is the only one whose EndLocalDate is null.
            await Tap(list.EditCommand, list.Workdays.SelectMany(g => g).Single(w => w.EndLocalDate == null));
            await Until(() => Told(AppResources.WorkdayEditPage_WorkdayNotEnded) && Showing(app, list) && list.CanExecute);
            // The pause leaves time for a second dialog to appear, so showing the warning twice
            // would fail the count below.
            await Task.Delay(500);
            Assert.Equal(shown + 1, Dialogs());
        }

        /// <summary>
        /// A manager filters time records by user, opens a pause record's history, moves that
        /// record, and checks the panel's sums afterwards.
        /// </summary>
        [Fact]
        public async Task Manager_finds_a_time_record_sees_its_history_and_moves_it()
        {
            await f.NewCompanyAsync();
            // Start 60 minutes ago, pause 30 minutes ago, resume 20 minutes ago: three records,
            // with a pause that first lasts 10 minutes.
            DateTime start = DateTime.Now.AddMinutes(-60), paused = DateTime.Now.AddMinutes(-30);
            await f.Main(async () =>
            {
                var me = SessionData.LoggedUser;
                Assert.True(await Records.RegisterStartWorkdayAsync(me, start, null));
                Assert.True(await Records.RegisterPauseWorkdayAsync(me, paused, EPauseReason.Lunch, "", null));
                Assert.True(await Records.RegisterResumeWorkdayAsync(me, DateTime.Now.AddMinutes(-20), null));
            });
            var app = await f.StartAppAsync();
            await f.TapMenuAsync(app, typeof(FilterTimeRecordView));
            var filter = await OnScreenAsync<FilterTimeRecordViewModel>(app);
            await Until(() => filter.PickerUsersItemsSource?.Count > 0 && filter.CanExecute);
            // The first user is chosen and the filter saved in one main-thread step, which opens
            // the list screen.
            await f.Main(() => { filter.PickerUsersSelectedIndex = 0; filter.SaveFilterCommand.Execute(null); });
            var list = await OnScreenAsync<TimeRecordListDetailViewModel>(app);
            await Until(() => list.CanExecute);
            await Tap(list.TableTapCommand);
            // Three rows are expected, matching the three records clocked above.
            await Until(() => list.TimeRecordList?.Count == 3 && list.CanExecute);

            // Setting the selection opens the detail screen for the single pause record.
            await f.Main(() => list.SelectedTimeRecord = list.TimeRecordList.Single(r => r.Type == ETimeRecordType.PauseWorkday));
            var detail = await OnScreenAsync<TimeRecordDetailViewModel>(app);
            await Until(() => detail.CanExecute);
            await Tap(detail.ViewHistoryCommand);
            var history = await OnScreenAsync<TimeRecordHistoryInfoViewModel>(app);
            // A record that was never edited has exactly one history entry.
            await Until(() => history.HistoryInfoListItemsSource?.Count == 1 && history.CanExecute);
            // Popping the history page must return to the same detail instance, which the Showing
            // check below relies on.
            await f.Main(() => Screen.Current(app).Navigation.PopAsync());

            // The workday is open: the record is moved in TimeRecordEditView.
            await Until(() => Showing(app, detail) && detail.CanExecute);
            await Tap(detail.EditCommand);
            var edit = await OnScreenAsync<TimeRecordEditViewModel>(app);
            await Until(() => edit.CanExecute && edit.PickerTimeTime != default);
            // The pause is moved 5 minutes earlier with its seconds dropped. For example, paused
            // at 10:30:40 gives 10:25:00. The resume stays near 10:40:40, so the pause now lasts
            // 15 minutes and some seconds, which the later text check reads as 0h 15m.
            var moved = new TimeSpan(paused.AddMinutes(-5).Hour, paused.AddMinutes(-5).Minute, 0);
            await f.Main(() => { edit.PickerTimeTime = moved; edit.SaveTimeRecordCommand.Execute(null); });
            await Until(() => Showing(app, detail));
            // The pause is looked up again by type, and its Id is used to read the stored record
            // directly.
            var pause = list.TimeRecordList.Single(r => r.Type == ETimeRecordType.PauseWorkday);
            // The stored local time must equal the pause's date plus the picked time.
            Assert.Equal(paused.Date + moved, (await f.Main(() => Records.GetByTimeRecordId(pause.Id))).LocalTime);

            // The clocking panel's more-info page sums the open workday: the pause now lasts 15 minutes.
            await f.TapMenuAsync(app, typeof(TimeRecordPanelView));
            var panel = await OnScreenAsync<TimeRecordPanelViewModel>(app);
            // The more-info part of the panel must be visible before its command is tapped.
            await Until(() => panel.PanelMoreInfoIsVisible && panel.CanExecute);
            await Tap(panel.MoreInfoCommand);
            var info = await OnScreenAsync<TimeRecordMoreInfoViewModel>(app);
            await Until(() => info.RegisteredWorkPausedText != null && info.CanExecute);
            Assert.StartsWith("0h 15m", info.RegisteredWorkPausedText);
            // The last record is a resume, so the status shown is Working.
            Assert.Equal(EWorkDayStatus.Working.ToFriendlyString(), info.LastStatusText);
        }

        /// <summary>
        /// All ten seeded records are listed checked. Unchecking one and validating must leave only
        /// that record unvalidated.
        /// </summary>
        [Fact]
        public async Task Manager_validates_the_time_records_left_switched_on()
        {
            await f.NewCompanyAsync();
            await ClockWorkdaysAsync();
            var app = await f.StartAppAsync();
            await f.TapMenuAsync(app, typeof(TimeRecordsValidateView));
            await OnScreenAsync<TimeRecordsValidateViewModel>(app);
            // The page itself is fetched because the validate action lives in its toolbar, not on
            // the view model.
            var page = (TimeRecordsValidateView)await ScreenOf(app);
            var validate = (TimeRecordsValidateViewModel)page.BindingContext;
            await Until(() => validate.TimeRecordListItemsSource?.Count == 10 && validate.CanExecute);
            var kept = validate.TimeRecordListItemsSource[0];
            // Unchecking marks the one row that the validate action must skip.
            kept.Checked = false;
            // The toolbar item is found by its localized text, and Single fails if none or several
            // match.
            await f.Main(() => page.ToolbarItems.Single(t => t.Text == AppResources.TimeRecordsValidate_Validate).Command.Execute(null));
            // After validation only the unchecked row stays in the list.
            await Until(() => validate.TimeRecordListItemsSource.Count == 1 && validate.CanExecute);
            Assert.Equal(kept.TimeRecord.Id, validate.TimeRecordListItemsSource[0].TimeRecord.Id);
            // The range from four days ago to now covers all ten seeded records, so 9 of them must
            // carry a ValidationDate.
            var records = await f.Main(() => Records.GetTimeRecordByUserAsync(SessionData.LoggedUser.Id, DateTime.Today.AddDays(-4), DateTime.Now));
            Assert.Equal(9, records.Count(r => r.ValidationDate != null));
        }

        /// <summary>
        /// Validating any one record of a workday blocks its deletion, while a workday with no
        /// validated record is deleted.
        /// </summary>
        [Fact]
        public async Task A_workday_with_a_validated_record_is_not_deleted_and_one_without_is()
        {
            await f.NewCompanyAsync();
            await ClockWorkdaysAsync();
            var old = DateTime.Today.AddDays(-3);
            // The day's records are queried from midnight to the next midnight, and the first one
            // returned is validated.
            var validated = (await f.Main(() => Records.GetTimeRecordByUserAsync(SessionData.LoggedUser.Id, old, old.AddDays(1)))).First();
            Assert.True(await f.Main(() => Records.ValidateTimeRecordAsync(validated.Id)));
            var (app, list) = await WorkdayListAsync();
            // Deleting the workday that holds the validated record must show the refusal message
            // and keep it stored.
            await Tap(list.DeleteCommand, WorkdayOn(list, old));
            await Until(() => Told(AppResources.Workdays_CannotDeleteTimeRecordValidated) && list.CanExecute);
            Assert.Single(await WorkdaysOnAsync(old));

            var other = DateTime.Today.AddDays(-2);
            // The workday of two days ago has no validated record, so deleting it drops the list's
            // top-level count from 3 to 2.
            await Tap(list.DeleteCommand, WorkdayOn(list, other));
            await Until(() => list.Workdays.Count == 2 && list.CanExecute);
            Assert.Empty(await WorkdaysOnAsync(other));
        }

        /// <summary>
        /// My calendar first shows the premium warning. With premium it sums worked seconds per
        /// weekday and per month, checked against the stored workdays for a whole year back.
        /// </summary>
        [Fact]
        public async Task My_calendar_is_premium_and_sums_the_time_records_day_by_day_of_the_week_and_month_by_month()
        {
            await f.NewCompanyAsync();
            await ClockWorkdaysAsync();
            var app = await f.StartAppAsync();
            await f.TapMenuAsync(app, typeof(MyCalendarView));
            // Without premium the menu entry opens PremiumWarningDialogView instead of the
            // calendar.
            await Until(() => Screen.Current(app) is PremiumWarningDialogView);

            await f.PremiumAsync();
            // The app is started again after PremiumAsync so the new plan is seen.
            app = await f.StartAppAsync();
            await f.TapMenuAsync(app, typeof(MyCalendarView));
            var calendar = await OnScreenAsync<MyCalendarTimeRecordsViewModel>(app);
            await Until(() => calendar.Items?.Count == 1 && calendar.Items[0].TimeRecords != null && calendar.CanExecute);

            // Sums the worked seconds of every row of the calendar's single item.
            long Worked() => calendar.Items[0].TimeRecords.Sum(r => r.WorkedInSeconds);
            // Queries the whole month: from day 1 up to day 1 plus DaysInMonth days minus one
            // second. For example, February 2024 has 29 days, so the range ends on February 29 at
            // 23:59:59.
            async Task<long> WorkedIn(DateTime month) => (await WorkdaysOnAsync(month, null, DateTime.DaysInMonth(month.Year, month.Month))).Sum(w => w.WorkingDurationInSeconds);
            // The week of today: its seven days from Monday, each with what was worked on it.
            var monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
            // Monday is found by stepping back (DayOfWeek + 6) % 7 days. Sunday, which is 0, steps
            // back 6 days, and Wednesday, which is 3, steps back 2.
            await Tap(calendar.SelectFilterCommand, MyCalendarTimeRecordsViewModel.TypeFilterEnum.week);
            // The heading text uses the d MMM yyyy pattern of the current culture for Monday and
            // for Sunday six days later.
            await Until(() => calendar.FilterDateTXT == monday.ToString("d MMM yyyy") + " - " + monday.AddDays(6).ToString("d MMM yyyy") && calendar.CanExecute);
            // The week view must list seven rows, Monday through Sunday, in that order.
            Assert.Equal(Enumerable.Range(0, 7).Select(d => monday.AddDays(d)), calendar.Items[0].TimeRecords.Select(r => r.Date));
            for (int d = 0; d < 7; d++)
                Assert.Equal((await WorkdaysOnAsync(monday.AddDays(d))).Sum(w => w.WorkingDurationInSeconds), calendar.Items[0].TimeRecords[d].WorkedInSeconds);
            var thisMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            await Tap(calendar.SelectFilterCommand, MyCalendarTimeRecordsViewModel.TypeFilterEnum.month);
            // The month heading is the month's friendly name, a dash and the year.
            await Until(() => calendar.FilterDateTXT == ((EMonths)thisMonth.Month).ToFriendlyString() + " - " + thisMonth.Year && calendar.CanExecute);
            Assert.Equal(await WorkedIn(thisMonth), Worked());
            // A year back, month by month: every month's weeks are listed with what was worked in them.
            for (var month = thisMonth.AddMonths(-1); month >= thisMonth.AddMonths(-12); month = month.AddMonths(-1))
            {
                // Each Prev steps one month back. Most of these months hold no workdays, so their
                // sums must be 0 on both sides.
                await Tap(calendar.PrevNextIntervalCommand, "Prev");
                await Until(() => calendar.FilterDateTXT == ((EMonths)month.Month).ToFriendlyString() + " - " + month.Year && calendar.CanExecute);
                Assert.Equal(await WorkedIn(month), Worked());
            }
        }

        /// <summary>Waits until WorkdayEditView has loaded the workday: its last step shows the projects or the premium note.</summary>
        static Task LoadedAsync(WorkdayEditViewModel edit) => Until(() => (edit.PremiumInfoIsVisible || edit.AddWorkButtonIsVisible) && edit.CanExecute);

        /// <summary>Opens the workday of the day from the list in WorkdayEditView, as the item's edit button does.</summary>
        async Task<WorkdayEditViewModel> EditAsync(App app, WorkdayListViewModel list, DateTime day)
        {
            // Taps the edit button of the single workday that starts on that day.
            await Tap(list.EditCommand, WorkdayOn(list, day));
            var edit = await OnScreenAsync<WorkdayEditViewModel>(app);
            await LoadedAsync(edit);
            return edit;
        }

        /// <summary>Shows the tab of My calendar, as a tap on it does, and returns its view model.</summary>
        async Task<T> TabAsync<T>(App app, int tab) where T : BaseViewModel
        {
            // Depends on the layout MenuView, then a NavigationPage in Detail, then a TabbedPage
            // as its current page. Any other page makes a cast throw. Setting CurrentPage switches
            // the tab just as a tap would.
            await f.Main(() => { var tabs = (TabbedPage)((NavigationPage)((MenuView)app.MainPage).Detail).CurrentPage; tabs.CurrentPage = tabs.Children[tab]; });
            return await OnScreenAsync<T>(app);
        }

        /// <summary>
        /// Adding project work to a workday needs premium. The stored interval and My calendar's
        /// projects tab must both show it.
        /// </summary>
        [Fact]
        public async Task Project_work_of_a_workday_is_premium_and_shows_in_my_calendar()
        {
            await f.NewCompanyAsync();
            // The customer and its Roof project must exist before the pickers load, or the
            // single-item counts below are never reached.
            await f.CustomerWithProjectAsync("Roof");
            await ClockWorkdaysAsync();
            var day = DateTime.Today.AddDays(-3);
            var (app, list) = await WorkdayListAsync();
            var edit = await EditAsync(app, list, day);
            // Without premium the editor shows the premium note and hides the add-work button.
            Assert.True(edit.PremiumInfoIsVisible);
            Assert.False(edit.AddWorkButtonIsVisible);

            await f.PremiumAsync();
            (app, list) = await WorkdayListAsync();
            edit = await EditAsync(app, list, day);
            Assert.True(edit.AddWorkButtonIsVisible);
            await Tap(edit.AddWorkCommand);
            var work = await OnScreenAsync<WorkdayEditProjectsViewModel>(app);
            await Until(() => work.PickerCustomerItemsSource?.Count == 1 && work.CanExecute);
            // Both the index and the item are set, and the project picker only fills after the
            // customer is chosen.
            await f.Main(() => { work.PickerCustomerSelectedIndex = 0; work.PickerCustomerSelectedItem = work.PickerCustomerItemsSource[0]; });
            await Until(() => work.PickerProjectItemsSource?.Count == 1 && work.CanExecute);
            await f.Main(() =>
            {
                // Task index 2 is the one later read back as ETaskType.Travel.
                work.PickerProjectSelectedIndex = 0; work.PickerProjectSelectedItem = work.PickerProjectItemsSource[0]; work.PickerTaskSelectedIndex = 2;
                // 13:00 to 15:00 is two hours, the 7200 seconds checked below.
                work.PickerStartTimeTime = TimeSpan.FromHours(13); work.PickerEndTimeTime = TimeSpan.FromHours(15);
            });
            await Tap(work.SaveCommand);
            await Until(() => Showing(app, edit) && edit.ProjectItems?.Count == 1 && edit.CanExecute);
            // The work interval is stored only once the workday editor itself is saved.
            await Tap(edit.SaveCommand);
            await Until(() => Showing(app, list));
            var workday = Assert.Single(await WorkdaysOnAsync(day));
            // The BL call returns a tuple, and its workIntervals must hold exactly one interval.
            var interval = Assert.Single((await f.Main(() => Get<MyProjectsBL>().GetWorkIntervalsByWorkdayIdAsync(workday.Id))).workIntervals);
            Assert.Equal(7200, interval.DurationInSeconds);
            Assert.Equal(ETaskType.Travel, interval.TaskType);

            // My calendar's projects tab, three days back: the two hours in Roof.
            await f.TapMenuAsync(app, typeof(MyCalendarView));
            await OnScreenAsync<MyCalendarTimeRecordsViewModel>(app);
            var projects = await TabAsync<MyCalendarProjectsViewModel>(app, 1);
            await Until(() => projects.Items?.Count == 1 && projects.CanExecute);
            // Three Prev steps move from today to the day the work was logged, three days back.
            for (int i = 0; i < 3; i++)
            {
                await Tap(projects.PrevNextIntervalCommand, "Prev");
                await Until(() => projects.CanExecute);
            }
            await Until(() => projects.Items[0].Projects?.Count == 1);
            var roof = projects.Items[0].Projects[0];
            // The project line ends with the project name, the task label and the travel task's
            // name.
            Assert.EndsWith("Roof, " + AppResources.MyCalendarProjectsPage_Task + AppResources.ETaskType_Travel, roof.ProjectAndTask);
            Assert.StartsWith("13:00 - 15:00", roof.TimeAndCustomer);
            Assert.EndsWith("Acme", roof.TimeAndCustomer);
        }

        [Fact]
        public async Task My_calendar_shows_the_users_holidays_of_the_month()
        {
            await f.NewCompanyAsync();
            var employee = await f.AddUserAsync(ERole.Employee);
            // The policy gives 22 days a year, makes the signed-in manager its only approver and
            // is assigned only to the employee.
            var policy = new HolidaysPolicy { Name = "Standard", TotalDaysPerYear = 22, MaxMonthValid = 12, MaxDayValid = 31, Approvers = new List<long> { SessionData.LoggedUser.Id } };
            policy.AssignedUsers = new List<long> { employee.Id };
            await f.Main(() => Get<HolidaysBL>().AddPolicyAsync(policy));
            await f.PremiumAsync();
            // After this the employee is the signed-in user, so the request and the calendar
            // belong to them.
            Assert.True(await f.SignInAsync(employee.Email, employee.Password));
            // Two days apart in one month: two ranges of one day each.
            var day = DateTime.Today.AddDays(1);
            // If two days after tomorrow falls in the next month, both dates move two days later
            // so they share a month. For example, from January 29, tomorrow is January 30, and
            // January 30 plus 2 is February 1, so the dates become February 1 and February 3.
            if (day.AddDays(2).Month != day.Month) day = day.AddDays(2);
            var later = day.AddDays(2);
            // Days are sent as text in the yyyyMMddHHmmss form, and the year is taken from the
            // first day.
            await f.Main(() => Get<HolidaysRequestBL>().AddHolidaysRequestAsync(new UpdateHolidaysRequestDTO { RequestedUserId = employee.Id, Year = day.Year, DaysRequested = new List<string> { day.ToString("yyyyMMddHHmmss"), later.ToString("yyyyMMddHHmmss") } }));

            var app = await f.StartAppAsync();
            await f.TapMenuAsync(app, typeof(MyCalendarView));
            await OnScreenAsync<MyCalendarTimeRecordsViewModel>(app);
            var holidays = await TabAsync<MyCalendarHolidaysViewModel>(app, 2);
            await Until(() => holidays.Items?.Count == 1 && holidays.CanExecute);
            await Tap(holidays.SelectFilterCommand, MyCalendarHolidaysViewModel.TypeFilterEnum.month);
            await Until(() => holidays.CanExecute);
            // If the dates moved into next month, one Next step shows that month.
            if (day.Month != DateTime.Today.Month)
            {
                await Tap(holidays.PrevNextIntervalCommand, "Next");
                await Until(() => holidays.CanExecute);
            }
            await Until(() => holidays.Items[0].Holidays?.Count == 2);
            var requested = holidays.Items[0].Holidays[0];
            // The request was never answered, so it stays in the Request status.
            Assert.Equal(EHolidaysRequestStatus.Request, requested.HolidayRequestStatus);
            // Each of the two entries must hold exactly one date.
            Assert.Equal(day, Assert.Single(requested.Dates));
            Assert.DoesNotContain(" - ", requested.HolidayType);
            Assert.Equal(later, Assert.Single(holidays.Items[0].Holidays[1].Dates));
        }

        /// <summary>The signed-in employee opens the workday in WorkdayEditView from the list, moves its end and saves it with a note.</summary>
        async Task RequestChangeAsync(App app, WorkdayListViewModel list, DateTime day, TimeSpan end)
        {
            // Opening the editor and saving with a note follows the same path as the employee's
            // edit button.
            var edit = await EditAsync(app, list, day);
            await f.Main(() => { edit.PickerEndTimeTime = end; edit.EditorNoteToApproversText = "I left later"; });
            await Tap(edit.SaveCommand);
            // Waiting for the list to be idle keeps the next request from starting while this save
            // runs.
            await Until(() => Showing(app, list) && list.CanExecute);
        }

        /// <summary>
        /// An employee's edits are stored as requests and leave the workday unchanged. The manager
        /// then approves one and rejects the other.
        /// </summary>
        [Fact]
        public async Task Employee_changes_become_requests_that_the_manager_approves_or_rejects()
        {
            // NewCompanyAsync returns the manager, who is needed later to sign in again.
            var manager = await f.NewCompanyAsync();
            var employee = await f.AddUserAsync(ERole.Employee);
            // The employee signs in before clocking, so the seeded workdays are theirs.
            Assert.True(await f.SignInAsync(employee.Email, employee.Password));
            await ClockWorkdaysAsync();
            var (app, list) = await WorkdayListAsync();
            DateTime approved = DateTime.Today.AddDays(-3), rejected = DateTime.Today.AddDays(-2);
            await RequestChangeAsync(app, list, approved, TimeSpan.FromHours(18));
            // The employee's save shows its own success message, distinct from a direct save.
            Assert.True(Told(AppResources.WorkdayEditPage_SavedSuccesfullyEmployee));
            await RequestChangeAsync(app, list, rejected, TimeSpan.FromHours(19));
            // The workday still ends at 17:00, because the change of end time is only a request.
            Assert.Equal(approved.AddHours(17), Assert.Single(await WorkdaysOnAsync(approved)).EndLocalDate);

            Assert.True(await f.SignInAsync(manager.Email, manager.Password));
            app = await f.StartAppAsync();
            await f.TapMenuAsync(app, typeof(ProceduresView));
            var procedures = await OnScreenAsync<ProceduresViewModel>(app);
            // Waits until the approved-workdays option appears, then selects it to open the
            // request list.
            await Until(() => procedures.Items?.Any(i => i.ProceduresOption == EProceduresOption.ApprovedWorkdays) == true);
            await f.Main(() => procedures.SelectedItem = procedures.Items.First(i => i.ProceduresOption == EProceduresOption.ApprovedWorkdays));
            var requests = await OnScreenAsync<WorkdaysPendingRequestListViewModel>(app);
            // The first request is approved with the toolbar's accept, the other rejected with its cancel.
            foreach (var (pending, answer) in new[] { (2, "toolbar_accept"), (1, "toolbar_cancel") })
            {
                // Two requests are pending before the first answer and one before the second.
                await Until(() => requests.WorkdaysPendingRequestListItemsSource?.Count == pending && requests.CanExecute);
                // The request with the lowest id is opened first, so the accept goes to the
                // approved day's request, as the final checks require.
                await Tap(requests.TapCommand, requests.WorkdaysPendingRequestListItemsSource.OrderBy(r => r.id).First());
                await OnScreenAsync<WorkdayPendingRequestViewModel>(app);
                var page = (WorkdayPendingRequestView)await ScreenOf(app);
                await Until(() => ((WorkdayPendingRequestViewModel)page.BindingContext).CanExecute);
                // The toolbar item is found by its icon file name, and Single fails if none or
                // several use it.
                await f.Main(() => page.ToolbarItems.Single(t => ((FileImageSource)t.IconImageSource).File == answer).Command.Execute(null));
                await Until(() => Showing(app, requests));
            }
            await Until(() => requests.StackNoWorkdaysPendingRequestIsVisible && requests.CanExecute);
            // The employee's id is passed because the manager is signed in now. The approved
            // workday ends at 18:00 and the rejected one stays at 17:00.
            Assert.Equal(approved.AddHours(18), Assert.Single(await WorkdaysOnAsync(approved, employee.Id)).EndLocalDate);
            Assert.Equal(rejected.AddHours(17), Assert.Single(await WorkdaysOnAsync(rejected, employee.Id)).EndLocalDate);
        }

        /// <summary>
        /// Starts the app, opens the workday list and waits until it shows at least one group and
        /// is idle. Callers that changed the user or plan call it again to get a fresh app and
        /// list.
        /// </summary>
        async Task<(App App, WorkdayListViewModel List)> WorkdayListAsync()
        {
            var app = await f.StartAppAsync();
            await f.TapMenuAsync(app, typeof(WorkdayListView));
            var list = await OnScreenAsync<WorkdayListViewModel>(app);
            await Until(() => list.Workdays?.Count > 0 && list.CanExecute);
            return (app, list);
        }

        /// <summary>
        /// Returns the workdays that start between day and day plus days minus one second, so
        /// days=1 covers 00:00 to 23:59:59. With no userId the signed-in user is read inside
        /// f.Main.
        /// </summary>
        Task<List<TimeRecordWorkDay>> WorkdaysOnAsync(DateTime day, long? userId = null, int days = 1) =>
            f.Main(() => Records.GetTimeRecordWorkDayByUserStartDateBetweenAsync(userId ?? SessionData.LoggedUser.Id, day, day.AddDays(days).AddSeconds(-1)));

        [Fact]
        public async Task Manager_lists_adds_with_a_pause_edits_and_filters_workdays()
        {
            await f.NewCompanyAsync();
            await ClockWorkdaysAsync();
            var (app, list) = await WorkdayListAsync();
            // Three groups are listed, one for each of the three seeded workdays.
            Assert.Equal(3, list.Workdays.Count);

            // Add yesterday's workday with a pause.
            var yesterday = DateTime.Today.AddDays(-1);
            await Tap(list.AddCommand);
            var edit = await OnScreenAsync<WorkdayEditViewModel>(app);
            await LoadedAsync(edit);
            // Yesterday from 8:00 to 16:00, on a date that has no workday yet.
            await f.Main(() => { edit.PickerStartDateDate = yesterday; edit.PickerStartTimeTime = TimeSpan.FromHours(8); edit.PickerEndTimeTime = TimeSpan.FromHours(16); });
            await Tap(edit.AddPauseCommand);
            var pause = await OnScreenAsync<WorkdayEditPausesViewModel>(app);
            await Until(() => pause.PickerPauseReasonItems != null && pause.CanExecute);
            // The pause runs 10:00 to 10:15, the 900 seconds checked below, and reason index 2 is
            // stored as EPauseReason.Doctor.
            await f.Main(() => { pause.PickerStartTimeTime = TimeSpan.FromHours(10); pause.PickerEndDateDate = yesterday; pause.PickerEndTimeTime = new TimeSpan(10, 15, 0); pause.PickerPauseReasonSelectedIndex = 2; });
            await Tap(pause.SaveCommand);
            // Saving the pause returns to the same editor, now with one pause listed.
            await Until(() => Showing(app, edit) && edit.PauseItems?.Count == 1 && edit.CanExecute);
            await Tap(edit.SaveCommand);
            // Saving the new workday brings the list's count to four.
            await Until(() => Showing(app, list) && list.Workdays.Count == 4 && list.CanExecute);
            var added = Assert.Single(await WorkdaysOnAsync(yesterday));
            Assert.Equal(yesterday.AddHours(16), added.EndLocalDate);
            Assert.Equal(15 * 60, added.PauseDurationInSeconds);
            var records = await f.Main(() => Records.GetTimeRecordByUserAsync(SessionData.LoggedUser.Id, yesterday, yesterday.AddDays(1)));
            Assert.Equal(EPauseReason.Doctor, records.Single(r => r.Type == ETimeRecordType.PauseWorkday).PauseReason);

            // Edit the workday of three days ago: it ends an hour later.
            edit = await EditAsync(app, list, DateTime.Today.AddDays(-3));
            // The end moves from 17:00 to 18:00, checked after saving.
            await f.Main(() => edit.PickerEndTimeTime = TimeSpan.FromHours(18));
            // A pause whose other reason is described keeps its description.
            await Tap(edit.AddPauseCommand);
            pause = await OnScreenAsync<WorkdayEditPausesViewModel>(app);
            await Until(() => pause.PickerPauseReasonItems != null && pause.CanExecute);
            // Reason index 4 is saved together with the description Bank, which must end up in
            // PauseExtraInformation.
            await f.Main(() => { pause.PickerStartTimeTime = TimeSpan.FromHours(15); pause.PickerEndDateDate = DateTime.Today.AddDays(-3); pause.PickerEndTimeTime = TimeSpan.FromHours(16); pause.PickerPauseReasonSelectedIndex = 4; pause.EntryDescriptionText = "Bank"; });
            await Tap(pause.SaveCommand);
            await Until(() => Showing(app, edit) && edit.CanExecute);
            await Tap(edit.SaveCommand);
            await Until(() => Showing(app, list) && list.CanExecute);
            Assert.Equal(DateTime.Today.AddDays(-3).AddHours(18), Assert.Single(await WorkdaysOnAsync(DateTime.Today.AddDays(-3))).EndLocalDate);
            // The query covers only the day three days back, from midnight to the next midnight.
            records = await f.Main(() => Records.GetTimeRecordByUserAsync(SessionData.LoggedUser.Id, DateTime.Today.AddDays(-3), DateTime.Today.AddDays(-2)));
            Assert.Contains(records, r => r.Type == ETimeRecordType.PauseWorkday && r.PauseExtraInformation == "Bank");

            // Filter: the manager's workdays of today.
            await Tap(list.FilterCommand);
            var filter = await OnScreenAsync<FilterWorkdaysViewModel>(app);
            await Until(() => filter.Users?.Count > 1 && filter.CanExecute);
            // The filter waits for more than one user and then chooses the entry at index 1.
            await f.Main(() => filter.SelectedIndexUsers = 1);
            await Tap(filter.SaveFilterCommand);
            // After filtering, only today's workday remains in the list.
            await Until(() => Showing(app, list) && list.Workdays.Count == 1 && list.CanExecute);
            Assert.Equal(DateTime.Today, Assert.Single(list.Workdays[0]).StartLocalDate.Date);
        }
    }
}
