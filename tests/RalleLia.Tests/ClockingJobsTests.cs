using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Acr.UserDialogs;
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

using static RalleLia.Tests.AppFixture;

namespace RalleLia.Tests
{
    [Collection("App")]
    public class ClockingJobsTests
    {
        /// <summary>
        /// The shared fixture. It holds one running API and the app's session, so what one test
        /// signs in or switches on is still there when the next test starts.
        /// </summary>
        readonly AppFixture f;
        public ClockingJobsTests(AppFixture f) { this.f = f; }

        /// <summary>A new employee signed in, on the panel the app shows; with location and photo asked for as the manager's employee page sets them.</summary>
        async Task<(App App, TimeRecordPanelViewModel Panel)> EmployeePanelAsync(bool locationAndPhoto = false, bool newCompany = true)
        {
            // When newCompany is false, the caller must already have a manager signed in, because
            // AddUserAsync adds the employee to the signed-in manager's company.
            if (newCompany) await f.NewCompanyAsync();
            var employee = await f.AddUserAsync(ERole.Employee);
            // Only the manager can update the employee, and AddUserAsync has signed the manager
            // back in. The name and e-mail are the ones AddUserAsync gave the user, so only the
            // flags for location and photo change.
            if (locationAndPhoto)
                await f.Main(async () => Assert.True(await Startup.ServiceProvider.GetService<ProvisioningBL>().UpdateUserAsync(employee.Id, ERole.Employee, "User Employee", employee.Email,
                    Helpers.DateTimeHelper.DateUtils.GetTimeZoneId(), LanguageUtils.Detect(), true, "", true, null)));
            // The switch to the employee comes last, after every step that needs the manager, so
            // the app starts with the employee's session.
            Assert.True(await f.SignInAsync(employee.Email, employee.Password));
            return await PanelAsync();
        }

        /// <summary>
        /// Starts a fresh app on the current session. It returns once the panel shows a status and
        /// accepts commands, so the first tap in a test does not race the panel's loading.
        /// </summary>
        async Task<(App App, TimeRecordPanelViewModel Panel)> PanelAsync()
        {
            var app = await f.StartAppAsync();
            var panel = (TimeRecordPanelViewModel)(await f.ShownAsync<TimeRecordPanelView>(app)).BindingContext;
            await AppFixture.Until(() => panel.LabelLastStatusText != null && panel.CanExecute);
            return (app, panel);
        }

        /// <summary>
        /// The records of the signed-in user, from yesterday's midnight to a minute past now. The
        /// window holds every record made during a test, even one that runs over midnight.
        /// </summary>
        Task<List<RalleLia.Models.TimeRecordExtended>> RecordsAsync() =>
            f.Main(() => Startup.ServiceProvider.GetService<TimeRecordsBL>().GetTimeRecordByUserAsync(SessionData.LoggedUser.Id, DateTime.Today.AddDays(-1), DateTime.Now.AddMinutes(1)));

        [Fact]
        public async Task Employee_clocks_in_pauses_resumes_and_clocks_out()
        {
            var (app, panel) = await EmployeePanelAsync();
            // Each tap below is followed by a wait for the buttons of the next state and for
            // CanExecute to be true again. The next command is therefore never sent while the
            // panel is still handling the previous one.
            await f.Main(() => panel.StartWorkdayCommand.Execute(null));
            await AppFixture.Until(() => panel.PauseWorkdayIsVisible && panel.LabelTimeInStatusIsVisible && panel.CanExecute);
            Assert.Equal(EWorkDayStatus.Working.ToFriendlyString(), panel.LabelLastStatusText);
            Assert.False(string.IsNullOrEmpty(panel.LabelTimeInStatusText));

            await f.Main(() => panel.PauseWorkdayCommand.Execute(null));
            await AppFixture.Until(() => panel.PauseLayoutIsVisible && panel.CanExecute);
            // Choosing a pause reason is what records the pause. The tap on pause only opens the
            // layout that lists the reasons.
            await f.Main(() => panel.PauseReasonCommand.Execute(EPauseReason.Lunch));
            await AppFixture.Until(() => panel.ResumeWorkdayIsVisible && panel.MainLayoutIsVisible && panel.CanExecute);
            Assert.Equal(EWorkDayStatus.Paused.ToFriendlyString(), panel.LabelLastStatusText);

            await f.Main(() => panel.ResumeWorkdayCommand.Execute(null));
            await AppFixture.Until(() => panel.EndWorkdayIsVisible && panel.CanExecute);
            await f.Main(() => panel.EndWorkdayCommand.Execute(null));
            await AppFixture.Until(() => panel.StartWorkdayIsVisible && !panel.LabelTimeInStatusIsVisible && panel.CanExecute);

            var records = await RecordsAsync();
            // Ordering by Id gives the order in which the API stored the records: start, pause,
            // resume and end.
            Assert.Equal(new[] { ETimeRecordType.StartWorkday, ETimeRecordType.PauseWorkday, ETimeRecordType.ResumeWorkday, ETimeRecordType.EndWorkday }, records.OrderBy(r => r.Id).Select(r => r.Type));
            Assert.Equal(EPauseReason.Lunch, records.Single(r => r.Type == ETimeRecordType.PauseWorkday).PauseReason);
        }

