/*
 * Waste cost and entry count per category; Reason may be null.
 */
namespace DraneTro.Contracts.Inventory;

public record WasteByReasonDto(
    WasteReason? Reason,
    Guid CategoryId,
    decimal Cost,
    int Entries);
