using System;
using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.Views.Base;

/// <summary>
/// Contrato de la view del Main-shell. Sin caller abstracto (`BaseViewModelCaller<TVm>`):
/// el main-shell no consume `SetCallerContext` ni espera resultados a volver —
/// los estados finales van por <see cref="BaseShellViewModel"/> hacia
/// <see cref="Services.Navigation.INavigationService"/>.
/// <para>
/// Sólo expone la mecánica que comparten los main-shells (wiring VM↔View sin
/// caller, lifecycle y liberación de la view). Cada shell añade encima su propio
/// contrato de navegación.
/// </para>
/// </summary>
public interface IBaseShellView : IDisposable
{
    /// <summary>
    /// Links the view to its VM without a caller; the typed overload is for shells that take an
    /// intent.
    /// </summary>
    void SetContext<TI>(BaseShellViewModel<TI> viewModel) where TI : IBaseIntent;
    void SetContext(BaseShellViewModel viewModel);

    /// <summary>
    /// Forwarded when the outer shell shows this view.
    /// </summary>
    void OnAppearing();

    /// <summary>
    /// True si la view se queda montada físicamente como parte del shell exterior
    /// (no se reemplaza el `Window.Page` al activarlo ni al desactivarlo);
    /// sólo conmuta visibilidad (<c>IsVisible</c>) dentro del host del shell exterior.
    /// <para>
    /// El ciclo es:
    /// <list type="bullet">
    ///   <item>Construcción → view en memoria, no parent.</item>
    ///   <item><see cref="IShellHost.WarmUpAsync"/> → view como parent (child of the host)
    ///         y <c>IsVisible=false</c>. Sigue fuera del árbol visible.</item>
    ///   <item>Activación → <see cref="IShellHost.SetShellContent"/> la inserta en la
    ///         columna del nav derecho; <c>IsVisible=true</c>.</item>
    ///   <item>Desactivación → <see cref="IShellHost.ReleaseHiddenViews"/> baja a
    ///         <c>IsVisible=false</c> pero
    ///         <strong>no quita el parent</strong>: queda
    ///         en el host oculta hasta el próximo activate, sin tener que repetir el
    ///         warm-up.</item>
    /// </list>
    /// </para>
    /// </summary>
    bool StaysInHost { get; }

    /// <summary>
    /// El VM llama a este método antes del Warm-up. Default no-op: views
    /// que ya centralizan la inicialización en su ctor no lo sobreescriben.
    /// </summary>
    void PrepareForWarmUp() { }
}
