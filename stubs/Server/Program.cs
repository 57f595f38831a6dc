// Stand-in for the DraneTro server, which can't be had. A plain ASP.NET Core host on 127.0.0.1:5000 that
// keeps its state in memory, seeded from seed.json beside it (one organization, staff with PINs, a catalog,
// printers). Every reply uses the client's envelope {data, error: {code, description}}, camelCase, enums as
// strings. Sign-in, the print-job queue and the print agent's routes, orders and the SignalR hub
// /hubs/notifications are handled for real; every other route goes to one generic JSON store keyed by path.
// Start: dotnet run --project stubs/Server
using System.Text.Json.Serialization;
using DraneTro.Contracts.Common;
using Microsoft.AspNetCore.SignalR;

namespace DraneTro.ServerStandIn;

public static class StandIn
{
    public static async Task Main(string[] args)
    {
        var app = await StartAsync("http://127.0.0.1:5000");
        Console.WriteLine("DraneTro server stand-in listening on http://127.0.0.1:5000");
        await app.WaitForShutdownAsync();
    }

    /// <summary>
    /// Starts the stand-in on the given URL; tokens live for accessTokenLifetime (15 minutes if not given). A given
    /// state is the one a stopped stand-in kept, as a server restarted on its database comes back with it.
    /// </summary>
    public static async Task<WebApplication> StartAsync(string url, TimeSpan? accessTokenLifetime = null, State? state = null)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ApplicationName = typeof(StandIn).Assembly.GetName().Name });
        builder.WebHost.UseUrls(url);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.Converters.Add(new JsonStringEnumConverter()));
        // The hub sends enums as numbers: the app's hub client reads them with the default options.
        builder.Services.AddSignalR();
        state ??= new State(accessTokenLifetime ?? TimeSpan.FromMinutes(15));
        builder.Services.AddSingleton(state);

        var app = builder.Build();
        app.UseWebSockets();
        app.Use((ctx, next) => Authenticate(ctx, next, state));
        AuthRoutes.Map(app, state);
        OnlineRoutes.Map(app, state);
        OrderRoutes.Map(app, state);
        PrintRoutes.Map(app, state);
        InventoryRoutes.Map(app, state);
        ReportRoutes.Map(app, state);
        StoreRoutes.Map(app, state);
        app.MapHub<NotificationHub>("/hubs/notifications");
        await app.StartAsync();
        return app;
    }

    // ---- Envelope ------------------------------------------------------------------------------

    public static IResult Ok(object? data) => Results.Json(new { data, error = (object?)null }, State.Json);

    public static IResult Fail(int status, ErrorCode code, string description) =>
        Results.Json(new { data = (object?)null, error = new { code, description } }, State.Json, statusCode: status);

    public static IResult NotFound(ErrorCode code = ErrorCode.NotFound) => Fail(404, code, "Not found.");

    // ---- Who is calling ------------------------------------------------------------------------

    static readonly string[] Anonymous =
        ["/api/organizations/slug/", "/api/auth/", "/api/public/", "/api/display/pair", "/api/display/poll", "/api/kitchen/public/",
         "/api/inventory/recipes/check-availability"];

    /// <summary>
    /// The print agent signs its calls with ?agentKey=, the app with a bearer token (the hub with ?access_token=).
    /// A missing, unknown or expired token gets a 401; only sign-in and the public routes go without.
    /// </summary>
    static async Task Authenticate(HttpContext ctx, RequestDelegate next, State state)
    {
        var path = ctx.Request.Path.Value ?? "";
        if (ctx.Request.Query.TryGetValue("agentKey", out var key))
        {
            Org? org;
            lock (state.Gate) org = state.Orgs.FirstOrDefault(o => o.AgentKey.Length > 0 && o.AgentKey == key);
            if (org is null) { await Fail(401, ErrorCode.InvalidAgentKey, "Unknown agent key.").ExecuteAsync(ctx); return; }
            ctx.Items["org"] = org;
            await next(ctx);
            return;
        }
        var token = ctx.Request.Headers.Authorization.ToString() is var h && h.StartsWith("Bearer ") ? h[7..] : ctx.Request.Query["access_token"].ToString();
        Session? session;
        lock (state.Gate) session = state.ByAccess.GetValueOrDefault(token);
        if (session is not null && session.ExpiresAt > DateTime.UtcNow)
        {
            ctx.Items["org"] = session.Org;
            ctx.Items["session"] = session;
        }
        else if (!Anonymous.Any(p => path.StartsWith(p, StringComparison.OrdinalIgnoreCase)) || path is "/api/auth/me" or "/api/auth/logout")
        {
            await (session is null ? Fail(401, ErrorCode.Unauthorized, "Sign-in required.") : Fail(401, ErrorCode.TokenExpired, "The token has expired."))
                .ExecuteAsync(ctx);
            return;
        }
        await next(ctx);
    }

    public static Org? OrgOf(HttpContext ctx) => ctx.Items["org"] as Org;
    public static Session SessionOf(HttpContext ctx) => (Session)ctx.Items["session"]!;
}

/// <summary>Notifications for the signed-in user; the connection joins its user's group on JoinUserGroup.</summary>
public sealed class NotificationHub : Hub
{
    public Task JoinUserGroup()
    {
        var session = Context.GetHttpContext()?.Items["session"] as Session;
        return session is null ? Task.CompletedTask : Groups.AddToGroupAsync(Context.ConnectionId, "user:" + session.User.Dto.Id);
    }

    public static Task Send(IHubContext<NotificationHub> hub, State state, Org org, string method, object arg)
    {
        List<string> groups;
        lock (state.Gate) groups = state.Users.Where(u => u.Org == org).Select(u => "user:" + u.User.Dto.Id).ToList();
        return hub.Clients.Groups(groups).SendAsync(method, arg);
    }
}
