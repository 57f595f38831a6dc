// Stand-in for the DraneTro server (see Program.cs): notifications, the catalog as the app loads it (with its
// version, modifiers and alcohol categories), and the generic JSON store that takes every other route. Nothing here
// is a canned answer: a GET returns what was seeded or stored before, and a path that holds nothing is a 404.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using Microsoft.AspNetCore.SignalR;
using static DraneTro.ServerStandIn.StandIn;

namespace DraneTro.ServerStandIn;

public static class StoreRoutes
{
    public static void Map(WebApplication app, State state)
    {
        app.MapGet("/api/notifications", (HttpContext ctx) =>
        {
            lock (state.Gate) return Ok(SessionOf(ctx).Org.Notifications.OrderByDescending(n => n.CreatedAt).ToList());
        });
        app.MapDelete("/api/notifications/{id:guid}", async (HttpContext ctx, Guid id, IHubContext<NotificationHub> hub) =>
        {
            var org = SessionOf(ctx).Org;
            int removed;
            lock (state.Gate) removed = org.Notifications.RemoveAll(n => n.Id == id);
            if (removed == 0) return NotFound();
            await NotificationHub.Send(hub, state, org, "NotificationRemoved", id);
            return Ok(true);
        });

        // The catalog with each category's subcategories and items, and each item's modifier groups.
        app.MapGet("/api/categories/with-items", (HttpContext ctx) =>
        {
            var org = SessionOf(ctx).Org;
            lock (state.Gate)
            {
                var groups = Collection(state, org, "/api/modifier-groups");
                return Ok(Collection(state, org, "/api/categories").Select(c =>
                {
                    var category = c!.DeepClone().AsObject();
                    category["subcategories"] = new JsonArray([.. Collection(state, org, "/api/subcategories").Where(s => Same(s!["categoryId"], c["id"])).Select(s => s!.DeepClone())]);
                    category["items"] = new JsonArray([.. Collection(state, org, "/api/offer-items").Where(i => Same(i!["categoryId"], c["id"])).Select(i =>
                    {
                        var item = i!.DeepClone().AsObject();
                        item["modifierGroups"] = new JsonArray([.. groups.Where(g => g!["offerItemIds"]?.AsArray().Any(x => Same(x, i["id"])) == true).Select(g => g!.DeepClone())]);
                        return item;
                    })]);
                    return category;
                }).ToList());
            }
        });

        // Every modifier: those its group holds, and those made without a group.
        app.MapGet("/api/modifiers", (HttpContext ctx) =>
        {
            lock (state.Gate)
                return Ok(Modifiers(state, SessionOf(ctx).Org).Select(m => m.DeepClone()).ToList());
        });
        app.MapGet("/api/modifiers/{id:guid}", (HttpContext ctx, Guid id) =>
        {
            lock (state.Gate)
                return Modifiers(state, SessionOf(ctx).Org).FirstOrDefault(m => Same(m["id"], id)) is { } m ? Ok(m.DeepClone()) : NotFound(ErrorCode.ModifierNotFound);
        });
        // The alcohol category is kept on the modifier (inside its group) or on the offer item, so later reads carry it.
        app.MapPut("/api/modifiers/{id:guid}/alcohol-category", (HttpContext ctx, Guid id, SetAlcoholCategoryRequest req) =>
        {
            lock (state.Gate) return SetAlcoholCategory(Modifiers(state, SessionOf(ctx).Org), id, req.AlcoholCategory, ErrorCode.ModifierNotFound);
        });
        app.MapPut("/api/offer-items/{id:guid}/alcohol-category", (HttpContext ctx, Guid id, SetAlcoholCategoryRequest req) =>
        {
            lock (state.Gate)
                return SetAlcoholCategory(Collection(state, SessionOf(ctx).Org, "/api/offer-items").OfType<JsonObject>(), id, req.AlcoholCategory, ErrorCode.OfferItemNotFound);
        });
        // The offer items on sale: active and available.
        app.MapGet("/api/offer-items/available", (HttpContext ctx) =>
        {
            lock (state.Gate)
                return Ok(Collection(state, SessionOf(ctx).Org, "/api/offer-items")
                    .Where(i => i!["status"]?.ToString() is null or "Active" && i["isAvailable"]?.GetValue<bool>() != false).Select(i => i!.DeepClone()).ToList());
        });
        // The catalog's version is worked out from what it holds, so it changes whenever a category, item, modifier or
        // modifier group does, and two stand-ins holding the same catalog agree on it.
        app.MapGet("/api/catalog/version", (HttpContext ctx) =>
        {
            var org = SessionOf(ctx).Org;
            lock (state.Gate)
                return Ok(new CatalogVersionResponse(BitConverter.ToInt64(SHA256.HashData(Encoding.UTF8.GetBytes(string.Join("\n",
                    CatalogPaths.Select(p => state.Store.GetValueOrDefault(State.Key(org, p))?.ToJsonString())))))));
        });

        // Settings are upserted by key per scope, and read resolved: the user's value over the role's over the organization's.
        app.MapGet("/api/settings", (HttpContext ctx) =>
        {
            var s = SessionOf(ctx);
            lock (state.Gate)
                return Ok(new[] { SettingScope.Organization, SettingScope.Role, SettingScope.User }
                    .SelectMany(scope => state.List<SettingDto>(s.Org, SettingsPath(s, scope, null)).Select(x => new ResolvedSettingDto(x.Key, x.Value, scope)))
                    .GroupBy(x => x.Key).Select(g => g.Last()).ToList());
        });
        foreach (var (route, scope) in new[] { ("/api/settings/organization", SettingScope.Organization), ("/api/settings/me", SettingScope.User),
                     ("/api/settings/role/{id:guid}", SettingScope.Role), ("/api/settings/user/{id:guid}", SettingScope.User) })
        {
            app.MapPut(route, (HttpContext ctx, Guid? id, List<UpsertSettingRequest> upserts) =>
            {
                var s = SessionOf(ctx);
                lock (state.Gate)
                {
                    var path = SettingsPath(s, scope, id);
                    var settings = state.List<SettingDto>(s.Org, path);
                    foreach (var u in upserts)
                    {
                        var old = settings.FirstOrDefault(x => x.Key == u.Key);
                        settings.Remove(old!);
                        settings.Add(new SettingDto(old?.Id ?? Guid.NewGuid(), u.Key, u.Value, scope, scope == SettingScope.Role ? id : null,
                            scope == SettingScope.User ? id ?? s.User.Dto.Id : null, old?.CreatedAt ?? DateTime.UtcNow, old is null ? null : DateTime.UtcNow));
                    }
                    state.Save(s.Org, path, settings);
                    return Ok(true);
                }
            });
            if (route != "/api/settings/me")
                app.MapDelete(route + "/{key}", (HttpContext ctx, Guid? id, string key) =>
                {
                    var s = SessionOf(ctx);
                    lock (state.Gate)
                    {
                        var path = SettingsPath(s, scope, id);
                        var settings = state.List<SettingDto>(s.Org, path);
                        if (settings.RemoveAll(x => x.Key == key) == 0) return NotFound(ErrorCode.SettingNotFound);
                        state.Save(s.Org, path, settings);
                        return Ok(true);
                    }
                });
        }

        app.MapFallback(async ctx =>
        {
            var org = OrgOf(ctx);
            var path = ctx.Request.Path.Value ?? "/";
            var (key, parent, last) = (State.Key(org, path), State.Key(org, path[..path.TrimEnd('/').LastIndexOf('/')]), path.TrimEnd('/').Split('/')[^1]);
            var body = ctx.Request.HasJsonContentType() ? await JsonNode.ParseAsync(ctx.Request.Body) : null;
            IResult result;
            lock (state.Gate)
            {
                var items = state.Store.GetValueOrDefault(parent) as JsonArray;
                var index = items?.ToList().FindIndex(i => Same(i?["id"], last)) ?? -1;
                switch (ctx.Request.Method)
                {
                    case "GET":
                        result = state.Store.TryGetValue(key, out var stored) ? Ok(stored.DeepClone()) : index >= 0 ? Ok(items![index]!.DeepClone()) : NotFound();
                        break;
                    case "POST":
                        // Adds to the collection at the path; the new item gets an id unless the body has one.
                        var item = body as JsonObject ?? [];
                        item["id"] ??= Guid.NewGuid().ToString();
                        if (state.Store.GetValueOrDefault(key) is not JsonArray list) state.Store[key] = list = [];
                        list.Add(item.DeepClone());
                        result = Ok(item);
                        break;
                    case "PUT":
                        // Replaces the item of that id in the parent collection, else the document at the path; the
                        // fields that the body lacks (those only the server keeps) stay as stored.
                        var replacement = body ?? new JsonObject();
                        var inList = index >= 0 && replacement is JsonObject;
                        if (replacement is JsonObject fresh && (inList ? items![index] : state.Store.GetValueOrDefault(key)) is JsonObject old)
                            foreach (var (name, value) in old)
                                if (!fresh.ContainsKey(name)) fresh[name] = value?.DeepClone();
                        if (inList)
                        {
                            replacement["id"] = items![index]!["id"]!.DeepClone();
                            items[index] = replacement.DeepClone();
                        }
                        else state.Store[key] = replacement.DeepClone();
                        result = Ok(replacement);
                        break;
                    case "DELETE":
                        if (index >= 0) items!.RemoveAt(index);
                        result = index >= 0 || state.Store.Remove(key) ? Ok(true) : NotFound();
                        break;
                    default:
                        result = Fail(405, ErrorCode.ValidationError, "Method not allowed.");
                        break;
                }
            }
            await result.ExecuteAsync(ctx);
        });
    }

