// Stand-in for the web API's procedure routes: holiday policies and requests, work leaves and their
// requests (all under Holidays/), work calendars (WorkCalendar/) and user schedules (UsersSchedules/),
// answered from the in-memory Store.
using System.Text.Json.Nodes;
using static ApiServer.AccountRoutes;
using static ApiServer.Store;

namespace ApiServer
{
    public static class ProcedureRoutes
    {
        const int Requested = 0, Approved = 1, Denied = 2, Deleted = 3;

        // Holiday policies
        static JsonObject Policy(Req r, long id) =>
            r.S.Find("holidayPolicies", id) is { } p && Long(p, "CustomerId") == r.MyCustomer ? p : throw new ApiError(30050, "The holidays policy does not exist");

        static JsonObject PolicyOf(Store s, long userId) => s.Table("holidayPolicies").FirstOrDefault(p => Longs(p, "AssignedUsers").Contains(userId));

        /// <summary>Stores the policy's users on it alone: a user has one holidays policy.</summary>
        static void SavePolicy(Req r, JsonObject p)
        {
            if (Longs(p, "Approvers").Any(a => CompanyUser(r, a) == null)) throw new ApiError(30055, "The approver is not valid");
            foreach (var other in r.S.Table("holidayPolicies").Where(o => Long(o, "Id") != Long(p, "Id")))
                other["AssignedUsers"] = Array(Longs(other, "AssignedUsers").Except(Longs(p, "AssignedUsers")));
        }

        static List<JsonObject> Requests(Req r) => r.S.Table("holidayRequests").Where(h => Long(h, "CustomerId") == r.MyCustomer).ToList();

        static int DaysUsed(Store s, long userId, int year) =>
            s.Table("holidayRequests").Where(h => Long(h, "UserId") == userId && Long(h, "Year") == year && Long(h, "RequestStatusId") != Denied).Sum(h => ((JsonArray)h["DaysRequestedList"]).Count);

        static JsonObject RequestView(Store s, JsonObject h)
        {
            var v = Copy(h);
            var policy = s.Find("holidayPolicies", Long(h, "HolidaysPolicyId"));
            int perYear = (int)Long(policy, "TotalDaysPerYear");
            v["DaysRequested"] = ((JsonArray)h["DaysRequestedList"]).Count;
            v["DaysPerYear"] = perYear;
            v["DaysLeft"] = perYear - DaysUsed(s, Long(h, "UserId"), (int)Long(h, "Year"));
            v["HolidaysTypeId"] = Long(policy, "HolidaysTypeId");
            v["HolidaysTypeName"] = Str(policy, "HolidaysTypeName");
            return v;
        }

        static JsonObject HolidayRequest(Req r, long id) =>
            Requests(r).FirstOrDefault(h => Long(h, "HolidaysRequestId") == id) ?? throw new ApiError(30052, "The holidays request does not exist");

        static void AddNote(Req r, JsonObject h, string note, int type)
        {
            if (string.IsNullOrEmpty(note) && type == 0) return;
            ((JsonArray)h["Notes"]).Add(new JsonObject
            {
                ["UserId"] = r.MyId, ["UserName"] = Str(r.Me, "Name"), ["PhotoInfo_UrlLowResPhoto"] = r.Me["Replicated"]?["PhotoInfo"]?["UrlLowResPhoto"]?.DeepClone(),
                ["Note"] = note, ["NoteDateTime"] = Compact(DateTime.Now), ["NoteType"] = type,
            });
        }

