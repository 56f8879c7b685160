using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using RalleLia.BL;
using RalleLia.Helpers;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.ViewModels;
using RalleLia.Views;
using Stubs.Platform;
using Xamarin.Forms;
using Xunit;

namespace RalleLia.Tests
{
    [Collection("App")]
    public class WorkdayJobsTests
    {
        readonly AppFixture f;
        public WorkdayJobsTests(AppFixture f) { this.f = f; }

        static TimeRecordsBL Records => Startup.ServiceProvider.GetService<TimeRecordsBL>();

        /// <summary>Clocks the signed-in user's workdays through the app's BL: three and two days ago, each with a lunch pause, and a short one today.</summary>
        Task ClockWorkdaysAsync() => f.Main(async () =>
        {
            var me = SessionData.LoggedUser;
            foreach (var day in new[] { DateTime.Today.AddDays(-3), DateTime.Today.AddDays(-2) })
            {
                Assert.True(await Records.RegisterStartWorkdayAsync(me, day.AddHours(9), null));
                Assert.True(await Records.RegisterPauseWorkdayAsync(me, day.AddHours(12), EPauseReason.Lunch, "", null));
                Assert.True(await Records.RegisterResumeWorkdayAsync(me, day.AddHours(12.5), null));
                Assert.True(await Records.RegisterEndWorkdayAsync(me, day.AddHours(17), null));
            }
            Assert.True(await Records.RegisterStartWorkdayAsync(me, DateTime.Now.AddMinutes(-10), null));
            Assert.True(await Records.RegisterEndWorkdayAsync(me, DateTime.Now.AddMinutes(-5), null));
        });

        /// <summary>Taps the menu item that opens the page type, as the flyout does.</summary>
        async Task OpenMenuAsync(App app, Type target)
        {
            await AppFixture.Until(() => app.MainPage is MenuView);
            await f.Main(() =>
            {
                var menu = (MenuView)app.MainPage;
                ((MenuViewFlyout)menu.Flyout).MenuList.SelectedItem = ((LeftMenuViewModel)menu.BindingContext).MenuItems.First(i => i.TargetType == target);
            });
        }

        /// <summary>The view model of the page of the type once the page is on screen.</summary>
        static async Task<T> ShownAsync<T>(App app) where T : BaseViewModel => (T)(await ShownPageAsync<T>(app)).BindingContext;

        static async Task<Page> ShownPageAsync<T>(App app) where T : BaseViewModel
        {
            Page shown = null;
            await AppFixture.Until(() => (shown = Screen.Current(app))?.BindingContext is T);
            return shown;
        }

        static bool Told(string message)
        {
            lock (Acr.UserDialogs.UserDialogs.Shown) return Acr.UserDialogs.UserDialogs.Shown.Any(line => line.Contains(message));
        }

        [Fact]
        public async Task A_workday_ending_before_its_start_or_a_pause_outside_it_is_refused_with_the_codes_message()
        {
            await f.NewCompanyAsync();
            await ClockWorkdaysAsync();
            var (app, list) = await WorkdayListAsync();
            await f.Main(() => list.AddCommand.Execute(null));
            var edit = await ShownAsync<WorkdayEditViewModel>(app);
            await LoadedAsync(edit);
            var day = DateTime.Today.AddDays(-1);
            await f.Main(() => { edit.PickerStartDateDate = day; edit.PickerStartTimeTime = TimeSpan.FromHours(16); edit.PickerEndTimeTime = TimeSpan.FromHours(8); });
            await f.Main(() => edit.SaveCommand.Execute(null));
            await AppFixture.Until(() => Told(AppResources.WorkdayEditPage_ErrorStartEndDate) && edit.CanExecute);

            await f.Main(() => { edit.PickerStartTimeTime = TimeSpan.FromHours(8); edit.PickerEndTimeTime = TimeSpan.FromHours(16); });
            await f.Main(() => edit.AddPauseCommand.Execute(null));
            var pause = await ShownAsync<WorkdayEditPausesViewModel>(app);
            await AppFixture.Until(() => pause.PickerPauseReasonItems != null && pause.CanExecute);
            await f.Main(() => { pause.PickerStartTimeTime = TimeSpan.FromHours(17); pause.PickerEndDateDate = day; pause.PickerEndTimeTime = TimeSpan.FromHours(18); pause.PickerPauseReasonSelectedIndex = 1; });
            await f.Main(() => pause.SaveCommand.Execute(null));
            await AppFixture.Until(() => Told(AppResources.WorkdayEditPausesPage_ErrorDateOutWorkday) && pause.CanExecute);
            Assert.Same(pause, Screen.Current(app).BindingContext);
            Assert.Empty(await WorkdaysOnAsync(day));
        }

