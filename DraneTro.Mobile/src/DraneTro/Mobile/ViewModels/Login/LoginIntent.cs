using DraneTro.Contracts.Identity;
using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.ViewModels.Login;

/// <summary>
/// What navigation hands the login page.
/// <para>
/// The organization step lands with <b>both</b> set — the DTO it already
/// resolved for the page header and the login to pre-fill.
/// </para>
/// <para>
/// Other entry points may land with <b>only</b> the login set;
/// <c>Organization</c> is then null, and the page falls back to the saved
/// organization.
/// </para>
/// </summary>
public class LoginIntent : BaseIntent
{
    /// <summary>
    /// Null means the page shows the saved organization, and the name and logo then hold only while
    /// the saved slug matches.
    /// </summary>
    public OrganizationDto? Organization { get; init; }

    /// <summary>
    /// Pre-fills the login field on the first load.
    /// </summary>
    public string? UserName { get; init; }
}
