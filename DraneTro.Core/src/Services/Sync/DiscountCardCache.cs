using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Order;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.Services.Sync;

/// <summary>
/// The discount-card catalog cache (<c>po_discount_cards_v1_{slug}</c>). It is refetched from the
/// API when the server's data version changes.
/// </summary>
public sealed class DiscountCardCache : VersionedCache<List<DiscountCardDto>>
{
    /// <summary>
    /// Combined with schema version 1 and the slug, this gives keys like
    /// po_discount_cards_v1_{slug}.
    /// </summary>
    public const string StorageKeyPrefix = "po_discount_cards";

    readonly DiscountCardService _cards;

    public DiscountCardCache(DiscountCardService cards, IProfileService profile, ILocalCacheStore store)
        : base(profile, store) => _cards = cards;

    protected override string KeyPrefix => StorageKeyPrefix;
    protected override int SchemaVersion => 1;

    // Only callers allowed to view cards are served from the cache.
    protected override bool CanRead => Profile.HasPermission(Permission.ViewDiscounts);

    /// <summary>
    /// The version probe decides whether the full card list is downloaded again.
    /// </summary>
    protected override Task<ApiResult<DataVersionResponse>> GetServerVersionAsync() => _cards.GetVersionAsync();

    /// <summary>
    /// A failed list call yields no data, so the caller keeps any last stored copy.
    /// </summary>
    protected override async Task<VersionedFetch<List<DiscountCardDto>>> FetchAsync()
    {
        var all = await _cards.GetAllAsync();
        // A successful response with null data is cached as an empty list, not treated as a
        // failure.
        return all.IsSuccess ? new(all.Data ?? [], Cacheable: true) : VersionedFetch<List<DiscountCardDto>>.Failed;
    }

    // A stored list with any card that lacks Conditions is not served.
    protected override bool IsValid(List<DiscountCardDto> data) => data.All(c => c.Conditions != null);
}
