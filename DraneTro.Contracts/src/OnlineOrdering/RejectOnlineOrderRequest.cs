using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Request body for <c>POST /api/tills/{tillId}/online-orders/{id}/reject</c>
/// (TDD §11 step 7): the reasons popover and its required-on-Other note.
/// </summary>
/// <param name="Reason">The reasons-popover enum reason.</param>
/// <param name="Note">Optional free-text note (required when Reason is Other; ≤ 300 chars).</param>
public record RejectOnlineOrderRequest(
    OnlineRejectReason Reason,
    [MaxLength(300)] string? Note);
