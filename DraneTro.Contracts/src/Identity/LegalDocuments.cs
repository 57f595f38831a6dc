namespace DraneTro.Contracts.Identity;

/// <summary>
/// Current versions of the legal documents a user accepts (Terms, Privacy, DPA).
/// </summary>
public static class LegalDocuments
{
    /// <summary>
    /// Version strings compared with what a user accepted. Changing one treats the new document as
    /// not yet accepted.
    /// </summary>
    public const string TermsVersion = "2026-08-27";
    public const string PrivacyVersion = "2026-08-27";
    public const string DpaVersion = "2026-08-27";
}
