// Stand-in for the web API's account routes: Provisioning, Users, Customers, Licences, Payment,
// LegalConditions, Marketing, InAppNotifications, TimeZones and Values, answered from the in-memory Store.
using System.Text.Json.Nodes;
using static ApiServer.Store;

namespace ApiServer
{
    public static class AccountRoutes
    {
        public static JsonObject UserByEmail(Store s, string email) =>
            s.Table("users").FirstOrDefault(u => string.Equals(Str(u, "Email"), email, StringComparison.OrdinalIgnoreCase));

        public static bool IsManager(JsonObject u) => Str(u, "Role") == "Manager";

        public static JsonObject RequireManager(Req r) => IsManager(r.Me) ? r.Me : throw new ApiError(30301, "The user is not a manager");

        /// <summary>A user of the caller's company, or the unknown-user error.</summary>
        public static JsonObject CompanyUser(Req r, long id) =>
            r.S.Find("users", id) is { } u && Long(u, "CustomerId") == r.MyCustomer ? u : throw new ApiError(10005, "The user does not exist");

        public static List<JsonObject> CompanyUsers(Req r) => r.S.Table("users").Where(u => Long(u, "CustomerId") == r.MyCustomer).ToList();

        /// <summary>Mails a link carrying a one-use token to the app (controller account, view ValidateEmail or SetNewPassword).</summary>
        static void SendLink(Store s, JsonObject user, string view, string subject)
        {
            string token = s.NewToken();
            s.MailTokens[token] = (Long(user, "Id"), view);
            s.Outbox.Send(Str(user, "Email"), subject, "", "account", view, token, Long(user, "Id").ToString());
        }

        public static void SendValidation(Store s, JsonObject user) => SendLink(s, user, "ValidateEmail", "Validate your e-mail");

        static long UseMailToken(Store s, string token, string view) =>
            token != null && s.MailTokens.TryGetValue(token, out var t) && t.Purpose == view && s.MailTokens.Remove(token)
                ? t.UserId : throw new ApiError(10007, "The token is not valid");

        static int EnabledUsers(Req r) => CompanyUsers(r).Count(u => !Bool(u, "Disabled"));

        static JsonObject Licence(Req r) => r.S.Find("licences", r.MyCustomer, "CustomerId");

        static void CheckPin(Req r, string pin, long userId)
        {
            if (!string.IsNullOrEmpty(pin) && CompanyUsers(r).Any(u => Str(u, "Pin") == pin && Long(u, "Id") != userId))
                throw new ApiError(4001, "The PIN is already in use");
        }

        static void CheckEmail(Req r, string email, long userId)
        {
            var other = UserByEmail(r.S, email);
            if (other != null && Long(other, "Id") != userId) throw new ApiError(4002, "The e-mail is already registered");
        }

        static void CheckLastManager(Req r, JsonObject user)
        {
            if (IsManager(user) && CompanyUsers(r).Count(u => IsManager(u) && !Bool(u, "Disabled")) == 1)
                throw new ApiError(4003, "The last manager of the account cannot be removed");
        }

        static JsonObject SetUser(JsonObject u, Req r)
        {
            u["Name"] = r.Q("userName");
            u["Email"] = r.Q("userEmail");
            u["Role"] = r.Q("role");
            u["Language"] = r.Q("language");
            u["RequestLocationOnTimeRecord"] = r.QB("requestLocationOnTimeRecord") ?? false;
            u["RequestPhotoOnTimeRecord"] = r.QB("requestPhotoOnTimeRecord") ?? false;
            u["Pin"] = r.Q("pin");
            u["SocialSecurityNumber"] = r.Q("socialSecurityNumber");
            u["Replicated"]["TimeZoneId"] = r.Q("timeZoneId");
            return u;
        }

