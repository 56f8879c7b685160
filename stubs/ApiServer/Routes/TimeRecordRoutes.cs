// Stand-in for the web API's clocking routes: TimeRecords (workdays, pauses, change requests, history,
// validation), MyCustomers, MyProjects (work intervals), AssistedTimeRecords and Reports (mailed to the
// outbox), answered from the in-memory Store.
using System.Text;
using System.Text.Json.Nodes;
using static ApiServer.AccountRoutes;
using static ApiServer.Store;

namespace ApiServer
{
    public static class TimeRecordRoutes
    {
        const int Start = 0, Pause = 1, Resume = 2, End = 3;

        static DateTime ToUtc(JsonObject user, DateTime local)
        {
            try { return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(local, DateTimeKind.Unspecified), TimeZoneInfo.FindSystemTimeZoneById(Str((JsonObject)user["Replicated"], "TimeZoneId"))); }
            catch (Exception) { return local; }
        }

        static DateTime Local(JsonObject o, string name = "LocalTime") => Date(o, name) ?? DateTime.MinValue;

        static List<JsonObject> Records(Store s, long workdayId) =>
            s.Table("timeRecords").Where(t => Long(t, "WorkDayId") == workdayId).OrderBy(t => Local(t)).ThenBy(t => Long(t, "Type")).ToList();

        /// <summary>Workdays of the given users whose local start lies in [from, to].</summary>
        static IEnumerable<JsonObject> Workdays(Store s, IEnumerable<long> users, DateTime from, DateTime to) =>
            s.Table("workdays").Where(w => users.Contains(Long(w, "UserId")))
                .Select(w => (w, start: Records(s, Long(w, "Id")).FirstOrDefault()))
                .Where(x => x.start != null && Local(x.start) >= from && Local(x.start) <= to)
                .OrderByDescending(x => Local(x.start)).Select(x => x.w);

        /// <summary>The workday as TimeRecordWorkDay: its dates, whether it is open, and its working and pause times.</summary>
        public static JsonObject WorkdayView(Store s, JsonObject w)
        {
            var records = Records(s, Long(w, "Id"));
            var user = s.Find("users", Long(w, "UserId"));
            var last = records.Last();
            DateTime start = Local(records[0]), end = Long(last, "Type") == End ? Local(last) : DateTime.Now;
            double pause = 0;
            DateTime? pauseStart = null, lastPause = null, lastResume = null;
            foreach (var t in records)
            {
                if (Long(t, "Type") == Pause) pauseStart = lastPause = Local(t);
                else if (Long(t, "Type") == Resume && pauseStart != null) { pause += (Local(t) - pauseStart.Value).TotalSeconds; pauseStart = null; lastResume = Local(t); }
            }
            if (pauseStart != null) pause += (end - pauseStart.Value).TotalSeconds;
            double total = Math.Max(0, (end - start).TotalSeconds);
            return new JsonObject
            {
                ["Id"] = Long(w, "Id"), ["UserId"] = Long(w, "UserId"), ["Username"] = Str(user, "Name"),
                ["UserPhoto"] = user?["Replicated"]?["PhotoInfo"]?["UrlLowResPhoto"]?.DeepClone(),
                ["StartDate"] = records[0]["UtcTime"].DeepClone(), ["StartLocalDate"] = Iso(start),
                ["LastPauseStartLocalDate"] = lastPause == null ? null : Iso(lastPause.Value), ["LastPauseStartDate"] = lastPause == null ? null : Utc(ToUtc(user, lastPause.Value)),
                ["LastResumeLocalDate"] = lastResume == null ? null : Iso(lastResume.Value), ["LastResumeDate"] = lastResume == null ? null : Utc(ToUtc(user, lastResume.Value)),
                ["IsOpen"] = Long(last, "Type") != End,
                ["EndLocalDate"] = Long(last, "Type") == End ? Iso(end) : null, ["EndDate"] = Long(last, "Type") == End ? last["UtcTime"].DeepClone() : null,
                ["DurationInSeconds"] = (long)total, ["PauseDurationInSeconds"] = (long)pause, ["WorkingDurationInSeconds"] = (long)(total - pause),
                ["PausePercentage"] = total == 0 ? 0 : pause * 100 / total, ["WorkingPercentage"] = total == 0 ? 0 : (total - pause) * 100 / total,
            };
        }

        static JsonObject OpenWorkday(Store s, long userId) =>
            s.Table("workdays").FirstOrDefault(w => Long(w, "UserId") == userId && Long(Records(s, Long(w, "Id")).Last(), "Type") != End);

        static JsonObject AddRecord(Req r, JsonObject user, long workdayId, int type, DateTime local, JsonObject extra = null)
        {
            var t = extra == null ? New() : Copy(extra);
            t["UserId"] = Long(user, "Id"); t["CustomerId"] = Long(user, "CustomerId"); t["UserName"] = Str(user, "Name");
            t["WorkDayId"] = workdayId; t["Type"] = type; t["LocalTime"] = Iso(local); t["UtcTime"] = Utc(ToUtc(user, local));
            t = r.S.Add("timeRecords", t);
            History(r, t, "ADD");
            return t;
        }

        static void History(Req r, JsonObject t, string operation, JsonObject approver = null)
        {
            var by = r.User ?? approver;
            r.S.Add("history", new JsonObject(Options)
            {
                ["TimeRecordId"] = Long(t, "Id"), ["UserName"] = Str(t, "UserName"), ["NewUtcTime"] = t["UtcTime"]?.DeepClone(), ["NewLocalTime"] = t["LocalTime"]?.DeepClone(),
                ["Type"] = Long(t, "Type"), ["OperationType"] = operation, ["OperationDescription"] = operation, ["OperationDoneByUserName"] = Str(by, "Name"),
                ["OperationRequestedOnUtcDate"] = Utc(DateTime.UtcNow), ["OperationRequestedOnLocalDate"] = Iso(DateTime.Now),
                ["OperationApprovedByUserName"] = Str(approver ?? by, "Name"), ["OperationApprovedOnUtcDate"] = Utc(DateTime.UtcNow), ["OperationApprovedOnLocalDate"] = Iso(DateTime.Now),
            });
        }

