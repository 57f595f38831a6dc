/*
 * Request and response records for a kitchen display: a cook login request, a cook-assignment
 * request, and kitchen orders with their nested line items.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.KDS;

/// <summary>
/// The Required attributes take effect only where data-annotation validation runs on the bound
/// request.
/// </summary>
public record CookLoginRequest([Required] string StaffId, [Required] string Pin);
public record AssignCookRequest(Guid? CookSessionId);

/// <summary>
/// ScheduledStartAt has a default, so it comes last and callers may omit it.
/// </summary>
public record KitchenOrderDto(
    Guid Id,
    Guid OrderId,
    int OrderNumber,
    string? TableName,
    string? SpecialInstructions,
    KitchenOrderStatus Status,
    DateTime ReceivedAt,
    DateTime? StartedAt,
    DateTime? CompletedAt,
    int Priority,
    int ElapsedSeconds,
    IReadOnlyList<KitchenOrderItemDto> Items,
    DateTime? ScheduledStartAt = null);

/// <summary>
/// ReadyByTime defaults to null and can be omitted by positional callers.
/// </summary>
public record KitchenOrderItemDto(
    Guid Id,
    Guid OrderItemId,
    string Name,
    int Quantity,
    string Station,
    bool IsReady,
    DateTime? ReadyAt,
    IReadOnlyList<string> Modifiers,
    Guid? AssignedCookId,
    string? AssignedCookName,
    DateTime? ReadyByTime = null);
