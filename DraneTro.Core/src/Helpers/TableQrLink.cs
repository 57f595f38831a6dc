namespace DraneTro.Core.Helpers;

/// <summary>Shareable / QR URLs for the public menu.</summary>
public static class TableQrLink
{
    public const string TableQueryKey = "table";

    /// <summary>Path-only menu route, e.g. <c>/menu/demo.main</c> (base URL prefix added elsewhere).</summary>
    public static string MenuPath(string slug) => $"/menu/{Uri.EscapeDataString(slug)}";

    public static string ForMenu(string baseUri, string slug)
        => baseUri.TrimEnd('/') + MenuPath(slug);

    /// <summary>Menu link with the <c>?table=</c> query for the given table.</summary>
    public static string ForTable(string baseUri, string slug, Guid tableId)
        => $"{ForMenu(baseUri, slug)}?{TableQueryKey}={tableId:N}";
}
