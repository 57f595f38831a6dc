using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services.Offline;
using DraneTro.Lib.Services;

namespace DraneTro.Mobile.Infrastructure.Services.Offline;

public sealed class OrderDraftStore : IOrderDraftStore
{
    private const string KeyAll = "po_order_drafts_by_user_v1";
    private const string KeyOrphans = "po_order_draft_orphans_v1";
    private const string KeyLegacy = "po_order_draft";

    private readonly IStorageService _storage;
    private readonly ILogger<OrderDraftStore> _logger;
    private readonly object _lock = new();
    private static readonly JsonSerializerOptions JsonOpts = new(JsonSerializerDefaults.Web)
    {
        Converters = { new JsonStringEnumConverter() },
    };

    // The pages still holding live drafts, so their lines are not taken over as other people's.
    private readonly List<(Guid Owner, WeakReference Screen)> _live = new();

    public OrderDraftStore(IStorageService storage, ILogger<OrderDraftStore> logger)
    {
        _storage = storage;
        _logger = logger;
    }

    public void HoldLive(Guid ownerUserId, object screen)
    {
        lock (_lock)
        {
            // Registering the same screen again replaces its entry, so one screen never counts
            // twice. Dead screens are dropped on the way.
            _live.RemoveAll(h => !h.Screen.IsAlive || h.Screen.Target == screen);
            _live.Add((ownerUserId, new WeakReference(screen)));
        }
    }

    /// <summary>
    /// The caller must hold _lock, since this changes _live.
    /// </summary>
    private HashSet<Guid> HeldLive()
    {
        _live.RemoveAll(h => !h.Screen.IsAlive);
        return _live.Select(h => h.Owner).ToHashSet();
    }

    /// <summary>
    /// The caller must hold _lock. A count above one means another page of the same person is still
    /// open.
    /// </summary>
    private int LiveHolders(Guid owner)
    {
        _live.RemoveAll(h => !h.Screen.IsAlive);
        return _live.Count(h => h.Owner == owner);
    }

    public Task<OrderDraft?> LoadAsync(Guid ownerUserId)
    {
        lock (_lock)
        {
            // Reads also take the lock, because ReadAll may migrate the legacy draft and write
            // storage.
            return Task.FromResult(ReadAll().GetValueOrDefault(ownerUserId));
        }
    }

    public Task SaveAsync(Guid ownerUserId, OrderDraft? draft)
    {
        lock (_lock)
        {
            WriteUnlocked(ReadAll(), ownerUserId, draft);
        }

        return Task.CompletedTask;
    }

    public Task UpdateAsync(Guid ownerUserId, Func<OrderDraft?, OrderDraft?> edit)
    {
        lock (_lock)
        {
            var all = ReadAll();
            // Reading, editing and writing happen under one lock, so two concurrent updates cannot
            // overwrite each other's changes.
            WriteUnlocked(all, ownerUserId, edit(all.GetValueOrDefault(ownerUserId)));
        }

        return Task.CompletedTask;
    }

    public void ReleaseLive(Guid ownerUserId, object screen)
    {
        lock (_lock)
        {
            _live.RemoveAll(h => !h.Screen.IsAlive || (h.Owner == ownerUserId && h.Screen.Target == screen));
        }
    }

    /// Stores or removes this person's draft. Stale drafts someone else left behind are folded
    /// into the orphan list rather than kept: no other device carries them, so they would be kept
    /// for ever and grow with every person and organization the device ever had.
    private void WriteUnlocked(Dictionary<Guid, OrderDraft> all, Guid ownerUserId, OrderDraft? draft)
    {
        if (draft is null)
        {
            all.Remove(ownerUserId);
        }
        else
        {
            all[ownerUserId] = draft;
        }

        // The orphan list is only read when some other person's draft has gone stale, so an
        // ordinary save costs no extra storage read.
        if (all.Any(kv => kv.Key != ownerUserId && kv.Value.IsStale))
        {
            var orphans = ReadOrphans();
            if (PruneStale(all, ownerUserId, orphans))
            {
                WriteOrphans(orphans);
            }
        }

        WriteAll(all);
    }

    public Task AdoptServerLeftoversAsync(Guid ownerUserId, string organizationSlug)
    {
        try
        {
            Adopt(ownerUserId, organizationSlug);
        }
        catch (Exception ex)
        {
            // Nothing was taken, so nothing is lost; the next open tries again.
            _logger.LogWarning(ex, "Taking over the orders left by drafts nobody will restore failed; the next open tries again.");
        }

        return Task.CompletedTask;
    }

