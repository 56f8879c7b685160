// Stand-in for the app's web API: the in-memory state that the stand-in keeps from what the app sends
// (companies, users, time records, projects, procedures, notifications, the licence), the mail
// outbox it prints, and the error the real API answers with (ErrorCode, Message).
using System.Globalization;
using System.Text.Json.Nodes;

namespace ApiServer
{
    /// <summary>An error answered as the body BaseDataStore.ProcessError reads.</summary>
    public class ApiError : Exception
    {
        public long Code { get; }
        public ApiError(long code, string message) : base(message) { Code = code; }
    }

    /// <summary>A mail the API would send, with the parameters its link carries to the app.</summary>
    public record Mail(string To, string Subject, string Body, IReadOnlyDictionary<string, string> Link);

    /// <summary>The mails sent; each is also printed.</summary>
    public class Outbox
    {
        readonly List<Mail> mails = new();
        public IReadOnlyList<Mail> Mails { get { lock (mails) return mails.ToList(); } }

        public void Send(string to, string subject, string body, string controller = "", string view = "", string token = "", string id = "", string url = "")
        {
            var link = new Dictionary<string, string> { ["controller"] = controller, ["view"] = view, ["token"] = token, ["email"] = to, ["id"] = id, ["url"] = url };
            lock (mails) mails.Add(new Mail(to, subject, body, link));
            Console.WriteLine($"[outbox] to {to}: {subject}" + (controller == "" ? "" : " link " + string.Join("&", link.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value)))));
            if (body != "") Console.WriteLine(body);
        }
    }

    /// <summary>The whole state: one table of JSON objects per entity, and the secrets kept aside.</summary>
    public class Store
    {
        public static readonly JsonNodeOptions Options = new() { PropertyNameCaseInsensitive = true };
        public const string DateFormat = "yyyyMMddHHmmss";

        readonly Dictionary<string, List<JsonObject>> tables = new(StringComparer.OrdinalIgnoreCase);
        long nextId = 1;
        public readonly Dictionary<string, string> Passwords = new(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, long> AccessTokens = new(), RefreshTokens = new();
        public readonly Dictionary<string, (long UserId, string Purpose)> MailTokens = new();
        public readonly Outbox Outbox = new();
        public int FreeLicences { get; set; } = 5;
        /// <summary>The price list: a licence's price per plan and interval ("CHRONOS_PREMIUM:Month"), from the settings.</summary>
        public readonly Dictionary<string, double> PlanPrices = new(StringComparer.OrdinalIgnoreCase);

        public List<JsonObject> Table(string name)
        {
            if (!tables.TryGetValue(name, out var t)) tables[name] = t = new List<JsonObject>();
            return t;
        }

        /// <summary>Stores a copy of the object under a new Id (written to idName) and returns it.</summary>
        public JsonObject Add(string table, JsonObject o, string idName = "Id")
        {
            o = o == null ? New() : Copy(o);
            o[idName] = nextId++;
            Table(table).Add(o);
            return o;
        }

        public JsonObject Find(string table, long id, string idName = "Id") =>
            Table(table).FirstOrDefault(o => Long(o, idName) == id);

        /// <summary>Stores a company's object as the app sent it.</summary>
        public JsonObject AddOwned(string table, JsonObject o, long customerId)
        {
            o = Add(table, o);
            o["CustomerId"] = customerId;
            return o;
        }

        /// <summary>Writes the values sent over the company's object of the same Id, but its company and the keys kept; errorCode when there is none.</summary>
        public JsonObject UpdateOwned(string table, JsonObject o, long customerId, long errorCode, params string[] keep)
        {
            var old = Find(table, Long(o, "Id"));
            if (old == null || Long(old, "CustomerId") != customerId) throw new ApiError(errorCode, "It does not belong to the company");
            foreach (var p in o.Where(p => !keep.Append("CustomerId").Contains(p.Key, StringComparer.OrdinalIgnoreCase))) old[p.Key] = p.Value?.DeepClone();
            return old;
        }

        public bool Remove(string table, long id, string idName = "Id") =>
            Table(table).RemoveAll(o => Long(o, idName) == id) > 0;

        public string NewToken() => Guid.NewGuid().ToString("N");

        public static JsonObject New() => new(Options);
        public static JsonObject Copy(JsonObject o) => (JsonObject)JsonNode.Parse(o.ToJsonString(), Options);
        public static JsonNode Parse(string s) => string.IsNullOrWhiteSpace(s) ? null : JsonNode.Parse(s, Options);

        public static long Long(JsonObject o, string name) => Number(o?[name]);

        static long Number(JsonNode v)
        {
            string text = v is JsonValue jv && jv.TryGetValue(out string s) ? s : v?.ToJsonString();
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? (long)d : 0;
        }

        public static string Str(JsonObject o, string name) => o?[name] is JsonValue v ? v.ToString() : null;
        public static bool Bool(JsonObject o, string name) => o?[name] is JsonValue v && v.TryGetValue(out bool b) && b;
        public static List<long> Longs(JsonObject o, string name) =>
            (o?[name] as JsonArray)?.Select(Number).ToList() ?? new List<long>();
        public static JsonArray Array<T>(IEnumerable<T> items) => new(items.Select(i => i is JsonNode n ? n.DeepClone() : JsonValue.Create(i)).ToArray());

        public static DateTime? ParseDate(string s)
        {
            if (string.IsNullOrEmpty(s)) return null;
            if (DateTime.TryParseExact(s, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)) return d;
            return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out d) ? d : null;
        }

        public static DateTime? Date(JsonObject o, string name) => o?[name] == null ? null : ParseDate(o[name].ToString());
        public static string Iso(DateTime d) => d.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        public static string Utc(DateTime d) => Iso(d) + "Z";
        public static string Compact(DateTime d) => d.ToString(DateFormat, CultureInfo.InvariantCulture);
    }
}