        [Fact]
        public async Task Manager_finds_a_time_record_sees_its_history_and_moves_it()
        {
            await f.NewCompanyAsync();
            DateTime start = DateTime.Now.AddMinutes(-60), paused = DateTime.Now.AddMinutes(-30);
            await f.Main(async () =>
            {
                var me = SessionData.LoggedUser;
                Assert.True(await Records.RegisterStartWorkdayAsync(me, start, null));
                Assert.True(await Records.RegisterPauseWorkdayAsync(me, paused, EPauseReason.Lunch, "", null));
                Assert.True(await Records.RegisterResumeWorkdayAsync(me, DateTime.Now.AddMinutes(-20), null));
            });
            var app = await f.StartAppAsync();
            await OpenMenuAsync(app, typeof(FilterTimeRecordView));
            var filter = await ShownAsync<FilterTimeRecordViewModel>(app);
            await AppFixture.Until(() => filter.PickerUsersItemsSource?.Count > 0 && filter.CanExecute);
            await f.Main(() => { filter.PickerUsersSelectedIndex = 0; filter.SaveFilterCommand.Execute(null); });
            var list = await ShownAsync<TimeRecordListDetailViewModel>(app);
            await AppFixture.Until(() => list.CanExecute);
            await f.Main(() => list.TableTapCommand.Execute(null));
            await AppFixture.Until(() => list.TimeRecordList?.Count == 3 && list.CanExecute);

            await f.Main(() => list.SelectedTimeRecord = list.TimeRecordList.Single(r => r.Type == ETimeRecordType.PauseWorkday));
            var detail = await ShownAsync<TimeRecordDetailViewModel>(app);
            await AppFixture.Until(() => detail.CanExecute);
            await f.Main(() => detail.ViewHistoryCommand.Execute(null));
            var history = await ShownAsync<TimeRecordHistoryInfoViewModel>(app);
            await AppFixture.Until(() => history.HistoryInfoListItemsSource?.Count == 1 && history.CanExecute);
            await f.Main(() => Screen.Current(app).Navigation.PopAsync());

            // The workday is open: the record is moved in TimeRecordEditView.
            await AppFixture.Until(() => Screen.Current(app).BindingContext == detail && detail.CanExecute);
            await f.Main(() => detail.EditCommand.Execute(null));
            var edit = await ShownAsync<TimeRecordEditViewModel>(app);
            await AppFixture.Until(() => edit.CanExecute && edit.PickerTimeTime != default);
            var moved = new TimeSpan(paused.AddMinutes(-5).Hour, paused.AddMinutes(-5).Minute, 0);
            await f.Main(() => { edit.PickerTimeTime = moved; edit.SaveTimeRecordCommand.Execute(null); });
            await AppFixture.Until(() => Screen.Current(app).BindingContext == detail);
            var pause = list.TimeRecordList.Single(r => r.Type == ETimeRecordType.PauseWorkday);
            Assert.Equal(paused.Date + moved, (await f.Main(() => Records.GetByTimeRecordId(pause.Id))).LocalTime);

            // The clocking panel's more-info page sums the open workday: the pause now lasts 15 minutes.
            await OpenMenuAsync(app, typeof(TimeRecordPanelView));
            var panel = await ShownAsync<TimeRecordPanelViewModel>(app);
            await AppFixture.Until(() => panel.PanelMoreInfoIsVisible && panel.CanExecute);
            await f.Main(() => panel.MoreInfoCommand.Execute(null));
            var info = await ShownAsync<TimeRecordMoreInfoViewModel>(app);
            await AppFixture.Until(() => info.RegisteredWorkPausedText != null && info.CanExecute);
            Assert.StartsWith("0h 15m", info.RegisteredWorkPausedText);
            Assert.Equal(EWorkDayStatus.Working.ToFriendlyString(), info.LastStatusText);
        }

