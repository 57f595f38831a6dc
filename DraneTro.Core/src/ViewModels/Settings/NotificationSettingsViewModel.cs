using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Notifications;

namespace DraneTro.Core.ViewModels.Settings;

/// <summary>
/// Backs the notification settings page: an Event × Channel grid beside the roles it
/// applies to. Every cell is a <see cref="NotificationRuleRow"/>, grouped by category
/// for the page.
/// </summary>
public partial class NotificationSettingsViewModel : ObservableObject
{
    private readonly NotificationSettingsService _settings;
    private readonly IProfileService _profile;
    private readonly ModuleService _modules;

    public NotificationSettingsViewModel(
        NotificationSettingsService settings, IProfileService profile, ModuleService modules)
    {
        _settings = settings;
        _profile = profile;
        _modules = modules;
    }

    [ObservableProperty]
    private bool _isLoading = true;

    [ObservableProperty]
    private string? _error;

    [ObservableProperty]
    private bool _isSubmitting;

    [ObservableProperty]
    private string? _submitError;

    /// <summary>True right after a save. A cell edit sets it back to false — saved-ness
    /// is a fact about the grid, and a tick left next to a changed cell would lie.</summary>
    [ObservableProperty]
    private bool _savedRecently;

    /// <summary>Can the backend deliver live push right now? False until the first load.</summary>
    [ObservableProperty]
    private bool _pushTransportReady;

    public List<NotificationRoleDto> Roles { get; private set; } = [];
    public List<NotificationRuleRow> Rows { get; private set; } = [];

    /// <summary>Suppresses <see cref="SavedRecently"/> while the grid is being rebuilt
    /// from a save response (a merge onto bound rows is still a property change).</summary>
    private bool _applyingServerResponse;

    public bool IsLoggedIn => _profile.IsLoggedIn;

    /// <summary>The read grant alone shows the grid read-only and hides the Save
    /// control.</summary>
    public bool CanView => _profile.HasPermission(Permission.ViewSettings) || CanEdit;
    public bool CanEdit => _profile.HasPermission(Permission.EditSettings);

    /// <summary>The grouped grid, keyed by <see cref="NotificationCategory"/> in enum
    /// order, categories whose feature is off dropped. Built on demand.</summary>
    public IReadOnlyList<(NotificationCategory Category, List<NotificationRuleRow> Rules)> Groups =>
        [.. Rows
            .GroupBy(r => r.Category)
            .Where(g => IsCategoryVisible(g.Key))
            .OrderBy(g => (int)g.Key)
            .Select(g => (g.Key, g.ToList()))];

    /// <summary>Hides a category's block when its feature is off — rules for a
    /// disabled surface would be noise.</summary>
    public bool IsCategoryVisible(NotificationCategory category) => category switch
    {
        NotificationCategory.Delivery        => _modules.IsDeliveryEnabled,
        NotificationCategory.OnlineOrders  => _modules.IsOnlineOrderingEnabled,
        NotificationCategory.Invoicing           => _modules.IsInvoicingEnabled && _modules.UsesKsef,
        _ => true,
    };

    public async Task LoadAsync()
    {
        IsLoading = true;
        Error = null;

        var r = await _settings.GetAsync();
        // A success with no data counts as a failure, but ErrorMessage may then be null, leaving
        // Error empty.
        if (r.IsSuccess && r.Data is not null)
        {
            Roles = r.Data.Roles;
            Rows = [.. r.Data.Rules.Select(rule => new NotificationRuleRow(rule))];
            PushTransportReady = r.Data.PushTransportReady;
            // The handler is attached to each new row object; rows from an earlier load keep their
            // subscription.
            foreach (var row in Rows)
                row.PropertyChanged += OnRowEdited;
        }
        else
        {
            Error = r.ErrorMessage;
        }

        // Roles and Rows are plain properties with no change notice of their own, and Groups is
        // computed from Rows, so the page is told of all three here, after a failure as well.
        OnPropertyChanged(nameof(Roles));
        OnPropertyChanged(nameof(Rows));
        OnPropertyChanged(nameof(Groups));
        IsLoading = false;
    }

    public async Task<bool> SaveAsync()
    {
        // The Save control is hidden without the write grant; this guard also refuses a direct
        // call.
        if (!CanEdit) return false;
        IsSubmitting = true;
        SubmitError = null;
        // Cleared first, so a failed save never leaves an earlier tick showing.
        SavedRecently = false;

        var request = new UpdateNotificationSettingsRequest(
            [.. Rows.Select(r => r.ToRequest())]);

        var r = await _settings.SaveAsync(request);
        if (r.IsSuccess && r.Data is not null)
        {
            // Set before the merge so that Apply's property changes reach OnRowEdited without
            // clearing SavedRecently; the finally clears it even if the merge throws.
            _applyingServerResponse = true;
            try
            {
                // Merge, don't rebuild: the grid row objects are bound and held by
                // handlers, so the response lands on the existing cells in place.
                var byEvent = Rows.ToDictionary(row => row.Event);
                foreach (var dto in r.Data.Rules)
                    if (byEvent.TryGetValue(dto.Event, out var row)) row.Apply(dto);
            }
            finally { _applyingServerResponse = false; }

            PushTransportReady = r.Data.PushTransportReady;
            // Set after the merge, so the rows' change events have already fired and cannot undo
            // it.
            SavedRecently = true;
        }
        else
        {
            SubmitError = r.ErrorMessage;
        }

        IsSubmitting = false;
        // Returns only IsSuccess, so a success with no data reports true while nothing was merged.
        return r.IsSuccess;
    }

    /// <summary>Role display name for the header; empty if the role is not known.</summary>
    public string RoleName(Guid roleId) =>
        Roles.FirstOrDefault(r => r.Id == roleId)?.Name ?? string.Empty;

    private void OnRowEdited(object? sender, PropertyChangedEventArgs e)
    {
        if (_applyingServerResponse) return;
        SavedRecently = false;
    }
}
