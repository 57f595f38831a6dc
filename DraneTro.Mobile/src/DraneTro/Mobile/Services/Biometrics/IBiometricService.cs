namespace DraneTro.Mobile.Services.Biometrics
{
    /// <summary>
    /// Only Available means AuthenticateAsync is worth calling; the other values explain why
    /// sign-in falls back.
    /// </summary>
    public enum BiometricAvailability
    {
        /// <summary>
        /// Hardware is present and at least one biometric is enrolled.
        /// </summary>
        Available,
        NoHardware,     // sin sensor biométrico
        NotEnrolled,    // sensor presente, sin nada enrolado
        Unsupported,    // plataforma sin API biométrica descubrible
    }

    /// <summary>
    /// Callers should check GetAvailability before prompting, because AuthenticateAsync only
    /// reports a yes or no.
    /// </summary>
    public interface IBiometricService
    {
        /// <summary>Disponibilidad por el adaptador de la plataforma, sin diagnóstico.</summary>
        BiometricAvailability GetAvailability();

        /// <summary>
        /// Muestra el prompt de la plataforma y resuelve true si el usuario se autenticó.
        /// </summary>
        Task<bool> AuthenticateAsync(string title, string reason, string cancelLabel);
    }
}
