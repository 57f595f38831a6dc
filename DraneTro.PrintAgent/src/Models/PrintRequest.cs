namespace DraneTro.PrintAgent.Models;

public class OrgPrintProfile
{
    public string Name { get; set; } = string.Empty;
    /// <summary>
    /// Seller tax number printed on documents; it defaults to empty rather than null.
    /// </summary>
    public string Nip { get; set; } = string.Empty;
    public string? Address { get; set; }
    public string? City { get; set; }
    public string? Phone { get; set; }
    public string? Website { get; set; }
    /// <summary>Base64-encoded PNG logo. Received from backend — printer drivers must convert to raster bitmap.</summary>
    public string? LogoBase64 { get; set; }
    /// <summary>Branch-level KDS (kitchen ticket) label overrides. Empty / null → printer-driver defaults.</summary>
    public KdsPrintLabels? Kds { get; set; }

    /// <summary>Branch-default header blocks for the customer receipt.</summary>
    public List<FooterBlock>? HeaderBlocks { get; set; }

    /// <summary>Branch-default header blocks for the KDS kitchen ticket.</summary>
    public List<FooterBlock>? KdsHeaderBlocks { get; set; }
}

/// <summary>
/// Per-branch KDS kitchen-ticket label overrides.
/// </summary>
public class KdsPrintLabels
{
    /// <summary>
    /// The English defaults apply when an override object exists but a value is not set.
    /// </summary>
    public string Title { get; set; } = "KITCHEN";
    public string OrderPrefix { get; set; } = "Order #";
    public string TableLabel { get; set; } = "Table";
    public List<FooterBlock>? HeaderBlocks { get; set; }
}

public class PrintFooter
{
    public string? ThankYouText { get; set; }
    public string? LoyaltyMessage { get; set; }
    public string? PromotionalMessage { get; set; }
    public string? QrCodeUrl { get; set; }
    public string? CustomFooterText { get; set; }

    /// <summary>First-class footer block list (admin-configurable text/alignment/size, ordered).
    /// When non-null this is the authoritative receipt-footer content and supersedes the legacy
    /// single fields above.</summary>
    public List<FooterBlock>? FooterBlocks { get; set; }

    /// <summary>Order-level footer override; takes precedence over the branch's
    /// <see cref="FooterBlocks"/> when present and non-empty.</summary>
    public List<FooterBlock>? OrderFooterBlocks { get; set; }

    /// <summary>
    /// A legacy text field set to an empty string still counts as content, so the footer is not
    /// reported as empty.
    /// </summary>
    public bool IsEmpty => ThankYouText is null && LoyaltyMessage is null
                        && PromotionalMessage is null && QrCodeUrl is null && CustomFooterText is null
                        && (FooterBlocks is null || FooterBlocks.Count == 0)
                        && (OrderFooterBlocks is null || OrderFooterBlocks.Count == 0);
}
