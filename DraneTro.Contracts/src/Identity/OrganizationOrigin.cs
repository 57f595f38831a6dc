/*
 * Two origins numbered from 1, so zero names neither.
 */
namespace DraneTro.Contracts.Identity;

public enum OrganizationOrigin
{
    SignUp = 1,
    Seed = 2,
}
