using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Billing;

/// <summary>Save the long-lived KSeF token for one environment.</summary>
public record SaveKsefCredentialRequest(
    InvoiceEnvironment Environment,
    [property: Required, MaxLength(8192)] string Token);

/// <summary>Save a KSeF certificate + key pair for one environment.</summary>
public record SaveKsefCertificateRequest(
    InvoiceEnvironment Environment,
    [property: Required, MaxLength(200_000)] string Certificate,
    [property: Required, MaxLength(200_000)] string PrivateKey,
    [property: MaxLength(200)] string? Password = null);

/// <summary>What we store about a KSeF credential — the hint, the verified flag, and (for certificates) the
/// X.509 subject + expiry.</summary>
public record KsefCredentialDto(
    InvoiceEnvironment Environment,
    string Hint,
    DateTime SavedAt,
    DateTime? VerifiedAt,
    KsefCredentialKind Kind = KsefCredentialKind.Token,
    string? Subject = null,
    DateTime? ValidUntil = null);

/// <summary>Outcome of a connection test against KSeF for one environment.</summary>
public record KsefConnectionTestDto(
    InvoiceEnvironment Environment,
    bool Success,
    string? Error,
    DateTime TestedAt);
