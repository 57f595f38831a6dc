namespace DraneTro.Core.ViewModels.Invoicing;

/// <summary>Organization details that invoicing needs and that are missing.</summary>
public enum OrganizationGap
{
    Name,
    Nip,
    TaxId,
    Address,
    Currency,
}