        /// <summary>Checks the days asked against the user's policy, other requests and clocked workdays.</summary>
        static void CheckDays(Req r, long userId, int year, List<string> days, long requestId)
        {
            var policy = PolicyOf(r.S, userId) ?? throw new ApiError(30050, "The user has no holidays policy");
            if (days.Count == 0) throw new ApiError(30056, "No working days were selected");
            var dates = days.Select(d => ParseDate(d).Value.Date).ToList();
            var taken = r.S.Table("holidayRequests").Where(h => Long(h, "UserId") == userId && Long(h, "HolidaysRequestId") != requestId && Long(h, "RequestStatusId") != Denied)
                .SelectMany(h => ((JsonArray)h["DaysRequestedList"]).Select(d => ParseDate(d.ToString()).Value.Date)).ToHashSet();
            if (dates.Any(taken.Contains)) throw new ApiError(30060, "The days were already requested");
            int used = DaysUsed(r.S, userId, year) - (requestId == 0 ? 0 : ((JsonArray)HolidayRequest(r, requestId)["DaysRequestedList"]).Count);
            if (used + dates.Count > Long(policy, "TotalDaysPerYear")) throw new ApiError(30057, "The days exceed the policy's days per year");
            var maxDate = new DateTime(Bool(policy, "MaxValidDateIsCurrentYear") ? year : year + 1, Math.Max(1, (int)Long(policy, "MaxMonthValid")), 1);
            maxDate = maxDate.AddDays(Math.Min(Math.Max(1, (int)Long(policy, "MaxDayValid")), DateTime.DaysInMonth(maxDate.Year, maxDate.Month)) - 1);
            if (Long(policy, "MaxMonthValid") > 0 && dates.Any(d => d > maxDate)) throw new ApiError(30058, "The days are after the policy's last valid date");
            if (r.S.Table("timeRecords").Any(t => Long(t, "UserId") == userId && dates.Contains((Date(t, "LocalTime") ?? default).Date)))
                throw new ApiError(30059, "The days overlap clocked time records");
        }

        static bool IsApprover(Req r, JsonObject h) =>
            IsManager(r.Me) || Longs(r.S.Find("holidayPolicies", Long(h, "HolidaysPolicyId")), "Approvers").Contains(r.MyId);

        static object Decide(Req r, int status)
        {
            var dto = r.Json;
            var h = HolidayRequest(r, Long(dto, "HolidaysRequestId"));
            if (!IsApprover(r, h)) throw new ApiError(30306, "The user is not a valid approver");
            if (Long(h, "RequestStatusId") == Approved) throw new ApiError(30054, "The holidays request is already approved");
            h["RequestStatusId"] = status;
            AddNote(r, h, Str(dto, "Note"), status == Approved ? 1 : 2);
            Notify(r.S, Long(h, "UserId"), "Holidays request", status == Approved ? "Your holidays request was approved" : "Your holidays request was denied");
            return null;
        }

        // Work leaves and their requests
        static JsonObject Leave(Req r, long id) =>
            r.S.Find("workLeaves", id) is { } l && Long(l, "CustomerId") == r.MyCustomer ? l : throw new ApiError(35103, "The work leave does not exist");

        static JsonObject LeaveRequest(Req r, long id) =>
            r.S.Find("workLeaveRequests", id) is { } w && Long(w, "CustomerId") == r.MyCustomer ? w : throw new ApiError(35100, "The work leave request does not exist");

        static JsonObject LeaveRequestView(Store s, JsonObject w)
        {
            var v = Copy(w);
            v["WorkLeave"] = s.Find("workLeaves", Long(w, "WorkLeaveId"))?.DeepClone();
            v["IsPerHours"] = Bool((JsonObject)v["WorkLeave"], "IsPerHours");
            return v;
        }

        static void AddLeaveNote(Req r, JsonObject w, JsonObject note)
        {
            if (string.IsNullOrEmpty(Str(note, "Note")) && string.IsNullOrEmpty(Str(note, "UrlDocumentAttached")) && note["NoteType"] == null) return;
            ((JsonArray)w["Notes"]).Add(new JsonObject
            {
                ["WorkLeaveRequestNotesId"] = ((JsonArray)w["Notes"]).Count + 1, ["WorkLeaveRequestId"] = Long(w, "Id"), ["UserId"] = r.MyId, ["UserName"] = Str(r.Me, "Name"),
                ["UserPhotoInfo_UrlLowResPhoto"] = r.Me["Replicated"]?["PhotoInfo"]?["UrlLowResPhoto"]?.DeepClone(), ["UrlDocumentAttached"] = Str(note, "UrlDocumentAttached"),
                ["Note"] = Str(note, "Note"), ["NoteDateTime"] = Compact(DateTime.Now), ["NoteType"] = note["NoteType"]?.DeepClone(),
            });
        }

