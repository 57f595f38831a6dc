/*
 * Holds a demo staff member's user id, name, staff id and role.
 */
namespace DraneTro.Contracts.Identity;

public record DemoStaffDto(Guid UserId, string FullName, string StaffId, string RoleName);
