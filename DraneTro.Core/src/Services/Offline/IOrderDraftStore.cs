using DraneTro.Core.Ordering;

namespace DraneTro.Core.Services.Offline;

/// <summary>
/// Saves the half-built order, so leaving the screen does not lose it.
/// </summary>
public interface IOrderDraftStore
{
    Task<OrderDraft?> LoadAsync(Guid ownerUserId);
    Task SaveAsync(Guid ownerUserId, OrderDraft draft);

    /// <summary>
    /// Put back, onto this device, the drafts that were waiting in the cloud
    /// when this account last cashed out here. Without it, coming online again
    /// would empty the local store and take those drafts with them. Inert for a
    /// store that has no cloud behind it.
    /// </summary>
    Task AdoptServerLeftoversAsync(Guid ownerUserId, string? organizationSlug)
        => Task.CompletedTask;

    /// <summary>
    /// A screen registers itself while it is open and keeping its cart alive
    /// across navigation. Its in-memory state is ahead of the store until the
    /// next save, so a load must be taken from it, not read past it. Inert for a
    /// store that holds nothing in memory.
    /// </summary>
    void HoldLive(Guid ownerUserId, object screen) { }

    void ReleaseLive(Guid ownerUserId, object screen) { }

    /// <summary>
    /// Read the current draft, let the edit change it, and save the result.
    /// </summary>
    async Task UpdateAsync(Guid ownerUserId, Func<OrderDraft?, OrderDraft?> edit)
    {
        // Load and save are separate calls with no lock, so two updates running together can
        // overwrite each other.
        var current = await LoadAsync(ownerUserId);
        // The edit may return null, and it is passed to SaveAsync as it is; what a null draft
        // means is up to the store.
        await SaveAsync(ownerUserId, edit(current)!);
    }
}

/// <summary>A store that holds nothing.</summary>
public sealed class NoOrderDraftStore : IOrderDraftStore
{
    /// <summary>
    /// Always reports no draft, so callers start empty and UpdateAsync hands the edit null.
    /// </summary>
    public Task<OrderDraft?> LoadAsync(Guid ownerUserId) => Task.FromResult<OrderDraft?>(null);
    public Task SaveAsync(Guid ownerUserId, OrderDraft draft) => Task.CompletedTask;
}