        [Fact]
        public async Task With_the_network_down_clocking_in_shows_the_no_connection_page()
        {
            var (app, panel) = await EmployeePanelAsync();
            // The test sets RALLELIA_NETWORK to none before the tap and expects the no-connection
            // page. The finally clears the variable even if the wait times out, so later tests in
            // the shared collection have the network.
            Environment.SetEnvironmentVariable("RALLELIA_NETWORK", "none");
            try
            {
                await f.Main(() => panel.StartWorkdayCommand.Execute(null));
                await AppFixture.Until(() => Screen.Current(app) is NoConnectionView);
            }
            finally { Environment.SetEnvironmentVariable("RALLELIA_NETWORK", null); }
            // No record was stored, so the failed tap left nothing half-saved in the API.
            Assert.Empty(await RecordsAsync());
        }

        [Fact]
        public async Task Location_and_photo_go_with_the_time_record_where_the_user_settings_ask()
        {
            var (app, panel) = await EmployeePanelAsync(locationAndPhoto: true);
            await f.Main(() => panel.StartWorkdayCommand.Execute(null));
            // With location and photo switched on, clocking in first goes through the camera page.
            // The panel only shows the working state after that page closes.
            await AppFixture.Until(() => Screen.Current(app) is CameraCaptureView);
            await AppFixture.Until(() => panel.PauseWorkdayIsVisible && Screen.Current(app) is TimeRecordPanelView && panel.CanExecute);
            var start = (await RecordsAsync()).Single();
            Assert.Equal(ELocationSource.GPS, start.GeoInformation.Source);
            Assert.Equal(40.4168, start.GeoInformation.Latitude);
            Assert.False(string.IsNullOrEmpty(start.PhotoURL));
        }

        /// <summary>The manager turns PIN mode on from the menu. Tests that use it leave it in a finally, so the next test starts out of it.</summary>
        async Task PinModeAsync(App app)
        {
            // The menu item for the PIN carousel is only in the manager's menu, so a manager must
            // be signed in and the app's menu must be up.
            await f.TapMenuAsync(app, typeof(PinPageCarouselView));
            var carousel = (PinPageCarouselViewModel)(await f.ShownAsync<PinPageCarouselView>(app)).BindingContext;
            await f.Main(() => carousel.ActivateModePinCommand.Execute(null));
            Assert.True(SessionData.InPinMode);
        }

        /// <summary>
        /// Sets the flag directly rather than unlocking through the UI, so a failed test still
        /// leaves the next one out of PIN mode.
        /// </summary>
        Task LeavePinMode() => f.Main(() => SessionData.InPinMode = false);

        async Task EnterPinAsync(App app, string pin)
        {
            // Waiting for PinView also waits for any earlier page to go back to the keypad, so
            // callers can enter PINs one after another.
            var vm = (PinViewModel)(await f.ShownAsync<PinView>(app)).BindingContext;
            // Each digit is tapped as its own one-character string, then OK, all in one
            // main-thread call. For example, "246810" makes six NumberCommand calls and one
            // OkCommand call.
            await f.Main(() => { foreach (var digit in pin) vm.NumberCommand.Execute(digit.ToString()); vm.OkCommand.Execute(null); });
        }

