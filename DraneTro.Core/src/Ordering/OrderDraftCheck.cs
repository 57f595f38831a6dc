namespace DraneTro.Core.Ordering;

public sealed record OrderDraftCheck(
    Guid Id,
    string Name,
    IReadOnlyList<OrderDraftLine> Lines,
    IReadOnlyList<int>? CourseBreaks = null);

/// <summary>Commandes portees pour une autre organisation, reperee par son identifiant court.</summary>
public sealed record OrderDraftForeign(
    string OrganizationSlug,
    IReadOnlyList<OrderDraftAbandoned> Orders)
{
    /// <summary>
    /// Slugs that differ only in letter case count as the same organization.
    /// </summary>
    public bool BelongsTo(string organizationSlug) =>
        string.Equals(OrganizationSlug, organizationSlug, StringComparison.OrdinalIgnoreCase);

    /// <summary>Fusionne les commandes deja portees pour <paramref name="slug"/> avec celles lues, sans doublon
    /// d'identifiant (la premiere vue l'emporte). Les autres organisations restent telles quelles; une organisation
    /// sans commande disparait de la liste.</summary>
    public static List<OrderDraftForeign> With(
        IReadOnlyList<OrderDraftForeign> carried, string slug, IEnumerable<OrderDraftAbandoned> orders)
    {
        // Carried orders come before the ones just read, so DistinctBy keeps the carried copy when
        // an OrderId repeats.
        var orderList = carried.Where(c => c.BelongsTo(slug)).SelectMany(c => c.Orders)
            .Concat(orders).DistinctBy(o => o.OrderId).ToList();
        // Other organizations keep their order; this slug's merged entry always goes to the end.
        var others = carried.Where(c => !c.BelongsTo(slug)).ToList();
        // With no orders left, no entry is added, so the slug drops out.
        if (orderList.Count > 0) others.Add(new OrderDraftForeign(slug, orderList));
        return others;
    }
}
