/*
 * Three match kinds, 1–3; the default zero is unnamed.
 */
namespace DraneTro.Contracts.Inventory;

public enum InvoiceMatchKind
{
    Known = 1,
    Suggested = 2,
    New = 3,
}
