namespace DraneTro.Contracts.Billing;

/// <summary>Pobrane dane podatnika dla frontendu wypełniającego formularz klienta.</summary>
public record TaxpayerLookupDto(
    TaxpayerLookupStatus Status,
    string Nip,
    TaxpayerLookupSource? Source,
    string? Name,
    string? Address,
    string? Email,
    TaxpayerVatStatus VatStatus,
    string RequestId,
    DateTimeOffset CheckedAt,
    string? Message = null);
