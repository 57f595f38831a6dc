/*
 * Request and response records for organization clients: one to create a client, one describing a
 * client, and separate requests to update its profile or its status and note.
 */
namespace DraneTro.Contracts.Identity;

public record CreateOrganizationClientRequest(
    string Email, string? ContactFullName, string? Phone,
    OrganizationClientStatus Status, string? Note);

public record OrganizationClientResponse(
    Guid Id, Guid OrganizationId, Guid? CatalogId, string? ExternalCode, string Email,
    PosClientIdentityMode IdentityMode, string? AbsoluteIdentityKey, string? HashedIdentityKey,
    PosClientNumberType? ClientNumberType, string? MaskedClientNumber, string MaskedEmail,
    bool HasAbsoluteIdentityKey, string? ContactFullName, string? Phone,
    OrganizationClientStatus Status, string? Note,
    Guid? VerifiedByUserId, DateTimeOffset? VerifiedUtc,
    Guid CreatedByUserId, DateTimeOffset CreatedUtc, Guid? UpdatedByUserId, DateTimeOffset? UpdatedUtc);

public record UpdateOrganizationClientProfileRequest(Guid? CatalogId, string? ExternalCode)
{
    /// <summary>
    /// The parameterless constructor chains to the primary one with CatalogId and ExternalCode both
    /// null, so a request created without arguments carries neither value.
    /// </summary>
    public UpdateOrganizationClientProfileRequest() : this(null, null) { }
}

public record UpdateOrganizationClientInfoRequest(OrganizationClientStatus Status, string? Note);
