using System.Linq;

namespace DraneTro.Contracts.Public;

/// <summary>
/// Age gating for a <see cref="PublicMenuDto"/>: removes age-restricted items and drops categories left without items.
/// </summary>
public static class PublicMenuAdultFilter
{
    /// <summary>
    /// Item filtering runs before the emptiness check, so a category whose items were all
    /// age-restricted is dropped, while one that was already empty is dropped too. Uncategorized
    /// items are filtered but kept as a list, possibly empty.
    /// </summary>
    public static PublicMenuDto WithoutAdultItems(PublicMenuDto menu) => new(
        menu.Categories
            .Select(c => c with { Items = c.Items.Where(i => !i.IsAgeRestricted).ToList() })
            .Where(c => c.Items.Count > 0)
            .ToList(),
        menu.UncategorizedItems.Where(i => !i.IsAgeRestricted).ToList());
}
