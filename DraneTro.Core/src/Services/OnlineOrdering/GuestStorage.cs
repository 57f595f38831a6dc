using System.Text.Json;
using DraneTro.Core.Services.Sync;

namespace DraneTro.Core.Services.OnlineOrdering;

/**<summary>
What a guest keeps on their own device between visits. Reads are eager with a safe default on any
failure: a storage backend that throws or holds corrupt data would otherwise surface as a crash on
the guest page.

One method per key rather than the page carrying the kind around, because the key is what
distinguishes a basket from the remembered details. Both survive on the same device for the same
restaurant and nothing else links them.
</summary>*/
public sealed class GuestStorage {
    /**<summary>Debounce for basket saves. Burst-and-settle, so one save per pause rather than one per keystroke.</summary>*/
    public static readonly TimeSpan SaveDebounce = TimeSpan.FromMilliseconds(300);

    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

    private readonly ILocalCacheStore _store;
    private CancellationTokenSource? _pendingSave;

    public GuestStorage(ILocalCacheStore store) => _store = store;

    /// <summary>
    /// Keys are lower-cased so the same slug or page in different case maps to one entry; the page
    /// is part of the key, so each page keeps its own basket.
    /// </summary>
    public static string BasketKey(string slug, GuestPage page) => $"po_guest_basket_{page.ToString().ToLowerInvariant()}_{slug.ToLowerInvariant()}";
    public static string DetailsKey(string slug) => $"po_guest_details_{slug.ToLowerInvariant()}";

    #region basket

    public async Task<StoredBasket?> LoadBasketAsync(string slug, GuestPage page, DateTime utcNow) {
        StoredBasket? basket = Deserialize<StoredBasket>(await GetAsync(BasketKey(slug, page)));
        // Anything not at version 1, or with no lines, is treated as no basket at all.
        if (basket is null || basket.Version != 1 || basket.Lines is null) return null;
        // An expired basket is deleted on read so it is not parsed again next visit.
        if (basket.IsExpired(utcNow)) {
            await RemoveAsync(BasketKey(slug, page));
            return null;
        }
        return basket;
    }

    public async Task QueueSaveBasketAsync(string slug, GuestPage page, IReadOnlyList<StoredLine> lines, DateTime utcNow) {
        _pendingSave?.Cancel();
        CancellationTokenSource cts = _pendingSave = new();
        try {
            // A newer call cancels this delay, so only the last call in a burst reaches the save.
            await Task.Delay(SaveDebounce, cts.Token);
        } catch (TaskCanceledException) {
            return;
        }

        await SaveBasketAsync(slug, page, lines, utcNow);
    }

    public Task SaveBasketAsync(string slug, GuestPage page, IReadOnlyList<StoredLine> lines, DateTime utcNow) {
        // An empty basket removes the key instead of storing an empty list.
        if (lines.Count == 0) return RemoveAsync(BasketKey(slug, page));
        string json = JsonSerializer.Serialize(new StoredBasket(1, utcNow, lines), Json);
        return SetAsync(BasketKey(slug, page), json);
    }

    public Task ClearBasketAsync(string slug, GuestPage page) {
        // Cancelling first stops a queued save from writing the basket back after it is cleared.
        _pendingSave?.Cancel();
        return RemoveAsync(BasketKey(slug, page));
    }
    #endregion

    #region remembered details

    public async Task<RememberedDetails?> LoadDetailsAsync(string slug) =>
        Deserialize<RememberedDetails>(await GetAsync(DetailsKey(slug)));

    public Task SaveDetailsAsync(string slug, RememberedDetails details) =>
        SetAsync(DetailsKey(slug), JsonSerializer.Serialize(details, Json));

    public Task ForgetDetailsAsync(string slug) => RemoveAsync(DetailsKey(slug));
    #endregion

    #region plumbing

    /**<summary>Corrupt JSON is a miss, not an error worth surfacing ---a guest who hits it just sees an empty basket either way.</summary>*/
    private static T? Deserialize<T>(string? json) where T : class {
        if (string.IsNullOrEmpty(json)) return null;
        try {
            return JsonSerializer.Deserialize<T>(json, Json);
        } catch (JsonException) {
            return null;
        }
    }

    /// <summary>
    /// Any store failure reads as a miss, matching the default-on-failure rule above.
    /// </summary>
    private async Task<string?> GetAsync(string key) {
        try {
            return await _store.GetAsync(key);
        } catch {
            return null;
        }
    }
    private async Task SetAsync(string key, string value) {
        try {
            await _store.SetAsync(key, value);
        } catch {
            // Losing a remembered basket costs the guest refilling a few taps. It
            // never costs them the order itself.
        }
    }
    private async Task RemoveAsync(string key) {
        try {
            await _store.RemoveAsync(key);
        } catch {
            // Same as SetAsync: a key we failed to delete is simply still there next time.
        }
    }
    #endregion
}