        [Fact]
        public async Task Pin_mode_clocks_employees_by_pin_and_the_manager_leaves_it()
        {
            var manager = await f.NewCompanyAsync();
            // The PIN given here is what EnterPinAsync types below. It identifies the employee on
            // the shared device.
            var employee = await f.AddUserAsync(ERole.Employee, "246810");
            var app = await f.StartAppAsync();
            await f.ShownAsync<ManagerDashboardView>(app);
            await PinModeAsync(app);
            try
            {
                await EnterPinAsync(app, "246810");
                // A correct PIN opens the clock-in page for that employee. The header shows the
                // name that AddUserAsync gave the user.
                var clock = (PinClockInViewModel)(await f.ShownAsync<PinClockInView>(app)).BindingContext;
                await AppFixture.Until(() => clock.BtnStartWorkdayIsVisible && clock.CanExecute);
                Assert.Equal("User Employee", clock.HeaderTitleText);
                await f.Main(() => clock.StartWorkdayCommand.Execute(null));

                await EnterPinAsync(app, "246810");
                // The view model is read again from the page on screen rather than reused, since
                // each PIN entry opens the clock-in page anew.
                clock = (PinClockInViewModel)(await f.ShownAsync<PinClockInView>(app)).BindingContext;
                await AppFixture.Until(() => clock.BtnPauseWorkdayIsVisible && clock.LabelTimeInStatusIsVisible && clock.CanExecute);
                await f.Main(() => clock.PauseWorkdayCommand.Execute(null));
                // In PIN mode, pausing goes through a separate page of pause options instead of
                // the panel's inline layout.
                var pause = (PauseOptionsViewModel)(await f.ShownAsync<PauseOptionsView>(app)).BindingContext;
                await f.Main(() => pause.PauseReasonCommand.Execute(EPauseReason.Doctor));

                await EnterPinAsync(app, "246810");
                clock = (PinClockInViewModel)(await f.ShownAsync<PinClockInView>(app)).BindingContext;
                await AppFixture.Until(() => clock.BtnResumeWorkdayIsVisible && clock.CanExecute);
                Assert.Equal(EWorkDayStatus.Paused.ToFriendlyString(), clock.LabelLastStatusText);
                // Return leaves without a step, so no resume is stored and the keypad comes back.
                await f.Main(() => clock.ReturnCommand.Execute(null));

                var pinView = (PinViewModel)(await f.ShownAsync<PinView>(app)).BindingContext;
                await f.Main(() => pinView.EndPinModeCommand.Execute(null));
                var unlock = (PinUnlockPinModeViewModel)(await f.ShownAsync<PinUnlockPinModeView>(app)).BindingContext;
                // The unlock page fills in the manager's e-mail itself. The test waits for that
                // before typing the password and logging in.
                await AppFixture.Until(() => unlock.EntryEmailText == manager.Email);
                await f.Main(() => { unlock.EntryPasswordText = manager.Password; unlock.LoginCommand.Execute(null); });
                await f.ShownAsync<ManagerDashboardView>(app);
                Assert.False(SessionData.InPinMode);

                // The employee's records, not the manager's: the session now belongs to the
                // manager, so RecordsAsync would read the wrong user.
                var records = await f.Main(() => Startup.ServiceProvider.GetService<TimeRecordsBL>().GetTimeRecordByUserAsync(employee.Id, DateTime.Today.AddDays(-1), DateTime.Now.AddMinutes(1)));
                // Only start and pause are stored, because the third visit ended with Return.
                Assert.Equal(new[] { ETimeRecordType.StartWorkday, ETimeRecordType.PauseWorkday }, records.OrderBy(r => r.Id).Select(r => r.Type));
                Assert.Equal(EPauseReason.Doctor, records.Single(r => r.Type == ETimeRecordType.PauseWorkday).PauseReason);
            }
            finally { await LeavePinMode(); }
        }

        /// <summary>The back office proposes the workday's records to the user, as the stand-in API's route does.</summary>
        void ProposeAssisted(long userId, params (DateTime Local, EOperationToExecute Operation)[] records)
        {
            // Writes the proposal the same way the API route would, under the lock on the store
            // that the fixture's PremiumAsync also takes.
            var store = f.Api.Services.GetRequiredService<ApiServer.Store>();
            // LocalTime is written without an offset, as a local wall-clock time, and the
            // operation as its integer value. Only a pause carries a reason, always Lunch; for
            // other steps the reason is null.
            var list = new JsonArray(records.Select(r => new JsonObject
            { ["LocalTime"] = r.Local.ToString("yyyy-MM-ddTHH:mm:ss"), ["OperationToExecute"] = (int)r.Operation, ["PauseReason"] = r.Operation == EOperationToExecute.PauseWorkday ? (int)EPauseReason.Lunch : null }).ToArray());
            lock (store) ApiServer.TimeRecordRoutes.ProposeAssisted(store, new JsonObject { ["UserId"] = userId, ["Records"] = list });
        }

