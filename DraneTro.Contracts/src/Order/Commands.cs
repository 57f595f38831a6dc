/*
 * Immutable request records carrying inputs for order commands; optional members default to false
 * or null, so callers may omit them.
 */
namespace DraneTro.Contracts.Order;

using DraneTro.Contracts.OnlineOrdering;

public record StartNextCourseRequest(
    int CurrentCourse,
    bool PrintsOnTerminal = false);

public record SetOpenOrderDetailsRequest(
    OnlinePaymentChoice? CourierTender = null,
    string? CustomerNip = null);

public record QueueCourseTicketRequest(
    int Course,
    IReadOnlyList<string>? Stations = null);

public record SetOrderItemStatusRequest(
    OrderItemStatus Status,
    string? RejectionNote = null);

/// <summary>
/// ComponentIndex is a plain int with no range check in this record.
/// </summary>
public record SetOrderItemComponentStatusRequest(
    int ComponentIndex,
    OrderItemStatus Status);