        /// <summary>Clocks the user: the status the step needs, the record, the user's status and dates, and the project interval.</summary>
        static object Clock(Req r, int type)
        {
            var dto = r.Json;
            var user = CompanyUser(r, Long(dto, "UserId"));
            DateTime local = Date(dto, "LocalDateTime") ?? DateTime.Now;
            long status = Long(user, "WorkdayStatus");
            if (type == Start && status != 0) throw new ApiError(30018, "The workday has already started");
            if (type != Start && status == 0) throw new ApiError(30019, "The workday has not started");
            if ((type == Pause && status != 1) || (type == Resume && status != 2)) throw new ApiError(30020, "The pause or resume is not valid");
            long workdayId = type == Start ? Long(r.S.Add("workdays", new JsonObject(Options) { ["UserId"] = Long(user, "Id") }), "Id") : Long(OpenWorkday(r.S, Long(user, "Id")), "Id");
            var extra = new JsonObject(Options) { ["GeoInformation"] = dto["GeoInformation"]?.DeepClone() };
            if (type == Pause) { extra["PauseReason"] = dto["Reason"]?.DeepClone(); extra["PauseExtraInformation"] = Str(dto, "ExtraInformation"); }
            var t = AddRecord(r, user, workdayId, type, local, extra);
            if (!string.IsNullOrEmpty(Str(dto, "PhotoDataBase64")))
            {
                r.S.Add("photos", new JsonObject { ["TimeRecordId"] = Long(t, "Id"), ["Data"] = Str(dto, "PhotoDataBase64") });
                t["PhotoURL"] = $"{r.Host}/api/TimeRecords/Photo?timeRecordId={Long(t, "Id")}";
            }
            string when = type == Start || type == End ? "Workday" : "Pause";
            string edge = type == Start || type == Pause ? "Start" : "End";
            user["WorkdayStatus"] = type == Start || type == Resume ? 1 : type == Pause ? 2 : 0;
            user[$"Last{edge}{when}DateLocal"] = t["LocalTime"].DeepClone();
            user[$"Last{edge}{when}DateUTC"] = t["UtcTime"].DeepClone();
            if (type == Start) { user["LastEndWorkdayDateLocal"] = null; user["LastEndWorkdayDateUTC"] = null; }
            CloseInterval(r.S, user, local);
            if ((type == Start || type == Resume) && user["DefaultProject"] is JsonObject project) OpenInterval(r.S, user, workdayId, project, local);
            foreach (var watcher in r.S.Table("users").Where(u => Longs(u, "NotifyOnTimeRecordOf").Contains(Long(user, "Id"))))
                r.S.Outbox.Send(Str(watcher, "Email"), $"{Str(user, "Name")}: {new[] { "start", "pause", "resume", "end" }[type]} of workday at {local:g}", "");
            return true;
        }

        // Work intervals in projects
        static void CloseInterval(Store s, JsonObject user, DateTime local)
        {
            foreach (var i in s.Table("intervals").Where(i => Long(i, "UserId") == Long(user, "Id") && i["EndDateInString"] == null))
            {
                i["EndDateInString"] = Compact(local);
                i["DurationInSeconds"] = (long)(local - Date(i, "StartDateInString").Value).TotalSeconds;
            }
        }

        static void OpenInterval(Store s, JsonObject user, long workdayId, JsonObject project, DateTime local)
        {
            var p = s.Find("projects", Long(project, "ProjectId"));
            var c = s.Find("myCustomers", Long(p, "MyCustomerId"));
            s.Add("intervals", new JsonObject(Options)
            {
                ["UserId"] = Long(user, "Id"), ["WorkdayId"] = workdayId, ["ProjectId"] = Long(p, "Id"), ["ProjectName"] = Str(p, "Name"),
                ["MyCustomerId"] = Long(c, "Id"), ["MyCustomerName"] = Str(c, "Name"), ["TaskType"] = project["TaskType"]?.DeepClone(), ["TaskDescription"] = Str(project, "TaskDescription"),
                ["StartDateInString"] = Compact(local), ["DurationInSeconds"] = 0,
            });
        }

        static List<JsonObject> Intervals(Store s, long workdayId) => s.Table("intervals").Where(i => Long(i, "WorkdayId") == workdayId).OrderBy(i => Str(i, "StartDateInString")).ToList();

        static JsonObject IntervalsDto(Store s, JsonObject workday, JsonArray intervals) => new()
        {
            ["userId"] = Long(workday, "UserId"), ["username"] = Str(s.Find("users", Long(workday, "UserId")), "Name"), ["workDayId"] = Long(workday, "Id"), ["workIntervals"] = intervals,
        };

        static JsonObject Summary(Store s, long userId, DateTime from, DateTime to)
        {
            var items = s.Table("intervals").Where(i => Long(i, "UserId") == userId && Date(i, "StartDateInString") >= from && Date(i, "StartDateInString") <= to)
                .Select(i => new JsonObject
                {
                    ["projectName"] = Str(i, "ProjectName"), ["startDate"] = Iso(Date(i, "StartDateInString").Value), ["endDate"] = Iso(Date(i, "EndDateInString") ?? DateTime.Now),
                    ["durationInSeconds"] = Long(i, "DurationInSeconds"), ["taskType"] = i["TaskType"]?.DeepClone(), ["taskDescription"] = Str(i, "TaskDescription"), ["myCustomerName"] = Str(i, "MyCustomerName"),
                }).ToList();
            return new JsonObject { ["username"] = Str(s.Find("users", userId), "Name"), ["totalSeconds"] = items.Sum(i => Long(i, "durationInSeconds")), ["intervals"] = Array(items) };
        }

        static JsonObject DefaultProject(Store s, JsonObject user)
        {
            if (user["DefaultProject"] is not JsonObject d) return null;
            var p = s.Find("projects", Long(d, "ProjectId"));
            return new JsonObject { ["MyCustomerId"] = Long(p, "MyCustomerId"), ["ProjectId"] = Long(p, "Id"), ["ProjectName"] = Str(p, "Name"), ["TaskType"] = d["TaskType"]?.DeepClone(), ["TaskDescription"] = Str(d, "TaskDescription") };
        }

        static void SetDefaultProject(Req r, JsonObject user, JsonObject dto)
        {
            if (r.S.Find("projects", Long(dto, "ProjectId")) is not { } p || Long(p, "CustomerId") != r.MyCustomer) throw new ApiError(30304, "The project does not belong to the company");
            user["DefaultProject"] = Copy(dto);
            var workday = OpenWorkday(r.S, Long(user, "Id"));
            CloseInterval(r.S, user, DateTime.Now);
            if (workday != null && Long(user, "WorkdayStatus") == 1) OpenInterval(r.S, user, Long(workday, "Id"), dto, DateTime.Now);
        }

