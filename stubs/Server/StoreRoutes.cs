// Stand-in for the DraneTro server (see Program.cs): notifications, the catalog as the app loads it, and the
// generic JSON store that takes every other route. Nothing here is a canned answer: a GET returns what was seeded
// or stored before, and a path that holds nothing is a 404.
using System.Text.Json.Nodes;
using DraneTro.Contracts.Common;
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
                        // Replaces the item of that id in the parent collection, else the document at the path.
                        if (index >= 0 && body is JsonObject replacement)
                        {
                            replacement["id"] = items![index]!["id"]!.DeepClone();
                            items[index] = replacement.DeepClone();
                        }
                        else state.Store[key] = body?.DeepClone() ?? new JsonObject();
                        result = Ok(body);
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

    static List<JsonNode?> Collection(State state, Org org, string path) =>
        state.Store.GetValueOrDefault(State.Key(org, path)) is JsonArray items ? [.. items] : [];

    static bool Same(JsonNode? a, object? b) => a is JsonValue && string.Equals(a.ToString(), b?.ToString(), StringComparison.OrdinalIgnoreCase);
}
