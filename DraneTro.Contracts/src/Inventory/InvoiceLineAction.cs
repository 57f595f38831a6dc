/*
 * Three line actions numbered 1–3; zero names none of them.
 */
namespace DraneTro.Contracts.Inventory;

public enum InvoiceLineAction
{
    UsePosition = 1,
    LinkToProduct = 2,
    CreateProduct = 3,
}