    /// Finds the drafts nobody will restore and takes over the orders on the server that they left
    /// behind, keeping the orders apart by organization.
    private void Adopt(Guid ownerUserId, string organizationSlug)
    {
        lock (_lock)
        {
            var all = ReadAll();

            // Another page still holds the lines, so they are not missing.
            if (LiveHolders(ownerUserId) > 1)
            {
                return;
            }

            var orphans = ReadOrphans();
            var before = orphans.Sum(f => f.Orders.Count);

            // The lot is adopted together below, so it is settled here rather than a second time.
            var prunedMine = PruneStale(all, ownerUserId, orphans);
            // With no draft of their own, the person gets an empty draft for this organization. It
            // has no checks, is dated now, and exists only to carry the orders taken over.
            var mine = all.GetValueOrDefault(ownerUserId) ?? new OrderDraft(
                Array.Empty<OrderDraftCheck>(), Guid.Empty, default, null, null, null, null, DateTime.UtcNow,
                null, null, organizationSlug, null, null, null, 1, false, null);

            // A draft of another organization is left as it is, not settled here and not lost.
            var kept = string.IsNullOrEmpty(organizationSlug) || !mine.BelongsTo(organizationSlug)
                ? new List<OrderDraftForeign>()
                : orphans.Where(f => f.BelongsTo(organizationSlug)).ToList();
            // Orders of other organizations stay in the orphan list for someone signed in to that
            // organization.
            var rest = orphans.Except(kept).ToList();
            if (kept.Count == 0)
            {
                // With nothing kept, the rest is the whole orphan list, so its total only differs
                // from before when pruning added orders. Only then is it written back.
                if (rest.Sum(f => f.Orders.Count) != before)
                {
                    WriteOrphans(rest);
                }

                if (prunedMine)
                {
                    WriteAll(all);
                }

                return;
            }

            var now = DateTime.UtcNow;

            // An order already handed over keeps its earlier SinceUtc. Only orders taken for the
            // first time are stamped with the time of this takeover.
            var taken = kept
                .SelectMany(f => f.Orders)
                .Select(o => o.HandedOver ? o : o with { SinceUtc = now, HandedOver = true });
            // DistinctBy keeps the first entry per order, so an order the draft already had keeps
            // its own entry over the one being taken over.
            var abandoned = (mine.AbandonedOrders ?? Array.Empty<OrderDraftAbandoned>()).Concat(taken)
                .DistinctBy(a => a.OrderId).ToList();

            all[ownerUserId] = mine with
            {
                AbandonedOrders = abandoned.Count > 0 ? abandoned : null,
            };
            // The draft is written before the orphan list is shortened. If the second write fails,
            // the orders are still in the orphan list and are not lost.
            WriteAll(all);
            WriteOrphans(rest);
            _logger.LogInformation(
                "Took over {Count} order(s) on the server left by drafts nobody will restore.", kept.Sum(f => f.Orders.Count));
        }
    }

    /// Folds the lots left behind by other people's abandoned drafts into the orphan box, and
    /// deletes the drafts, so they do not come back. Nothing is lost — the orphan box is there
    /// to be settled against the servers — but the draft must not be mistaken for live.
    private bool PruneStale(Dictionary<Guid, OrderDraft> all, Guid keep, List<OrderDraftForeign> orders)
    {
        // A stale draft whose owner still has a live page is kept, since that page may save it
        // again.
        var held = HeldLive();
        var stale = all
            .Where(kv => kv.Key != keep && kv.Value.IsStale && !held.Contains(kv.Key))
            .ToList();
        foreach (var (owner, draft) in stale)
        {
            // The draft's server orders are merged into the orphan list before the draft is
            // deleted, so its orders are never dropped.
            Merge(orders, AllServerOrdersOf(draft));
            all.Remove(owner);
        }

        return stale.Count > 0;
    }