        static JsonObject NewUser(Store s, long customerId)
        {
            var u = s.Add("users", New());
            u["CustomerId"] = customerId;
            u["WorkdayStatus"] = 0;
            u["Disabled"] = false;
            u["HasTimeRecordAssistance"] = false;
            u["ManagedUserIds"] = new JsonArray();
            u["NotifyOnTimeRecordOf"] = new JsonArray();
            u["Replicated"] = new JsonObject(Options) { ["EmailValidated"] = false, ["PhotoInfo"] = new JsonObject(Options) };
            return u;
        }

        static bool ToggleInList(JsonObject o, string name, long value, bool add)
        {
            var list = Longs(o, name).Where(v => v != value).ToList();
            if (add) list.Add(value);
            o[name] = Array(list);
            return true;
        }

        /// <summary>An in-app notification for a user, read through InAppNotifications.</summary>
        public static void Notify(Store s, long userId, string title, string message, string url = "")
        {
            var n = s.Add("notifications", New());
            n["UserId"] = userId; n["Title"] = title; n["Message"] = message; n["Url"] = url; n["Product"] = 0; n["Read"] = false;
            n["LocalCreationDate"] = Compact(DateTime.Now);
        }

        static List<JsonObject> Unread(Store s, long userId) =>
            s.Table("notifications").Where(n => Long(n, "UserId") == userId && !Bool(n, "Read")).ToList();

        static long TokenUser(Req r) =>
            r.S.Table("notificationTokens").FirstOrDefault(t => Str(t, "Token") == r.Q("token")) is { } t ? Long(t, "UserId") : 0;

