using DraneTro.Api.Core;
using DraneTro.Contracts.Order;

namespace DraneTro.Api.Services;

/// <summary>
/// Order receipt endpoints: read the receipts of an order, issue a new one,
/// and pay or void an issued receipt.
/// </summary>
public class ReceiptService
{
    private readonly IApiClient _api;

    public ReceiptService(IApiClient api) => _api = api;

    /// <summary>
    /// The order id is interpolated directly; a Guid's string form needs no escaping in a path.
    /// </summary>
    public Task<ApiResult<List<ReceiptDto>>> GetByOrderAsync(Guid orderId)
        => _api.GetAsync<List<ReceiptDto>>($"/api/orders/{orderId}/receipts");

    public Task<ApiResult<ReceiptDto>> GetByIdAsync(Guid orderId, Guid receiptId)
        => _api.GetAsync<ReceiptDto>($"/api/orders/{orderId}/receipts/{receiptId}");

    /// <summary>Issue a receipt for an existing order.</summary>
    public Task<ApiResult<ReceiptDto>> CreateAsync(Guid orderId, CreateReceiptRequest request)
        => _api.PostAsync<ReceiptDto>($"/api/orders/{orderId}/receipts", request);

    /// <summary>
    /// Both ids are needed in the route, so a receipt is always paid within the scope of the order
    /// it belongs to.
    /// </summary>
    public Task<ApiResult<ReceiptDto>> PayAsync(Guid orderId, Guid receiptId, ProcessReceiptPaymentRequest request)
        => _api.PostAsync<ReceiptDto>($"/api/orders/{orderId}/receipts/{receiptId}/pay", request);

    /// <summary>
    /// Voiding posts with no body; the order id and receipt id in the path are the only inputs.
    /// </summary>
    public Task<ApiResult<ReceiptDto>> VoidAsync(Guid orderId, Guid receiptId)
        => _api.PostAsync<ReceiptDto>($"/api/orders/{orderId}/receipts/{receiptId}/void", null);
}
