namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// The venue's stored Przelewy24 credentials as the settings page sees them: the ids, and only
/// whether each secret is stored.
/// </summary>
public record P24CredentialStatusDto(P24Environment Environment, int? MerchantId, int? PosId, bool HasCrc, bool HasApiKey);

/// <summary>Saves the Przelewy24 credentials; a null secret keeps the stored one.</summary>
public record SaveP24CredentialRequest(P24Environment Environment, int MerchantId, int PosId, string? Crc, string? ApiKey);

/// <summary>Whether a test call with the stored Przelewy24 credentials went through, and why not.</summary>
public record P24TestResultDto(bool Success, string? Message);
