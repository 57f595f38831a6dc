namespace DraneTro.Mobile.ViewModels.Auth.SlugLogin;

/// <summary>
/// Tres estados de la sub-vista del Login:
/// <see cref="Form"/>  — los 3 campos + botón Attempt; se vuelve a ella tras
///                       410 (dropdown rehabilitado, mensaje warning) o
///                       transport error (mensaje warning).
/// <see cref="NotFound"/> — 404: el storelink ya no existe en el servidor.
/// <see cref="NetworkError"/> — el servidor no responde tras un slug correcto.
/// </summary>
public enum SlugLoginState
{
    /// <summary>
    /// Also the state returned to after a 410 or a transport error, with a warning.
    /// </summary>
    Form,
    /// <summary>
    /// Reached on a 404.
    /// </summary>
    NotFound,
    /// <summary>
    /// Used only after a correct slug, when the server does not answer.
    /// </summary>
    NetworkError
}
