using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Reports;

/// <summary>
/// Declares the value of alcohol sales for one calendar year, with the policy for returns
/// defaulting to the year of the sale.
/// </summary>
public record CreateAlcoholDeclarationRequest(
    int SalesYear,
    AlcoholReturnPolicy ReturnPolicy = AlcoholReturnPolicy.SaleYear);
