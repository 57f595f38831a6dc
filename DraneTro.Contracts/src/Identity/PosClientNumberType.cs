namespace DraneTro.Contracts.Identity;

/// <summary>What kind of number a POS client's masked client number is.</summary>
public enum PosClientNumberType
{
    TaxId,
    Phone
}