        static void LeaveProject(Store s, JsonObject user)
        {
            user.Remove("DefaultProject");
            CloseInterval(s, user, DateTime.Now);
        }

        // Workday edits and change requests
        static void CheckWorkday(Req r, JsonObject dto)
        {
            var list = ((JsonArray)dto["TimeRecordsList"]).Select(n => (JsonObject)n).ToList();
            DateTime? Of(int type) => list.Where(t => Long(t, "Type") == type).Select(t => Date(t, "LocalDateInString")).FirstOrDefault();
            DateTime start = Of(Start) ?? throw new ApiError(30001, "The workday has no start");
            DateTime? end = Of(End);
            if (list.Any(t => Date(t, "LocalDateInString") > DateTime.Now)) throw new ApiError(30111, "The date is in the future");
            if (end < start) throw new ApiError(30109, "The start is later than the end");
            var pauses = list.Where(t => Long(t, "Type") == Pause).Select(t => Date(t, "LocalDateInString").Value).OrderBy(d => d).ToList();
            var resumes = list.Where(t => Long(t, "Type") == Resume).Select(t => Date(t, "LocalDateInString").Value).OrderBy(d => d).ToList();
            for (int i = 0; i < pauses.Count; i++)
            {
                if (pauses[i] < start) throw new ApiError(30113, "A pause is before the start");
                if (pauses[i] > end) throw new ApiError(30114, "A pause is after the end");
                if (i < resumes.Count && resumes[i] < pauses[i]) throw new ApiError(30105, "A pause is later than its resume");
            }
            if (resumes.Any(d => d < start)) throw new ApiError(30115, "A resume is before the start");
            if (resumes.Any(d => d > end)) throw new ApiError(30116, "A resume is after the end");
            foreach (var i in (dto["WorkIntervals"] as JsonArray ?? new JsonArray()).Select(n => (JsonObject)n))
            {
                DateTime from = Date(i, "StartDateInString").Value, to = Date(i, "EndDateInString") ?? from;
                if (to < from) throw new ApiError(30177, "The project starts later than it ends");
                if (from < start || to > (end ?? DateTime.MaxValue)) throw new ApiError(30175, "The project is out of the workday");
            }
            long userId = Long(dto, "UserId") != 0 ? Long(dto, "UserId") : Long(dto, "RequestedByUserId");
            foreach (var w in r.S.Table("workdays").Where(w => Long(w, "UserId") == userId && Long(w, "Id") != Long(dto, "WorkdayId")))
            {
                var other = Records(r.S, Long(w, "Id"));
                DateTime oStart = Local(other[0]), oEnd = Long(other.Last(), "Type") == End ? Local(other.Last()) : DateTime.MaxValue;
                if (start < oEnd && (end ?? DateTime.MaxValue) > oStart) throw new ApiError(oStart < start ? 30107 : 30108, "The workday overlaps another workday");
            }
        }

        /// <summary>Writes the workday's records and intervals as sent: records kept by Id, new ones added, missing ones removed.</summary>
        static void ApplyWorkday(Req r, JsonObject dto, JsonObject approver = null)
        {
            long userId = Long(dto, "UserId") != 0 ? Long(dto, "UserId") : Long(dto, "RequestedByUserId");
            var user = r.S.Find("users", userId);
            long workdayId = Long(dto, "WorkdayId");
            if (r.S.Find("workdays", workdayId) == null) workdayId = Long(r.S.Add("workdays", new JsonObject(Options) { ["UserId"] = userId }), "Id");
            var kept = new List<long>();
            foreach (var item in ((JsonArray)dto["TimeRecordsList"]).Select(n => (JsonObject)n))
            {
                DateTime local = Date(item, "LocalDateInString").Value;
                var t = r.S.Find("timeRecords", Long(item, "Id"));
                if (t == null || Long(t, "WorkDayId") != workdayId)
                    t = AddRecord(r, user, workdayId, (int)Long(item, "Type"), local);
                else if (Local(t) != local)
                {
                    t["LocalTime"] = Iso(local); t["UtcTime"] = Utc(ToUtc(user, local));
                    if (!Bool(item, "KeepGeoLocalization")) t.Remove("GeoInformation");
                    History(r, t, "UPDATE", approver);
                }
                if (Long(item, "Type") == Pause) { t["PauseReason"] = item["PauseReason"]?.DeepClone(); t["PauseExtraInformation"] = Str(item, "PauseDescription"); }
                kept.Add(Long(t, "Id"));
            }
            r.S.Table("timeRecords").RemoveAll(t => Long(t, "WorkDayId") == workdayId && !kept.Contains(Long(t, "Id")));
            if (dto["WorkIntervals"] is JsonArray intervals) ReplaceIntervals(r.S, userId, workdayId, intervals);
        }

        static void ReplaceIntervals(Store s, long userId, long workdayId, JsonArray intervals)
        {
            s.Table("intervals").RemoveAll(i => Long(i, "WorkdayId") == workdayId);
            foreach (var i in intervals.Select(n => (JsonObject)n))
            {
                var added = s.Add("intervals", i);
                added["UserId"] = userId; added["WorkdayId"] = workdayId;
                if (s.Find("projects", Long(added, "ProjectId")) is { } p)
                {
                    added["ProjectName"] = Str(p, "Name"); added["MyCustomerName"] = Str(s.Find("myCustomers", Long(p, "MyCustomerId")), "Name");
                }
                var from = Date(i, "StartDateInString"); var to = Date(i, "EndDateInString");
                if (from != null && to != null) added["DurationInSeconds"] = (long)(to.Value - from.Value).TotalSeconds;
            }
        }

        static JsonObject AddRequest(Req r, string operation, long workdayId, JsonObject payload, string note)
        {
            if (payload != null) payload["RequestedByUserId"] = r.MyId;
            var p = r.S.Add("pendingRequests", new JsonObject(Options)
            {
                ["customerId"] = r.MyCustomer, ["requestedByUserId"] = r.MyId, ["requestedByUserName"] = Str(r.Me, "Name"),
                ["requestedOnUtcDate"] = Utc(DateTime.UtcNow), ["requestedOnLocalDate"] = Iso(DateTime.Now), ["operationType"] = operation, ["note"] = note,
                ["WorkDayId"] = workdayId, ["Payload"] = payload,
            }, "id");
            foreach (var manager in CompanyUsers(r).Where(IsManager))
                Notify(r.S, Long(manager, "Id"), "Workday change request", $"{Str(r.Me, "Name")} asks to change a workday");
            return p;
        }

