namespace DraneTro.Core.Services.Auth;

public enum AuthOutcome
{
    /// <summary>
    /// Success is the only outcome that signs anyone in.
    /// </summary>
    Success,

    /// <summary>
    /// No organization or staff member matched the credentials.
    /// </summary>
    NotFound,

    /// <summary>
    /// Server rejected the credentials (401) or device-bound key. Surface as
    /// "invalid login" to the user.
    /// </summary>
    Rejected,

    /// <summary>
    /// Transport failure or unhandled exception. UI shows a generic transient error.
    /// </summary>
    NetworkError,
}
