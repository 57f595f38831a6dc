using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

/// <summary>
/// Requires an existing OrganizationId — only usable by an already-authenticated admin.
/// Use <see cref="SignUpRequest"/> for self-serve organization creation.
/// </summary>
public record RegisterRequest(
    [Required] Guid OrganizationId,
    [Required] string Email,
    [Required] string Password,
    [Required] string UserName,
    [Required] string FirstName,
    [Required] string LastName,
    bool SeedDemoData = false);
