using DraneTro.Mobile.ViewModels.Main;

namespace DraneTro.Mobile.Services.Auth;

/// <summary>
/// Estado del shell que sobrevive a la destrucción de la página y a la pantalla
/// de bloqueo. Guarda la sección (la parte del nav derecho que está activa).
/// </summary>
public interface IShellResumeState
{
    /// <summary>
    /// Null means no section has been saved, so the caller has to choose a default.
    /// </summary>
    ShellSection? Section { get; set; }
}
