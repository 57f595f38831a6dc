/*
 * One immutable record carries a delivery event's processing state, and it compares by value.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Delivery;

/// <summary>
/// Only EventType, ExternalOrderId, Error and ProcessedAt may be null.
/// </summary>
public record DeliveryEventDto(
    Guid Id, Guid ConnectionId, DeliveryProvider Provider,
    DeliveryEventDirection Direction, string? EventType, string? ExternalOrderId,
    DeliveryProcessingStatus Status, int Attempts, string? Error,
    DateTime CreatedAt, DateTime? ProcessedAt);
