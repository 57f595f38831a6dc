using Microsoft.Maui.ApplicationModel;

namespace DraneTro.Mobile.Services.Theme;

/// <summary>
/// Motor de tema de la app (light / dark / system).
/// <para>
/// Contrato de inicialización: la App lo inyecta y llama
/// <see cref="Initialize"/>, que fija el tema efectivo e <see cref="IsDark"/>.
/// </para>
/// </summary>
public interface IThemeService
{
    /// <summary>True si el tema efectivo aplicado es el oscuro.</summary>
    bool IsDark { get; }

    /// <summary>Preferencia actual: Dark, Light o Default (sigue al SO).</summary>
    AppTheme Preference { get; }

    /// <summary>
    /// Se dispara tras cada cambio de tema o preferencia.
    /// </summary>
    event Action StateChanged;

    /// <summary>
    /// Se dispara antes de aplicar un cambio de tema o preferencia.
    /// </summary>
    event Action Changing;

    /// <summary>
    /// Aplica el tema inicial y deja al acecho las suscripciones al sistema.
    /// </summary>
    void Initialize();

    /// <summary>Alterna dark ↔ light y aplica.</summary>
    void Toggle();

    /// <summary>Fija la preferencia (Default = cambio de tema del sistema) y aplica.</summary>
    void SetPreference(AppTheme theme);
}
