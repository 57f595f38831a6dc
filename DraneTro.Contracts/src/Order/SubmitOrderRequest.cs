using DraneTro.Contracts.Printer;
using DraneTro.Contracts.OnlineOrdering;

namespace DraneTro.Contracts.Order;

/// <summary>
/// Submit payload. LocallyPrinted is the set of document families already printed locally
/// (None by default). CourierTender is the customer's optional tender choice.
/// </summary>
public record SubmitOrderRequest(
    LocallyPrintedDocuments LocallyPrinted = LocallyPrintedDocuments.None,
    OnlinePaymentChoice? CourierTender = null);
