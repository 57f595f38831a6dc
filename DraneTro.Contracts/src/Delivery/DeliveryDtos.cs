using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Delivery;

/// <summary>One supported aggregator, for the provider catalog.</summary>
public record DeliveryProviderDto(
    DeliveryProvider Provider,
    string Name,
    DeliveryProviderCapabilities Capabilities,
    IReadOnlyList<ProviderConfigFieldDto> ConfigFields);

/// <summary>A connection to a platform. SECRETS ARE NEVER RETURNED — only which
/// keys are configured (ConfiguredSecretKeys), so a URL + PIN can be re-shown.</summary>
public record DeliveryConnectionDto(
    Guid Id,
    DeliveryProvider Provider,
    string DisplayName,
    string? ExternalStoreId,
    bool IsEnabled,
    bool AutoAccept,
    CredentialStatus CredentialStatus,
    IReadOnlyDictionary<string, string> Settings,
    IReadOnlyList<string> ConfiguredSecretKeys,
    string WebhookPath,
    DeliveryProviderCapabilities Capabilities,
    DateTime? LastSuccessfulSyncAt,
    DateTime? LastErrorAt,
    string? LastErrorMessage,
    DateTime CreatedAt,
    bool VenueClaimed = true,
    Guid? FeeModifierId = null);

/// <summary>
/// Request to create a platform connection. Settings and Secrets may be null. Secret values are
/// never echoed back; only their key names later show in ConfiguredSecretKeys. A null FeeModifierId
/// attaches no fee rule, and AutoAccept stays off unless set.
/// </summary>
public record CreateDeliveryConnectionRequest(
    [Required] DeliveryProvider Provider,
    [Required] string DisplayName,
    string? ExternalStoreId,
    bool AutoAccept = false,
    Dictionary<string, string>? Settings = null,
    Dictionary<string, string>? Secrets = null,
    Guid? FeeModifierId = null);
