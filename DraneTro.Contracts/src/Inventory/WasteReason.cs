/*
 * Five waste reasons, 1–5, with Other last at 5.
 */
namespace DraneTro.Contracts.Inventory;

public enum WasteReason
{
    Expired = 1,
    Damaged = 2,
    Spillage = 3,
    Preparation = 4,
    Other = 5,
}