        [Fact]
        public async Task Assisted_time_records_are_confirmed_with_their_own_or_a_changed_date()
        {
            await f.NewCompanyAsync();
            var employee = await f.AddUserAsync(ERole.Employee, "975311");
            // Yesterday's midnight. The proposed times below are 08:00 and 16:00 of that day.
            var day = DateTime.Today.AddDays(-1);
            ProposeAssisted(employee.Id, (day.AddHours(8), EOperationToExecute.StartWorkday), (day.AddHours(16), EOperationToExecute.EndWorkday));
            var app = await f.StartAppAsync();
            await f.ShownAsync<ManagerDashboardView>(app);
            await PinModeAsync(app);
            try
            {
                // For an employee with pending assisted records, the PIN opens the confirmation
                // page instead of the clock-in page.
                await EnterPinAsync(app, "975311");

                var confirm = (AssistedTimeRecordConfirmationViewModel)(await f.ShownAsync<AssistedTimeRecordConfirmationView>(app)).BindingContext;
                await AppFixture.Until(() => confirm.StackButtonsIsVisible && confirm.CanExecute && confirm.HeaderTitle == "User Employee");
                // The times are compared in the current culture's short time format ("t"), the way
                // the page formats them.
                Assert.Equal(day.AddHours(8).ToString("t"), confirm.LblTimeText);
                Assert.True(confirm.BtnDidntWorkIsVisible);
                // OK accepts 08:00 as proposed. The page then moves on to the next record, 16:00.
                await f.Main(() => confirm.OkCommand.Execute(null));
                await AppFixture.Until(() => confirm.LblTimeText == day.AddHours(16).ToString("t") && confirm.CanExecute);

                // Change opens a date-time picker. The test sets its TimePicker to 17:30 and
                // clicks its OK button directly, since the dialog binds no command.
                await f.Main(() => confirm.ChangeCommand.Execute(null));
                var dialog = await f.ShownAsync<RalleLia.Components.DateTimePickerDialog>(app);
                await f.Main(() =>
                {
                    Descendants(dialog).OfType<TimePicker>().Single().Time = new TimeSpan(17, 30, 0);
                    Descendants(dialog).OfType<RalleLia.Components.ChronosButtonOk>().Single().SendClicked();
                });
                // Once the last proposed record is settled, the page hands over to the clock-in
                // page.
                await f.ShownAsync<PinClockInView>(app);

                var records = await f.Main(() => Startup.ServiceProvider.GetService<TimeRecordsBL>().GetTimeRecordByUserAsync(employee.Id, day, DateTime.Now));
                // The stored times are 08:00 as proposed and 17:30 as changed, which is
                // AddHours(17.5) on the same day.
                Assert.Equal(new[] { day.AddHours(8), day.AddHours(17.5) }, records.OrderBy(r => r.LocalTime).Select(r => r.LocalTime));
            }
            finally { await LeavePinMode(); }
        }