        static JsonObject Request(Req r, long id) =>
            r.S.Find("pendingRequests", id, "id") is { } p && Long(p, "customerId") == r.MyCustomer ? p : throw new ApiError(30303, "The request does not exist");

        static bool CanEditDirectly(Req r, long userId) => IsManager(r.Me) || (Str(r.Me, "Role") == "TeamLeader" && Longs(r.Me, "ManagedUserIds").Contains(userId));

        static object RequestPayload(Req r, long id) => Request(r, id)["Payload"]?.DeepClone();

        static List<long> Team(Req r) => IsManager(r.Me) ? CompanyUsers(r).Select(u => Long(u, "Id")).ToList() : Longs(r.Me, "ManagedUserIds").Append(r.MyId).ToList();

        static JsonArray RecordsOf(Req r, IEnumerable<long> users, DateTime from, DateTime to, int take = int.MaxValue) =>
            Array(r.S.Table("timeRecords").Where(t => users.Contains(Long(t, "UserId")) && Local(t) >= from && Local(t) <= to).OrderByDescending(t => Local(t)).ThenByDescending(t => Long(t, "Id")).Take(take));

        static JsonObject Record(Req r, long id) =>
            r.S.Find("timeRecords", id) is { } t && Long(t, "CustomerId") == r.MyCustomer ? t : throw new ApiError(30303, "The time record does not exist");

        static string Report(Req r, string title, IEnumerable<long> users, DateTime from, DateTime to, long projectId = 0)
        {
            var text = new StringBuilder($"{title}, {from:d} - {to:d}\n");
            foreach (var userId in users)
            {
                var user = CompanyUser(r, userId);
                var workdays = Workdays(r.S, new[] { userId }, from, to).Select(w => WorkdayView(r.S, w)).Reverse().ToList();
                text.AppendLine($"{Str(user, "Name")}: {workdays.Count} workdays, {TimeSpan.FromSeconds(workdays.Sum(w => Long(w, "WorkingDurationInSeconds")))} worked, {TimeSpan.FromSeconds(workdays.Sum(w => Long(w, "PauseDurationInSeconds")))} paused");
                foreach (var w in workdays) text.AppendLine($"  {Str(w, "StartLocalDate")} - {Str(w, "EndLocalDate")}  worked {TimeSpan.FromSeconds(Long(w, "WorkingDurationInSeconds"))}");
                foreach (var i in (JsonArray)Summary(r.S, userId, from, to)["intervals"])
                    if (projectId == 0 || Str((JsonObject)i, "projectName") == Str(r.S.Find("projects", projectId), "Name"))
                        text.AppendLine($"  {Str((JsonObject)i, "myCustomerName")} / {Str((JsonObject)i, "projectName")}: {Str((JsonObject)i, "startDate")} {TimeSpan.FromSeconds(Long((JsonObject)i, "durationInSeconds"))}");
            }
            return Mail(r, title, text);
        }

        static string Mail(Req r, string title, StringBuilder text)
        {
            r.S.Outbox.Send(Str(r.Me, "Email"), title, text.ToString());
            return null;
        }

        static string Hours(TimeSpan worked, TimeSpan expected) => $"worked {worked}, expected {expected}, difference {worked - expected}";

        /// <summary>Per user and day: the hours worked, the hours the user's schedule (UsersSchedules) expects and the difference.</summary>
        static string ExtraHoursReport(Req r, string title)
        {
            var dto = r.Json;
            DateTime from = Date(dto, "LocalStartDateInString").Value, to = Date(dto, "LocalEndDateInString").Value;
            var text = new StringBuilder($"{title}, {from:d} - {to:d}\n");
            foreach (var user in Longs(dto, "UsersId").Select(u => CompanyUser(r, u)))
            {
                long userId = Long(user, "Id");
                var worked = Workdays(r.S, new[] { userId }, from, to).Select(w => WorkdayView(r.S, w))
                    .GroupBy(w => Date(w, "StartLocalDate").Value.Date).ToDictionary(g => g.Key, g => TimeSpan.FromSeconds(g.Sum(w => Long(w, "WorkingDurationInSeconds"))));
                var days = Enumerable.Range(0, (to.Date - from.Date).Days + 1).Select(d => from.Date.AddDays(d))
                    .Select(day => (day, worked: worked.GetValueOrDefault(day), expected: TimeSpan.FromMinutes(ProcedureRoutes.ExpectedMinutes(r.S, userId, day))))
                    .Where(d => d.worked + d.expected > TimeSpan.Zero).ToList();
                text.AppendLine($"{Str(user, "Name")}: {Hours(TimeSpan.FromTicks(days.Sum(d => d.worked.Ticks)), TimeSpan.FromTicks(days.Sum(d => d.expected.Ticks)))}");
                foreach (var d in days) text.AppendLine($"  {d.day:yyyy-MM-dd}: {Hours(d.worked, d.expected)}");
            }
            return Mail(r, title, text);
        }

        /// <summary>The month's hours per employee and project.</summary>
        static string MonthByProjectReport(Req r, string title)
        {
            var dto = r.Json;
            var month = new DateTime((int)Long(dto, "Year"), (int)Long(dto, "Month"), 1);
            var text = new StringBuilder($"{title}, {month:yyyy-MM}\n");
            foreach (var user in Longs(dto, "UsersId").Select(u => CompanyUser(r, u)))
                foreach (var project in ((JsonArray)Summary(r.S, Long(user, "Id"), month, month.AddMonths(1).AddSeconds(-1))["intervals"]).Select(i => (JsonObject)i)
                        .GroupBy(i => $"{Str(i, "myCustomerName")} / {Str(i, "projectName")}"))
                    text.AppendLine($"{Str(user, "Name")}, {project.Key}: {TimeSpan.FromSeconds(project.Sum(i => Long(i, "durationInSeconds")))}");
            return Mail(r, title, text);
        }

