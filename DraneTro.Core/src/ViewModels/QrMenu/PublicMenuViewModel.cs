/*
 * Serves a guest-facing menu page. It forwards menu, venue, table, order and order-status requests
 * to the menu and organization services, tracks which categories the guest has accepted the age
 * prompt for, and restores or saves baskets through guest storage. Confirmed category keys sit in
 * one in-memory set. LoadAgeConfirmationsAsync merges the ids stored for a slug into that set.
 * ConfirmAgeAsync writes the whole set back, so loading first keeps earlier stored ids in what
 * gets written. Restoring a basket checks the stored lines against the live menu and rewrites
 * storage only when some lines were dropped.
 */
using System.Text.Json;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Public;
using DraneTro.Core.Services.OnlineOrdering;
using DraneTro.Core.Services.Sync;

namespace DraneTro.Core.ViewModels.QrMenu;

public sealed class PublicMenuViewModel
{
    /// <summary>
    /// Key for items found in no category; it equals Guid.Empty, which is also what
    /// FirstOpenableCategory returns when no category qualifies.
    /// </summary>
    public static readonly Guid UncategorizedKey = Guid.Empty;

    private readonly PublicMenuService _menu;
    private readonly OrganizationService _organizations;
    private readonly GuestStorage _storage;
    /// <summary>
    /// Optional; when null, age confirmations live only in memory and are gone with this instance.
    /// </summary>
    private readonly ISessionStore? _session;
    /// <summary>
    /// Category keys the guest has accepted the age prompt for; one acceptance opens every adult
    /// item in that category.
    /// </summary>
    private readonly HashSet<Guid> _ageConfirmed;

    public PublicMenuViewModel(
        PublicMenuService menu, OrganizationService organizations,
        GuestStorage storage, ISessionStore? session = null)
    {
        _menu = menu;
        _organizations = organizations;
        _storage = storage;
        _session = session;
        _ageConfirmed = [];
    }

    /// <summary>
    /// One storage key per venue slug, so acceptances at one venue don't open categories at
    /// another.
    /// </summary>
    private static string AgeKey(string slug) => "pm_age_ok_" + slug;

    /// <summary>Whether a category shows an adult item.</summary>
    public static bool IsAdult(IEnumerable<PublicMenuItemDto> items) =>
        items.Any(i => i.IsAgeRestricted);

    /// <summary>
    /// False once the category is confirmed or when it holds no age-restricted item; an empty item
    /// list never needs confirmation.
    /// </summary>
    public bool NeedsAgeConfirmation(Guid categoryKey, IEnumerable<PublicMenuItemDto> items) =>
        !_ageConfirmed.Contains(categoryKey) && IsAdult(items);

    /// <summary>Restriction is per category.</summary>
    public bool NeedsAgeConfirmation(PublicMenuItemDto item, IReadOnlyList<PublicMenuCategoryDto> categories,
        out Guid categoryKey)
    {
        // An item in no category gets UncategorizedKey, so all such items share a single
        // confirmation.
        categoryKey = CategoryKeyOf(item.Id, categories);
        return item.IsAgeRestricted && !_ageConfirmed.Contains(categoryKey);
    }

    public static Guid CategoryKeyOf(Guid itemId, IReadOnlyList<PublicMenuCategoryDto> categories)
    {
        // If an item id appears in several categories, the first matching category wins.
        return categories
            .FirstOrDefault(c => c.Items.Any(i => i.Id == itemId))?.Id
            ?? UncategorizedKey;
    }

    public Guid FirstOpenableCategory(IReadOnlyList<PublicMenuCategoryDto> categories)
    {
        // Picks the first category needing no prompt. With [Wine (adult), Starters], Starters' id
        // comes back until Wine is confirmed, then Wine's. If every category is adult and
        // unconfirmed, the result is Guid.Empty.
        return categories
            .FirstOrDefault(c => !NeedsAgeConfirmation(c.Id, c.Items))?.Id
            ?? Guid.Empty;
    }

    /// <summary>Acceptance must survive closing the page, so it lives in storage.</summary>
    public async Task LoadAgeConfirmationsAsync(string slug)
    {
        // With no session store nothing was persisted, so the in-memory set is left as is.
        if (_session is null) return;
        try
        {
            var json = await _session.GetAsync(AgeKey(slug));
            // Missing or empty JSON is skipped. A parsed list is merged rather than assigned, so
            // acceptances made earlier in this instance survive. Any read or parse failure is
            // swallowed and leaves the set unchanged.
            if (json is { Length: > 0 }
                && JsonSerializer.Deserialize<List<Guid>>(json) is { } ids)
                _ageConfirmed.UnionWith(ids);
        }
        catch (Exception)
        {
        }
    }

