using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;

namespace DraneTro.Core.Services.Auth;

public enum AuthOutcome
{
    Success,
    /// <summary>
    /// The organisation was not found. Password and PIN login also return this when no slug has
    /// been set.
    /// </summary>
    NotFound,            // organisation slug is unknown
    InvalidCredentials,  // wrong login or password
    /// <summary>
    /// Also used when a transient server code comes back or the PIN screen's time budget runs out
    /// before the server answers.
    /// </summary>
    NetworkError,        // could not reach the server
}

/// <summary>Result of resolving an organisation before login.</summary>
public sealed record OrganizationLookup(AuthOutcome Outcome, OrganizationDto? Organization)
{
    public bool IsSuccess => Outcome == AuthOutcome.Success;

    public static OrganizationLookup Found(OrganizationDto organization) =>
        new(AuthOutcome.Success, organization);

    public static OrganizationLookup Failed(AuthOutcome outcome) =>
        new(outcome, null);
}

/// <summary>Result of a login attempt.</summary>
public sealed record AuthResult(AuthOutcome Outcome, string? ErrorMessage = null, ErrorCode ErrorCode = ErrorCode.None)
{
    public bool IsSuccess => Outcome == AuthOutcome.Success;

    public static AuthResult Success() => new(AuthOutcome.Success);

    public static AuthResult Failed(AuthOutcome outcome, string? message = null, ErrorCode code = ErrorCode.None) =>
        new(outcome, message, code);
}