        public static void Map(Dictionary<string, Func<Req, object>> m)
        {
            // Provisioning
            m["POST Provisioning/RegisterNewCustomerInProduct"] = r =>
            {
                var model = r.Json;
                if (UserByEmail(r.S, Str(model, "UserEmail")) != null) throw new ApiError(10003, "The e-mail is already registered");
                var customer = r.S.Add("customers", new JsonObject(Options) { ["Name"] = Str(model, "CustomerName") });
                long customerId = Long(customer, "Id");
                r.S.Add("licences", new JsonObject(Options) { ["Product"] = 0, ["ProductPlan"] = "CHRONOS_FREE", ["LicenceMode"] = 0, ["NumberLicences"] = r.S.FreeLicences, ["ExpiresDateInString"] = "" })["CustomerId"] = customerId;
                var user = NewUser(r.S, customerId);
                user["Name"] = Str(model, "UserName"); user["Email"] = Str(model, "UserEmail"); user["Role"] = "Manager";
                user["Language"] = model["Language"]?.DeepClone(); user["Pin"] = Str(model, "Pin");
                user["Replicated"]["TimeZoneId"] = Str(model, "TimeZoneId");
                r.S.Passwords[Str(model, "UserEmail")] = Str(model, "Password");
                SendValidation(r.S, user);
                return new JsonObject { ["CustomerId"] = customerId, ["UserId"] = Long(user, "Id") };
            };
            m["GET Provisioning/RegisterNewUserInCustomer"] = r =>
            {
                RequireManager(r);
                CheckEmail(r, r.Q("userEmail"), 0);
                CheckPin(r, r.Q("pin"), 0);
                if (EnabledUsers(r) >= Long(Licence(r), "NumberLicences")) throw new ApiError(20002, "There are no free licences");
                var user = SetUser(NewUser(r.S, r.MyCustomer), r);
                SendLink(r.S, user, "SetNewPassword", $"{Str(r.Me, "Name")} invites you to record your working time: set your password");
                return Long(user, "Id");
            };
            m["GET Provisioning/UpdateUser"] = r =>
            {
                var user = CompanyUser(r, r.QL("userId"));
                if (r.MyId != Long(user, "Id") || r.Q("role") != Str(user, "Role")) RequireManager(r);
                CheckEmail(r, r.Q("userEmail"), Long(user, "Id"));
                CheckPin(r, r.Q("pin"), Long(user, "Id"));
                if (r.Q("role") != "Manager") CheckLastManager(r, user);
                if (!string.Equals(Str(user, "Email"), r.Q("userEmail"), StringComparison.OrdinalIgnoreCase) && r.S.Passwords.Remove(Str(user, "Email"), out var pw))
                    r.S.Passwords[r.Q("userEmail")] = pw;
                SetUser(user, r);
                return true;
            };
            m["GET Provisioning/EnableUser"] = r =>
            {
                RequireManager(r);
                var user = CompanyUser(r, r.QL("userId"));
                if (Bool(user, "Disabled") && EnabledUsers(r) >= Long(Licence(r), "NumberLicences")) throw new ApiError(20002, "There are no free licences");
                user["Disabled"] = false;
                return null;
            };
            m["GET Provisioning/DisableUser"] = r =>
            {
                RequireManager(r);
                var user = CompanyUser(r, r.QL("userId"));
                CheckLastManager(r, user);
                user["Disabled"] = true;
                return null;
            };
            m["GET Provisioning/DeleteUser"] = r =>
            {
                RequireManager(r);
                var user = CompanyUser(r, r.QL("userId"));
                CheckLastManager(r, user);
                r.S.Passwords.Remove(Str(user, "Email"));
                return r.S.Remove("users", Long(user, "Id"));
            };
            m["GET Provisioning/GenerateUserCodeForChangingEmail"] = r =>
            {
                string code = Random.Shared.Next(10000000, 100000000).ToString();
                r.Me["EmailChangeCode"] = code;
                r.S.Outbox.Send(Str(r.Me, "Email"), "Code to change your e-mail", code);
                return null;
            };
            m["PUT Provisioning/UpdateEmail"] = r =>
            {
                var dto = r.Json;
                if (Str(dto, "Code") == null || Str(dto, "Code") != Str(r.Me, "EmailChangeCode")) throw new ApiError(10007, "The code is not valid");
                if (UserByEmail(r.S, Str(dto, "NewEmail")) != null) throw new ApiError(10003, "The e-mail is already registered");
                if (r.S.Passwords.Remove(Str(r.Me, "Email"), out var pw)) r.S.Passwords[Str(dto, "NewEmail")] = pw;
                r.Me["Email"] = Str(dto, "NewEmail");
                r.Me.Remove("EmailChangeCode");
                r.Me["Replicated"]["EmailValidated"] = false;
                SendValidation(r.S, r.Me);
                return null;
            };
            m["GET Provisioning/ConvertPremiumLicencesToFreeLicences"] = r =>
            {
                RequireManager(r);
                if (Str(Licence(r), "ProductPlan") != "CHRONOS_FREE") Licence(r)["HasBeenPremium"] = true;
                Licence(r)["ProductPlan"] = "CHRONOS_FREE";
                Licence(r)["ReturnToFreeReason"] = r.Q("reason");
                return true;
            };

            // Users
            m["GET Users/GetRequestUser"] = r => r.Me;
            m["GET Users/GetAll"] = r => Array(CompanyUsers(r));
            m["GET Users/{id}"] = r => CompanyUser(r, long.Parse(r.Id));
            m["GET Users/IsEmailAlreadyRegistered"] = r => UserByEmail(r.S, r.Q("email")) != null;
            m["GET Users/RecoverPassword"] = r =>
            {
                var user = UserByEmail(r.S, r.Q("email")) ?? throw new ApiError(10005, "The user does not exist");
                SendLink(r.S, user, "SetNewPassword", "Set a new password");
                return true;
            };
            m["GET Users/SetNewPassword"] = r =>
            {
                var user = r.S.Find("users", UseMailToken(r.S, r.Q("token"), "SetNewPassword"));
                r.S.Passwords[Str(user, "Email")] = r.Q("password");
                return true;
            };
            m["GET Users/ValidateEmail"] = r =>
            {
                var user = r.S.Find("users", UseMailToken(r.S, r.Q("token"), "ValidateEmail"));
                user["Replicated"]["EmailValidated"] = true;
                return null;
            };
            m["GET Users/IsEmailValidated"] = r => Bool((JsonObject)r.Me["Replicated"], "EmailValidated");
            m["GET Users/ResendNewUserEmail"] = r =>
            {
                var user = UserByEmail(r.S, r.Q("email"));
                if (user == null || Long(user, "CustomerId") != r.MyCustomer) throw new ApiError(10005, "The user does not exist");
                SendLink(r.S, user, "SetNewPassword", $"{Str(r.Me, "Name")} invites you to record your working time: set your password");
                return true;
            };
            m["GET Users/IsEmailNotificationOnTimeRecordActivated"] = r => Longs(r.Me, "NotifyOnTimeRecordOf").Contains(r.QL("targetUserId"));
            m["GET Users/AddEmailNotificationOnTimeRecord"] = r => ToggleInList(r.Me, "NotifyOnTimeRecordOf", Long(CompanyUser(r, r.QL("targetUserId")), "Id"), true);
            m["GET Users/RemoveEmailNotificationOnTimeRecord"] = r => ToggleInList(r.Me, "NotifyOnTimeRecordOf", r.QL("targetUserId"), false);
            m["GET Users/GetAssignedUsersId"] = r => Array(Longs(CompanyUser(r, r.QL("managedByUserId")), "ManagedUserIds"));
            m["PUT Users/AssignManagedUsers"] = r =>
            {
                RequireManager(r);
                var dto = r.Json;
                CompanyUser(r, Long(dto, "ManagedByUserId"))["ManagedUserIds"] = Array(Longs(dto, "ManagedUsersId"));
                return true;
            };
            m["POST Users/updateimage"] = r =>
            {
                using var ms = new MemoryStream();
                r.File.CopyTo(ms);
                r.Me["Photo"] = Convert.ToBase64String(ms.ToArray());
                string url = $"{r.Host}/api/Users/Photo?id={r.MyId}&v={r.S.NewToken()}";
                r.Me["Replicated"]["PhotoInfo"] = new JsonObject(Options) { ["UrlLowResPhoto"] = url, ["UrlMediumResPhoto"] = url, ["UrlHiResPhoto"] = url };
                return true;
            };
            m["GET Users/Photo"] = r => r.S.Find("users", r.QL("id")) is { } u && Str(u, "Photo") is { } p ? Convert.FromBase64String(p) : throw new ApiError(10005, "No photo");
            m["GET Users/GetByPin"] = r => CompanyUsers(r).FirstOrDefault(u => !string.IsNullOrEmpty(r.Q("pin")) && Str(u, "Pin") == r.Q("pin"));
            m["GET Users/GetNumberEnabled"] = r => EnabledUsers(r);

            m["GET Customers/"] = r => r.S.Find("customers", r.MyCustomer);
            m["GET Values/{id}"] = r => r.Id;
            // Listed under the Windows ids that the app stores (DateUtils.GetTimeZoneId), not the host's IANA ids.
            m["GET TimeZones/"] = r => new JsonObject(TimeZoneInfo.GetSystemTimeZones().Select(t => TimeZoneInfo.TryConvertIanaIdToWindowsId(t.Id, out var id) ? id : null)
                .Where(id => id != null).Distinct().Select(id => KeyValuePair.Create(id, (JsonNode)JsonValue.Create(TimeZoneInfo.FindSystemTimeZoneById(id).DisplayName))));

            // Licences and payments: the licence stays as registered; nothing here makes it paid.
            m["GET Licences/GetLicences"] = r =>
            {
                var licence = Copy(Licence(r));
                int inUse = EnabledUsers(r);
                licence["InUse"] = inUse;
                licence["FreeLicences"] = Math.Max(0, Long(licence, "NumberLicences") - inUse);
                return licence;
            };
            // From the licence's history: premium now, or premium before it returned to free.
            m["GET Licences/HasItBeenPremium"] = r => Str(Licence(r), "ProductPlan") != "CHRONOS_FREE" || Bool(Licence(r), "HasBeenPremium");
            m["GET Licences/HasItBeenPremiumAndroid"] = m["GET Licences/HasItBeenPremium"];
            m["GET Licences/HasItBeenPremiumIOS"] = m["GET Licences/HasItBeenPremium"];
            m["GET Payment/GetScheduledChanges"] = r => null;
            m["GET Payment/RequestModifySubscription"] = r => throw new ApiError(20001, "Payments are not available in this stand-in");
            m["GET Payment/GetSubscriptionPage"] = m["GET Payment/RequestModifySubscription"];
            m["GET Payment/GetPlanPrice"] = r => r.S.PlanPrices.TryGetValue($"{r.Q("plan")}:{r.Q("interval")}", out var price) ? price : throw new ApiError(20001, "The plan has no price");
            m["POST Payment/ProcessApplePayment"] = r => false;
            m["POST Payment/ProcessAndroidPayment"] = r => false;

            // Legal conditions: the documents are those the stand-in was given (none at start) or version 1 of each type.
            m["GET LegalConditions/GetLastVersion"] = r => LastLegal(r);
            m["GET LegalConditions/HasSignedLastVersion"] = r =>
                r.S.Table("signatures").Any(x => Long(x, "UserId") == r.MyId && Long(x, "LegalConditionId") == Long(LastLegal(r), "id"));
            m["GET LegalConditions/SignLastVersion"] = r =>
            {
                r.S.Add("signatures", new JsonObject(Options) { ["UserId"] = r.MyId, ["LegalConditionId"] = Long(LastLegal(r), "id"), ["Date"] = Compact(DateTime.UtcNow) });
                return true;
            };

            m["POST Marketing/SendMessageToMarketing"] = r =>
            {
                r.S.Outbox.Send("marketing", $"Message from {Str(r.Me, "Name")} <{Str(r.Me, "Email")}>", Str(r.Json, "Message"));
                return true;
            };

            // In-app notifications
            m["POST InAppNotifications/RegisterNotificationToken"] = r =>
            {
                var dto = r.Json;
                if (!r.S.Table("notificationTokens").Any(t => Str(t, "Token") == Str(dto, "Token"))) r.S.Add("notificationTokens", dto);
                return null;
            };
            m["PUT InAppNotifications/AssignUserToNotificationToken"] = r =>
            {
                var t = r.S.Table("notificationTokens").FirstOrDefault(t => Str(t, "Token") == r.Q("token")) ?? r.S.Add("notificationTokens", new JsonObject(Options) { ["Token"] = r.Q("token") });
                t["UserId"] = r.MyId;
                return null;
            };
            m["GET InAppNotifications/GetNumberUnread"] = r => Unread(r.S, r.MyId).Count;
            m["GET InAppNotifications/GetUnread"] = r => Array(Unread(r.S, r.MyId));
            m["GET InAppNotifications/GetNumberUnreadByToken"] = r => Unread(r.S, TokenUser(r)).Count;
            m["GET InAppNotifications/GetUnreadByToken"] = r => Array(Unread(r.S, TokenUser(r)));
            m["PUT InAppNotifications/MarkRead"] = r =>
            {
                var n = r.S.Find("notifications", r.QL("id"));
                if (n == null || Long(n, "UserId") != r.MyId) throw new ApiError(30303, "The notification is not yours");
                n["Read"] = true;
                return null;
            };
        }

        /// <summary>
        /// Stands in for the company publishing a new version of a type of legal conditions, which every user
        /// must sign again; its page is the stand-in's /legal/{type}. Version 1 stands from the first call.
        /// </summary>
        public static JsonObject PublishLegal(Store s, string type, string host)
        {
            var docs = s.Table("legalConditions").Where(d => Str(d, "type") == type).ToList();
            docs.ForEach(d => d["isLastVersion"] = false);
            return s.Add("legalConditions", new JsonObject(Options) { ["type"] = type, ["version"] = docs.Count + 1, ["product"] = 0, ["publicURL"] = $"{host}/legal/{type}?version={docs.Count + 1}", ["isLastVersion"] = true }, "id");
        }

        static JsonObject LastLegal(Req r) =>
            r.S.Table("legalConditions").LastOrDefault(d => Str(d, "type") == r.Q("type")) ?? PublishLegal(r.S, r.Q("type"), r.Host);
    }
}
