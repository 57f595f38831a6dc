/*
 * Lets a user link each menu item from a delivery provider connection to an active catalog item or
 * variant. LoadAsync fetches the connections and offer items, turns the items into the `_choices`
 * list of link targets, picks a connection and then loads that connection's mappings. Search, the
 * unmapped filter and paging are all derived from `Mappings` through a cache that is cleared
 * whenever an input changes. The edit and delete flows hold a target mapping, call the delivery
 * service, and on success patch `Mappings` locally rather than reloading. `TargetOf` finds nothing
 * until LoadAsync has filled `_choices`.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Delivery;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Delivery;

public partial class DeliveryMenuMappingViewModel : ObservableObject
{
    private readonly DeliveryService _delivery;
    private readonly OfferItemService _offerItems;
    private readonly IProfileService _profile;
    private readonly ModuleService _modules;

    [ObservableProperty] private bool _isLoading = true;
    [ObservableProperty] private string? _error;
    [ObservableProperty] private string? _actionError;
    [ObservableProperty] private string? _notice;
    [ObservableProperty] private bool _isWorking;

    [ObservableProperty] private List<DeliveryConnectionDto> _connections = new();
    [ObservableProperty] private Guid? _selectedConnectionId;
    [ObservableProperty] private List<DeliveryMenuMappingDto> _mappings = new();
    [ObservableProperty] private string _searchQuery = string.Empty;
    [ObservableProperty] private bool _unmappedOnly;
    [ObservableProperty] private int _page = 1;

    /// <summary>
    /// Holds the result of FilteredMappings, where null means it must be rebuilt; NotifyList sets
    /// it back to null whenever the mappings, search text, filter flag or page change.
    /// </summary>
    private List<DeliveryMenuMappingDto>? _filteredCache;
    /// <summary>
    /// Holds the catalog entries a mapping may point to; it is rebuilt by LoadAsync and stays empty
    /// before that.
    /// </summary>
    private List<CatalogChoice> _choices = new();

    /// <summary>
    /// Holds the mapping being edited; BeginEdit sets it, and it is cleared by CancelEdit or by a
    /// successful save.
    /// </summary>
    [ObservableProperty] private DeliveryMenuMappingDto? _editTarget;
    [ObservableProperty] private string _choiceSearch = string.Empty;
    [ObservableProperty] private CatalogChoice? _selectedChoice;
    [ObservableProperty] private bool _isSaving;
    [ObservableProperty] private string? _editError;

    [ObservableProperty] private DeliveryMenuMappingDto? _deleteTarget;
    [ObservableProperty] private bool _isDeleting;
    [ObservableProperty] private string? _deleteError;

    public DeliveryMenuMappingViewModel(
        DeliveryService delivery,
        OfferItemService offerItems,
        IProfileService profile,
        ModuleService modules)
    {
        _delivery = delivery;
        _offerItems = offerItems;
        _profile = profile;
        _modules = modules;
    }

    public bool IsLoggedIn => _profile.IsLoggedIn;
    /// <summary>
    /// Showing the screen needs both the delivery module to be enabled and the delivery
    /// integrations permission.
    /// </summary>
    public bool CanView => _modules.IsDeliveryEnabled && _profile.HasPermission(Permission.ManageDeliveryIntegrations);

    public DeliveryConnectionDto? SelectedConnection => Connections.FirstOrDefault(c => c.Id == SelectedConnectionId);
    /// <summary>
    /// This is false when no connection is selected, as well as when the provider lacks the menu
    /// sync capability.
    /// </summary>
    public bool CanSyncMenu => SelectedConnection is { } c && c.Capabilities.HasFlag(DeliveryProviderCapabilities.MenuSync);
    public int UnmappedCount => Mappings.Count(m => m.Status == DeliveryMappingStatus.Unmapped);

    /// <summary>
    /// The unmapped filter also keeps Error rows. The search text is matched against the external
    /// name, the external id and the linked catalog item name. Unmapped and Error rows sort ahead
    /// of the rest, then rows go by name, so with the filter off an unmapped "Tea" comes before a
    /// mapped "Apple".
    /// </summary>
    public List<DeliveryMenuMappingDto> FilteredMappings => _filteredCache ??= Mappings
        .Where(m => !UnmappedOnly || m.Status is DeliveryMappingStatus.Unmapped or DeliveryMappingStatus.Error)
        .Where(m => string.IsNullOrWhiteSpace(SearchQuery)
            || m.ExternalName.Contains(SearchQuery, StringComparison.OrdinalIgnoreCase)
            || m.ExternalItemId.Contains(SearchQuery, StringComparison.OrdinalIgnoreCase)
            || (TargetOf(m)?.ItemName.Contains(SearchQuery, StringComparison.OrdinalIgnoreCase) ?? false))
        .OrderBy(m => m.Status is DeliveryMappingStatus.Unmapped or DeliveryMappingStatus.Error ? 0 : 1)
        .ThenBy(m => m.ExternalName, StringComparer.OrdinalIgnoreCase)
        .ToList();

    /// <summary>
    /// Paging goes through ListView over the cached filtered list; SafePage is the requested page
    /// clamped to the pages that actually exist.
    /// </summary>
    public List<DeliveryMenuMappingDto> PagedMappings => ListView.Page(FilteredMappings, Page);
    public int TotalPages => ListView.TotalPages(FilteredMappings.Count);
    public int SafePage => ListView.SafePage(Page, FilteredMappings.Count);

    public void GoToPage(int page) => Page = ListView.SafePage(page, FilteredMappings.Count);

    /// <summary>
    /// A choice must match both the item id and the variant id, so a mapping with a null variant
    /// only matches an item that has no variants. The result is null when the mapping has no item,
    /// or when its item is no longer among the active choices.
    /// </summary>
    public CatalogChoice? TargetOf(DeliveryMenuMappingDto mapping)
        => mapping.OfferItemId is not { } itemId
            ? null
            : _choices.FirstOrDefault(c => c.OfferItemId == itemId && c.VariantId == mapping.VariantId);

    partial void OnMappingsChanged(List<DeliveryMenuMappingDto> value) => NotifyList();
    /// <summary>
    /// A new search or filter can shrink the list below the current page, so the page goes back to
    /// 1.
    /// </summary>
    partial void OnSearchQueryChanged(string value) => NotifyListRewound();
    partial void OnUnmappedOnlyChanged(bool value) => NotifyListRewound();
    partial void OnPageChanged(int value) => NotifyList();

    private void NotifyListRewound()
    {
        Page = 1;
        NotifyList();
    }

    private void NotifyList()
    {
        // The cache must be cleared before the notifications fire, otherwise bindings would read
        // the stale list again.
        _filteredCache = null;
        OnPropertyChanged(nameof(FilteredMappings));
        OnPropertyChanged(nameof(PagedMappings));
        OnPropertyChanged(nameof(TotalPages));
        OnPropertyChanged(nameof(SafePage));
        OnPropertyChanged(nameof(UnmappedCount));
    }

    public async Task LoadAsync(Guid? preferredConnectionId = null)
    {
        IsLoading = true;
        Error = null;

        // The two requests run one after the other. If either fails, the connections error wins,
        // and the current Connections and Mappings are left untouched.
        var connections = await _delivery.GetConnectionsAsync();
        var items = await _offerItems.GetAllAsync(false);

        if (!connections.IsSuccess || !items.IsSuccess)
        {
            Error = connections.ErrorMessage ?? items.ErrorMessage;
            IsLoading = false;
            return;
        }

        Connections = connections.Data ?? new List<DeliveryConnectionDto>();
        _choices = BuildChoices(items.Data ?? new List<OfferItemDto>());
        // The preferred connection is kept only if it is still present; otherwise the first one is
        // used. The result is null when there are none, which makes LoadMappingsAsync empty the
        // mappings.
        SelectedConnectionId = Connections.Any(c => c.Id == preferredConnectionId)
            ? preferredConnectionId
            : Connections.FirstOrDefault()?.Id;

        await LoadMappingsAsync();
        IsLoading = false;
    }

    /// <summary>
    /// Only active items without ComplexConfig are offered. An item with no variants gives one
    /// choice with a null variant; otherwise it gives one choice per active variant in
    /// DisplayOrder, so an item whose variants are all inactive gives none. Choices sort by item
    /// name, then variant name.
    /// </summary>
    public static List<CatalogChoice> BuildChoices(IEnumerable<OfferItemDto> items) => items
        .Where(i => i.Status == OfferItemStatus.Active && i.ComplexConfig is null)
        .SelectMany(i => i.Variants.Count == 0
            ? (IEnumerable<CatalogChoice>)[new CatalogChoice(i.Id, null, i.Name, null, i.Price)]
            : i.Variants.Where(v => v.Status == OfferItemStatus.Active).OrderBy(v => v.DisplayOrder)
                .Select(v => new CatalogChoice(i.Id, v.Id, i.Name, v.Name, v.Price)))
        .OrderBy(c => c.ItemName, StringComparer.OrdinalIgnoreCase)
        .ThenBy(c => c.VariantName, StringComparer.OrdinalIgnoreCase)
        .ToList();

    public async Task SelectConnectionAsync(Guid connectionId)
    {
        // Reselecting the current connection does nothing, leaving the notices and page as they
        // are.
        if (SelectedConnectionId == connectionId) return;

        SelectedConnectionId = connectionId;
        Notice = null;
        ActionError = null;
        Page = 1;
        await LoadMappingsAsync();
    }

    /// <summary>
    /// If no connection is selected the list is simply emptied. A load failure empties the list and
    /// sets the page-level Error rather than ActionError.
    /// </summary>
    private async Task LoadMappingsAsync()
    {
        if (SelectedConnectionId is not { } id)
        {
            Mappings = new List<DeliveryMenuMappingDto>();
            return;
        }

        var result = await _delivery.GetMappingsAsync(id);
        if (result.IsSuccess) Mappings = result.Data ?? new List<DeliveryMenuMappingDto>();
        else
        {
            Mappings = new List<DeliveryMenuMappingDto>();
            Error = result.ErrorMessage;
        }
        // These properties depend on SelectedConnectionId and Connections, which do not notify for
        // them, so they are raised here after each load.
        OnPropertyChanged(nameof(SelectedConnection));
        OnPropertyChanged(nameof(CanSyncMenu));
    }

    /// <summary>
    /// Returns null when there is no connection or the call fails. On success it reloads the
    /// mappings from the server so the new links appear.
    /// </summary>
    public async Task<DeliveryAutoMapResultDto?> AutoMapAsync()
    {
        if (SelectedConnectionId is not { } id) return null;

        IsWorking = true;
        ActionError = null;
        var result = await _delivery.AutoMapAsync(id);
        IsWorking = false;

        if (!result.IsSuccess)
        {
            ActionError = result.ErrorMessage;
            return null;
        }

        await LoadMappingsAsync();
        return result.Data;
    }

    /// <summary>
    /// A menu sync does not reload the mappings; it only reports success and sets ActionError on
    /// failure.
    /// </summary>
    public async Task<bool> SyncMenuAsync()
    {
        if (SelectedConnectionId is not { } id) return false;

        IsWorking = true;
        ActionError = null;
        var result = await _delivery.SyncMenuAsync(id);
        IsWorking = false;

        if (!result.IsSuccess) ActionError = result.ErrorMessage;
        return result.IsSuccess;
    }

    /// <summary>
    /// The matches are capped at the first 50 choices in sorted order, which keeps the picker list
    /// short for large catalogs.
    /// </summary>
    public IReadOnlyList<CatalogChoice> ChoiceMatches => _choices
        .Where(c => string.IsNullOrWhiteSpace(ChoiceSearch)
            || c.ItemName.Contains(ChoiceSearch, StringComparison.OrdinalIgnoreCase)
            || (c.VariantName?.Contains(ChoiceSearch, StringComparison.OrdinalIgnoreCase) ?? false))
        .Take(50)
        .ToList();

    public bool CanSaveMapping => !IsSaving && SelectedChoice is not null;

    public void BeginEdit(DeliveryMenuMappingDto mapping)
    {
        EditTarget = mapping;
        SelectedChoice = TargetOf(mapping);
        // For a mapping with no current target, the search is prefilled with the external name so
        // that likely matches show first.
        ChoiceSearch = SelectedChoice is null ? mapping.ExternalName : string.Empty;
        EditError = null;
        IsSaving = false;
    }

    partial void OnChoiceSearchChanged(string value) => OnPropertyChanged(nameof(ChoiceMatches));
    partial void OnSelectedChoiceChanged(CatalogChoice? value) => OnPropertyChanged(nameof(CanSaveMapping));
    partial void OnIsSavingChanged(bool value) => OnPropertyChanged(nameof(CanSaveMapping));

    public async Task<bool> SaveMappingAsync()
    {
        if (EditTarget is null || SelectedChoice is null || SelectedConnectionId is not { } id)
            return false;

        IsSaving = true;
        EditError = null;
        // Upserts by the external item id and name of the row being edited, pointing it at the
        // selected item and variant.
        var result = await _delivery.UpsertMappingAsync(id, new UpsertDeliveryMenuMappingRequest(
            EditTarget.ExternalItemId,
            EditTarget.ExternalName,
            SelectedChoice.OfferItemId,
            SelectedChoice.VariantId,
            null));
        IsSaving = false;

        if (!result.IsSuccess || result.Data is null)
        {
            EditError = result.ErrorMessage;
            return false;
        }

        var list = Mappings.ToList();
        // The saved mapping replaces the row with the same id or external item id, or is appended
        // when neither matches. Assigning a new list raises OnMappingsChanged and refreshes the
        // cache.
        var index = list.FindIndex(m => m.Id == result.Data.Id || m.ExternalItemId == result.Data.ExternalItemId);
        if (index >= 0) list[index] = result.Data;
        else list.Add(result.Data);
        Mappings = list;
        // The edit is closed only on success; on failure EditTarget stays set so EditError can be
        // shown.
        EditTarget = null;
        return true;
    }

    public void CancelEdit() => EditTarget = null;

    public void BeginDelete(DeliveryMenuMappingDto mapping)
    {
        DeleteTarget = mapping;
        DeleteError = null;
        IsDeleting = false;
    }

    public async Task<bool> ConfirmDeleteAsync()
    {
        if (DeleteTarget is null || SelectedConnectionId is not { } id) return false;

        IsDeleting = true;
        var result = await _delivery.DeleteMappingAsync(id, DeleteTarget.Id);
        IsDeleting = false;

        if (!result.IsSuccess)
        {
            DeleteError = result.ErrorMessage;
            return false;
        }

        // The row is removed locally by id instead of reloading. DeleteTarget is left set here.
        Mappings = Mappings.Where(m => m.Id != DeleteTarget.Id).ToList();
        return true;
    }
}