        [Fact]
        public async Task Assisted_workday_not_worked_and_pause_not_taken_are_dropped()
        {
            await f.NewCompanyAsync();
            var employee = await f.AddUserAsync(ERole.Employee, "864213");
            // Two days are proposed: the day before yesterday with start and end only, and
            // yesterday with a lunch pause from 12:00 to 13:00 as well.
            var (first, second) = (DateTime.Today.AddDays(-2), DateTime.Today.AddDays(-1));
            ProposeAssisted(employee.Id, (first.AddHours(8), EOperationToExecute.StartWorkday), (first.AddHours(16), EOperationToExecute.EndWorkday));
            ProposeAssisted(employee.Id, (second.AddHours(8), EOperationToExecute.StartWorkday), (second.AddHours(12), EOperationToExecute.PauseWorkday), (second.AddHours(13), EOperationToExecute.ResumeWorkday), (second.AddHours(16), EOperationToExecute.EndWorkday));
            var app = await f.StartAppAsync();
            await f.ShownAsync<ManagerDashboardView>(app);
            await PinModeAsync(app);
            try
            {
                await EnterPinAsync(app, "864213");
                var confirm = (AssistedTimeRecordConfirmationViewModel)(await f.ShownAsync<AssistedTimeRecordConfirmationView>(app)).BindingContext;
                // Waiting on the long date format ("D") makes sure the first day is on screen
                // before the "didn't work" tap.
                await AppFixture.Until(() => confirm.StackButtonsIsVisible && confirm.CanExecute && confirm.LblDateText == first.ToString("D"));
                // "Didn't work" drops the whole first day, start and end together, and the page
                // moves on to the second day.
                await f.Main(() => confirm.DidntWorkCommand.Execute(null));
                await AppFixture.Until(() => confirm.LblDateText == second.ToString("D") && confirm.CanExecute);
                await f.Main(() => confirm.OkCommand.Execute(null));
                // After the start is accepted, the next record is the 12:00 pause, which shows the
                // "didn't pause" button.
                await AppFixture.Until(() => confirm.BtnDidntPauseIsVisible && confirm.CanExecute);
                // Declining the pause also drops the 13:00 resume: the next record shown is the
                // 16:00 end.
                await f.Main(() => confirm.DidntPauseCommand.Execute(null));
                await AppFixture.Until(() => confirm.LblTimeText == second.AddHours(16).ToString("t") && confirm.CanExecute);
                await f.Main(() => confirm.OkCommand.Execute(null));
                await f.ShownAsync<PinClockInView>(app);

                var records = await f.Main(() => Startup.ServiceProvider.GetService<TimeRecordsBL>().GetTimeRecordByUserAsync(employee.Id, first, DateTime.Now));
                // Only yesterday's start and end remain. The window from the earlier day proves
                // that nothing of that day was stored.
                Assert.Equal(new[] { second.AddHours(8), second.AddHours(16) }, records.OrderBy(r => r.LocalTime).Select(r => r.LocalTime));
            }
            finally { await LeavePinMode(); }
        }

        [Fact]
        public async Task Manager_dashboard_lists_the_latest_activity_and_one_employees()
        {
            var manager = await f.NewCompanyAsync();
            var employee = await f.AddUserAsync(ERole.Employee);
            Assert.True(await f.SignInAsync(employee.Email, employee.Password));
            // The employee's start and pause go straight through the BL, without the UI, so the
            // dashboard has activity to show.
            await f.Main(async () =>
            {
                var bl = Startup.ServiceProvider.GetService<TimeRecordsBL>();
                Assert.True(await bl.RegisterStartWorkdayAsync(SessionData.LoggedUser));
                Assert.True(await bl.RegisterPauseWorkdayAsync(SessionData.LoggedUser, EPauseReason.Breakfast, ""));
            });
            Assert.True(await f.SignInAsync(manager.Email, manager.Password));
            var app = await f.StartAppAsync();
            var dashboard = await f.ShownAsync<ManagerDashboardView>(app);
            var vm = (ManagerDashboardViewModel)dashboard.BindingContext;
            // The dashboard's counts are strings. The test waits for the paused count and for the
            // panel to stop loading before reading the other count.
            await AppFixture.Until(() => vm.EmployeesPausedText == "1" && !vm.IsPanelBusy);
            Assert.Equal("1", vm.EmployeesNotWorkingText);

            // The activity list is on the carousel's second page. Switching to that page is what
            // makes the list load.
            await f.Main(() => dashboard.CurrentPage = dashboard.Children[1]);
            await AppFixture.Until(() => vm.TimeRecordListIsVisible && !vm.IsTimeRecordsBusy);
            // The list shows the newest record first, so the pause comes before the start.
            Assert.Equal(new[] { ETimeRecordType.PauseWorkday, ETimeRecordType.StartWorkday }, vm.TimeRecordListItems.Select(r => r.Type));
            Assert.All(vm.TimeRecordListItems, r => Assert.Equal("User Employee", r.UserName));

            await f.TapMenuAsync(app, typeof(EmployeesZoneView));
            var zone = (EmployeesZoneViewModel)(await f.ShownAsync<EmployeesZoneView>(app)).BindingContext;
            await AppFixture.Until(() => zone.CanExecute && zone.Items.Any(u => u.Id == employee.Id));
            // Setting UserSelected is what a tap on the employee in the list does, and it opens
            // that employee's page.
            await f.Main(() => zone.UserSelected = zone.Items.First(u => u.Id == employee.Id));
            var employeeView = (EmployeeViewViewModel)(await f.ShownAsync<EmployeeViewView>(app)).BindingContext;
            await AppFixture.Until(() => employeeView.NameText == "User Employee");
            await f.Main(() => employeeView.TimeLineCommand.Execute(null));
            var activity = (EmployeeLastActivityViewModel)(await f.ShownAsync<EmployeeLastActivityView>(app)).BindingContext;
            await AppFixture.Until(() => activity.ScrollTimeLineIsVisible && activity.CanExecute);
            Assert.Equal("User Employee", activity.LblNameText);
            Assert.Equal(EWorkDayStatus.Paused, activity.ProfilePhotoStatus);
            // The table command switches the timeline to a list, which holds the employee's two
            // records.
            await f.Main(() => activity.TableCommand.Execute(null));
            await AppFixture.Until(() => activity.StackListIsVisible && activity.CanExecute);
            Assert.Equal(2, activity.TimeRecordListItemsSource.Count);
        }

