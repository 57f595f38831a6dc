/*
 * Builds SHA-256 fingerprints of create-order requests so that two requests can be compared. It
 * also revises a draft order on the server and maps the outcome to a PrecheckRevise status. Each
 * fingerprint variant nulls certain fields before hashing, so changes to those fields leave the
 * hash the same.
 */
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Core.Services.Sync;

namespace DraneTro.Core.Ordering;

public static class PrecheckOrderRule
{
    /// <summary>
    /// Encodes the ready-by choice with invariant formatting. For example, on and relative with 15
    /// gives "in:15", on with an absolute time gives "at:&lt;value&gt;" and off gives "off".
    /// </summary>
    public static string ReadyBySetting(bool on, bool relative, int? relativeMinutes, object? absolute) =>
        !on
            ? "off"
            : !relative
                ? FormattableString.Invariant($"at:{absolute}")
                : FormattableString.Invariant($"in:{relativeMinutes}");

    public static string Fingerprint(CreateOrderRequest request, string readyBySetting)
    {
        // Ready-by times, notify minutes, seated time and online data are cleared before hashing.
        // Ready-by enters the fingerprint only through the setting string.
        string itemsH = ContentFingerprint.Of(request with
        {
            Items = request.Items.Select(i => i with { ReadyByTime = null }).ToList(),
            ReadyByTime = null,
            NotifyBeforeMinutes = null,
            TableSeatedAt = null,
            Online = null
        });

        // Notify minutes count only when ready-by is on. For example, content hash H with "in:15"
        // and 10 minutes gives "H|in:15|10", while off gives "H|off".
        string raw = itemsH + "|" + readyBySetting + (readyBySetting == "off"
            ? string.Empty
            : FormattableString.Invariant($"|{request.NotifyBeforeMinutes}"));

        // Convert.ToHexString gives uppercase hex.
        return Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(raw)));
    }

    /// <summary>
    /// Ignores the customer NIP.
    /// </summary>
    public static string SentFingerprint(CreateOrderRequest request, string readyBySetting) =>
        Fingerprint(request with { CustomerNip = null }, readyBySetting);

    /// <summary>
    /// Also ignores the customer id and the delivery address id and value.
    /// </summary>
    public static string SplitFingerprint(CreateOrderRequest request, string readyBySetting) =>
        Fingerprint(request with
        {
            CustomerNip = null,
            CustomerId = null,
            DeliveryAddressId = null,
            DeliveryAddress = null,
        }, readyBySetting);

    public static async Task<PrecheckRevise> ReviseAsync(OrderService orders, Guid orderId, CreateOrderRequest request)
    {
        ApiResult<OrderDto>? result;

        // A thrown exception maps to Unreachable, carrying the exception message.
        try
        {
            result = await orders.ReviseDraftAsync(orderId, request);
        }
        catch (Exception ex)
        {
            return new PrecheckRevise(PrecheckReviseStatus.Unreachable, null, null, ex.Message);
        }

        // A null result maps to Unreachable with no error details.
        if (result is null)
            return new PrecheckRevise(PrecheckReviseStatus.Unreachable, null, null, null);

        if (result is { IsSuccess: true, Data: { } revised })
            return new PrecheckRevise(PrecheckReviseStatus.Revised, revised, null, null);

        // Not-found and not-revisable map to Gone, and a validation error maps to Unreachable. Any
        // other failure maps to Refused, and so does a success that carries no Data.
        return result.ErrorCode switch
        {
            ErrorCode.OrderNotFound or ErrorCode.OrderNotRevisable =>
                new PrecheckRevise(PrecheckReviseStatus.Gone, null, result.ErrorCode, result.ErrorMessage),
            ErrorCode.ValidationError =>
                new PrecheckRevise(PrecheckReviseStatus.Unreachable, null, result.ErrorCode, result.ErrorMessage),
            _ => new PrecheckRevise(PrecheckReviseStatus.Refused, null, result.ErrorCode, result.ErrorMessage),
        };
    }
}

/// <summary>
/// Order is set only for Revised. The error code and message come from the failed call or the
/// exception.
/// </summary>
public sealed record PrecheckRevise(PrecheckReviseStatus Status, OrderDto? Order, ErrorCode? ErrorCode, string? ErrorMessage);
