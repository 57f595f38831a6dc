using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Contracts.Printer;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels;

/// <summary>
/// Manager-side inbox of online orders waiting for approval.
/// </summary>
public partial class OrdersPendingViewModel(
    OrderService orderService,
    IProfileService profileService,
    ModuleService? modules = null) : ObservableObject
{
    private readonly OrderService _orderService = orderService;
    private readonly IProfileService _profileService = profileService;
    private readonly ModuleService? _modules = modules;
    /// <summary>
    /// Ids with a call in flight, read by IsApproving so the view can disable that order's buttons
    /// until the server answers.
    /// </summary>
    private readonly HashSet<Guid> _approvingIds = [];

    [ObservableProperty] private IReadOnlyList<OrderDto> _orders = [];
    [ObservableProperty] private bool _isLoading = true;
    [ObservableProperty] private string? _error;

    /// <summary>
    /// True when the order still carries an unresolved age-restricted item
    /// and needs an age-check decision.
    /// </summary>
    public static bool NeedsAgeCheck(OrderDto order) =>
        order.AgeCheck == AgeCheckState.Pending;

    /// <summary>
    /// True when removing the age-restricted lines still leaves something to
    /// cook, so "Remove adult items" is not offered for an order whose items
    /// are all age-restricted.
    /// </summary>
    public static bool CanRemoveAdultItems(OrderDto order) =>
        NeedsAgeCheck(order) && order.Items.Any(i => !i.IsAgeRestricted);

    /// <summary>Org-configured ban label.</summary>
    public string AdultAgeLabel => _modules?.AdultAgeLabel
        ?? Contracts.Identity.AdultAgePolicy.Label(18);

    /// <summary>Org-configured ban age.</summary>
    public int AdultAge => _modules?.AdultAge ?? 18;

    /// <summary>
    /// "Remove adult items": the order goes on without its age-restricted lines.
    /// </summary>
    [RelayCommand]
    private Task RemoveAdultItemsAsync(Guid orderId) =>
        DecideAsync(orderId, AgeCheckDecision.RemoveAdultItems);

    /// <summary>
    /// "Reject": the whole order is refused and refunded instead of going on without its
    /// age-restricted lines.
    /// </summary>
    [RelayCommand]
    private Task RejectAgeCheckAsync(Guid orderId) =>
        DecideAsync(orderId, AgeCheckDecision.Reject);

    private async Task DecideAsync(Guid orderId, AgeCheckDecision decision)
    {
        _approvingIds.Add(orderId);
        Error = null;
        RaiseStateChanged();

        var result = await _orderService.DecideAgeCheckAsync(orderId, decision);
        // Cleared before the result is checked so a failed call frees the buttons again.
        _approvingIds.Remove(orderId);

        if (result.IsSuccess)
        {
            // Either decision takes the order out of this list.
            Orders = [.. Orders.Where(o => o.Id != orderId)];
        }
        else
        {
            // Only the failure path raises a blanket change; on success the Orders setter already
            // notifies the view.
            Error = result.ErrorMessage;
            RaiseStateChanged();
        }
    }

    public bool IsLoggedIn => _profileService.IsLoggedIn;
    public bool CanView => _profileService.HasPermission(Permission.ViewOrders);

    public bool IsApproving(Guid orderId) => _approvingIds.Contains(orderId);

    /// <summary>
    /// Loads the waiting online orders, newest first.
    /// </summary>
    public async Task LoadAsync()
    {
        IsLoading = true;
        var result = await _orderService.GetByStatusAsync(OrderStatus.Created);
        if (result.IsSuccess && result.Data != null)
        {
            // Only QR-menu orders belong in this inbox; other pending orders are dropped. The sort
            // puts the newest CreatedAt first.
            Orders = result.Data
                .Where(OrderOrigin.IsQrMenu)
                .OrderByDescending(o => o.CreatedAt)
                .ToList();
            Error = null;
        }
        else
        {
            // Orders keeps its previous contents on failure, so a failed refresh leaves the old
            // list on screen.
            Error = result.ErrorMessage;
        }
        IsLoading = false;
    }

    [RelayCommand]
    private async Task ApproveAsync(Guid orderId)
    {
        _approvingIds.Add(orderId);
        RaiseStateChanged();

        // Submitted with no locally printed documents and no payment choice.
        var result = await _orderService.SubmitAsync(orderId,
            LocallyPrintedDocuments.None, paymentChoice: null);

        _approvingIds.Remove(orderId);
        if (result.IsSuccess)
        {
            // Approved – it leaves the inbox.
            Orders = [.. Orders.Where(o => o.Id != orderId)];
        }
        else
        {
            // Error is not set here, so the view only sees the buttons re-enabled.
            RaiseStateChanged();
        }
    }

    /// <summary>
    /// An empty property name tells listeners every property may have changed, which refreshes
    /// IsApproving bindings that have no property of their own.
    /// </summary>
    private void RaiseStateChanged() => OnPropertyChanged(string.Empty);
}