        static string ReportFromBody(Req r, string title)
        {
            var dto = r.Json;
            var users = Longs(dto, "UsersId") is { Count: > 0 } ids ? ids : new List<long> { Long(dto, "UserId") != 0 ? Long(dto, "UserId") : r.MyId };
            long projectId = Long(dto, "ProjectId");
            if (projectId != 0) users = r.S.Table("intervals").Where(i => Long(i, "ProjectId") == projectId).Select(i => Long(i, "UserId")).Distinct().ToList();
            return Report(r, title, users, Date(dto, "LocalStartDateInString").Value, Date(dto, "LocalEndDateInString").Value, projectId);
        }

        public static void Map(Dictionary<string, Func<Req, object>> m)
        {
            m["POST TimeRecords/RegisterStartWorkday"] = r => Clock(r, Start);
            m["POST TimeRecords/RegisterPauseWorkday"] = r => Clock(r, Pause);
            m["POST TimeRecords/RegisterResumeWorkday"] = r => Clock(r, Resume);
            m["POST TimeRecords/RegisterEndWorkday"] = r => Clock(r, End);
            m["GET TimeRecords/Photo"] = r => Convert.FromBase64String(Str(r.S.Find("photos", r.QL("timeRecordId"), "TimeRecordId"), "Data"));
            m["GET TimeRecords/GetLastXByCustomer"] = r => RecordsOf(r, CompanyUsers(r).Select(u => Long(u, "Id")), DateTime.MinValue, DateTime.MaxValue, r.QI("numberRecords"));
            m["GET TimeRecords/GetLastXByAssignedUsers"] = r => RecordsOf(r, Longs(r.Me, "ManagedUserIds"), DateTime.MinValue, DateTime.MaxValue, r.QI("numberRecords"));
            m["GET TimeRecords/GetCurrentWorkDay"] = r => OpenWorkday(r.S, Long(CompanyUser(r, r.QL("userId")), "Id")) is { } w ? Array(Records(r.S, Long(w, "Id"))) : new JsonArray();
            m["GET TimeRecords/GetTimeRecordById"] = r => Record(r, r.QL("timeRecordId"));
            m["GET TimeRecords/GetByWorkday"] = r => Array(Records(r.S, r.QL("workDayId")).Where(t => Long(t, "CustomerId") == r.MyCustomer));
            m["GET TimeRecords/GetTimeRecordByUser"] = r => RecordsOf(r, new[] { Long(CompanyUser(r, r.QL("userId")), "Id") }, r.QD("localStartDate"), r.QD("localEndDate"));
            m["GET TimeRecords/GetTimeRecordWorkDayByUserStartDateBetween"] = r =>
                Array(Workdays(r.S, new[] { Long(CompanyUser(r, r.QL("userId")), "Id") }, r.QD("fromLocalStartDate"), r.QD("toLocalStartDate")).Select(w => WorkdayView(r.S, w)));
            m["GET TimeRecords/GetTimeRecordWorkDayByUser"] = r =>
                Array(Workdays(r.S, new[] { Long(CompanyUser(r, r.QL("userId")), "Id") }, r.QD("localStartDate"), r.QD("localEndDate")).Select(w => WorkdayView(r.S, w)));
            m["GET TimeRecords/GetTimeRecordWorkDayByCustomer"] = r =>
                Array(Workdays(r.S, CompanyUsers(r).Select(u => Long(u, "Id")), r.QD("localStartDate"), r.QD("localEndDate")).Select(w => WorkdayView(r.S, w)));
            m["GET TimeRecords/GetTimeRecordWorkDayByAssignedUsers"] = r =>
                Array(Workdays(r.S, Longs(r.Me, "ManagedUserIds"), r.QD("localStartDate"), r.QD("localEndDate")).Select(w => WorkdayView(r.S, w)));
            m["GET TimeRecords/GetInTimeLineSerialized"] = r =>
            {
                var data = new JsonArray();
                foreach (var w in Workdays(r.S, new[] { Long(CompanyUser(r, r.QL("userId")), "Id") }, r.QD("localStartDate"), r.QD("localEndDate")).Reverse())
                {
                    var records = Records(r.S, Long(w, "Id"));
                    data.Add(new JsonObject { ["$type"] = "RalleLia.Models.TimeRecordTimeLineStartDay, RalleLia", ["LocalDate"] = Iso(Local(records[0]).Date) });
                    data.Add(new JsonObject { ["$type"] = "RalleLia.Models.TimeRecordTimeLineStart, RalleLia", ["LocalStartDate"] = Iso(Local(records[0])) });
                    foreach (var t in records.Skip(1).Where(t => Long(t, "Type") != End))
                        data.Add(new JsonObject { ["$type"] = "RalleLia.Models.TimeRecordTimeLineAction, RalleLia", ["LocalDateTime"] = Iso(Local(t)), ["Type"] = Long(t, "Type"), ["PauseReason"] = t["PauseReason"]?.DeepClone(), ["TimeRecordId"] = Long(t, "Id") });
                    if (Long(records.Last(), "Type") == End)
                        data.Add(new JsonObject { ["$type"] = "RalleLia.Models.TimeRecordTimeLineEnd, RalleLia", ["LocalEndDate"] = Iso(Local(records.Last())) });
                }
                return new JsonObject { ["LocalStartDate"] = Iso(r.QD("localStartDate")), ["LocalEndDate"] = Iso(r.QD("localEndDate")), ["Data"] = data };
            };
            m["GET TimeRecords/GetTimeRecordHistoryById"] = r => Array(r.S.Table("history").Where(h => Long(h, "TimeRecordId") == Long(Record(r, r.QL("timeRecordId")), "Id")));
            m["GET TimeRecords/GetTimeRecordsNotValidated"] = r =>
                Array(r.S.Table("timeRecords").Where(t => Team(r).Contains(Long(t, "UserId")) && t["ValidationDate"] == null).OrderByDescending(t => Local(t)));
            m["PUT TimeRecords/ValidateTimeRecord"] = r =>
            {
                var t = Record(r, r.QL("timeRecordId"));
                if (!CanEditDirectly(r, Long(t, "UserId"))) throw new ApiError(30301, "The user is not a manager");
                t["ValidationDate"] = Utc(DateTime.UtcNow); t["ValidatedBy"] = r.MyId;
                History(r, t, "VALIDATE");
                return true;
            };
            m["PUT TimeRecords/UnvalidateTimeRecord"] = r =>
            {
                var t = Record(r, r.QL("timeRecordId"));
                if (!CanEditDirectly(r, Long(t, "UserId"))) throw new ApiError(30301, "The user is not a manager");
                t["ValidationDate"] = null; t["ValidatedBy"] = null;
                History(r, t, "UNVALIDATE");
                return true;
            };
            m["PUT TimeRecords/UpdateTimeRecordWithDTO"] = r =>
            {
                var dto = r.Json;
                var t = Record(r, Long(dto, "Id"));
                if (!CanEditDirectly(r, Long(t, "UserId"))) throw new ApiError(30301, "The user is not a manager");
                var records = Records(r.S, Long(t, "WorkDayId"));
                int index = records.FindIndex(x => Long(x, "Id") == Long(t, "Id"));
                DateTime local = Date(dto, "LocalTime") ?? Local(t);
                if (index > 0 && local < Local(records[index - 1])) throw new ApiError(30103, "The date is before the prior time record");
                if (index < records.Count - 1 && local > Local(records[index + 1])) throw new ApiError(30102, "The date is after the next time record");
                t["LocalTime"] = Iso(local); t["UtcTime"] = Utc(ToUtc(r.S.Find("users", Long(t, "UserId")), local));
                t["PauseReason"] = dto["PauseReason"]?.DeepClone(); t["PauseExtraInformation"] = Str(dto, "PauseExtraInformation"); t["GeoInformation"] = dto["GeoInformation"]?.DeepClone();
                History(r, t, "UPDATE");
                return true;
            };
            m["PUT TimeRecords/InsertUpdateCompleteWorkdayWithWorkintervals"] = r =>
            {
                var dto = r.Json;
                long userId = Long(CompanyUser(r, Long(dto, "UserId")), "Id");
                CheckWorkday(r, dto);
                if (CanEditDirectly(r, userId)) ApplyWorkday(r, dto);
                else if (userId != r.MyId) throw new ApiError(30302, "The user is not a team leader");
                else
                {
                    r.S.Table("pendingRequests").RemoveAll(p => Long(p, "WorkDayId") == Long(dto, "WorkdayId") && Long(dto, "WorkdayId") != 0);
                    AddRequest(r, Long(dto, "WorkdayId") == 0 ? "AddNewWorkday" : "AddUpdateCompleteWorkday", Long(dto, "WorkdayId"), dto, Str(dto, "PendingRequestNote"));
                }
                return null;
            };
            m["DELETE TimeRecords/DeleteWorkDay"] = r =>
            {
                var w = r.S.Find("workdays", r.QL("workDayId")) ?? throw new ApiError(30303, "The workday does not exist");
                long userId = Long(CompanyUser(r, Long(w, "UserId")), "Id");
                if (CanEditDirectly(r, userId)) DeleteWorkday(r.S, Long(w, "Id"));
                else if (userId == r.MyId) AddRequest(r, "DeleteWorkday", Long(w, "Id"), null, "");
                else throw new ApiError(30302, "The user is not a team leader");
                return true;
            };
            m["GET TimeRecords/GetPendingRequestsByCustomer"] = r => Array(r.S.Table("pendingRequests").Where(p => Long(p, "customerId") == r.MyCustomer).Select(p => { var c = Copy(p); c.Remove("Payload"); return c; }));
            m["GET TimeRecords/GetNumberPendingRequestsByCustomer"] = r => r.S.Table("pendingRequests").Count(p => Long(p, "customerId") == r.MyCustomer);
            m["GET TimeRecords/GetUpdateCompleteWorkdayPendingRequest"] = r => RequestPayload(r, r.QL("pendingRequestId"));
            m["GET TimeRecords/GetAddCompleteWorkdayPendingRequest"] = r => RequestPayload(r, r.QL("pendingRequestId"));
            m["GET TimeRecords/GetUpdateCompleteWorkdayPendingRequestByWorkdayId"] = r =>
                r.S.Table("pendingRequests").FirstOrDefault(p => Long(p, "customerId") == r.MyCustomer && Long(p, "WorkDayId") == r.QL("workdayId"))?["Payload"]?.DeepClone();
            m["GET TimeRecords/GetDeleteWorkdayPendingRequest"] = r => Request(r, r.QL("pendingRequestId"));
            m["POST TimeRecords/ApprovePendingRequest"] = r =>
            {
                var p = Request(r, r.QL("pendingRequestId"));
                RequireManager(r);
                var requester = r.S.Find("users", Long(p, "requestedByUserId"));
                if (Str(p, "operationType") == "DeleteWorkday") DeleteWorkday(r.S, Long(p, "WorkDayId"));
                else
                {
                    var dto = (JsonObject)p["Payload"];
                    var byRequester = new Req { S = r.S, User = requester, Host = r.Host };
                    CheckWorkday(r, dto);
                    ApplyWorkday(byRequester, dto, r.Me);
                }
                r.S.Remove("pendingRequests", Long(p, "id"), "id");
                Notify(r.S, Long(requester, "Id"), "Workday change request", "Your request was approved");
                return null;
            };
            m["POST TimeRecords/RejectPendingRequest"] = r =>
            {
                var p = Request(r, r.QL("pendingRequestId"));
                RequireManager(r);
                r.S.Remove("pendingRequests", Long(p, "id"), "id");
                Notify(r.S, Long(p, "requestedByUserId"), "Workday change request", "Your request was rejected");
                return null;
            };

            // MyCustomers and MyProjects
            m["GET MyCustomers/"] = r => Array(r.S.Table("myCustomers").Where(c => Long(c, "CustomerId") == r.MyCustomer).Select(c => new JsonObject { ["Id"] = Long(c, "Id"), ["Name"] = Str(c, "Name") }));
            m["GET MyCustomers/GetById"] = r => Owned(r, "myCustomers", r.QL("myCustomerId"));
            m["POST MyCustomers/"] = r => { r.S.AddOwned("myCustomers", r.Json, r.MyCustomer)["UTCCreationDate"] = Utc(DateTime.UtcNow); return null; };
            m["PUT MyCustomers/"] = r => { r.S.UpdateOwned("myCustomers", r.Json, r.MyCustomer, 30304); return null; };
            m["DELETE MyCustomers/Delete"] = r =>
            {
                Owned(r, "myCustomers", r.QL("myCustomerId"));
                r.S.Table("projects").RemoveAll(p => Long(p, "MyCustomerId") == r.QL("myCustomerId"));
                return r.S.Remove("myCustomers", r.QL("myCustomerId"));
            };
            m["GET MyProjects/GetByMyCustomer"] = r => Array(r.S.Table("projects").Where(p => Long(p, "CustomerId") == r.MyCustomer && Long(p, "MyCustomerId") == r.QL("myCustomerId")));
            m["GET MyProjects/GetById"] = r => Owned(r, "projects", r.QL("myProjectId"));
            m["POST MyProjects/"] = r =>
            {
                var dto = r.Json;
                Owned(r, "myCustomers", Long(dto, "MyCustomerId"));
                r.S.AddOwned("projects", dto, r.MyCustomer);
                return null;
            };
            m["PUT MyProjects/"] = r => { r.S.UpdateOwned("projects", r.Json, r.MyCustomer, 30304, "MyCustomerId"); return null; };
            m["DELETE MyProjects/Delete"] = r => { Owned(r, "projects", r.QL("myProjectId")); return r.S.Remove("projects", r.QL("myProjectId")); };
            m["GET MyProjects/GetUserDefaultProject"] = r => DefaultProject(r.S, r.Me);
            m["GET MyProjects/GetUserDefaultProjectForSupplantedUser"] = r => DefaultProject(r.S, CompanyUser(r, r.QL("supplantedUserId")));
            m["POST MyProjects/StartWorkingInProject"] = r => { SetDefaultProject(r, r.Me, r.Json); return null; };
            m["POST MyProjects/StartWorkingInProjectForSupplantedUser"] = r => { SetDefaultProject(r, CompanyUser(r, Long(r.Json, "SupplantedUserId")), r.Json); return null; };
            m["POST MyProjects/UnassignDefaultProject"] = r => { LeaveProject(r.S, r.Me); return null; };
            m["POST MyProjects/UnassignDefaultProjectForSupplantedUser"] = r => { LeaveProject(r.S, CompanyUser(r, r.QL("supplantedUserId"))); return null; };
            m["POST MyProjects/EndWorkingInProject"] = m["POST MyProjects/UnassignDefaultProject"];
            m["POST MyProjects/EndWorkingInProjectForSupplantedUser"] = m["POST MyProjects/UnassignDefaultProjectForSupplantedUser"];
            m["GET MyProjects/GetWorkIntervalSummaryInAnyProjectByUser"] = r =>
                Summary(r.S, Long(CompanyUser(r, r.QL("userId")), "Id"), r.QD("startLocalDateInString"), r.QD("endLocalDateInString"));
            m["GET MyProjects/GetWorkIntervalSummaryInAnyProjectByUserStartDateBetween"] = r =>
                Summary(r.S, Long(CompanyUser(r, r.QL("userId")), "Id"), r.QD("fromStartLocalDateInString"), r.QD("toStartLocalDateInString"));
            m["GET MyProjects/GetWorkIntervalsByWorkdayId"] = r => IntervalsDto(r.S, Workday(r, r.QL("workdayId")), Array(Intervals(r.S, r.QL("workdayId"))));
            m["GET MyProjects/GetPendingRequestOrWorkintervalByWorkdayId"] = r =>
            {
                var w = Workday(r, r.QL("workdayId"));
                var pending = r.S.Table("pendingRequests").FirstOrDefault(p => Long(p, "WorkDayId") == Long(w, "Id") && p["Payload"]?["WorkIntervals"] != null);
                return IntervalsDto(r.S, w, (JsonArray)pending?["Payload"]["WorkIntervals"].DeepClone() ?? Array(Intervals(r.S, Long(w, "Id"))));
            };
            m["GET MyProjects/GetPendingWorkIntervalsByPendingRequestId"] = r =>
            {
                var p = Request(r, r.QL("workdayPendingRequestId"));
                return Array((p["Payload"]?["WorkIntervals"] as JsonArray ?? new JsonArray()).Select(n => (JsonObject)n).Select(i =>
                {
                    var c = Copy(i);
                    c["UserId"] = Long(p, "requestedByUserId"); c["WorkdayId"] = Long(p, "WorkDayId"); c["WorkDayPendingRequestId"] = Long(p, "id");
                    c["StartDateLocal"] = Iso(Date(i, "StartDateInString").Value); c["EndDateLocal"] = Iso(Date(i, "EndDateInString") ?? Date(i, "StartDateInString").Value);
                    return c;
                }));
            };
            m["POST MyProjects/InsertUpdateCompleteWithWorkday"] = r =>
            {
                var dto = r.Json;
                var w = Workday(r, Long(dto, "workDayId"));
                ReplaceIntervals(r.S, Long(w, "UserId"), Long(w, "Id"), dto["workIntervals"] as JsonArray ?? new JsonArray());
                return null;
            };
            m["DELETE MyProjects/DeleteIntervalsByWorkdayId"] = r => { r.S.Table("intervals").RemoveAll(i => Long(i, "WorkdayId") == Long(Workday(r, r.QL("workdayId")), "Id")); return null; };

            // Assisted time records: those the API proposed for a user's workday, confirmed or dropped here.
            m["GET AssistedTimeRecords/GetNumberAssistedTimeRecordsGenerated"] = r => Assisted(r, r.MyId).Count;
            m["GET AssistedTimeRecords/GetNumberAssistedTimeRecordsGeneratedForUser"] = r => Assisted(r, r.QL("requestedUserId")).Count;
            m["GET AssistedTimeRecords/GetAssistedTimeRecordsGeneratedFirstWorkday"] = r => Array(FirstWorkday(Assisted(r, r.MyId)));
            m["GET AssistedTimeRecords/GetAssistedTimeRecordsGeneratedForUserFirstWorkday"] = r => Array(FirstWorkday(Assisted(r, r.QL("requestedUserId"))));
            m["POST AssistedTimeRecords/ConfirmAssistedTimeRecordWithOriginalDate"] = r => ConfirmAssisted(r, null);
            m["POST AssistedTimeRecords/ConfirmAssistedTimeRecordWithModifiedDate"] = r => ConfirmAssisted(r, Date(r.Json, "NewLocalDateInString"));
            m["DELETE AssistedTimeRecords/DeleteAssistedTimeRecordsInWorkday"] = r => { r.S.Table("assisted").RemoveAll(a => Str(a, "WorkdayId") == r.Q("workdayId") && Long(r.S.Find("users", Long(a, "UserId")), "CustomerId") == r.MyCustomer); return null; };
            m["DELETE AssistedTimeRecords/DeletePauseAndResume"] = r =>
            {
                var pause = r.S.Find("assisted", r.QL("pauseAssistedTimeRecordId")) ?? throw new ApiError(30303, "The assisted time record does not exist");
                var resume = Assisted(r, Long(pause, "UserId")).FirstOrDefault(a => Long(a, "OperationToExecute") == Resume && Local(a) >= Local(pause));
                r.S.Remove("assisted", Long(pause, "Id"));
                if (resume != null) r.S.Remove("assisted", Long(resume, "Id"));
                return null;
            };

            // Reports: mailed to the requester, built from the stored records of the users and dates asked.
            m["GET Reports/GenerateWorkdaysByEmployeeInDateIntervalInExcel"] = r =>
                Report(r, "Workdays by employee", new[] { r.QL("userId") }, r.QD("localStartDateInString"), r.QD("localEndDateInString"));
            m["POST Reports/GenerateWorkdaysByMultipleEmployeesInDateIntervalInExcel"] = r => ReportFromBody(r, "Workdays of multiple employees");
            m["POST Reports/GenerateWorkSummaryInExcel"] = r => ReportFromBody(r, "Work summary");
            m["POST Reports/GenerateWorkDoneInAnyProjectByUserInExcel"] = r => ReportFromBody(r, "Work in any project by user");
            m["POST Reports/GenerateWorkDoneInProjectInExcel"] = r => ReportFromBody(r, "Work in project");
            m["POST Reports/GenerateWorkingAndExtraHoursSummaryReportInExcel"] = r => ExtraHoursReport(r, "Working and extra hours summary");
            m["POST Reports/GetWorkingAndExtraHoursSummaryPerUserWithWorkLeavesInExcel"] = r => ExtraHoursReport(r, "Working and extra hours per user");
            m["POST Reports/GenerateWorkingByMultiEmployeesProjectsPerMonthInExcel"] = r => MonthByProjectReport(r, "Work of employees in projects per month");

            m["GET Users/GetWithProjectAndAssistedData"] = r =>
            {
                var user = CompanyUser(r, r.QL("Id"));
                var project = DefaultProject(r.S, user);
                var workday = OpenWorkday(r.S, Long(user, "Id"));
                return new JsonObject
                {
                    ["User"] = Copy(user),
                    ["DefaultProject"] = project == null ? null : new JsonObject { ["MyCustomerId"] = Long(project, "MyCustomerId"), ["ProjectId"] = Long(project, "ProjectId"), ["CustomerName"] = Str(r.S.Find("myCustomers", Long(project, "MyCustomerId")), "Name"), ["ProjectName"] = Str(project, "ProjectName"), ["TaskType"] = project["TaskType"]?.DeepClone(), ["TaskDescription"] = Str(project, "TaskDescription") },
                    ["ToDefaultProject"] = project,
                    ["TotalTimeInPause"] = TimeSpan.FromSeconds(workday == null ? 0 : Long(WorkdayView(r.S, workday), "PauseDurationInSeconds")).ToString(),
                    ["HolidayOrWorkLeaveActive"] = ProcedureRoutes.ActiveAbsence(r, Long(user, "Id")),
                };
            };
        }

