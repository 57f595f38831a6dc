namespace DraneTro.Mobile.Services.Biometrics;

/// <summary>
/// Biometrics are not supported on Windows.
/// </summary>
public sealed class BiometricService : IBiometricService
{
    /// <summary>
    /// Always Unsupported, and AuthenticateAsync always reports failure without prompting.
    /// </summary>
    public BiometricAvailability GetAvailability()
    {
        return BiometricAvailability.Unsupported;
    }

    public Task<bool> AuthenticateAsync(string title, string reason, string cancelLabel)
    {
        return Task.FromResult(false);
    }
}
