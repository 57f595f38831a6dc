/*
 * Groups modifiers under a required flag, a minimum count and a nullable maximum count.
 */
namespace DraneTro.Contracts.Public;

public record PublicMenuModifierGroupDto(Guid Id, string Name, bool IsRequired, int MinSelection, int? MaxSelection, List<PublicMenuModifierDto> Modifiers);
