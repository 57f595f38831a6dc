using DraneTro.Mobile.ViewModels.Main;

namespace DraneTro.Mobile.Services.Navigation;

/// <summary>
/// Contrato opcional de un shell ante el bloqueo de la aplicación.
/// <list type="bullet">
/// <item><see cref="OnLocked"/>: sella el estado antes de ocultar el shell (y de
///   abortar cualquier acción en curso que lo esté mutando: registrar pago,
///   crear pedido).</item>
/// <item><see cref="ResumeAfterUnlockAsync"/>: repuebla la vista al desbloquear.
///   La sección se trae explícita porque la página suspendida queda viva y su
///   copia de navegación sólo se repone en el próximo <c>OnAppearing</c>.
///   <paramref name="payOrderId"/> recupera un pago que no llegó a
///   registrarse antes del bloqueo, para que se presente con ese pedido ya
///   activo.</item>
/// </list>
/// <para>
/// Descubierto por interfaz —no por nombre de ruta— para que el servicio de
/// navegación no referencie ninguna página.
/// </para>
/// </summary>
public interface ILockableShell
{
    /// <summary>
    /// Must run before the shell is hidden, so any payment or order still being made is stopped
    /// against a fixed state.
    /// </summary>
    void OnLocked();
    /// <summary>
    /// The section is passed in because the suspended page's copy is stale until OnAppearing.
    /// payOrderId is null when no payment was left open.
    /// </summary>
    Task ResumeAfterUnlockAsync(ShellSection section, Guid? payOrderId);
}