    private static IEnumerable<OrderDraftForeign> AllServerOrdersOf(
        OrderDraft draft, bool includePending = true)
    {
        foreach (var f in draft.OtherOrganizations ?? Array.Empty<OrderDraftForeign>())
        {
            yield return f;
        }

        // The draft's own orders belong to its organization, so without one there is nothing to add.
        if (string.IsNullOrEmpty(draft.OrganizationSlug))
        {
            yield break;
        }

        var all = new List<OrderDraftAbandoned>(draft.AbandonedOrders ?? Array.Empty<OrderDraftAbandoned>());
        if (includePending && draft.PendingOrderId is { } pending)
        {
            // The pending order has no kitchen-printed state and counts as not yet handed over.
            all.Add(new OrderDraftAbandoned(pending, draft.SavedAt, null, false));
        }

        all.AddRange((draft.PrecheckOrders ?? Array.Empty<OrderDraftPrecheck>())
            .Select(h => new OrderDraftAbandoned(h.OrderId, draft.SavedAt, h.KitchenPrinted, false)));
        if (all.Count > 0)
        {
            yield return new OrderDraftForeign(draft.OrganizationSlug, all);
        }
    }

    private static void Merge(List<OrderDraftForeign> into, IEnumerable<OrderDraftForeign> add)
    {
        IReadOnlyList<OrderDraftForeign> merged = into.ToList();
        foreach (var f in add)
        {
            // With merges the orders under their organization's entry, so one organization appears
            // only once in the list.
            merged = OrderDraftForeign.With(merged, f.OrganizationSlug, f.Orders);
        }

        into.Clear();
        into.AddRange(merged);
    }

    private void WriteAll(Dictionary<Guid, OrderDraft> all)
    {
        // Many people sharing a till leave their drafts behind; an empty lot is not kept for ever.
        if (all.Count == 0)
        {
            // Removing the key leaves the next read with an empty dictionary, the same as having
            // no drafts.
            _storage.Remove(KeyAll);
            return;
        }

        _storage.SetString(KeyAll, JsonSerializer.Serialize(all, JsonOpts));
    }

    private List<OrderDraftForeign> ReadOrphans()
    {
        var json = _storage.GetString(KeyOrphans, null);
        if (string.IsNullOrEmpty(json))
        {
            return new List<OrderDraftForeign>();
        }

        try
        {
            return JsonSerializer.Deserialize<List<OrderDraftForeign>>(json, JsonOpts) ?? new List<OrderDraftForeign>();
        }
        catch (JsonException ex)
        {
            _logger.LogWarning(ex, "Discarding an unreadable list of orders to settle.");
            // The unreadable list is removed so that the warning is not logged again on every
            // read.
            _storage.Remove(KeyOrphans);
            return new List<OrderDraftForeign>();
        }
    }

    private void WriteOrphans(List<OrderDraftForeign> orphans)
    {
        // This lot belongs to nobody and is only ever settled against the servers, so an empty
        // one is not kept.
        if (orphans.Count == 0)
        {
            _storage.Remove(KeyOrphans);
            return;
        }

        _storage.SetString(KeyOrphans, JsonSerializer.Serialize(orphans, JsonOpts));
    }

    private Dictionary<Guid, OrderDraft> ReadAll()
    {
        // The single device-wide draft kept before drafts were per person. Nobody can be told
        // whose it was, so whatever it was about is moved to the orders to settle instead of a
        // guess at an owner.
        var legacy = _storage.GetString(KeyLegacy, null);
        if (!string.IsNullOrEmpty(legacy))
        {
            try
            {
                var single = JsonSerializer.Deserialize<OrderDraft>(legacy, JsonOpts);
                if (single is not null)
                {
                    var orphans = ReadOrphans();
                    // The pending order of the old draft is only moved when that draft is stale.
                    // Otherwise only its abandoned and precheck orders are.
                    Merge(orphans, AllServerOrdersOf(single, includePending: single.IsStale));
                    WriteOrphans(orphans);
                }
            }
            catch (JsonException ex)
            {
                _logger.LogWarning(ex, "The device-wide order draft from before per-person drafts was unreadable.");
            }

            _logger.LogInformation("Dropping the device-wide order draft from before per-person drafts.");
            // The legacy key is removed even when it could not be read, so the migration runs only
            // once.
            _storage.Remove(KeyLegacy);
        }

        var json = _storage.GetString(KeyAll, null);
        if (string.IsNullOrEmpty(json))
        {
            return new Dictionary<Guid, OrderDraft>();
        }

        try
        {
            return JsonSerializer.Deserialize<Dictionary<Guid, OrderDraft>>(json, JsonOpts)
                   ?? new Dictionary<Guid, OrderDraft>();
        }
        catch (JsonException ex)
        {
            _logger.LogWarning(ex, "Discarding unreadable order drafts.");
            // The unreadable drafts are removed, and every person starts with no draft.
            _storage.Remove(KeyAll);
            return new Dictionary<Guid, OrderDraft>();
        }
    }
}
