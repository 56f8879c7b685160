// Stand-in for the app's web API (/api/<Controller>/<Action>), its sign-in token service
// (/connect/token) and its account pages (/account/resendvalidationemail). It keeps in memory what the
// app sends and answers from it. Start: dotnet run --project stubs/ApiServer -- --urls http://127.0.0.1:5080
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;

namespace ApiServer
{
    /// <summary>One API call: the state, the signed-in user, the query and the body.</summary>
    public class Req
    {
        public Store S;
        public JsonObject User;
        public string Id, Body, Host;
        public Dictionary<string, string> Query;
        public IFormFile File;

        public JsonObject Me => User ?? throw new UnauthorizedAccessException();
        public long MyId => Store.Long(Me, "Id");
        public long MyCustomer => Store.Long(Me, "CustomerId");
        public string Q(string name) => Query.TryGetValue(name, out var v) ? v : null;
        public long QL(string name) => long.TryParse(Q(name), out var v) ? v : 0;
        public int QI(string name) => (int)QL(name);
        public DateTime QD(string name) => Store.ParseDate(Q(name)) ?? DateTime.MinValue;
        public bool? QB(string name) => bool.TryParse(Q(name), out var b) ? b : null;
        public List<long> QLongs(string name) => (Q(name) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToList();
        public JsonObject Json => Store.Parse(Body) as JsonObject ?? Store.New();
    }

    public class Program
    {
        /// <summary>The routes: "VERB Controller/Action" (or "VERB Controller/{id}") to their handler.</summary>
        public static readonly Dictionary<string, Func<Req, object>> Routes = new(StringComparer.OrdinalIgnoreCase);

        static Program()
        {
            AccountRoutes.Map(Routes);
            TimeRecordRoutes.Map(Routes);
            ProcedureRoutes.Map(Routes);
        }

        public static void Main(string[] args) => Build(args).Run();

        /// <summary>Builds the server with a fresh state; the tests start it with --urls on a loopback port.</summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var store = new Store();
            foreach (var (key, value) in builder.Configuration.GetSection("PlanPrices").AsEnumerable(true))
                if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var price)) store.PlanPrices[key] = price;
            builder.Services.AddSingleton(store);
            builder.Services.AddSingleton(store.Outbox);
            var app = builder.Build();
            string clientId = app.Configuration["ClientId"] ?? "rallelia.app", clientSecret = app.Configuration["ClientSecret"] ?? "rallelia.app.secret";

            app.MapPost("/connect/token", async (HttpContext ctx) =>
            {
                var form = await ctx.Request.ReadFormAsync();
                string auth = ctx.Request.Headers.Authorization.ToString();
                string basic = auth.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(auth[6..])) : $"{form["client_id"]}:{form["client_secret"]}";
                if (basic != $"{Uri.EscapeDataString(clientId)}:{Uri.EscapeDataString(clientSecret)}")
                    return Results.Json(new { error = "invalid_client" }, statusCode: 401);
                lock (store)
                {
                    JsonObject user = null;
                    if (form["grant_type"] == "password" && store.Passwords.TryGetValue(form["username"].ToString(), out var pw) && pw == form["password"])
                        user = AccountRoutes.UserByEmail(store, form["username"]);
                    else if (form["grant_type"] == "refresh_token" && store.RefreshTokens.TryGetValue(form["refresh_token"].ToString(), out var refreshId))
                        user = store.Find("users", refreshId);
                    if (user == null || Store.Bool(user, "Disabled"))
                        return Results.Json(new { error = "invalid_grant", error_description = "invalid_username_or_password" }, statusCode: 400);
                    string access = store.NewToken(), refresh = store.NewToken();
                    store.AccessTokens[access] = Store.Long(user, "Id");
                    store.RefreshTokens[refresh] = Store.Long(user, "Id");
                    // The reply gives expires_in as 3600 seconds, which OAuth 2.0 defines as the
                    // access token's lifetime, but this stub stores no expiry with the token, so
                    // /api does not refuse it after that hour as a token service keeping that
                    // lifetime would.
                    return Results.Json(new { access_token = access, refresh_token = refresh, expires_in = 3600, token_type = "Bearer" });
                }
            });

            app.MapGet("/account/resendvalidationemail", (string email) =>
            {
                lock (store)
                {
                    var user = AccountRoutes.UserByEmail(store, email);
                    if (user == null) return Results.NotFound();
                    AccountRoutes.SendValidation(store, user);
                    return Results.Ok();
                }
            });

            app.MapPost("/standin/assistedtimerecords", async (HttpContext ctx) =>
            {
                var dto = Store.Parse(await new StreamReader(ctx.Request.Body).ReadToEndAsync()) as JsonObject;
                lock (store) TimeRecordRoutes.ProposeAssisted(store, dto);
                return Results.Ok();
            });

            app.MapPost("/standin/legalconditions", (HttpContext ctx, string type) =>
            {
                lock (store) return Results.Text(AccountRoutes.PublishLegal(store, type, $"{ctx.Request.Scheme}://{ctx.Request.Host}").ToJsonString(), "application/json");
            });
            app.MapGet("/legal/{type}", (string type, int version) => Results.Text($"Legal conditions {type}, version {version}: the page of the stand-in API, which holds no text of its own."));

            app.Map("/api/{**path}", async (HttpContext ctx, string path) =>
            {
                var parts = (path ?? "").Split('/', 2);
                string action = parts.Length > 1 ? parts[1].Trim('/') : "", id = null;
                if (long.TryParse(action, out _)) { id = action; action = "{id}"; }
                if (!Routes.TryGetValue($"{ctx.Request.Method} {parts[0]}/{action}", out var handler)) return Results.NotFound();
                var req = new Req
                {
                    S = store, Id = id, Host = $"{ctx.Request.Scheme}://{ctx.Request.Host}",
                    Query = ctx.Request.Query.ToDictionary(q => q.Key, q => q.Value.ToString(), StringComparer.OrdinalIgnoreCase),
                };
                if (ctx.Request.HasFormContentType) req.File = (await ctx.Request.ReadFormAsync()).Files.FirstOrDefault();
                else req.Body = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
                string auth = ctx.Request.Headers.Authorization.ToString();
                lock (store)
                {
                    // An unknown token leaves the caller anonymous: routes that need a user answer 401.
                    if (auth.StartsWith("Bearer ") && store.AccessTokens.TryGetValue(auth[7..], out var userId)) req.User = store.Find("users", userId);
                    try
                    {
                        return handler(req) switch
                        {
                            null => Results.Text(""),
                            bool b => Results.Text(b ? "true" : "false"),
                            string s => Results.Text(s),
                            byte[] bytes => Results.Bytes(bytes, "image/jpeg"),
                            JsonNode n => Results.Text(n.ToJsonString(), "application/json"),
                            IFormattable f => Results.Text(f.ToString(null, CultureInfo.InvariantCulture)),
                            var o => Results.Json(o),
                        };
                    }
                    catch (UnauthorizedAccessException) { return Results.Unauthorized(); }
                    catch (ApiError e) { return Results.Text(new JsonObject { ["ErrorCode"] = e.Code, ["Message"] = e.Message }.ToJsonString(), "application/json", statusCode: 400); }
                }
            });
            return app;
        }
    }
}
