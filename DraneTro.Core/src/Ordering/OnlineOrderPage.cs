using DraneTro.Core.Services.WebHandoff;

namespace DraneTro.Core.Ordering;

/// <summary>Paths of the guest's online-order pages, beside the short link /order/q/{slug}/{code}.</summary>
public static class OnlineOrderPage
{
    /// <summary>The order's status page, read by its token; an embedded page carries the app's marker.</summary>
    public static string StatusPath(string slug, string token, bool embedded) =>
        $"/order/{Uri.EscapeDataString(slug)}/status/{Uri.EscapeDataString(token)}"
        + (embedded ? $"?{WebEmbedding.QueryKey}={WebEmbedding.QueryValue}" : string.Empty);
}
