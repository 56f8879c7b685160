/*
 * End-to-end UI tests for the procedures and enterprise screens: holidays policies and requests,
 * work leave types and requests, work calendars and schedules. Each test first builds a company
 * and its users through the fixture and the business-layer classes, signs in as one role and calls
 * StartAsync. It then opens a menu option, sets view-model properties and taps commands on the UI
 * thread through f.Main, and waits for the next screen's model to match a predicate. Finally it
 * checks what the list shows and what the business layer stored. Whoever signed in last before
 * StartAsync is the user the app runs as.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Microsoft.Extensions.DependencyInjection;
using RalleLia.BL;
using RalleLia.Components;
using RalleLia.Helpers;
using RalleLia.Models;
using RalleLia.Models.DTOs;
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
    /// xUnit runs the tests of one collection one after another. These tests share the static
    /// SessionData and the static UserDialogs.Shown log, so overlapping runs would mix sessions and
    /// dialogs.
    /// </summary>
    [Collection("App")]
    public class ProcedureJobsTests
    {
        /// <summary>
        /// The fixture is given by xUnit. Company setup, sign-in, premium licence, menu taps and
        /// UI-thread dispatch all go through it.
        /// </summary>
        readonly AppFixture f;
        public ProcedureJobsTests(AppFixture f) { this.f = f; }

        /// <summary>
        /// Set by StartAsync and read by every helper that looks at the screen, so StartAsync must
        /// run before OpenAsync, TapDays or Select. Tests call StartAsync again after each sign-in
        /// so that the new user's session is the one on screen.
        /// </summary>
        App app;

        /// <summary>Starts the app as the signed-in user sees it and waits for the first screen.</summary>
        async Task StartAsync()
        {
            // Started after the company, users and sign-in are set up, so the app opens with
            // whatever SessionData holds at this moment.
            app = await f.StartAppAsync();
            // The menu must have a detail page before OpenAsync taps a menu entry, which is why
            // the helper returns only once it does.
            await AppFixture.Until(() => app.MainPage is MenuView m && m.Detail != null);
        }

        /// <summary>
        /// Test only: the company's licence turned premium, as a paid plan leaves it; then the menu
        /// entry (Procedures or Enterprise) and its option tapped, until the option's screen is up.
        /// </summary>
        async Task<TModel> OpenAsync<TModel>(Enum option, Func<TModel, bool> loaded = null) where TModel : BaseViewModel
        {
            // Done before every option, because the procedures menu sends a free company to the
            // premium warning instead; Procedures_show_a_free_company_the_premium_warning skips
            // this step and sees that dialog.
            await f.PremiumAsync();
            // Options of type EProceduresOption are reached through the procedures list; every
            // other value is cast to EEnterpriseOption and handed to the fixture's enterprise
            // navigation.
            if (option is EProceduresOption)
            {
                await f.TapMenuAsync(app, typeof(ProceduresView));
                // Waits until the list holds the wanted option. Equals compares the enum value
                // with the boxed option passed in as Enum.
                var menu = await OnScreenAsync<ProceduresViewModel>(app, m => m.Items?.Any(i => i.ProceduresOption.Equals(option)) == true);
                // Setting SelectedItem on the UI thread stands for the user's tap on that row.
                await f.Main(() => menu.SelectedItem = menu.Items.First(i => i.ProceduresOption.Equals(option)));
            }
            else
                await f.EnterpriseOptionAsync(app, (EEnterpriseOption)option);
            // Callers pass a loaded predicate that includes CanExecute, so the test goes on only
            // once the screen's model has finished its load.
            return await OnScreenAsync(app, loaded);
        }


        /// <summary>A new company whose employee has a holidays policy that the manager approves; the manager stays signed in.</summary>
        async Task<(long Id, string Email, string Password)> EmployeeWithPolicyAsync(int daysPerYear)
        {
            // NewCompanyAsync leaves the new company's manager signed in, and that manager becomes
            // the policy's sole approver below.
            await f.NewCompanyAsync();
            var employee = await f.AddUserAsync(ERole.Employee);
            // MaxMonthValid 12 and MaxDayValid 31 keep the days valid up to 31 December. With 22
            // days per year, asking for 2 days leaves 20, and one approved day leaves 21, as the
            // tests assert.
            var policy = new HolidaysPolicy { Name = "Standard", TotalDaysPerYear = daysPerYear, MaxMonthValid = 12, MaxDayValid = 31, Approvers = new List<long> { SessionData.LoggedUser.Id }, AssignedUsers = new List<long> { employee.Id } };
            await f.Main(() => Get<HolidaysBL>().AddPolicyAsync(policy));
            return employee;
        }

        /// <summary>A new company whose employee may ask for the work leave "Dentist", approved by the manager; the manager stays signed in.</summary>
        async Task<((string Email, string Password, long Id) Manager, (long Id, string Email, string Password) Employee)> EmployeeWithLeaveTypeAsync()
        {
            await f.NewCompanyAsync();
            // Captured right after NewCompanyAsync, while the manager is still the signed-in user,
            // so the credentials can be used again after switching to the employee.
            var manager = (SessionData.Email, SessionData.Password, SessionData.LoggedUser.Id);
            var employee = await f.AddUserAsync(ERole.Employee);
            await f.Main(async () =>
            {
                // DefaultTimeInSeconds 7200 is two hours per use. RequesterUsersId lets only this
                // employee ask for the leave, which is why WorkLeaveGetByUser later finds exactly
                // one type.
                await Get<WorkLeavesBL>().InsertWorkLeaveAsync(new WorkLeave { Name = "Dentist", IsPerHours = true, DefaultTimeInSeconds = 7200, Enabled = true, RequesterUsersId = new List<long> { employee.Id } });
                // Makes the manager the approver of this employee's leave requests, so the request
                // appears in the manager's ManageWorkLeaves list.
                await Get<WorkLeavesBL>().WorkLeaveAssignApproversToUserAsync(new WorkLeaveAssignApproversToUserDTO { WorkLeaveUserId = employee.Id, ApproverIds = new List<long> { manager.Id } });
            });
            return (manager, employee);
        }

        /// <summary>As EmployeeWithLeaveTypeAsync, and the employee, signed in, has asked for the leave "Check-up", two hours from the start given (else now).</summary>
        async Task<((string Email, string Password, long Id) Manager, (long Id, string Email, string Password) Employee)> EmployeeWithLeaveRequestAsync(DateTime? from = null)
        {
            // Taken before any setup, so with no start given the request begins at the moment this
            // helper was called.
            var start = from ?? DateTime.Now;
            var (manager, employee) = await EmployeeWithLeaveTypeAsync();
            // The request is stored while the employee is signed in, and the employee stays signed
            // in afterwards. Callers that only call StartAsync therefore see the employee's own
            // list.
            Assert.True(await f.SignInAsync(employee.Email, employee.Password));
            // Single also checks the setup: the employee must have exactly the one leave type made
            // above.
            var type = (await f.Main(() => Get<WorkLeavesBL>().WorkLeaveGetByUser(employee.Id))).Single();
            // Stores a request from start to start plus two hours. For example, a start of 10:00
            // ends at 12:00.
            await f.Main(() => Get<WorkLeavesRequestBL>().WorkLeaveRequestUpdate(new WorkLeaveRequest { Name = "Check-up", UserId = employee.Id, WorkLeaveId = type.Id, FromUtcDate = start, ToUtcDate = start.AddHours(2) }));
            return (manager, employee);
        }

        /// <summary>Taps the days of the month the calendar on screen shows, once it is drawn.</summary>
        async Task TapDays(params int[] days)
        {
            // The calendar is looked up anew on each call, because it is rebuilt on screen.
            // SingleOrDefault gives null until it is drawn, and the wait below polls for that.
            Func<ChronosCalendar> calendar = () => Screen.Current(app).FindByName<StackLayout>("CalendarContainer").Children.OfType<ChronosCalendar>().SingleOrDefault();
            await AppFixture.Until(() => calendar() != null);
            await f.Main(() =>
            {
                // Each day button is found by a StyleId equal to the day number, and Single throws
                // if that day is missing from the month shown. SendClicked through
                // IButtonController raises Clicked as a real tap would. Days are tapped in the
                // order given.
                foreach (var day in days) ((IButtonController)calendar().Children.OfType<Button>().Single(b => b.StyleId == day.ToString())).SendClicked();
            });
        }

        /// <summary>Taps a row of the named list on screen, as the renderer selects it.</summary>
        Task Select(string list, object item) => f.Main(() => Screen.Current(app).FindByName<ListView>(list).SelectedItem = item);

        /// <summary>Waits until, after the first n dialogs, the user is warned with the message.</summary>
        static Task Warned(int n, string message) => AppFixture.Until(() => { lock (UserDialogs.Shown) return UserDialogs.Shown.Skip(n).Contains($"[alert] {AppResources.Alert_Warning}: {message}"); });

        /// <summary>Fills the policy form with a calendar-day policy "Standard" of 22 days, valid to 31 December.</summary>
        Task FillPolicyAsync(HolidaysPoliciesViewModel policy) => f.Main(() =>
        {
            // Besides filling the form, this fixes the values the first test asserts on: name
            // "Standard", 22 days, calendar-day type, and validity up to day 31 of month 12.
            policy.EntryNameText = "Standard";
            policy.EntryTotalDaysPerYearText = "22";
            policy.PickerHolidaysTypeSelectedIndex = (int)EHolidaysType.CalendarDay;
            // The picker indexes are zero-based: day index 30 is the 31st, and month index 11
            // below is December, stored as MaxDayValid 31 and MaxMonthValid 12.
            policy.PickerHolidaysValidityDaySelectedIndex = 30;
            policy.PickerHolidaysValidityMonthSelectedIndex = 11;
            // Index 0 selects the first year the picker offers.
            policy.PickerHolidaysValidityYearSelectedIndex = 0;
        });

        [Fact]
        public async Task Manager_creates_a_holidays_policy_and_assigns_it()
        {
            await f.NewCompanyAsync();
            var employee = await f.AddUserAsync(ERole.Employee);
            await StartAsync();
            // A new company has no policies, so the list is loaded once its "no policy" stack is
            // visible.
            var list = await OpenAsync<HolidaysPoliciesListViewModel>(EEnterpriseOption.HolidaysPolicies, m => m.CanExecute && m.StackNoHolidaysPolicyIsVisible);

            await Tap(list.AddCommand);
            var policy = await OnScreenAsync<HolidaysPoliciesViewModel>(app, m => m.CanExecute && m.PickerHolidaysTypeItemsSource != null);
            await FillPolicyAsync(policy);

            // No approver chosen: the field shows so and the policy is refused.
            await Tap(policy.ApproversCommand);
            // Saving the selection with no row selected brings the form back with the "no
            // approvers" text in the field.
            var none = await OnScreenAsync<HolidaysPoliciesSelectUsersViewModel>(app, m => m.CanExecute && m.UsersListItemsSource != null);
            await Tap(none.SaveCommand);
            await OnScreenAsync<HolidaysPoliciesViewModel>(app, m => m.CanExecute && m.EntryApproversText == AppResources.HolidaysPoliciesPage_NoApproversSelected);
            // Dialog count taken right before Save, so the warning found is the one this Save
            // raised.
            int n = Dialogs();
            await Tap(policy.SaveCommand);
            await Warned(n, AppResources.HolidaysPoliciesPage_WithoutApprovers);

            await Tap(policy.ApproversCommand);
            var approvers = await OnScreenAsync<HolidaysPoliciesSelectUsersViewModel>(app, m => m.CanExecute && m.UsersListItemsSource != null);
            // The signed-in manager is picked by Id. The form then shows that user's name,
            // "Manager", in the approvers field.
            await Select("UsersList", approvers.UsersListItemsSource.Single(u => u.Id == SessionData.LoggedUser.Id));
            await Tap(approvers.SaveCommand);
            await OnScreenAsync<HolidaysPoliciesViewModel>(app, m => m.CanExecute && m.EntryApproversText == "Manager");

            await Tap(policy.AssignedUsersCommand);
            var users = await OnScreenAsync<HolidaysPoliciesSelectUsersViewModel>(app, m => m.CanExecute && m.UsersListItemsSource != null);
            // The employee from AddUserAsync is shown as "User Employee" once the selection is
            // saved.
            await Select("UsersList", users.UsersListItemsSource.Single(u => u.Id == employee.Id));
            await Tap(users.SaveCommand);
            await OnScreenAsync<HolidaysPoliciesViewModel>(app, m => m.CanExecute && m.EntryAssignedUsersText == "User Employee");

            await Tap(policy.SaveCommand);
            // After a successful save the app goes back to the list, which now holds the single
            // new policy.
            list = await OnScreenAsync<HolidaysPoliciesListViewModel>(app, m => m.CanExecute && m.HolidaysPoliciesListItemsSource?.Count == 1);
            var saved = await f.Main(() => Get<HolidaysBL>().GetPolicyByUserAsync(employee.Id));
            // All stored fields are compared in one tuple; 22, 12 and 31 come from
            // FillPolicyAsync, and the type id from the calendar-day index.
            Assert.Equal(("Standard", 22, 12, 31, (int)EHolidaysType.CalendarDay), (saved.Name, saved.TotalDaysPerYear, saved.MaxMonthValid, saved.MaxDayValid, saved.HolidaysTypeId));
            Assert.Equal(new[] { SessionData.LoggedUser.Id }, saved.Approvers);
        }

        [Fact]
        public async Task Save_and_continue_counts_the_saved_name_as_taken()
        {
            await f.NewCompanyAsync();
            await StartAsync();
            var list = await OpenAsync<HolidaysPoliciesListViewModel>(EEnterpriseOption.HolidaysPolicies, m => m.CanExecute && m.StackNoHolidaysPolicyIsVisible);
            await Tap(list.AddCommand);
            var policy = await OnScreenAsync<HolidaysPoliciesViewModel>(app, m => m.CanExecute && m.PickerHolidaysTypeItemsSource != null);
            await Tap(policy.ApproversCommand);
            var approvers = await OnScreenAsync<HolidaysPoliciesSelectUsersViewModel>(app, m => m.CanExecute && m.UsersListItemsSource != null);
            // Single works because the new company's only user is the signed-in manager.
            await Select("UsersList", approvers.UsersListItemsSource.Single());
            await Tap(approvers.SaveCommand);
            await OnScreenAsync<HolidaysPoliciesViewModel>(app, m => m.CanExecute && m.EntryApproversText == "Manager");
            await FillPolicyAsync(policy);
            // Save-and-continue keeps the form open and clears its name, which the next wait uses
            // as the sign that the policy was stored.
            await Tap(policy.SaveAndContinueCommand);
            await OnScreenAsync<HolidaysPoliciesViewModel>(app, m => m.CanExecute && m.EntryNameText == "");
            int n = Dialogs();
            // Typing the just-saved name again must be refused as a duplicate, even though the
            // first policy was saved from this same form.
            await f.Main(() => { policy.EntryNameText = "Standard"; });
            await Tap(policy.SaveCommand);
            await Warned(n, AppResources.HolidaysPoliciesPage_EnterPolicyNameDuplicate);
        }

        [Fact]
        public async Task Employee_requests_holidays_and_sees_them_listed()
        {
            var employee = await EmployeeWithPolicyAsync(22);
            Assert.True(await f.SignInAsync(employee.Email, employee.Password));
            await StartAsync();
            // The employee has no requests yet, so the empty-list stack marks the loaded screen.
            var list = await OpenAsync<HolidaysRequestListViewModel>(EProceduresOption.MyHolidays, m => m.CanExecute && m.StackNoHolidaysRequestIsVisible);

            await Tap(list.AddCommand);
            // A year chosen in the picker is the sign that the request form has finished loading.
            var request = await OnScreenAsync<HolidaysRequestViewModel>(app, m => m.CanExecute && m.PickerYearHolidaysSelectedItem > 0);
            // Two days of the month shown are selected, so the saved request counts 2 days.
            await TapDays(5, 6);
            await f.Main(() => { request.EditorNoteToApproversText = "Family trip"; });
            await Tap(request.SaveCommand);

            list = await OnScreenAsync<HolidaysRequestListViewModel>(app, m => m.CanExecute && m.HolidaysRequestsListItemsSource?.Count == 1);
            var shown = list.HolidaysRequestsListItemsSource.Single();
            // 22 policy days minus the 2 requested gives the 20 days left shown in the row; the
            // status is still Request.
            Assert.Equal((EHolidaysRequestStatus.Request, 2, 20), (shown.RequestStatusId, shown.DaysRequested, shown.DaysLeft));
            Assert.Equal("Family trip", shown.Notes.Single().Note);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task Approver_approves_or_rejects_a_holidays_request_with_a_note_and_the_employee_sees_it(bool approve)
        {
            var employee = await EmployeeWithPolicyAsync(22);
            // Captured while the manager is signed in, before switching to the employee.
            var manager = (SessionData.Email, SessionData.Password);
            Assert.True(await f.SignInAsync(employee.Email, employee.Password));
            // Tomorrow at midnight, as a string of the form yyyyMMddHHmmss. For example, 5 March
            // 2025 becomes 20250305000000.
            var day = DateTime.Today.AddDays(1).ToString("yyyyMMddHHmmss");
            // Stored as the signed-in employee through the business layer, not the UI, so the
            // manager finds exactly one request to decide.
            await f.Main(() => Get<HolidaysRequestBL>().AddHolidaysRequestAsync(new UpdateHolidaysRequestDTO { RequestedUserId = employee.Id, Year = DateTime.Today.Year, DaysRequested = new List<string> { day } }));
            Assert.True(await f.SignInAsync(manager.Email, manager.Password));
            await StartAsync();
            var approvals = await OpenAsync<HolidaysApprovalsListViewModel>(EProceduresOption.ApproveDenyHolidays, m => m.CanExecute && m.HolidaysApprovalsListItemsSource?.Count == 1);

            int n = Dialogs();
            // The row is passed as the command parameter, as the list's tap binding would pass it.
            await Tap(approvals.TapCommand, approvals.HolidaysApprovalsListItemsSource[0]);
            var approval = await OnScreenAsync<HolidaysApprovalsViewModel>(app, m => m.CanExecute && m.LabelRequesterText == "User Employee");
            await f.Main(() => { approval.EditorNoteToUserText = "Enjoy"; });
            await Tap(approve ? approval.ApprovalCommand : approval.RejectCommand);
            await OnScreenAsync<HolidaysApprovalsListViewModel>(app, m => m.CanExecute && m.StackNoHolidaysApprovalsIsVisible);
            // No dialog may appear while approving or rejecting; a count unchanged from before the
            // tap shows that none did.
            Assert.Equal(n, Dialogs());

            Assert.True(await f.SignInAsync(employee.Email, employee.Password));
            await StartAsync();
            var list = await OpenAsync<HolidaysRequestListViewModel>(EProceduresOption.MyHolidays, m => m.CanExecute && m.HolidaysRequestsListItemsSource?.Count == 1);
            var shown = list.HolidaysRequestsListItemsSource.Single();
            // An approval of one day leaves 22 - 1 = 21 days; a rejection gives the day back, so
            // 22 are left.
            Assert.Equal((approve ? EHolidaysRequestStatus.RequestApproved : EHolidaysRequestStatus.RequestDenied, approve ? 21 : 22), (shown.RequestStatusId, shown.DaysLeft));
            // Last is the approver's note, added after the employee's request.
            Assert.Equal("Enjoy", shown.Notes.Last().Note);
        }

        [Fact]
        public async Task Manager_creates_and_edits_a_work_leave_type()
        {
            await f.NewCompanyAsync();
            var employee = await f.AddUserAsync(ERole.Employee);
            await StartAsync();
            // A new company has no leave types, so an empty list marks the loaded screen.
            var list = await OpenAsync<WorkLeavesListViewModel>(EEnterpriseOption.WorkLeaves, m => m.CanExecute && m.WorkLeavesListItemsSource?.Count == 0);

            await Tap(list.AddCommand);
            // Two users: the manager and the employee just added.
            var leave = await OnScreenAsync<WorkLeavesViewModel>(app, m => m.CanExecute && m.WorkleavesUsers?.Count == 2);
            await f.Main(() =>
            {
                leave.NameEntry = "Medical visit";
                leave.DaysHoursEntry = "2";
                leave.MinutesEntry = "30";
                // The multi-select list binds an ObservableCollection of object, so the selection
                // is set in that form, holding only the employee.
                leave.SelectedWorkleavesUsers = new ObservableCollection<object>(leave.WorkleavesUsers.Where(u => u.Id == employee.Id));
            });
            await Tap(leave.SaveCommand);
            list = await OnScreenAsync<WorkLeavesListViewModel>(app, m => m.CanExecute && m.WorkLeavesListItemsSource?.Count == 1);

            // Tapping the saved row opens the same form in edit mode, with the stored name filled
            // in.
            await Tap(list.TapCommand, list.WorkLeavesListItemsSource[0]);
            leave = await OnScreenAsync<WorkLeavesViewModel>(app, m => m.CanExecute && m.NameEntry == "Medical visit");
            await f.Main(() => { leave.NameEntry = "Doctor"; });
            await Tap(leave.SaveCommand);
            await OnScreenAsync<WorkLeavesListViewModel>(app, m => m.CanExecute && m.WorkLeavesListItemsSource?.SingleOrDefault()?.Name == "Doctor");
            var saved = (await f.Main(() => Get<WorkLeavesBL>().WorkLeaveGetByUser(employee.Id))).Single();
            // "2" hours and "30" minutes are stored as 2 * 3600 + 30 * 60 = 9000 seconds. Single
            // shows that the edit changed the existing type and did not add a second one.
            Assert.Equal(("Doctor", 2 * 3600 + 30 * 60L, true), (saved.Name, saved.DefaultTimeInSeconds, saved.Enabled));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task Employee_requests_a_work_leave_and_the_approver_approves_or_denies_it_with_a_note(bool approve)
        {
            var (manager, employee) = await EmployeeWithLeaveTypeAsync();
            Assert.True(await f.SignInAsync(employee.Email, employee.Password));
            await StartAsync();
            var list = await OpenAsync<WorkLeavesRequestListViewModel>(EProceduresOption.MyWorkLeaves, m => m.CanExecute && m.StackNoWorkLeavesRequestIsVisible);

            await Tap(list.AddCommand);
            // The employee can ask for exactly the one type made in EmployeeWithLeaveTypeAsync.
            var request = await OnScreenAsync<WorkLeavesRequestViewModel>(app, m => m.CanExecute && m.PickerWorkLeavesTypeItemsSource?.Count == 1);
            await f.Main(() =>
            {
                request.PickerWorkLeavesTypeSelectedItem = request.PickerWorkLeavesTypeItemsSource[0];
                request.EntryNameText = "Check-up";
            });
            await Tap(request.SaveCommand);
            // Save does not store at once; it opens a note step, and Accept then stores the
            // request with that note.
            await AppFixture.Until(() => request.StackEntryNoteIsVisible);
            await f.Main(() => { request.EntryNoteText = "Back at noon"; });
            await Tap(request.AcceptCommand);
            list = await OnScreenAsync<WorkLeavesRequestListViewModel>(app, m => m.CanExecute && m.WorkLeavesRequestsListItemsSource?.Count == 1);

            Assert.True(await f.SignInAsync(manager.Email, manager.Password));
            await StartAsync();
            var manage = await OpenAsync<WorkLeavesRequestManageListViewModel>(EProceduresOption.ManageWorkLeaves, m => m.CanExecute && m.WorkLeavesRequestsListItemsSource?.Count == 1);
            await Tap(manage.TapCommand, manage.WorkLeavesRequestsListItemsSource[0]);
            // The request's one note at this point is the employee's "Back at noon".
            var decision = await OnScreenAsync<WorkLeavesRequestManageViewModel>(app, m => m.CanExecute && m.WorkLeavesRequestNotesListItemsSource?.Count == 1);
            await Tap(approve ? decision.ApproveCommand : decision.DenyCommand);
            // Approve and Deny also ask for a note first, and Accept completes the decision.
            await AppFixture.Until(() => decision.StackEntryNoteIsVisible);
            await f.Main(() => { decision.EntryNoteText = "Get well"; });
            await Tap(decision.AcceptCommand);
            await OnScreenAsync<WorkLeavesRequestManageListViewModel>(app, m => m.CanExecute);

            var status = approve ? EWorkLeaveRequestStatus.Approved : EWorkLeaveRequestStatus.Denied;
            // Read by the Id of the row from the employee's list, which stays in memory after the
            // manager signs in.
            var saved = await f.Main(() => Get<WorkLeavesRequestBL>().GetWorkLeaveRequestAsync(list.WorkLeavesRequestsListItemsSource[0].Id));
            Assert.Equal((status, "Check-up"), (saved.Status, saved.Name));
            // Sorted by NoteDateTime: the employee's note comes first and the approver's second.
            Assert.Equal(new[] { "Back at noon", "Get well" }, saved.Notes.OrderBy(n => n.NoteDateTime).Select(n => n.Note));

            Assert.True(await f.SignInAsync(employee.Email, employee.Password));
            await StartAsync();
            // The employee's own list must show the decided status.
            await OpenAsync<WorkLeavesRequestListViewModel>(EProceduresOption.MyWorkLeaves, m => m.CanExecute && m.WorkLeavesRequestsListItemsSource?.SingleOrDefault()?.Status == status);
        }

        [Fact]
        public async Task An_opened_work_leave_request_shows_its_own_dates()
        {
            var day = DateTime.Today.AddDays(7);
            // The request starts at 10:00 a week from today and, from
            // EmployeeWithLeaveRequestAsync, ends at 12:00.
            await EmployeeWithLeaveRequestAsync(day.AddHours(10));
            await StartAsync();
            var list = await OpenAsync<WorkLeavesRequestListViewModel>(EProceduresOption.MyWorkLeaves, m => m.CanExecute && m.WorkLeavesRequestsListItemsSource?.Count == 1);
            var saved = list.WorkLeavesRequestsListItemsSource[0];
            Assert.Equal(day, saved.FromDateInDateTime.Date);
            await Tap(list.TapCommand, saved);
            var request = await OnScreenAsync<WorkLeavesRequestViewModel>(app, m => m.CanExecute && m.PickerWorkLeavesTypeSelectedItem != null);
            // The form keeps date and time apart. Adding the time-of-day span to the date's
            // midnight gives back the stored value, for example that day at 00:00 plus 10:00 is
            // 10:00.
            Assert.Equal(saved.FromDateInDateTime, request.WorkLeaveDateStart.Date + request.WorkLeaveTimeStart);
            Assert.Equal(saved.ToDateInDateTime, request.WorkLeaveDateEnd.Date + request.WorkLeaveTimeEnd);
        }

        [Fact]
        public async Task Manager_deletes_a_work_leave_request_only_once_the_employee_marked_it_deleted()
        {
            // The employee signs in inside the helper; the manager signs in again below.
            var (manager, employee) = await EmployeeWithLeaveRequestAsync();

            Assert.True(await f.SignInAsync(manager.Email, manager.Password));
            await StartAsync();
            var manage = await OpenAsync<WorkLeavesRequestManageListViewModel>(EProceduresOption.ManageWorkLeaves, m => m.CanExecute && m.WorkLeavesRequestsListItemsSource?.Count == 1);
            int n = Dialogs();
            await Tap(manage.DeleteCommand, manage.WorkLeavesRequestsListItemsSource[0]);
            // A request that is still open cannot be deleted by the manager, who is warned that
            // its status must first be "deleted".
            await Warned(n, AppResources.WorkLeavesRequestListPage_ToDeleteStatusShouldBeDeleted);

            Assert.True(await f.SignInAsync(employee.Email, employee.Password));
            await StartAsync();
            var list = await OpenAsync<WorkLeavesRequestListViewModel>(EProceduresOption.MyWorkLeaves, m => m.CanExecute && m.WorkLeavesRequestsListItemsSource?.Count == 1);
            // The employee's delete asks for a note, and AcceptNoteCommand sends it. The request
            // then drops out of the employee's list.
            await Tap(list.DeleteCommand, list.WorkLeavesRequestsListItemsSource[0]);
            await f.Main(() => { list.EntryNoteText = "Not needed"; });
            await Tap(list.AcceptNoteCommand);
            await AppFixture.Until(() => list.CanExecute && list.StackNoWorkLeavesRequestIsVisible);

            Assert.True(await f.SignInAsync(manager.Email, manager.Password));
            await StartAsync();
            manage = await OpenAsync<WorkLeavesRequestManageListViewModel>(EProceduresOption.ManageWorkLeaves, m => m.CanExecute && m.PickerStatusItemsSource != null);
            // The manager's list is filtered by status; choosing the deleted status brings back
            // the request the employee removed.
            await f.Main(() => { manage.PickerStatusSelectedItem = manage.PickerStatusItemsSource.Single(s => s.Value == (int)EWorkLeaveRequestStatus.WorkLeaveRequestDeleted); });
            await AppFixture.Until(() => manage.CanExecute && manage.WorkLeavesRequestsListItemsSource?.SingleOrDefault()?.Status == EWorkLeaveRequestStatus.WorkLeaveRequestDeleted);
            // The employee gave a note but no justification, and the row shows it as not
            // submitted.
            Assert.False(manage.WorkLeavesRequestsListItemsSource[0].JustificationSubmitted);
            await Tap(manage.DeleteCommand, manage.WorkLeavesRequestsListItemsSource[0]);
            await AppFixture.Until(() => manage.CanExecute && manage.StackNoWorkLeavesRequestIsVisible);
            // Over a window of a year either side of today, no request is left for the employee
            // once the manager has deleted it.
            Assert.Empty(await f.Main(() => Get<WorkLeavesRequestBL>().GetWorkLeaveRequestGetByDatesUsersAsync(new List<long> { employee.Id }, DateTime.Today.AddYears(-1), DateTime.Today.AddYears(1), new List<int>())));
        }

        [Fact]
        public async Task Employee_edits_a_work_leave_request_from_the_list_and_it_is_saved()
        {
            await EmployeeWithLeaveRequestAsync();
            await StartAsync();
            var list = await OpenAsync<WorkLeavesRequestListViewModel>(EProceduresOption.MyWorkLeaves, m => m.CanExecute && m.WorkLeavesRequestsListItemsSource?.Count == 1);
            await Tap(list.TapCommand, list.WorkLeavesRequestsListItemsSource[0]);
            // The form opens with the stored name, which marks it as loaded.
            var request = await OnScreenAsync<WorkLeavesRequestViewModel>(app, m => m.CanExecute && m.EntryNameText == "Check-up");
            await f.Main(() => { request.EntryNameText = "Blood test"; });
            await Tap(request.SaveCommand);
            // Editing goes through the same note step as a new request.
            await AppFixture.Until(() => request.StackEntryNoteIsVisible);
            await Tap(request.AcceptCommand);
            // The list reloads with the new name, showing the change was saved.
            await OnScreenAsync<WorkLeavesRequestListViewModel>(app, m => m.CanExecute && m.WorkLeavesRequestsListItemsSource?.SingleOrDefault()?.Name == "Blood test");
        }

        [Fact]
        public async Task Manager_creates_a_work_calendar_with_a_holiday_and_assigns_it()
        {
            await f.NewCompanyAsync();
            var employee = await f.AddUserAsync(ERole.Employee);
            await StartAsync();
            var list = await OpenAsync<WorkCalendarListViewModel>(EEnterpriseOption.WorkCalendars, m => m.CanExecute && m.StackNoWorkCalendarsIsVisible);

            await Tap(list.AddCommand);
            // A year chosen in the picker marks the form as loaded.
            var calendar = await OnScreenAsync<WorkCalendarViewModel>(app, m => m.CanExecute && m.PickerYearSelectedItem != null);
            await f.Main(() =>
            {
                calendar.EntryNameText = "Local holidays";
                // Day-type index 0 is the type the later assert reads back as PublicHoliday, and
                // the next day taps mark days with it.
                calendar.PickerDayTypeSelectedIndex = 0;
            });
            // Day 8 of the month the calendar opens on, which the assert below takes to be the
            // current month.
            await TapDays(8);
            await Tap(calendar.AssignedUsersCommand);
            var users = await OnScreenAsync<WorkCalendarSelectUsersViewModel>(app, m => m.CanExecute && m.UsersListItemsSource != null);
            await Select("UsersList", users.UsersListItemsSource.Single(u => u.Id == employee.Id));
            await Tap(users.SaveCommand);
            await OnScreenAsync<WorkCalendarViewModel>(app, m => m.CanExecute && m.EntryAssignedUsersText == "User Employee");
            await Tap(calendar.SaveCommand);
            await OnScreenAsync<WorkCalendarListViewModel>(app, m => m.CanExecute && m.WorkCalendarsListItemsSource?.Count == 1);

            var saved = await f.Main(() => Get<WorkCalendarsBL>().GetWorkCalendarAssignedToUserAsync(employee.Id));
            Assert.Equal(("Local holidays", DateTime.Today.Year), (saved.Name, saved.Year));
            // Day 8 of the current month as a day of the year. In a non-leap year, 8 March is 31 +
            // 28 + 8 = 67.
            var holiday = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 8).DayOfYear;
            // Exactly one public holiday is stored, the day tapped.
            Assert.Equal(new[] { holiday }, saved.CalendarDays.Where(d => d.TypeOfDay == (int)EWorkCalendarDayType.PublicHoliday).Select(d => d.DayOfYear));
        }

        [Fact]
        public async Task Manager_creates_schedules_of_each_type_and_assigns_one()
        {
            await f.NewCompanyAsync();
            var employee = await f.AddUserAsync(ERole.Employee);
            await StartAsync();
            var schedules = await OpenAsync<UserSchedulesViewModel>(EEnterpriseOption.Schedules, m => m.CanExecute && m.StackNoSchedulesIsVisible);

            await Tap(schedules.AddScheduleCommand);
            // The first round opens the calendar-schedule template and leaves with Return, so
            // nothing is stored; the list still counts one schedule after the fixed template
            // below.
            var type = await OnScreenAsync<SelectScheduleTypeViewModel>(app, m => m.CanExecute);
            await Tap(type.CalendarScheduleCommand);
            var annual = await OnScreenAsync<CalendarScheduleTemplateViewModel>(app, m => m.CanExecute);
            await Tap(annual.ReturnCommand);
            await OnScreenAsync<UserSchedulesViewModel>(app, m => m.CanExecute);

            await Tap(schedules.AddScheduleCommand);
            type = await OnScreenAsync<SelectScheduleTypeViewModel>(app, m => m.CanExecute);
            await Tap(type.FixScheduleCommand);
            var template = await OnScreenAsync<UserScheduleTemplateViewModel>(app, m => m.CanExecute && m.PickerHoursSundayItemsSource != null);
            await f.Main(() =>
            {
                template.ScheduleNameEntryText = "Office";
                // The Friday hours picker at index 6 is stored as 360 minutes, and index 0 for
                // Saturday and Sunday as 0. Monday is left as the form sets it, which the assert
                // reads as 480.
                template.PickerHoursFridaySelectedIndex = 6;
                template.PickerHoursSaturdaySelectedIndex = template.PickerHoursSundaySelectedIndex = 0;
            });
            await Tap(template.SaveCommand);
            await OnScreenAsync<UserSchedulesViewModel>(app, m => m.CanExecute && m.SchedulesItems?.Count == 1);

            await Tap(schedules.AssignScheduleCommand, schedules.SchedulesItems[0]);
            // Two users are offered: the manager and the employee.
            var assign = await OnScreenAsync<AssignUserScheduleViewModel>(app, m => m.CanExecute && m.UsersListItemsSource?.Count == 2);
            // Users are picked by setting Selected on their row item, not through the list's
            // SelectedItem.
            await f.Main(() => { assign.UsersListItemsSource.Single(u => u.UserId == employee.Id).Selected = true; });
            await Tap(assign.SaveCommand);
            await OnScreenAsync<UserSchedulesViewModel>(app, m => m.CanExecute);

            var assigned = await f.Main(() => Get<UsersSchedulesBL>().GetScheduleTemplateAssignedToUserAsync(employee.Id));
            // The saved template is read back by the Id of the row on screen.
            var saved = await f.Main(() => Get<UsersSchedulesBL>().GetVariableScheduleTemplateAsync(schedules.SchedulesItems[0].Id));
            Assert.Equal(("Office", "Office"), (assigned.Name, saved.Name));
            // Monday 480 (8 hours), Friday 360 (6 hours) and Sunday 0 minutes.
            Assert.Equal((480, 360, 0), (saved.MustWorkMinutesOnMonday, saved.MustWorkMinutesOnFriday, saved.MustWorkMinutesOnSunday));
        }

        [Fact]
        public async Task Procedures_show_a_free_company_the_premium_warning()
        {
            // No PremiumAsync here, so the company stays on the free licence.
            await f.NewCompanyAsync();
            await StartAsync();
            await f.TapMenuAsync(app, typeof(ProceduresView));
            var procedures = await OnScreenAsync<ProceduresViewModel>(app, m => m.Items?.Count > 0);
            // Each option except ApprovedWorkdays carries the premium star icon.
            Assert.All(procedures.Items.Where(i => i.ProceduresOption != EProceduresOption.ApprovedWorkdays), i => Assert.Equal("premiumstar_20.png", i.PremiumStar));

            await f.Main(() => procedures.SelectedItem = procedures.Items.First(i => i.ProceduresOption == EProceduresOption.MyHolidays));
            // Choosing a premium option opens the premium warning instead of the option's screen.
            await AppFixture.Until(() => Screen.Current(app) is PremiumWarningDialogView);
        }

        [Fact]
        public async Task Holidays_requests_the_code_refuses_show_its_message()
        {
            // The manager has no holidays policy, only the employee does, so the manager is
            // refused below.
            var employee = await EmployeeWithPolicyAsync(22);
            await StartAsync();
            var list = await OpenAsync<HolidaysRequestListViewModel>(EProceduresOption.MyHolidays, m => m.CanExecute && m.StackNoHolidaysRequestIsVisible);
            int n = Dialogs();
            await Tap(list.AddCommand);
            await Warned(n, AppResources.HolidaysRequestListPage_NoHolidaysPolicyMessage);
            // After the warning the list stays on screen and no request form opens.
            Assert.IsType<HolidaysRequestListView>(await AppFixture.ScreenOf(app));

            Assert.True(await f.SignInAsync(employee.Email, employee.Password));
            await StartAsync();
            list = await OpenAsync<HolidaysRequestListViewModel>(EProceduresOption.MyHolidays, m => m.CanExecute && m.StackNoHolidaysRequestIsVisible);
            await Tap(list.AddCommand);
            var request = await OnScreenAsync<HolidaysRequestViewModel>(app, m => m.CanExecute && m.PickerYearHolidaysSelectedItem > 0);
            n = Dialogs();
            await Tap(request.SaveCommand);
            // Saving with no day selected is refused with its own warning.
            await Warned(n, AppResources.HolidaysRequestPage_DaysNotSelected);

            await TapDays(12);
            await f.Main(() => { request.EditorNoteToApproversText = "Dentist"; });
            await Tap(request.SaveAndContinueCommand);
            // After save-and-continue the form stays open, and the days left now start with 21 (22
            // minus the one day saved).
            await AppFixture.Until(() => request.CanExecute && request.LabelDaysLeftText.StartsWith("21"));
            // Day 12 again, the day already stored by the save above.
            await TapDays(12);
            n = Dialogs();
            await Tap(request.SaveCommand);
            await Warned(n, AppResources.HolidaysRequestRequestedDaysAlreadyRequestedException);
            // The refused save keeps the request form on screen.
            Assert.IsType<HolidaysRequestView>(await AppFixture.ScreenOf(app));
            // Requests of this year and last year are read. Exactly one is stored, with the note
            // from the first save, so the refused save stored nothing.
            var saved = Assert.Single(await f.Main(() => Get<HolidaysRequestBL>().GetHolidaysRequestsByUserAsync(employee.Id, new List<int> { DateTime.Today.Year, DateTime.Today.Year - 1 })));
            Assert.Equal("Dentist", saved.Notes.Single().Note);
        }

        [Fact]
        public async Task Work_leaves_the_code_refuses_show_its_message()
        {
            await f.NewCompanyAsync();
            var employee = await f.AddUserAsync(ERole.Employee);
            await StartAsync();
            var list = await OpenAsync<WorkLeavesListViewModel>(EEnterpriseOption.WorkLeaves, m => m.CanExecute && m.WorkLeavesListItemsSource?.Count == 0);
            await Tap(list.AddCommand);
            var leave = await OnScreenAsync<WorkLeavesViewModel>(app, m => m.CanExecute && m.WorkleavesUsers?.Count == 2);
            int n = Dialogs();
            await Tap(leave.SaveCommand);
            // An empty form is refused first for its missing name.
            await Warned(n, AppResources.WorkLeavesEditPage_NameError);
            await f.Main(() => { leave.NameEntry = "Dentist"; leave.DaysHoursEntry = "2"; });
            await Tap(leave.SaveCommand);
            // With a name and hours but no users, the save is refused for the users. n is still
            // the count from before the first save, and Warned finds this second message among the
            // dialogs after it.
            await Warned(n, AppResources.WorkLeavesEditPage_UsersError);
            // Neither refused save stored a leave type for the company.
            Assert.Empty(await f.Main(() => Get<WorkLeavesBL>().WorkLeaveGetByCustomerAsync()));

            await f.Main(() => Get<WorkLeavesBL>().InsertWorkLeaveAsync(new WorkLeave { Name = "Dentist", IsPerHours = true, DefaultTimeInSeconds = 7200, Enabled = true, RequesterUsersId = new List<long> { employee.Id } }));
            Assert.True(await f.SignInAsync(employee.Email, employee.Password));
            var type = (await f.Main(() => Get<WorkLeavesBL>().WorkLeaveGetByUser(employee.Id))).Single();
            // A first request from now to three hours ahead, stored as the signed-in employee.
            await f.Main(() => Get<WorkLeavesRequestBL>().WorkLeaveRequestUpdate(new WorkLeaveRequest { Name = "First", UserId = employee.Id, WorkLeaveId = type.Id, FromUtcDate = DateTime.Now, ToUtcDate = DateTime.Now.AddHours(3) }));
            await StartAsync();
            var requests = await OpenAsync<WorkLeavesRequestListViewModel>(EProceduresOption.MyWorkLeaves, m => m.CanExecute && m.WorkLeavesRequestsListItemsSource?.Count == 1);
            await Tap(requests.AddCommand);
            var request = await OnScreenAsync<WorkLeavesRequestViewModel>(app, m => m.CanExecute && m.PickerWorkLeavesTypeItemsSource?.Count == 1);
            await f.Main(() => { request.PickerWorkLeavesTypeSelectedItem = request.PickerWorkLeavesTypeItemsSource[0]; request.EntryNameText = "Second"; });
            // The second request keeps the times the new form starts with and overlaps "First", so
            // the app refuses it after Accept.
            await Tap(request.SaveCommand);
            await Tap(request.AcceptCommand);
            await Warned(n, AppResources.WorkLeaveRequestOverlapsOthersException);
            // The refused request keeps its form on screen.
            Assert.IsType<WorkLeavesRequestView>(await AppFixture.ScreenOf(app));
        }
    }
}