        static JsonObject Owned(Req r, string table, long id) =>
            r.S.Find(table, id) is { } o && Long(o, "CustomerId") == r.MyCustomer ? o : throw new ApiError(30304, "It does not belong to the company");

        static JsonObject Workday(Req r, long id) =>
            r.S.Find("workdays", id) is { } w && Long(r.S.Find("users", Long(w, "UserId")), "CustomerId") == r.MyCustomer ? w : throw new ApiError(30303, "The workday does not exist");

        static void DeleteWorkday(Store s, long workdayId)
        {
            var w = s.Find("workdays", workdayId);
            s.Table("timeRecords").RemoveAll(t => Long(t, "WorkDayId") == workdayId);
            s.Table("intervals").RemoveAll(i => Long(i, "WorkdayId") == workdayId);
            s.Remove("workdays", workdayId);
            var user = s.Find("users", Long(w, "UserId"));
            if (user != null && OpenWorkday(s, Long(user, "Id")) == null) user["WorkdayStatus"] = 0;
        }

        static List<JsonObject> Assisted(Req r, long userId) =>
            r.S.Table("assisted").Where(a => Long(a, "UserId") == Long(CompanyUser(r, userId), "Id")).OrderBy(a => Local(a)).ToList();

        static IEnumerable<JsonObject> FirstWorkday(List<JsonObject> assisted) => assisted.Where(a => Str(a, "WorkdayId") == Str(assisted.FirstOrDefault(), "WorkdayId"));

