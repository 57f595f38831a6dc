using System;
using Microsoft.Extensions.DependencyInjection;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.ViewModels.Base;


/// <summary>
/// Owns a DI scope through SetServiceScope; disposing the VM is expected to release it.
/// </summary>
public interface IBaseViewModel : IDisposable
{
    string Title { get; set; }

    /// <summary>
    /// WeakReference a la page asociada. Mientras la página siga viva en el Stack
    /// o en Page Cache, la weak ref devuelve true y la página queda
    /// disponible para suscripciones de eventos del PageVM.
    /// </summary>
    WeakReference<IBasePage> Page { get; }
    /// <summary>
    /// Null clears the scope.
    /// </summary>
    void SetServiceScope(IServiceScope? serviceScope);
    /// <summary>
    /// Called once after the page is created, before it first appears.
    /// </summary>
    void OnCreated();

    /// <summary>
    /// Se invoca cuando la página es visible.
    /// </summary>
    void OnAppearing();
}
