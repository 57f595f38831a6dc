/*
 * Records that carry delivery-connection data: update requests, test results, authorize URLs,
 * sign-in completion, and order-line options with quantity, unit price and optional modifier.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Delivery;

/// <summary>
/// Only DisplayName is marked Required; the trailing parameters default to false or null when a
/// caller omits them.
/// </summary>
public record UpdateDeliveryConnectionRequest(
    [Required] string DisplayName,
    string? ExternalStoreId,
    bool AutoAccept = false,
    Dictionary<string, string>? Settings = null,
    Dictionary<string, string>? Secrets = null,
    Guid? FeeModifierId = null);

public record DeliveryConnectionTestResultDto(bool Success, string? Message);

public record DeliveryAuthorizeUrlDto(string Url);

public record CompleteDeliverySignInRequest([Required] string Completion);

public record DeliveryOrderLineOptionDto(
    string ExternalOptionId,
    string Name,
    int Quantity,
    decimal UnitPrice,
    Guid? ModifierId);