        [Fact]
        public async Task A_step_the_workday_no_longer_allows_is_refused_with_the_apis_message()
        {
            var (app, panel) = await EmployeePanelAsync();
            await f.Main(() => panel.StartWorkdayCommand.Execute(null));
            await AppFixture.Until(() => panel.EndWorkdayIsVisible && panel.CanExecute);
            // Ends the workday through the BL behind the panel's back. The panel still offers End,
            // but the API now holds a workday that is already over.
            await f.Main(() => Startup.ServiceProvider.GetService<TimeRecordsBL>().RegisterEndWorkdayAsync(SessionData.LoggedUser));
            // Clearing the dialog log first means the check below can only match a dialog raised
            // by this tap. Each entry is written as "[alert] title: message".
            UserDialogs.Shown.Clear();
            await f.Main(() => panel.EndWorkdayCommand.Execute(null));
            await AppFixture.Until(() => UserDialogs.Shown.Contains($"[alert] {AppResources.Alert_Warning}: {AppResources.WorkdayNotStartedException}") && panel.CanExecute);
            // The refused tap stored nothing: only the start and the end made through the BL are
            // there.
            Assert.Equal(2, (await RecordsAsync()).Count);
        }

        [Fact]
        public async Task The_other_pause_reason_asks_for_a_description()
        {
            var (app, panel) = await EmployeePanelAsync();
            await f.Main(() => panel.StartWorkdayCommand.Execute(null));
            await AppFixture.Until(() => panel.PauseWorkdayIsVisible && panel.CanExecute);
            await f.Main(() => panel.PauseWorkdayCommand.Execute(null));
            await AppFixture.Until(() => panel.PauseLayoutIsVisible && panel.CanExecute);
            // The Other reason opens an overlay for a description instead of recording the pause
            // at once.
            await f.Main(() => panel.PauseReasonCommand.Execute(EPauseReason.Other));
            await AppFixture.Until(() => panel.OverlayIsVisible && panel.CanExecute);
            UserDialogs.Shown.Clear();
            // OK with no description is refused with a warning, the overlay stays up and only the
            // start record exists.
            await f.Main(() => panel.ExtraInfoOkCommand.Execute(null));
            await AppFixture.Until(() => UserDialogs.Shown.Contains($"[alert] {AppResources.Alert_Warning}: {AppResources.PauseOptions_PleaseInsertDescription}") && panel.CanExecute);
            Assert.True(panel.OverlayIsVisible);
            Assert.Single(await RecordsAsync());

            // With a description set, the same OK records the pause with reason Other and "Bank"
            // as its extra information.
            await f.Main(() => { panel.DescriptionText = "Bank"; panel.ExtraInfoOkCommand.Execute(null); });
            await AppFixture.Until(() => panel.ResumeWorkdayIsVisible && panel.CanExecute);
            var pause = (await RecordsAsync()).Single(r => r.Type == ETimeRecordType.PauseWorkday);
            Assert.Equal((EPauseReason.Other, "Bank"), (pause.PauseReason.Value, pause.PauseExtraInformation));
        }

