using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Delivery;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Delivery;

/// <summary>
/// Delivery event log: a paged list of events, a failed-only filter, and manual retry
/// of failed or dead-letter events.
/// </summary>
public partial class DeliveryLogViewModel : ObservableObject
{
    private readonly DeliveryService _delivery;
    private readonly IProfileService _profile;
    private readonly ModuleService _modules;

    public DeliveryLogViewModel(DeliveryService delivery, IProfileService profile,
        ModuleService modules)
    {
        _delivery = delivery;
        _profile = profile;
        _modules = modules;
    }

    public bool IsLoggedIn => _profile.IsLoggedIn;
    /// <summary>
    /// Viewing needs both the delivery module and the retry permission.
    /// </summary>
    public bool CanView => _modules.IsDeliveryEnabled
        && _profile.HasPermission(Permission.ManageDeliveryIntegrations);

    [ObservableProperty] private bool _isLoading = true;
    [ObservableProperty] private string? _error;

    /// <summary>Retry failure, kept apart from the load Error.</summary>
    [ObservableProperty] private string? _actionError;

    [ObservableProperty] private bool _failedOnly;
    [ObservableProperty] private List<DeliveryEventDto> _events = new();

    /// <summary>Ids with an in-flight retry, so rapid taps can't start a second retry.</summary>
    private readonly HashSet<Guid> _retrying = new();

    [ObservableProperty] private int _page = 1;

    /// <summary>The current page of the loaded events.</summary>
    public List<DeliveryEventDto> PagedEvents => ListView.Page(Events, Page);
    public int TotalPages => ListView.TotalPages(Events.Count);
    public int SafePage => ListView.SafePage(Page, Events.Count);

    /// <summary>
    /// Clamps into range, so out-of-range page requests land on a valid page.
    /// </summary>
    public void GoToPage(int page) => Page = ListView.SafePage(page, Events.Count);

    // The paging properties depend on Events and Page, so re-notify them when either changes.
    partial void OnEventsChanged(List<DeliveryEventDto> value) => NotifyList();
    partial void OnPageChanged(int value) => NotifyList();
    private void NotifyList()
    {
        OnPropertyChanged(nameof(PagedEvents));
        OnPropertyChanged(nameof(TotalPages));
        OnPropertyChanged(nameof(SafePage));
    }

    /// <summary>Only failed and dead-letter events can be retried.</summary>
    public static bool CanRetry(DeliveryEventDto e) =>
        e.Status is DeliveryProcessingStatus.Failed or DeliveryProcessingStatus.DeadLettered;

    /// <summary>True while this event's retry is in flight — drives a live "retrying…" on its row.</summary>
    public bool IsRetrying(Guid id) => _retrying.Contains(id);

    public async Task LoadAsync()
    {
        IsLoading = true;
        Error = null;
        // Only the most recent 300 events are fetched; paging works over this loaded set, not the
        // server.
        var result = await _delivery.GetEventsAsync(failedOnly: FailedOnly, count: 300);
        if (result.IsSuccess)
            Events = result.Data ?? new List<DeliveryEventDto>();
        else
            Error = result.ErrorMessage;
        // Reached on both branches, so the spinner always stops unless the call throws.
        IsLoading = false;
    }

    public async Task SetFailedOnlyAsync(bool value)
    {
        FailedOnly = value;
        Page = 1;    // the filtered list is a different set
        await LoadAsync();
    }

    public async Task RetryAsync(Guid id)
    {
        // HashSet.Add returns false for a duplicate id, which makes a second tap a no-op.
        if (!_retrying.Add(id)) return;              // a retry for this event is already in flight
        ActionError = null;
        // An empty property name tells bindings that every property changed, so row templates
        // calling IsRetrying re-evaluate.
        OnPropertyChanged(String.Empty);             // show "retrying…" on the row
        var result = await _delivery.RetryEventAsync(id);
        // Removed before checking the result so a failed retry can be tapped again.
        _retrying.Remove(id);
        if (!result.IsSuccess)
        {
            ActionError = result.ErrorMessage;
            // Refreshes rows again so the "retrying…" marker clears on failure; on success the
            // reload replaces the list instead.
            OnPropertyChanged(String.Empty);
            return;
        }

        await LoadAsync();
    }
}
