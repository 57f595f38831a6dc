using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Printer;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Common;
using DraneTro.Core.Ordering;
using CommunityToolkit.Mvvm.ComponentModel;
namespace DraneTro.Core.ViewModels;

/// <summary>
/// Refunds: starting, completing and closing a refund order. Split out of
/// OrdersActiveViewModel — behaviour unchanged.
/// </summary>
public partial class OrdersActiveViewModel
{
    [ObservableProperty]
    private Guid? _closingRefundId;

    /// <summary>
    /// Closes a refund order; one close at a time. Reloads the list on success.
    /// </summary>
    public async Task<ApiResult<OrderDto>?> CloseRefundOrderAsync(Guid orderId)
    {
        // A second close while one is in flight returns null instead of a result.
        if (ClosingRefundId is not null) return null; // one close at a time
        ClosingRefundId = orderId;
        var result = await _orderService.CloseRefundOrderAsync(orderId);
        // Cleared even on failure, but not if the call throws; then further closes stay blocked.
        ClosingRefundId = null;

        if (result.IsSuccess)
        {
            await LoadDataAsync();
        }

        return result;
    }

    public Task<ApiResult<OrderDto>> ResumeItemAsync(Guid orderId, Guid itemId)
        => SetItemStatusReloadAsync(orderId, itemId, OrderItemStatus.Pending);

    /// <summary>Marks served (the stand is not a screen).</summary>
    public Task<ApiResult<OrderDto>> DeliverItemAsync(Guid orderId, Guid itemId)
        => SetItemStatusReloadAsync(orderId, itemId, OrderItemStatus.Completed);

    public async Task<ApiResult<OrderDto>> MarkItemReadyAsync(Guid orderId, Guid itemId)
    {
        var result = await _orderService.SetItemStatusAsync(orderId, itemId, OrderItemStatus.Ready);
        // Only the returned order is spliced in, followed by a background full refresh; there is
        // no blocking reload.
        if (result.IsSuccess) SpliceAndRefresh(result.Data!);
        return result;
    }

    private async Task<ApiResult<OrderDto>> SetItemStatusReloadAsync(
        Guid orderId, Guid itemId, OrderItemStatus status)
    {
        var result = await _orderService.SetItemStatusAsync(orderId, itemId, status);
        if (result.IsSuccess) SpliceAndRefresh(result.Data!);
        return result;
    }

    /// <summary>Creates a refund order for a paid order and reloads the list.</summary>
    public async Task<ApiResult<OrderDto>> CreateRefundOrderAsync(Guid orderId)
    {
        var result = await _orderService.CreateRefundOrderAsync(orderId);
        if (result.IsSuccess)
            await LoadDataAsync();
        return result;
    }

    /// <summary>
    /// Rejects an order: a draft is deleted outright, any other order is cancelled.
    /// Reloads the list on success.
    /// </summary>
    public async Task<ApiResult<bool>> RejectOrderAsync(Guid orderId)
    {
        var order = _orders.FirstOrDefault(o => o.Id == orderId);
        ApiResult<bool> outcome;
        // An order missing from the list is cancelled, not deleted.
        if (order?.Status == OrderStatus.Created)
        {
            // Hard delete: operator rejects a draft — no rescue later.
            outcome = await _orderService.DeleteAsync(orderId);
        }
        else
        {
            var result = await _orderService.CancelAsync(orderId);
            outcome = result.IsSuccess
                ? ApiResult<bool>.Success(true)
                : ApiResult<bool>.Failure(result.ErrorCode, result.ErrorMessage ?? "");
        }

        if (outcome.IsSuccess)
            await LoadDataAsync();

        return outcome;
    }

    /// <summary>
    /// Removes a line from a check and splices the updated order into the list.
    /// </summary>
    public async Task<ApiResult<OrderDto>> RemoveItemAsync(Guid orderId, Guid itemId)
    {
        var result = await _orderService.RemoveItemAsync(orderId, itemId);
        if (result.IsSuccess)
            SpliceAndRefresh(result.Data!);

        return result;
    }
}
