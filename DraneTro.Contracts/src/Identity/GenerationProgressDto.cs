/*
 * Progress snapshot: roles and users completed versus their totals, with done and cancelled flags.
 */
namespace DraneTro.Contracts.Identity;

public record GenerationProgressDto(
    int RolesDone,
    int RolesTotal,
    int UsersDone,
    int UsersTotal,
    bool Done,
    bool Cancelled);
