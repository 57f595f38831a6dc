namespace DraneTro.Mobile.ViewModels.Base;

/// <summary>
/// Un view model de página con trabajo no guardado sobre el que un
/// re-parent del shell silenciaría un diálogo de confirmación en curso.
/// Lo consulta el <see cref="DraneTro.Mobile.Services.Navigation.INavigationService"/>
/// antes de sustituir el shell: si el contenido activo declara trabajo
/// pendiente, el descarte se resuelve —con confirmación— en su VM antes del
/// re-parent.
/// Sólo lo implementa el VM que abre la ventana de discard; una página sin
/// trabajo pendiente no lo implementa y el servicio la deja pasar sin consultar nada.
/// </summary>
public interface IShellLeaveGuard
{
    /// <summary>True si alguna ruta del VM tiene estado que el usuario no ha guardado.</summary>
    bool HasUnsavedWork { get; }

    /// <summary>
    /// Confirma con el usuario, y si confirma descarta el trabajo pendiente.
    /// </summary>
    Task DiscardUnsavedWorkAsync();
}
