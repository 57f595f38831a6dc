/*
 * Holds a fixed set of protected organization slugs and a case-insensitive check of a slug against
 * that set.
 */
namespace DraneTro.Contracts.Identity;

public static class ProtectedOrganizations
{
    public const string SystemOrgSlug = "testorg";
    public const string DemoOrgSlug = "demoorg";

    public static readonly IReadOnlySet<string> Slugs = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        SystemOrgSlug,
        DemoOrgSlug,
    };

    /// <summary>
    /// Null, empty or whitespace-only input returns false; otherwise "DemoOrg" matches because the
    /// set ignores case.
    /// </summary>
    public static bool IsProtected(string? slug) =>
        !string.IsNullOrWhiteSpace(slug) && Slugs.Contains(slug);
}