        /// <summary>
        /// Stands in for the back office, where a company turns on time-record assistance for a user: stores the
        /// records proposed for one workday ({UserId, Records: [{LocalTime, OperationToExecute, PauseReason}]}),
        /// and mails and notifies the user with the link the app opens (TimeRecordsAssistance, AssistedSigningPending).
        /// </summary>
        public static void ProposeAssisted(Store s, JsonObject dto)
        {
            var user = s.Find("users", Long(dto, "UserId")) ?? throw new ApiError(10005, "The user does not exist");
            user["HasTimeRecordAssistance"] = true;
            string workdayId = s.NewToken();
            foreach (var record in ((JsonArray)dto["Records"]).Select(n => (JsonObject)n))
            {
                var a = s.Add("assisted", record);
                a["UserId"] = Long(user, "Id"); a["WorkdayId"] = workdayId; a["LocalTime"] = Iso(Local(record)); a["UtcTime"] = Utc(ToUtc(user, Local(record)));
            }
            s.Outbox.Send(Str(user, "Email"), "Time records are waiting for your confirmation", "", "TimeRecordsAssistance", "AssistedSigningPending", "", Long(user, "Id").ToString());
            Notify(s, Long(user, "Id"), "Assisted time records", "Time records are waiting for your confirmation");
        }

        static object ConfirmAssisted(Req r, DateTime? local)
        {
            var a = r.S.Find("assisted", Long(r.Json, "Id")) ?? throw new ApiError(30303, "The assisted time record does not exist");
            var user = CompanyUser(r, Long(a, "UserId"));
            var step = new Req { S = r.S, User = r.User, Host = r.Host, Body = new JsonObject { ["UserId"] = Long(user, "Id"), ["LocalDateTime"] = Compact(local ?? Local(a)), ["Reason"] = a["PauseReason"]?.DeepClone() }.ToJsonString() };
            Clock(step, (int)Long(a, "OperationToExecute"));
            r.S.Remove("assisted", Long(a, "Id"));
            return null;
        }
    }
}