        [Fact]
        public async Task Manager_validates_the_time_records_left_switched_on()
        {
            await f.NewCompanyAsync();
            await ClockWorkdaysAsync();
            var app = await f.StartAppAsync();
            await OpenMenuAsync(app, typeof(TimeRecordsValidateView));
            var page = (TimeRecordsValidateView)await ShownPageAsync<TimeRecordsValidateViewModel>(app);
            var validate = (TimeRecordsValidateViewModel)page.BindingContext;
            await AppFixture.Until(() => validate.TimeRecordListItemsSource?.Count == 10 && validate.CanExecute);
            var kept = validate.TimeRecordListItemsSource[0];
            kept.Checked = false;
            await f.Main(() => page.ToolbarItems.Single(t => t.Text == AppResources.TimeRecordsValidate_Validate).Command.Execute(null));
            await AppFixture.Until(() => validate.TimeRecordListItemsSource.Count == 1 && validate.CanExecute);
            Assert.Equal(kept.TimeRecord.Id, validate.TimeRecordListItemsSource[0].TimeRecord.Id);
            var records = await f.Main(() => Records.GetTimeRecordByUserAsync(SessionData.LoggedUser.Id, DateTime.Today.AddDays(-4), DateTime.Now));
            Assert.Equal(9, records.Count(r => r.ValidationDate != null));
        }

        [Fact]
        public async Task A_workday_with_a_validated_record_is_not_deleted_and_one_without_is()
        {
            await f.NewCompanyAsync();
            await ClockWorkdaysAsync();
            var old = DateTime.Today.AddDays(-3);
            var validated = (await f.Main(() => Records.GetTimeRecordByUserAsync(SessionData.LoggedUser.Id, old, old.AddDays(1)))).First();
            Assert.True(await f.Main(() => Records.ValidateTimeRecordAsync(validated.Id)));
            var (app, list) = await WorkdayListAsync();
            await f.Main(() => list.DeleteCommand.Execute(list.Workdays.SelectMany(g => g).Single(w => w.StartLocalDate.Date == old)));
            await AppFixture.Until(() => Told(AppResources.Workdays_CannotDeleteTimeRecordValidated) && list.CanExecute);
            Assert.Single(await WorkdaysOnAsync(old));

            var other = DateTime.Today.AddDays(-2);
            await f.Main(() => list.DeleteCommand.Execute(list.Workdays.SelectMany(g => g).Single(w => w.StartLocalDate.Date == other)));
            await AppFixture.Until(() => list.Workdays.Count == 2 && list.CanExecute);
            Assert.Empty(await WorkdaysOnAsync(other));
        }

        [Fact]
        public async Task My_calendar_is_premium_and_sums_the_time_records_month_by_month()
        {
            await f.NewCompanyAsync();
            await ClockWorkdaysAsync();
            var app = await f.StartAppAsync();
            await OpenMenuAsync(app, typeof(MyCalendarView));
            await AppFixture.Until(() => Screen.Current(app) is PremiumWarningDialogView);

            // Test only: the company's licence in the stand-in API turned premium, as a paid plan leaves it.
            var store = f.Api.Services.GetRequiredService<ApiServer.Store>();
            lock (store) store.Find("licences", SessionData.LoggedUser.CustomerId, "CustomerId")["ProductPlan"] = "CHRONOS_PREMIUM";
            await f.Main(() => SessionData.DownloadLicence());
            app = await f.StartAppAsync();
            await OpenMenuAsync(app, typeof(MyCalendarView));
            var calendar = await ShownAsync<MyCalendarTimeRecordsViewModel>(app);
            await AppFixture.Until(() => calendar.Items?.Count == 1 && calendar.Items[0].TimeRecords != null && calendar.CanExecute);

            long Worked() => calendar.Items[0].TimeRecords.Sum(r => r.WorkedInSeconds);
            async Task<long> WorkedIn(DateTime month) => (await f.Main(() => Records.GetTimeRecordWorkDayByUserStartDateBetweenAsync(SessionData.LoggedUser.Id, month, month.AddMonths(1).AddSeconds(-1)))).Sum(w => w.WorkingDurationInSeconds);
            var thisMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            await f.Main(() => calendar.SelectFilterCommand.Execute(MyCalendarTimeRecordsViewModel.TypeFilterEnum.month));
            await AppFixture.Until(() => calendar.FilterDateTXT == ((EMonths)thisMonth.Month).ToFriendlyString() + " - " + thisMonth.Year && calendar.CanExecute);
            Assert.Equal(await WorkedIn(thisMonth), Worked());
            // A year back, month by month: every month's weeks are listed with what was worked in them.
            for (var month = thisMonth.AddMonths(-1); month >= thisMonth.AddMonths(-12); month = month.AddMonths(-1))
            {
                await f.Main(() => calendar.PrevNextIntervalCommand.Execute("Prev"));
                await AppFixture.Until(() => calendar.FilterDateTXT == ((EMonths)month.Month).ToFriendlyString() + " - " + month.Year && calendar.CanExecute);
                Assert.Equal(await WorkedIn(month), Worked());
            }
            Assert.InRange(await WorkedIn(thisMonth) + await WorkedIn(thisMonth.AddMonths(-1)), 27000 * 2 + 295, 27000 * 2 + 305);
        }

