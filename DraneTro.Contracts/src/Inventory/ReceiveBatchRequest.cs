/*
 * Groups several stock-receipt lines into a single batch request.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Inventory;

public record ReceiveBatchRequest(
    [Required] IReadOnlyList<ReceiveStockRequest> Lines);
