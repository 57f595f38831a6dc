/*
 * Pairs a WebAuthn ceremony identifier with its options as JSON text.
 */
namespace DraneTro.Contracts.Identity;

public record BeginWebAuthnResponse(
    Guid CeremonyId,
    string OptionsJson);
