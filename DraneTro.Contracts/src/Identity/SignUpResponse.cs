namespace DraneTro.Contracts.Identity;

/// <summary>
/// Result of a self-serve sign-up: the new organization and its owner user.
/// The response carries no bearer-token material at all.
/// </summary>
public record SignUpResponse(OrganizationDto Organization, UserDto Owner);
