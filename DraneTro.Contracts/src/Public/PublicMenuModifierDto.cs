/*
 * Describes one modifier: identifier, name, decimal price, default flag, nullable group
 * identifier.
 */
namespace DraneTro.Contracts.Public;

public record PublicMenuModifierDto(Guid Id, string Name, decimal Price, bool IsDefault, Guid? GroupId);