        /// <summary>Test only: the company's licence in the stand-in API turned premium, as a paid plan leaves it.</summary>
        async Task PremiumAsync()
        {
            var store = f.Api.Services.GetRequiredService<ApiServer.Store>();
            lock (store) store.Find("licences", SessionData.LoggedUser.CustomerId, "CustomerId")["ProductPlan"] = "CHRONOS_PREMIUM";
            await f.Main(() => SessionData.DownloadLicence());
        }

        /// <summary>Waits until WorkdayEditView has loaded the workday: its last step shows the projects or the premium note.</summary>
        static Task LoadedAsync(WorkdayEditViewModel edit) => AppFixture.Until(() => (edit.PremiumInfoIsVisible || edit.AddWorkButtonIsVisible) && edit.CanExecute);

        async Task<WorkdayEditViewModel> EditWorkdayAsync(DateTime day)
        {
            var (app, list) = await WorkdayListAsync();
            await f.Main(() => list.EditCommand.Execute(list.Workdays.SelectMany(g => g).Single(w => w.StartLocalDate.Date == day)));
            var edit = await ShownAsync<WorkdayEditViewModel>(app);
            await LoadedAsync(edit);
            return edit;
        }

        [Fact]
        public async Task Project_work_of_a_workday_is_premium_and_shows_in_my_calendar()
        {
            await f.NewCompanyAsync();
            await f.Main(async () =>
            {
                await Startup.ServiceProvider.GetService<MyCustomersBL>().AddAsync("Acme");
                var customer = (await Startup.ServiceProvider.GetService<MyCustomersBL>().GetAllAsync()).Single();
                await Startup.ServiceProvider.GetService<MyProjectsBL>().AddAsync(new RalleLia.Models.AddMyProjectDTO { Name = "Roof", MyCustomerId = customer.Id });
            });
            await ClockWorkdaysAsync();
            var day = DateTime.Today.AddDays(-3);
            var edit = await EditWorkdayAsync(day);
            Assert.True(edit.PremiumInfoIsVisible);
            Assert.False(edit.AddWorkButtonIsVisible);

            await PremiumAsync();
            edit = await EditWorkdayAsync(day);
            Assert.True(edit.AddWorkButtonIsVisible);
            var app = (App)Application.Current;
            await f.Main(() => edit.AddWorkCommand.Execute(null));
            var work = await ShownAsync<WorkdayEditProjectsViewModel>(app);
            await AppFixture.Until(() => work.PickerCustomerItemsSource?.Count == 1 && work.CanExecute);
            await f.Main(() => { work.PickerCustomerSelectedIndex = 0; work.PickerCustomerSelectedItem = work.PickerCustomerItemsSource[0]; });
            await AppFixture.Until(() => work.PickerProjectItemsSource?.Count == 1 && work.CanExecute);
            await f.Main(() =>
            {
                work.PickerProjectSelectedIndex = 0; work.PickerProjectSelectedItem = work.PickerProjectItemsSource[0]; work.PickerTaskSelectedIndex = 0;
                work.PickerStartTimeTime = TimeSpan.FromHours(13); work.PickerEndTimeTime = TimeSpan.FromHours(15);
            });
            await f.Main(() => work.SaveCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app).BindingContext == edit && edit.ProjectItems?.Count == 1 && edit.CanExecute);
            await f.Main(() => edit.SaveCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app).BindingContext is WorkdayListViewModel);
            var workday = Assert.Single(await WorkdaysOnAsync(day));
            var interval = Assert.Single((await f.Main(() => Startup.ServiceProvider.GetService<MyProjectsBL>().GetWorkIntervalsByWorkdayIdAsync(workday.Id))).workIntervals);
            Assert.Equal(7200, interval.DurationInSeconds);