        /// <summary>Writes the request's fields as sent, after checking the leave and the other requests of the user.</summary>
        static void SetLeaveRequest(Req r, JsonObject w, JsonObject dto)
        {
            var leave = Leave(r, Long(dto, "WorkLeaveId"));
            if (!Bool(leave, "Enabled")) throw new ApiError(35101, "The work leave is disabled");
            DateTime from = Date(dto, "FromUtcDate").Value, to = Date(dto, "ToUtcDate").Value;
            // An edited request keeps its user: the app sends none on edit.
            long userId = Long(CompanyUser(r, Long(w["UserId"] == null ? dto : w, "UserId")), "Id");
            if (r.S.Table("workLeaveRequests").Any(o => Long(o, "UserId") == userId && Long(o, "Id") != Long(w, "Id") && Long(o, "Status") <= Approved
                    && ParseDate(Str(o, "FromDate")) < to && ParseDate(Str(o, "ToDate")) > from))
                throw new ApiError(35104, "The work leave request overlaps others");
            if (Long(w, "Status") != Long(dto, "Status") && Long(w, "Id") != 0 && !IsManager(r.Me) && !Longs(r.S.Find("users", userId), "WorkLeaveApproverIds").Contains(r.MyId)
                    && !(Long(dto, "Status") == Deleted && userId == r.MyId))
                throw new ApiError(30306, "The user is not a valid approver");
            w["Name"] = Str(dto, "Name"); w["Description"] = Str(dto, "Description"); w["UserId"] = userId; w["UserName"] = Str(r.S.Find("users", userId), "Name");
            w["WorkLeaveId"] = Long(leave, "Id"); w["FromDate"] = Compact(from); w["ToDate"] = Compact(to);
            w["Status"] = dto["Status"]?.DeepClone() ?? Requested; w["JustificationSubmitted"] = Bool(dto, "JustificationSubmitted");
            AddLeaveNote(r, w, dto);
        }

        /// <summary>The approved holidays and work leave of the user under way now (HolidayRequest, WorkLeaveRequest).</summary>
        public static JsonObject ActiveAbsence(Req r, long userId)
        {
            var today = DateTime.Today;
            var holiday = r.S.Table("holidayRequests").FirstOrDefault(h => Long(h, "UserId") == userId && Long(h, "RequestStatusId") == Approved
                && ((JsonArray)h["DaysRequestedList"]).Any(d => ParseDate(d.ToString())?.Date == today));
            var leave = r.S.Table("workLeaveRequests").FirstOrDefault(w => Long(w, "UserId") == userId && Long(w, "Status") == Approved
                && ParseDate(Str(w, "FromDate")) <= DateTime.Now && ParseDate(Str(w, "ToDate")) >= (Bool(r.S.Find("workLeaves", Long(w, "WorkLeaveId")), "IsPerHours") ? DateTime.Now : today));
            return new JsonObject { ["HolidayRequest"] = holiday == null ? null : RequestView(r.S, holiday), ["WorkLeaveRequest"] = leave == null ? null : LeaveRequestView(r.S, leave) };
        }

        // Work calendars and schedules
        static JsonObject Calendar(Req r, long id) =>
            r.S.Find("workCalendars", id) is { } c && Long(c, "CustomerId") == r.MyCustomer ? c : throw new ApiError(30304, "The work calendar does not exist");

        static JsonObject CalendarOf(Store s, long userId, long year) =>
            s.Table("workCalendars").FirstOrDefault(c => Long(c, "Year") == year && Longs(c, "AssignedUserIds").Contains(userId));

        static void SaveCalendar(Req r, JsonObject c)
        {
            foreach (var other in r.S.Table("workCalendars").Where(o => Long(o, "Id") != Long(c, "Id") && Long(o, "Year") == Long(c, "Year")))
                other["AssignedUserIds"] = Array(Longs(other, "AssignedUserIds").Except(Longs(c, "AssignedUserIds")));
        }

        static JsonObject Schedule(Req r, long id) =>
            r.S.Find("schedules", id) is { } t && Long(t, "CustomerId") == r.MyCustomer ? t : throw new ApiError(30304, "The schedule does not exist");

        static JsonObject ScheduleOf(Store s, long userId) => s.Table("schedules").FirstOrDefault(t => Longs(t, "AssignedUserIds").Contains(userId));

        static int MinutesOn(JsonObject template, DateTime day) => (int)Long(template, $"MustWorkMinutesOn{day.DayOfWeek}");

        /// <summary>The day's type from the user's work calendar and approved holidays, else from the schedule.</summary>
        static int DayType(Store s, long userId, JsonObject template, DateTime day)
        {
            if (s.Table("holidayRequests").Any(h => Long(h, "UserId") == userId && Long(h, "RequestStatusId") == Approved && ((JsonArray)h["DaysRequestedList"]).Any(d => ParseDate(d.ToString())?.Date == day.Date)))
                return 4;
            var calendarDay = (CalendarOf(s, userId, day.Year)?["CalendarDays"] as JsonArray)?.Select(n => (JsonObject)n).FirstOrDefault(d => Long(d, "DayOfYear") == day.DayOfYear);
            return calendarDay != null ? (int)Long(calendarDay, "TypeOfDay") : template != null && MinutesOn(template, day) == 0 ? 1 : 3;
        }

