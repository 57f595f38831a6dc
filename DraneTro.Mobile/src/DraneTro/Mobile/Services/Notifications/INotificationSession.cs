namespace DraneTro.Mobile.Services.Notifications;

/// <summary>
/// Sesión global de notificaciones push. Vive mientras haya un token de
/// dispositivo registrado en el servidor y el permiso del SO concedido.
/// <para>
/// Centraliza la suscripción a las notificaciones y al registro push en un
/// único sitio, en lugar de alojarla dentro de la página principal.
/// </para>
/// </summary>
public interface INotificationSession
{
    /// <summary>
    /// Subscribes to push registration; it only has an effect while a device token and OS
    /// permission exist.
    /// </summary>
    Task StartAsync();
    /// <summary>
    /// Ends the session and undoes the subscriptions made in StartAsync.
    /// </summary>
    Task StopAsync();
}
