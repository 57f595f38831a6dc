namespace DraneTro.Mobile.ViewModels.Auth.SignUp;

/// <summary>
/// Cuatro estados de feedback visual para un field del form. La paleta del tono
/// se resuelve en el View vía DynamicResourceKey (no aquí — el VM jamás
/// conoce colores concretos).
/// </summary>
public enum FieldStatusKind
{
    /// <summary>
    /// No message is shown and the default tone is used.
    /// </summary>
    None,
    Help,
    Error,
    Success
}
