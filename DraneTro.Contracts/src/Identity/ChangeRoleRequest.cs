/*
 * Carries the single role identifier, as a Guid, for a role change.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

public record ChangeRoleRequest([Required] Guid RoleId);