        [Fact]
        public async Task Pin_mode_locks_after_many_wrong_pins_and_only_a_manager_leaves_it()
        {
            await f.NewCompanyAsync();
            var employee = await f.AddUserAsync(ERole.Employee, "864200");
            var app = await f.StartAppAsync();
            await f.ShownAsync<ManagerDashboardView>(app);
            await PinModeAsync(app);
            try
            {
                var pin = (PinViewModel)(await f.ShownAsync<PinView>(app)).BindingContext;
                // Eleven wrong PINs in a row. After each one the test waits for the keypad to
                // clear and accept input again, so no attempt overlaps the one before.
                for (int i = 0; i < 11; i++)
                {
                    await EnterPinAsync(app, "111111");
                    await AppFixture.Until(() => pin.CanExecute && pin.EntryNumbersText == "");
                }
                // The warning for a wrong code was shown at least once during those attempts.
                Assert.Contains($"[alert] {AppResources.Alert_Warning}: {AppResources.PinPage_WrongUnlockCode}", UserDialogs.Shown);
                UserDialogs.Shown.Clear();
                // Once the device is locked, even the employee's correct PIN only gives the
                // informative alert, and the keypad stays on screen.
                await EnterPinAsync(app, "864200");
                await AppFixture.Until(() => UserDialogs.Shown.Contains($"[alert] {AppResources.Alert_Informative}: {AppResources.PinPage_DeviceUnlockDisabled}") && pin.CanExecute);
                Assert.IsType<PinView>(Screen.Current(app));

                await f.Main(() => pin.EndPinModeCommand.Execute(null));
                var unlock = (PinUnlockPinModeViewModel)(await f.ShownAsync<PinUnlockPinModeView>(app)).BindingContext;
                await AppFixture.Until(() => unlock.EntryEmailText != null);
                UserDialogs.Shown.Clear();
                // An employee's credentials on the unlock page are refused. PIN mode stays on and
                // the unlock page stays up, so only a manager can leave it.
                await f.Main(() => { unlock.EntryEmailText = employee.Email; unlock.EntryPasswordText = employee.Password; unlock.LoginCommand.Execute(null); });
                await AppFixture.Until(() => UserDialogs.Shown.Contains($"[alert] {AppResources.Alert_Warning}: {AppResources.PinUnlock_OperationNotAllowed}") && unlock.CanExecute);
                Assert.True(SessionData.InPinMode);
                Assert.IsType<PinUnlockPinModeView>(Screen.Current(app));
            }
            finally { await LeavePinMode(); }
        }

        [Fact]
        public async Task The_project_of_the_workday_is_premium_and_chosen_by_customer_project_and_task()
        {
            // The billing stand-in answers unpaid: the test alone turns the company's licence premium, to reach the paid branch.
            await f.NewCompanyAsync();
            // The customer and project are added while the manager is signed in, so they belong to
            // the company the employee then joins.
            await f.CustomerWithProjectAsync("Roof");
            // newCompany is false so the employee joins the company that owns Acme and Roof.
            var (app, panel) = await EmployeePanelAsync(newCompany: false);
            await f.Main(() => panel.StartWorkdayCommand.Execute(null));
            await AppFixture.Until(() => panel.PauseWorkdayIsVisible && panel.CanExecute);
            // Without the premium licence the panel hides the project choice, even while a workday
            // is running.
            Assert.False(panel.ProjectIsVisible);

            // Makes the licence premium and downloads it again. A new app is then started on the
            // same session so the panel reads the new licence.
            await f.PremiumAsync();
            (app, panel) = await PanelAsync();
            Assert.True(panel.ProjectIsVisible);
            await f.Main(() => panel.ProjectsCommand.Execute(null));
            var customers = (MyCustomersSelectViewModel)(await f.ShownAsync<MyCustomersSelectView>(app)).BindingContext;
            await AppFixture.Until(() => customers.Customers?.Count == 1 && customers.CanExecute);
            // The flow runs customer, then project, then task. Each choice opens the next page,
            // and the last one returns to the panel.
            await f.Main(() => customers.TapCommand.Execute(customers.Customers[0]));
            var projects = (SelectProjectViewModel)(await f.ShownAsync<SelectProjectView>(app)).BindingContext;
            await AppFixture.Until(() => projects.Projects?.Count == 1);
            await f.Main(() => projects.SelectedProject = projects.Projects[0]);
            var task = (SelectPredefinedTaskViewModel)(await f.ShownAsync<SelectPredefinedTaskView>(app)).BindingContext;
            await f.Main(() => task.SelectTaskCommand.Execute(ETaskType.Travel));
            await f.ShownAsync<TimeRecordPanelView>(app);
            // The panel shows the chosen customer and a project label that begins with the
            // project's name, "Roof - ", followed by more text.
            await AppFixture.Until(() => panel.LabelCustomerStatusText == "Acme" && panel.LabelProjectStatusText.StartsWith("Roof - "));
        }
    }
}
