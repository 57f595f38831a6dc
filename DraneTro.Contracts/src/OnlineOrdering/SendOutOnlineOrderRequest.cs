using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Request body carrying a picked courier (TDD §7.1) to
/// <c>POST /api/tills/{tillId}/online-orders/{id}/send-out</c>; the client
/// loads the dropdown from
/// <c>GET /api/tills/{tillId}/online-orders/couriers</c>. Transitions the order
/// to <c>Delivering</c> (§19). 403 for a browser session whose owner lacks the
/// till's online-ordering view grant (AccessGrant.viewOnlineOrdering).
/// </summary>
/// <param name="CourierId">The picked courier employee.</param>
/// <param name="CourierName">
/// The courier's name, denormalised onto the delivery (TDD §7.1): the
/// code is session-guarded and the employee may have left, so the name is
/// snapshotted at pick time — dispatch/open-orders render it as plain text.
/// </param>
public record SendOutOnlineOrderRequest(
    [Required] Guid CourierId,
    [Required][MaxLength(200)] string CourierName);
