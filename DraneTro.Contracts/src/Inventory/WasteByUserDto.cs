/*
 * Waste cost and entry count per category and user; UserId may be null.
 */
namespace DraneTro.Contracts.Inventory;

public record WasteByUserDto(
    Guid? UserId,
    string UserName,
    Guid CategoryId,
    decimal Cost,
    int Entries);
