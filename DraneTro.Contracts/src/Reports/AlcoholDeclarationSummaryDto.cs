namespace DraneTro.Contracts.Reports;

/// <summary>
/// Summary of one alcohol declaration version.
/// </summary>
public record AlcoholDeclarationSummaryDto(
    Guid Id,
    int SalesYear,
    AlcoholDeclarationStatus Status,
    decimal TotalSalesValue,
    decimal TotalFee,
    DateTime CalculatedAt,
    DateTime? FiledAt,
    Guid? SupersedesId);
