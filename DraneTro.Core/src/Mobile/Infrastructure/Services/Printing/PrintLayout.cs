using DraneTro.Contracts.Printer;
using DraneTro.PrintAgent.Models;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// The receipt header and footer this organization prints — what is drawn above
/// the items and below the totals. Supplied by <see cref="PrintLayoutSource"/>.
///
/// An absent side is <c>null</c>, meaning nothing is supplied for it.
/// </summary>
public sealed record PrintLayout(
    DraneTro.PrintAgent.Models.OrgPrintProfile? Header,
    DraneTro.PrintAgent.Models.PrintFooter? Footer)
{
    /// <summary>No header, no footer.</summary>
    public static readonly PrintLayout None = new(Header: null, Footer: null);
}