    public async Task ConfirmAgeAsync(string slug, Guid categoryKey)
    {
        // Added before persisting so the acceptance applies on this page even with no store or a
        // failed write.
        _ageConfirmed.Add(categoryKey);
        if (_session is null) return;
        try
        {
            // Serializes the whole set as a JSON array of GUIDs, replacing what is stored for the
            // slug; write failures are swallowed.
            await _session.SetAsync(AgeKey(slug), JsonSerializer.Serialize(_ageConfirmed));
        }
        catch (Exception)
        {
        }
    }

    public Task<ApiResult<PublicQrOrderStatusDto>> LoadQrOrderStatusAsync(string slug, string token)
        => _menu.GetQrOrderStatusAsync(slug, token);

    public static bool IsWaitingForAgeCheck(AgeCheckState state) => state == AgeCheckState.Pending;

    /// <summary>Customer-visible label per decision; none before one is needed.</summary>
    public static string? AgeCheckTextKey(AgeCheckState state) => state switch
    {
        AgeCheckState.Pending => "publicMenu.ageCheck.pending",
        AgeCheckState.Approved => "publicMenu.ageCheck.approved",
        AgeCheckState.AdultItemsRemoved => "publicMenu.ageCheck.removed",
        AgeCheckState.Rejected => "publicMenu.ageCheck.rejected",
        _ => null
    };

    /// <summary>
    /// Falls back to 18 when the venue or its configured age is missing.
    /// </summary>
    public int AdultAge(OrganizationPublicInfoDto? venue) => venue?.AdultAge ?? 18;

    /// <summary>
    /// The flag selects the Online channel, otherwise the QrMenu channel.
    /// </summary>
    public Task<ApiResult<PublicMenuService.MenuBySlugResult>> LoadMenuAsync(
        string slug, string? language, bool online) =>
        _menu.GetMenuBySlugAsync(slug, language,
            online ? PublicMenuChannel.Online : PublicMenuChannel.QrMenu);

    public Task<ApiResult<List<PublicTableDto>>> LoadTablesAsync(Guid organizationId)
        => _menu.GetTablesAsync(organizationId);

    /// <summary>Display label for a configured adult age.</summary>
    public string AdultAgeLabel(OrganizationPublicInfoDto? venue)
        => AdultAgePolicy.Label(venue?.AdultAge ?? 18);

    public Task<ApiResult<OrganizationPublicInfoDto>> LoadVenueAsync(string slug) =>
        _organizations.GetPublicInfoBySlugAsync(slug);

    public Task<ApiResult<OrderDto>> PlaceQrOrderAsync(CreateAnonymousOrderRequest request) =>
        _menu.CreateAnonymousOrderAsync(request);

    /// <summary>Restores one page's basket against the menu just loaded.</summary>
    public async Task<BasketRestore> RestoreBasketAsync(
        string slug, GuestPage page, PublicMenuDto liveMenu)
    {
        var stored = await _storage.LoadBasketAsync(slug, page, DateTime.UtcNow);
        // Nothing stored for this slug and page gives an empty basket with zero dropped lines.
        if (stored is null)
            return new BasketRestore([], 0);

        var restored = GuestBasketRestorer.Restore(liveMenu, stored);
        // Storage is rewritten only when stored lines no longer matched the live menu, so the
        // saved basket stops carrying them.
        if (restored.Dropped > 0)
        {
            await _storage.SaveBasketAsync(
                slug, page, restored.Lines.Select(ToStored).ToList(), DateTime.UtcNow);
        }
        return restored;
    }

    /// <summary>Replaces the current basket with what was ordered before.</summary>
    public async Task<BasketRestore> TakeOrderAgainBasketAsync(
        string slug, PublicMenuDto liveMenu)
    {
        // The Order basket is cleared first, so the reorder replaces it rather than merging. The
        // OrderAgain basket is then cleared after being read. The restored lines are only
        // returned, not written to the Order page here.
        await _storage.ClearBasketAsync(slug, GuestPage.Order);
        var restored = await RestoreBasketAsync(slug, GuestPage.OrderAgain, liveMenu);
        await _storage.ClearBasketAsync(slug, GuestPage.OrderAgain);
        return restored;
    }

    /// <summary>Returns the queued write.</summary>
    public Task SaveBasketAsync(string slug, GuestPage page, IEnumerable<StoredLine> lines)
        => _storage.QueueSaveBasketAsync(slug, page, lines.ToList(), DateTime.UtcNow);

    public Task ClearBasketAsync(string slug, GuestPage page) =>
        _storage.ClearBasketAsync(slug, page);

    /// <summary>
    /// Keeps only ids and quantity; a line without a variant is stored with a null variant id.
    /// </summary>
    private static StoredLine ToStored(RestoredLine line) => new(
        line.Item.Id, line.Variant?.Id,
        line.Modifiers.Select(m => m.Id).ToList(), line.Quantity);
}