            // My calendar's projects tab, three days back: the two hours in Roof.
            await OpenMenuAsync(app, typeof(MyCalendarView));
            await ShownAsync<MyCalendarTimeRecordsViewModel>(app);
            await f.Main(() => { var tabs = (TabbedPage)((NavigationPage)((MenuView)app.MainPage).Detail).CurrentPage; tabs.CurrentPage = tabs.Children[1]; });
            var projects = await ShownAsync<MyCalendarProjectsViewModel>(app);
            await AppFixture.Until(() => projects.Items?.Count == 1 && projects.CanExecute);
            for (int i = 0; i < 3; i++)
            {
                await f.Main(() => projects.PrevNextIntervalCommand.Execute("Prev"));
                await AppFixture.Until(() => projects.CanExecute);
            }
            await AppFixture.Until(() => projects.Items[0].Projects?.Count == 1);
            Assert.Contains("Roof", projects.Items[0].Projects[0].ProjectAndTask);
        }

        /// <summary>The signed-in employee opens the workday in WorkdayEditView from the list, moves its end and saves it with a note.</summary>
        async Task RequestChangeAsync(App app, WorkdayListViewModel list, DateTime day, TimeSpan end)
        {
            var workday = list.Workdays.SelectMany(g => g).Single(w => w.StartLocalDate.Date == day);
            await f.Main(() => list.EditCommand.Execute(workday));
            var edit = await ShownAsync<WorkdayEditViewModel>(app);
            await LoadedAsync(edit);
            await f.Main(() => { edit.PickerEndTimeTime = end; edit.EditorNoteToApproversText = "I left later"; });
            await f.Main(() => edit.SaveCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app).BindingContext == list && list.CanExecute);
        }

        [Fact]
        public async Task Employee_changes_become_requests_that_the_manager_approves_or_rejects()
        {
            var manager = await f.NewCompanyAsync();
            var employee = await f.AddUserAsync(ERole.Employee);
            Assert.True(await f.SignInAsync(employee.Email, employee.Password));
            await ClockWorkdaysAsync();
            var (app, list) = await WorkdayListAsync();
            DateTime approved = DateTime.Today.AddDays(-3), rejected = DateTime.Today.AddDays(-2);
            await RequestChangeAsync(app, list, approved, TimeSpan.FromHours(18));
            Assert.True(Told(AppResources.WorkdayEditPage_SavedSuccesfullyEmployee));
            await RequestChangeAsync(app, list, rejected, TimeSpan.FromHours(19));
            Assert.Equal(approved.AddHours(17), Assert.Single(await WorkdaysOnAsync(approved)).EndLocalDate);

            Assert.True(await f.SignInAsync(manager.Email, manager.Password));
            app = await f.StartAppAsync();
            await OpenMenuAsync(app, typeof(ProceduresView));
            var procedures = await ShownAsync<ProceduresViewModel>(app);
            await AppFixture.Until(() => procedures.Items?.Any(i => i.ProceduresOption == EProceduresOption.ApprovedWorkdays) == true);
            await f.Main(() => procedures.SelectedItem = procedures.Items.First(i => i.ProceduresOption == EProceduresOption.ApprovedWorkdays));
            var requests = await ShownAsync<WorkdaysPendingRequestListViewModel>(app);
            // The first request is approved with the toolbar's accept, the other rejected with its cancel.
            foreach (var (pending, answer) in new[] { (2, "toolbar_accept"), (1, "toolbar_cancel") })
            {
                await AppFixture.Until(() => requests.WorkdaysPendingRequestListItemsSource?.Count == pending && requests.CanExecute);
                await f.Main(() => requests.TapCommand.Execute(requests.WorkdaysPendingRequestListItemsSource.OrderBy(r => r.id).First()));
                var page = (WorkdayPendingRequestView)await ShownPageAsync<WorkdayPendingRequestViewModel>(app);
                await AppFixture.Until(() => ((WorkdayPendingRequestViewModel)page.BindingContext).CanExecute);
                await f.Main(() => page.ToolbarItems.Single(t => ((FileImageSource)t.IconImageSource).File == answer).Command.Execute(null));
                await AppFixture.Until(() => Screen.Current(app).BindingContext == requests);
            }
            await AppFixture.Until(() => requests.StackNoWorkdaysPendingRequestIsVisible && requests.CanExecute);
            Assert.Equal(approved.AddHours(18), Assert.Single(await WorkdaysOnAsync(approved, employee.Id)).EndLocalDate);
            Assert.Equal(rejected.AddHours(17), Assert.Single(await WorkdaysOnAsync(rejected, employee.Id)).EndLocalDate);
        }

        async Task<(App App, WorkdayListViewModel List)> WorkdayListAsync()
        {
            var app = await f.StartAppAsync();
            await OpenMenuAsync(app, typeof(WorkdayListView));
            var list = await ShownAsync<WorkdayListViewModel>(app);
            await AppFixture.Until(() => list.Workdays?.Count > 0 && list.CanExecute);
            return (app, list);
        }

        Task<System.Collections.Generic.List<RalleLia.Models.TimeRecordWorkDay>> WorkdaysOnAsync(DateTime day, long? userId = null) =>
            f.Main(() => Records.GetTimeRecordWorkDayByUserStartDateBetweenAsync(userId ?? SessionData.LoggedUser.Id, day, day.AddDays(1)));

        [Fact]
        public async Task Manager_lists_adds_with_a_pause_edits_and_filters_workdays()
        {
            await f.NewCompanyAsync();
            await ClockWorkdaysAsync();
            var (app, list) = await WorkdayListAsync();
            Assert.Equal(3, list.Workdays.Count);

            // Add yesterday's workday with a pause.
            var yesterday = DateTime.Today.AddDays(-1);
            await f.Main(() => list.AddCommand.Execute(null));
            var edit = await ShownAsync<WorkdayEditViewModel>(app);
            await LoadedAsync(edit);
            await f.Main(() => { edit.PickerStartDateDate = yesterday; edit.PickerStartTimeTime = TimeSpan.FromHours(8); edit.PickerEndTimeTime = TimeSpan.FromHours(16); });
            await f.Main(() => edit.AddPauseCommand.Execute(null));
            var pause = await ShownAsync<WorkdayEditPausesViewModel>(app);
            await AppFixture.Until(() => pause.PickerPauseReasonItems != null && pause.CanExecute);
            await f.Main(() => { pause.PickerStartTimeTime = TimeSpan.FromHours(10); pause.PickerEndDateDate = yesterday; pause.PickerEndTimeTime = new TimeSpan(10, 15, 0); pause.PickerPauseReasonSelectedIndex = 0; });
            await f.Main(() => pause.SaveCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app).BindingContext == edit && edit.PauseItems?.Count == 1 && edit.CanExecute);
            await f.Main(() => edit.SaveCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app).BindingContext == list && list.Workdays.Count == 4 && list.CanExecute);
            var added = Assert.Single(await WorkdaysOnAsync(yesterday));
            Assert.Equal(yesterday.AddHours(16), added.EndLocalDate);
            Assert.Equal(15 * 60, added.PauseDurationInSeconds);

            // Edit the workday of three days ago: it ends an hour later.
            var first = list.Workdays.SelectMany(g => g).OrderBy(w => w.StartLocalDate).First();
            await f.Main(() => list.EditCommand.Execute(first));
            edit = await ShownAsync<WorkdayEditViewModel>(app);
            await LoadedAsync(edit);
            await f.Main(() => edit.PickerEndTimeTime = TimeSpan.FromHours(18));
            await f.Main(() => edit.SaveCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app).BindingContext == list && list.CanExecute);
            Assert.Equal(DateTime.Today.AddDays(-3).AddHours(18), Assert.Single(await WorkdaysOnAsync(DateTime.Today.AddDays(-3))).EndLocalDate);

            // Filter: the manager's workdays of today.
            await f.Main(() => list.FilterCommand.Execute(null));
            var filter = await ShownAsync<FilterWorkdaysViewModel>(app);
            await AppFixture.Until(() => filter.Users?.Count > 1 && filter.CanExecute);
            await f.Main(() => filter.SelectedIndexUsers = 1);
            await f.Main(() => filter.SaveFilterCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app).BindingContext == list && list.Workdays.Count == 1 && list.CanExecute);
            Assert.Equal(DateTime.Today, Assert.Single(list.Workdays[0]).StartLocalDate.Date);
        }
    }
}