    static string SettingsPath(Session s, SettingScope scope, Guid? id) => scope switch
    {
        SettingScope.Organization => "/api/settings/organization",
        SettingScope.Role => $"/api/settings/role/{id ?? s.User.Dto.RoleId}",
        _ => $"/api/settings/user/{id ?? s.User.Dto.Id}",
    };

    static readonly string[] CatalogPaths = ["/api/categories", "/api/subcategories", "/api/offer-items", "/api/modifier-groups", "/api/modifiers"];

    /// <summary>The modifiers that the modifier groups hold, then those stored on their own.</summary>
    static IEnumerable<JsonObject> Modifiers(State state, Org org) =>
        Collection(state, org, "/api/modifier-groups").SelectMany(g => g!["modifiers"]?.AsArray() ?? []).Concat(Collection(state, org, "/api/modifiers")).OfType<JsonObject>();

    static IResult SetAlcoholCategory(IEnumerable<JsonObject> items, Guid id, AlcoholCategory? category, ErrorCode missing)
    {
        if (items.FirstOrDefault(i => Same(i["id"], id)) is not { } item) return NotFound(missing);
        item["alcoholCategory"] = JsonSerializer.SerializeToNode(category, State.Json);
        return Ok(item.DeepClone());
    }

    static List<JsonNode?> Collection(State state, Org org, string path) =>
        state.Store.GetValueOrDefault(State.Key(org, path)) is JsonArray items ? [.. items] : [];

    static bool Same(JsonNode? a, object? b) => a is JsonValue && string.Equals(a.ToString(), b?.ToString(), StringComparison.OrdinalIgnoreCase);
}
