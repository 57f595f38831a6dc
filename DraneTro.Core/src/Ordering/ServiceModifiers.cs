using DraneTro.Contracts.Catalog;

namespace DraneTro.Core.Ordering;

/// <summary>
/// The service modifiers — flat bare-key modifiers with no group that stay off the kitchen ticket
/// and are not internal usage codes.
/// </summary>
public static class ServiceModifiers
{
    /// <summary>
    /// Percent and grouped modifiers never qualify, even if they are kept off the kitchen ticket.
    /// </summary>
    public static bool IsChargeLine(ModifierDto m) =>
        m.ExcludeFromKitchen && m.GroupId is null && !m.IsPercent && !m.IsInternalUsage;

    /// <summary>The charge-line choices to offer for the line popup — plus any already saved modifier,
    /// sorted by name.</summary>
    public static List<ModifierDto> ChargeLineChoices(IEnumerable<ModifierDto> modifiers, params Guid?[] saved) =>
        modifiers.Where(m => IsChargeLine(m) || saved.Contains(m.Id)).OrderBy(m => m.Name, StringComparer.CurrentCultureIgnoreCase).ToList();
}
