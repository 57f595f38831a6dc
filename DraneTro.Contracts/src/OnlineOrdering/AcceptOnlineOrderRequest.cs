using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Request body for <c>POST /api/tills/{tillId}/online-orders/{id}/accept</c>
/// (TDD §11 step 6): the stepper value the cashier set in the order-prep
/// modal (§18.5) as the new customer-facing ETA countdown.
/// </summary>
/// <param name="PrepMinutes">
/// 1–600 minutes: the stepper's bounds and tick sizes (1 up to 30, then 5 up to
/// 60, then 15 up to 600).
/// </param>
public record AcceptOnlineOrderRequest(
    [Range(1, 600)] int PrepMinutes);
