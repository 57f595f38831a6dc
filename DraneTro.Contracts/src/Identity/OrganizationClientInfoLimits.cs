/*
 * One limit, a note length of 4000, as a compile-time constant.
 */
namespace DraneTro.Contracts.Identity;

public static class OrganizationClientInfoLimits
{
    public const int NoteMaxLength = 4000;
}
