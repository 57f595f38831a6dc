namespace DraneTro.Mobile.ViewModels.Auth.PinLogin;

/// <summary>
/// Qué mostrar al apremio. Lo fijan los que la invocan al mostrar/navegar.
///   * <see cref="FromLogin"/>        — destino tras el login: saludo + bienvenida.
///   * <see cref="FromLock"/>         — overlay de mitad de sesión: la sesión ya existe
///                                      y es pre-populada, así que SOLO pide el PIN
///                                      (sin saludo/título, con el avatar del usuario).
///   * <see cref="FromStoredSession"/> — arranque con sesión persistida: pre-poblada y
///                                      pidiendo el PIN, igual que <c>FromLock</c> pero sin haber
///                                      hecho login en esta ejecución.
///   * <see cref="FromOfflineStart"/> — sin conexión al arrancar: pide el PIN y valida
///                                      contra la copia offline de la ubicación guardada.
/// </summary>
public enum PinLoginMode
{
    /// <summary>
    /// The only mode that shows the greeting and welcome.
    /// </summary>
    FromLogin,
    /// <summary>
    /// The session already exists, so only the PIN and avatar are shown.
    /// </summary>
    FromLock,
    /// <summary>
    /// Behaves like FromLock, but there was no login in this run.
    /// </summary>
    FromStoredSession,
    /// <summary>
    /// Checks the PIN against the offline copy of the saved location, not the server.
    /// </summary>
    FromOfflineStart
}
