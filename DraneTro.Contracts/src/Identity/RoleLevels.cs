namespace DraneTro.Contracts.Identity;

/// <summary>
/// Well-known position levels. From level 3 up any custom role (e.g. Cashier)
/// is allowed.
/// </summary>
public static class RoleLevels
{
    /// <summary>
    /// Levels 1 and 2 are fixed. FirstCustom (3) is the lowest level a custom role may have.
    /// </summary>
    public const int MasterAdmin = 1;
    public const int Owner = 2;
    public const int FirstCustom = 3;
}
