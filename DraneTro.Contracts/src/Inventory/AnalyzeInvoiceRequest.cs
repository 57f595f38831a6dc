/*
 * Input for invoice analysis: at least one line, each a description and a quantity.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Inventory;

public record InvoiceLineInput(string Description, decimal Quantity);

public record AnalyzeInvoiceRequest(
    [param: Required, MinLength(1)] IReadOnlyList<InvoiceLineInput> Lines);
