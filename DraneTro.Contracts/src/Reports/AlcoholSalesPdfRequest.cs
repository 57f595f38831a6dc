using System.Collections.Generic;

namespace DraneTro.Contracts.Reports;

/// <summary>Everything the Alcohol sales report PDF needs.</summary>
public record AlcoholSalesPdfRequest(
    string Title,
    string Subtitle,
    string GeneratedOn,
    IReadOnlyList<AlcoholSalesPdfSection> Sections,
    string Culture = null,
    string CurrencySymbol = null);

/// <summary>One table block in the document.</summary>
public record AlcoholSalesPdfSection(
    string Title,
    IReadOnlyList<string> Headers,
    IReadOnlyList<IReadOnlyList<string>> Rows,
    bool BoldLastRow = false);
