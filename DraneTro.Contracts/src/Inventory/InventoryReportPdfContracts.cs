namespace DraneTro.Contracts.Inventory;

/// <summary>Une table (ou un tableau chiffre agrege) du rapport d'inventaire PDF.</summary>
public sealed record InventoryReportPdfSection(
    string Title,
    IReadOnlyList<string> Headers,
    IReadOnlyList<IReadOnlyList<string>> Rows,
    bool BoldLastRow = false,
    /// <summary>
    /// Data URI d'un graphique (PNG/JPEG, ex. "data:image/png;base64,...").
    /// </summary>
    string? ChartImageUri = null);

/// <summary>Requete de generation du PDF d'un rapport d'inventaire (stocks ou valeur de stock).</summary>
public sealed record InventoryReportPdfRequest(
    string Title,
    string Subtitle,
    string GeneratedOn,
    IReadOnlyList<InventoryReportPdfSection> Sections,
    /// <summary>Culture ICU (ex. "fr-CA"/"en-CA").</summary>
    string? Culture = null,
    /// <summary>Symbole monetaire injecte (ex. "$", "CAD $").</summary>
    string? CurrencySymbol = null);
