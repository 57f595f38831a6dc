using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Inventory;

/// <summary>
/// One supplier line; Action decides whether ProductId or NewProduct is expected, and PackLabel
/// never affects quantities.
/// </summary>
public record ReceiveInvoiceLine(
    [Required] string Name,
    string?       SupplierSku,
    decimal       Quantity,                // base-UoM amount of this supplier line
    Guid          UnitId,                  // the supplier UoM the box is counted in (mass or volume)
    decimal?      PackQuantity,            // quantity per box (supplier pack multiplier)
    string?       PackLabel,               // display only, e.g. "4 x 1.5kg"
    decimal       UnitPrice,
    InvoiceLineAction Action,
    Guid?         SupplierItemId = null,   // null when the item is new
    Guid?         ProductId      = null,   // set when linked to an existing product
    NewProductFields? NewProduct = null,   // set when creating a product
    DateOnly?     ExpiryDate     = null,
    string?       LotNumber      = null    // the supplier's batch code
);

/// <summary>
/// Supplier, document number and time may all be omitted; Lines carries the items received.
/// </summary>
public record ReceiveInvoiceRequest(
    Guid? SupplierId,
    string? DocumentNumber,
    DateTime? OccurredAt,
    IReadOnlyList<ReceiveInvoiceLine> Lines
);

/// <summary>
/// Lots counts the stock lots created by this receipt batch.
/// </summary>
public record ReceiveInvoiceResponse(
    Guid ReceiptBatchId,
    int  Lots,
    int  ProductsCreated,
    int  PositionsCreated
);