        /// <summary>The minutes the user's schedule expects on the day: none on a day off, a holiday or without a schedule.</summary>
        public static int ExpectedMinutes(Store s, long userId, DateTime day) =>
            ScheduleOf(s, userId) is { } template && DayType(s, userId, template, day) == 3 ? MinutesOn(template, day) : 0;

        static JsonObject CurrentWorkday(Req r, long userId)
        {
            var template = ScheduleOf(r.S, Long(CompanyUser(r, userId), "Id"));
            if (template == null) return null;
            var day = new DateTime(r.QI("year"), 1, 1).AddDays(r.QI("dayOfYear") - 1);
            return new JsonObject { ["scheduleTypeId"] = Long(template, "Type"), ["startDate"] = Iso(day), ["endDate"] = Iso(day.AddMinutes(MinutesOn(template, day))), ["pauseList"] = new JsonArray() };
        }

        public static void Map(Dictionary<string, Func<Req, object>> m)
        {
            m["POST Holidays/InsertHolidaysPolicy"] = r =>
            {
                RequireManager(r);
                SavePolicy(r, r.S.AddOwned("holidayPolicies", r.Json, r.MyCustomer));
                return null;
            };
            m["PUT Holidays/UpdateHolidaysPolicy"] = r =>
            {
                RequireManager(r);
                SavePolicy(r, r.S.UpdateOwned("holidayPolicies", r.Json, r.MyCustomer, 30050));
                return null;
            };
            m["DELETE Holidays/DeleteHolidaysPolicy"] = r =>
            {
                RequireManager(r);
                var p = Policy(r, r.QL("Id"));
                if (Requests(r).Any(h => Long(h, "HolidaysPolicyId") == Long(p, "Id"))) throw new ApiError(30061, "The policy has requests");
                return r.S.Remove("holidayPolicies", Long(p, "Id"));
            };
            m["GET Holidays/GetHolidaysPolicyById"] = r => Policy(r, r.QL("Id"));
            m["GET Holidays/GetHolidaysPolicyAssignedToUser"] = r => PolicyOf(r.S, Long(CompanyUser(r, r.QL("userId")), "Id"));
            m["GET Holidays/GetAllHolidaysPoliciesByCustomer"] = r => Array(r.S.Table("holidayPolicies").Where(p => Long(p, "CustomerId") == r.MyCustomer));
            m["GET Holidays/GetAllHolidaysPoliciesByApprover"] = r => Array(r.S.Table("holidayPolicies").Where(p => Long(p, "CustomerId") == r.MyCustomer && Longs(p, "Approvers").Contains(r.QL("approverId"))));
            m["GET Holidays/GetHolidaysStatusByUserId"] = r =>
            {
                long userId = Long(CompanyUser(r, r.QL("userId")), "Id");
                var p = PolicyOf(r.S, userId);
                if (p == null) return null;
                int used = DaysUsed(r.S, userId, DateTime.Today.Year);
                return new JsonObject { ["UserId"] = userId, ["HolidaysPolicyId"] = Long(p, "Id"), ["HolidaysTypeName"] = Str(p, "HolidaysTypeName"), ["TotalDaysPerYear"] = Long(p, "TotalDaysPerYear"), ["DaysUsed"] = used, ["DaysLeft"] = Long(p, "TotalDaysPerYear") - used };
            };
            m["GET Holidays/GetHolidaysPolicyCheckBeforeInsertUpdate"] = r =>
            {
                int year = DateTime.Today.Year;
                var users = r.QLongs("CommaAssignedUsers");
                var exceed = users.Where(u => DaysUsed(r.S, u, year) > r.QI("totalDaysPerYear")).ToList();
                var typeChanges = users.Where(u => PolicyOf(r.S, u) is { } p && Long(p, "Id") != r.QL("holidaysPolicyId") && Long(p, "HolidaysTypeId") != r.QL("holidaysType")).ToList();
                var maxDate = r.QI("maxMonthValid") > 0 ? new DateTime(r.QB("maxValidDateIsCurrentYear") == true ? year : year + 1, r.QI("maxMonthValid"), Math.Max(1, r.QI("maxDayValid"))) : DateTime.MaxValue;
                var late = users.Where(u => r.S.Table("holidayRequests").Any(h => Long(h, "UserId") == u && Long(h, "RequestStatusId") != Denied && ((JsonArray)h["DaysRequestedList"]).Any(d => ParseDate(d.ToString()) > maxDate))).ToList();
                return new JsonObject { ["Result"] = exceed.Count + typeChanges.Count + late.Count == 0, ["UserIdsExceedMaxDays"] = Array(exceed), ["UserIdsHolidayTypeChanges"] = Array(typeChanges), ["UserIdsRequestExceedMaxDate"] = Array(late) };
            };

            m["POST Holidays/InsertHolidaysRequest"] = r =>
            {
                var dto = r.Json;
                long userId = Long(CompanyUser(r, Long(dto, "RequestedUserId") != 0 ? Long(dto, "RequestedUserId") : r.MyId), "Id");
                var days = ((JsonArray)dto["DaysRequested"] ?? new JsonArray()).Select(d => d.ToString()).ToList();
                CheckDays(r, userId, (int)Long(dto, "Year"), days, 0);
                var h = r.S.Add("holidayRequests", new JsonObject(Options)
                {
                    ["CustomerId"] = r.MyCustomer, ["UserId"] = userId, ["UserName"] = Str(r.S.Find("users", userId), "Name"), ["Year"] = Long(dto, "Year"),
                    ["RequestingDate"] = Compact(DateTime.Now), ["RequestStatusId"] = Requested, ["HolidaysPolicyId"] = Long(PolicyOf(r.S, userId), "Id"),
                    ["DaysRequestedList"] = Array(days), ["DaysConflictedList"] = new JsonArray(), ["Notes"] = new JsonArray(),
                }, "HolidaysRequestId");
                AddNote(r, h, Str(dto, "Note"), 0);
                foreach (var approver in Longs(PolicyOf(r.S, userId), "Approvers")) Notify(r.S, approver, "Holidays request", $"{Str(h, "UserName")} asks for {days.Count} days of holidays");
                return null;
            };
            m["PUT Holidays/UpdateHolidaysRequest"] = r =>
            {
                var dto = r.Json;
                var h = HolidayRequest(r, Long(dto, "HolidaysRequestId"));
                if (Long(h, "RequestStatusId") == Approved) throw new ApiError(30054, "The holidays request is already approved");
                var days = ((JsonArray)dto["DaysRequested"] ?? new JsonArray()).Select(d => d.ToString()).ToList();
                CheckDays(r, Long(h, "UserId"), (int)Long(dto, "Year"), days, Long(h, "HolidaysRequestId"));
                h["DaysRequestedList"] = Array(days); h["Year"] = Long(dto, "Year"); h["RequestStatusId"] = Requested;
                AddNote(r, h, Str(dto, "Note"), 0);
                return null;
            };
            m["DELETE Holidays/DeleteHolidaysRequest"] = r =>
            {
                var h = HolidayRequest(r, r.QL("id"));
                if (Long(h, "RequestStatusId") != Requested && !IsApprover(r, h)) throw new ApiError(30053, "A decided request cannot be deleted");
                return r.S.Remove("holidayRequests", Long(h, "HolidaysRequestId"), "HolidaysRequestId");
            };
            m["POST Holidays/ApproveRequest"] = r => Decide(r, Approved);
            m["POST Holidays/RejectRequest"] = r => Decide(r, Denied);
            m["GET Holidays/GetHolidaysRequestingById"] = r => RequestView(r.S, HolidayRequest(r, r.QL("id")));
            m["GET Holidays/GetHolidaysRequestingListByCustomer"] = r => Array(Requests(r).Where(h => Long(h, "Year") == r.QL("year")).Select(h => RequestView(r.S, h)));
            m["GET Holidays/GetHolidaysRequestingList"] = r =>
                Array(Requests(r).Where(h => Long(h, "UserId") == r.QL("userId") && r.QLongs("years").Contains(Long(h, "Year"))).Select(h => RequestView(r.S, h)));
            m["GET Holidays/GetHolidaysRequestingListByApprover"] = r =>
                Array(Requests(r).Where(h => Long(h, "Year") == r.QL("year") && Longs(r.S.Find("holidayPolicies", Long(h, "HolidaysPolicyId")), "Approvers").Contains(r.QL("approverid"))).Select(h => RequestView(r.S, h)));
            m["GET Holidays/GetHolidaysRequestSummaryByUserYear"] = r =>
            {
                var user = CompanyUser(r, r.QL("userid"));
                var p = PolicyOf(r.S, Long(user, "Id"));
                return new JsonObject { ["UserId"] = Long(user, "Id"), ["UserName"] = Str(user, "Name"), ["Year"] = r.QI("year"), ["DaysRequested"] = DaysUsed(r.S, Long(user, "Id"), r.QI("year")), ["DaysPerYear"] = Long(p, "TotalDaysPerYear"), ["HolidaysPolicyId"] = Long(p, "Id"), ["HolidaysTypeID"] = Long(p, "HolidaysTypeId") };
            };
            m["GET Holidays/GetPendingHolidaysAndWorkLeaves"] = r => new JsonObject
            {
                ["TotalHolidays"] = Requests(r).Count(h => Long(h, "RequestStatusId") == Requested && IsApprover(r, h) && Long(h, "UserId") != r.MyId),
                ["TotalWorkleaves"] = r.S.Table("workLeaveRequests").Count(w => Long(w, "CustomerId") == r.MyCustomer && Long(w, "Status") == Requested && Longs(r.S.Find("users", Long(w, "UserId")), "WorkLeaveApproverIds").Contains(r.MyId)),
            };
            m["GET Holidays/GetHolidayAndWorkLeaveActive"] = r => ActiveAbsence(r, r.MyId);
            m["GET Holidays/GetHolidayAndWorkLeaveActiveByUser"] = r => ActiveAbsence(r, Long(CompanyUser(r, r.QL("userId")), "Id"));
            m["GET Holidays/HolidaysRequestAndApprovedByUserIds"] = r => Array(r.QLongs("commausers").Select(u => new JsonObject
            {
                ["userId"] = u,
                ["daysState"] = Array(Requests(r).Where(h => Long(h, "UserId") == u && Long(h, "RequestStatusId") != Denied).SelectMany(h => ((JsonArray)h["DaysRequestedList"])
                    .Where(d => ParseDate(d.ToString()) >= r.QD("fromDate") && ParseDate(d.ToString()) <= r.QD("toDate"))
                    .Select(d => new JsonObject { ["dayHoliday"] = Iso(ParseDate(d.ToString()).Value), ["dayHolidayState"] = Long(h, "RequestStatusId") }))),
            }));

            m["POST Holidays/WorkLeaveInsert"] = r => { RequireManager(r); r.S.AddOwned("workLeaves", r.Json, r.MyCustomer)["Created"] = Compact(DateTime.Now); return null; };
            m["PUT Holidays/WorkLeaveUpdate"] = r => { RequireManager(r); r.S.UpdateOwned("workLeaves", r.Json, r.MyCustomer, 35103); return null; };
            m["DELETE Holidays/WorkLeaveDelete"] = r =>
            {
                RequireManager(r);
                var l = Leave(r, r.QL("id"));
                if (r.S.Table("workLeaveRequests").Any(w => Long(w, "WorkLeaveId") == Long(l, "Id"))) throw new ApiError(35105, "The work leave has requests");
                return r.S.Remove("workLeaves", Long(l, "Id"));
            };
            m["GET Holidays/WorkLeaveGetByCustomer"] = r => Array(r.S.Table("workLeaves").Where(l => Long(l, "CustomerId") == r.MyCustomer));
            m["GET Holidays/WorkLeaveGetByUser"] = r => Array(r.S.Table("workLeaves").Where(l => Long(l, "CustomerId") == r.MyCustomer && Longs(l, "RequesterUsersId").Contains(r.QL("userId"))));
            m["POST Holidays/WorkLeaveAddWorkLeavesToRequesterUser"] = r =>
            {
                var dto = r.Json;
                long userId = Long(CompanyUser(r, Long(dto, "UserId")), "Id");
                foreach (var l in r.S.Table("workLeaves").Where(l => Long(l, "CustomerId") == r.MyCustomer))
                    l["RequesterUsersId"] = Array(Longs(l, "RequesterUsersId").Where(u => u != userId).Concat(Longs(dto, "workLeavesIds").Contains(Long(l, "Id")) ? new[] { userId } : new long[0]));
                return null;
            };
            m["POST Holidays/WorkLeaveAssignApproversToUser"] = r =>
            {
                var dto = r.Json;
                CompanyUser(r, Long(dto, "WorkLeaveUserId"))["WorkLeaveApproverIds"] = Array(Longs(dto, "ApproverIds").Select(a => Long(CompanyUser(r, a), "Id")));
                return null;
            };
            m["GET Holidays/WorkLeaveGetApproversByUser"] = r => Array(Longs(CompanyUser(r, r.QL("userId")), "WorkLeaveApproverIds"));
            m["GET Holidays/WorkLeaveGetUsersByApprover"] = r => Array(CompanyUsers(r).Where(u => Longs(u, "WorkLeaveApproverIds").Contains(r.MyId)));

            m["POST Holidays/WorkLeaveRequestInsert"] = r =>
            {
                var w = New();
                w["Notes"] = new JsonArray();
                SetLeaveRequest(r, w, r.Json);
                w = r.S.Add("workLeaveRequests", w);
                w["CustomerId"] = r.MyCustomer; w["RequestedByUserId"] = r.MyId; w["RequestedByUserName"] = Str(r.Me, "Name"); w["RequestedDate"] = Compact(DateTime.Now);
                foreach (var note in (JsonArray)w["Notes"]) note["WorkLeaveRequestId"] = Long(w, "Id");
                foreach (var approver in Longs(r.S.Find("users", Long(w, "UserId")), "WorkLeaveApproverIds")) Notify(r.S, approver, "Work leave request", $"{Str(w, "UserName")} asks for {Str(w, "Name")}");
                return null;
            };
            m["PUT Holidays/WorkLeaveRequestUpdate"] = r =>
            {
                var dto = r.Json;
                var w = LeaveRequest(r, Long(dto, "Id"));
                long status = Long(w, "Status");
                SetLeaveRequest(r, w, dto);
                if (Long(w, "Status") != status) Notify(r.S, Long(w, "UserId"), "Work leave request", $"Your request {Str(w, "Name")} changed");
                return null;
            };
            m["POST Holidays/WorkLeaveRequestNotesInsert"] = r =>
            {
                var dto = r.Json;
                AddLeaveNote(r, LeaveRequest(r, Long(dto, "WorkLeaveRequestId")), dto);
                return null;
            };
            m["DELETE Holidays/WorkLeaveRequestDelete"] = r => r.S.Remove("workLeaveRequests", Long(LeaveRequest(r, r.QL("Id")), "Id"));
            m["GET Holidays/WorkLeaveRequestGetByIdIncludeWorkleave"] = r => LeaveRequestView(r.S, LeaveRequest(r, r.QL("id")));
            m["GET Holidays/WorkLeaveRequestGetByDatesUsers"] = r =>
            {
                var users = r.QLongs("userIdsInString");
                var statuses = r.QLongs("statusListInString");
                return Array(r.S.Table("workLeaveRequests").Where(w => Long(w, "CustomerId") == r.MyCustomer && users.Contains(Long(w, "UserId"))
                        && (statuses.Count == 0 || statuses.Contains(Long(w, "Status")))
                        && ParseDate(Str(w, "FromDate")) <= r.QD("toLocalDate") && ParseDate(Str(w, "ToDate")) >= r.QD("fromLocalDate")
                        && (r.QB("isJustificationSubmitted") is not { } j || Bool(w, "JustificationSubmitted") == j)
                        && (r.QB("isPaid") is not { } paid || Bool(r.S.Find("workLeaves", Long(w, "WorkLeaveId")), "IsPaid") == paid))
                    .Select(w => LeaveRequestView(r.S, w)));
            };

            // Work calendars
            m["POST WorkCalendar/InsertWorkCalendar"] = r => { RequireManager(r); SaveCalendar(r, r.S.AddOwned("workCalendars", r.Json, r.MyCustomer)); return null; };
            m["PUT WorkCalendar/UpdateWorkCalendar"] = r => { RequireManager(r); SaveCalendar(r, r.S.UpdateOwned("workCalendars", r.Json, r.MyCustomer, 30304)); return null; };
            m["DELETE WorkCalendar/DeleteWorkCalendar"] = r => { RequireManager(r); return r.S.Remove("workCalendars", Long(Calendar(r, r.QL("Id")), "Id")); };
            m["GET WorkCalendar/GetWorkCalendarById"] = r => Calendar(r, r.QL("Id"));
            m["GET WorkCalendar/GetWorkCalendarAssignedToUserId"] = r => CalendarOf(r.S, Long(CompanyUser(r, r.QL("userid")), "Id"), DateTime.Today.Year);
            m["GET WorkCalendar/GetWorkCalendarAssignedToUserPerYear"] = r => CalendarOf(r.S, Long(CompanyUser(r, r.QL("userid")), "Id"), r.QL("year"));
            m["GET WorkCalendar/GetWorkCalendarsByCustomerId"] = r => Array(r.S.Table("workCalendars").Where(c => Long(c, "CustomerId") == r.MyCustomer));

            // User schedules (variable templates: minutes to work on each day of the week)
            m["POST UsersSchedules/AddVariableScheduleTemplate"] = r =>
            {
                RequireManager(r);
                var t = r.S.AddOwned("schedules", r.Json, r.MyCustomer);
                t["Type"] = 0; t["AssignedUserIds"] = new JsonArray();
                return null;
            };
            m["PUT UsersSchedules/UpdateVariableScheduleTemplate"] = r => { RequireManager(r); r.S.UpdateOwned("schedules", r.Json, r.MyCustomer, 30304, "Type", "AssignedUserIds"); return null; };
            m["DELETE UsersSchedules/"] = r => { RequireManager(r); return r.S.Remove("schedules", Long(Schedule(r, r.QL("id")), "Id")); };
            m["POST UsersSchedules/AssignUserToSchedule"] = r =>
            {
                RequireManager(r);
                long userId = Long(CompanyUser(r, r.QL("assignedUserId")), "Id");
                foreach (var other in r.S.Table("schedules")) other["AssignedUserIds"] = Array(Longs(other, "AssignedUserIds").Where(u => u != userId));
                var t = Schedule(r, r.QL("scheduleId"));
                t["AssignedUserIds"] = Array(Longs(t, "AssignedUserIds").Append(userId));
                return null;
            };
            m["POST UsersSchedules/UnassignUserToSchedule"] = r =>
            {
                RequireManager(r);
                var t = Schedule(r, r.QL("scheduleId"));
                t["AssignedUserIds"] = Array(Longs(t, "AssignedUserIds").Where(u => u != r.QL("assignedUserId")));
                return null;
            };
            m["GET UsersSchedules/GetAllByCustomer"] = r => Array(r.S.Table("schedules").Where(t => Long(t, "CustomerId") == r.MyCustomer).Select(t => new JsonObject { ["Id"] = Long(t, "Id"), ["Name"] = Str(t, "Name"), ["Type"] = Long(t, "Type") }));
            m["GET UsersSchedules/GetScheduleTemplateAssignedToUser"] = r =>
                ScheduleOf(r.S, Long(CompanyUser(r, r.QL("userId")), "Id")) is { } t ? new JsonObject { ["Id"] = Long(t, "Id"), ["Name"] = Str(t, "Name"), ["Type"] = Long(t, "Type") } : null;
            m["GET UsersSchedules/GetUsersAssignedToSchedule"] = r => Array(Longs(Schedule(r, r.QL("userScheduleId")), "AssignedUserIds"));
            m["GET UsersSchedules/GetVariableScheduleTemplateById"] = r => Schedule(r, r.QL("id"));
            m["GET UsersSchedules/GetScheduleForSpecificDayOfYearInAnnualTemplate"] = r =>
                ScheduleOf(r.S, Long(CompanyUser(r, r.QL("userId")), "Id")) is { } t && Long(t, "Type") == 1 ? CurrentWorkday(r, r.QL("userId")) : null;
            m["GET UsersSchedules/GetSummaryCurrentUserWorkday"] = r => CurrentWorkday(r, r.MyId);
            m["GET UsersSchedules/GetSummaryCurrentWorkdayByUser"] = r => CurrentWorkday(r, r.QL("userId"));
            m["GET UsersSchedules/GetSummaryByUserInInterval"] = r =>
            {
                long userId = Long(CompanyUser(r, r.QL("userId")), "Id");
                var template = ScheduleOf(r.S, userId);
                var details = new JsonArray();
                for (var day = r.QD("fromDate").Date; day <= r.QD("toDate").Date; day = day.AddDays(1))
                {
                    details.Add(new JsonObject { ["DayType"] = DayType(r.S, userId, template, day), ["ExpectedWorkingMinutes"] = ExpectedMinutes(r.S, userId, day), ["ExpectedPausedMinutes"] = 0 });
                }
                return new JsonObject { ["ScheduleTypeId"] = Long(template, "Type"), ["Details"] = details };
            };
        }
    }
}
