using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Order;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services.Modules;

namespace DraneTro.Core.ViewModels.Settings;

/// <summary>The organization's order types (order.types) — the order-type cards offered at the point of sale. Like the other org settings it is an org admin setting, saved to the org settings and applied in place; <see cref="ModuleService"/> holds the enabled set, read alongside <see cref="OrderTypeFilter"/>. Turning one off hides its card, while the data survives and it can be turned back on.</summary>
public partial class OrderTypesSettingViewModel : ObservableObject
{
    private readonly ModuleService _modules;
    private readonly SettingsService _settings;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanSave))]
    private bool _isSaving;

    [ObservableProperty] private string? _error;

    [ObservableProperty] private bool _saveFailed;

    /// <summary>The order types being edited — starts from what is in effect.</summary>
    private HashSet<OrderType> _edit = [];

    public OrderTypesSettingViewModel(ModuleService modules, SettingsService settings)
    {
        _modules = modules;
        _settings = settings;
    }

    /// <summary>Every order type, in display order.</summary>
    public IReadOnlyList<OrderType> Types => OrderTypeFilter.All;

    /// <summary>Starts the edit from what is in effect; called when the administration opens on this setting.</summary>
    public void Begin()
    {
        // A null enabled set means no restriction has been saved, so the edit starts with every
        // type offered.
        _edit = _modules.EnabledOrderTypes?.ToHashSet() ?? OrderTypeFilter.All.ToHashSet();
        Error = null;
        SaveFailed = false;
        // An empty property name raises change for every property, so each card's chosen and
        // locked state is re-read.
        OnPropertyChanged(string.Empty);
    }

    /// <summary>Whether the order type is currently offered.</summary>
    public bool IsChosen(OrderType type) => _edit.Contains(type);

    /// <summary>Flips one order type. An online type is refused while the online-ordering module is off, and the last order type offered cannot be unticked — leaving none would empty the point of sale.</summary>
    public void Toggle(OrderType type)
    {
        if (IsLocked(type)) return;
        // Remove returns false when the type was absent, so one call pair flips membership either
        // way.
        if (!_edit.Remove(type)) _edit.Add(type);
        OnPropertyChanged(string.Empty);
    }

    /// <summary>The order types that rely on the online-ordering module, which is off.</summary>
    public bool NeedsOnlineOrdering(OrderType type) => OrderTypeRules.NeedsOnlineOrdering(type) && !_modules.IsOnlineOrderingEnabled;

    /// <summary>The one order type still offered — so unticking it cannot empty the point of sale.</summary>
    public bool IsLastOffered(OrderType type) => _edit.Contains(type) && OfferedCount == 1 && !NeedsOnlineOrdering(type);

    /// <summary>Whether the order type cannot be changed right now.</summary>
    public bool IsLocked(OrderType type) => IsLastOffered(type) || NeedsOnlineOrdering(type);

    /// <summary>The number of order types offered, with the ones that need an unused module left out.</summary>
    private int OfferedCount => _edit.Count(t => !NeedsOnlineOrdering(t));

    /// <summary>Whether saving is possible: no save is running and something is offered.</summary>
    public bool CanSave => !IsSaving && OfferedCount > 0;

    /// <summary>Saves the chosen order types to the organization settings and applies them once the save succeeds.</summary>
    public async Task<bool> SaveAsync()
    {
        if (!CanSave) return false;
        IsSaving = true;
        Error = null;
        SaveFailed = false;
        try
        {
            // Filtering All keeps the saved list in display order regardless of the order the
            // toggles happened.
            var types = OrderTypeFilter.All.Where(_edit.Contains).ToList();
            // Stored as the numeric enum values joined by commas, for example "0,2,3"; renumbering
            // the enum would change what saved settings mean.
            var saved = await _settings.UpsertOrganizationSettingAsync(new UpsertSettingRequest("order.types", string.Join(",", types.Select(t => (int)t))));
            if (!saved.IsSuccess) { Error = saved.ErrorMessage; SaveFailed = true; return false; }
            // The module set is updated only after the server accepts, so a failed save leaves the
            // point of sale unchanged.
            _modules.SetEnabledOrderTypes(types);
            return true;
        }
        finally { IsSaving = false; }
    }
}
