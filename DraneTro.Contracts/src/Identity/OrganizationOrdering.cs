namespace DraneTro.Contracts.Identity;

/// <summary>
/// Display-order tiers for organizations.
/// </summary>
public static class OrganizationOrdering
{
    /// <summary>
    /// Tier numbers sort ascending: sign-up 0, protected 1, demo 2.
    /// </summary>
    public const int SignUpTier = 0;

    public const int ProtectedTier = 1;

    public const int DemoTier = 2;

    /// <summary>
    /// The display-order tier of an organization given its slug and origin.
    /// </summary>
    public static int Tier(string slug, OrganizationOrigin origin)
    {
        // The protected check runs first, so a protected slug ranks as protected even when its
        // origin is Seed.
        if (ProtectedOrganizations.IsProtected(slug))
            return ProtectedTier;

        return origin == OrganizationOrigin.Seed ? DemoTier : SignUpTier;
    }
}
