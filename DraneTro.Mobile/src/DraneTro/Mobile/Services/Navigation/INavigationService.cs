using DraneTro.Mobile.ViewModels.Base;
using DraneTro.Mobile.ViewModels.Main;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Services.Navigation;

/// <summary>
/// Navegación por páginas de contenido dentro de los shells. La resuelve el shell
/// activo —Main o Customer— (<see cref="SetShellHost"/> / <see cref="ClearShellHost"/>), así
/// que un ViewModel no sabe ni le importa qué host lo aloja.
/// </summary>
public interface INavigationService
{
    /// <summary>
    /// Crea PageView asociada al pageVM y la devuelve sin abrirla ni modificar pila.
    /// </summary>
    IBaseViewModel CreatePage<TVm>() where TVm : IBaseViewModel;

    /// <summary>
    /// Abre una página de contenido dentro del shell. La página vive en
    /// el caché del shell y se conmuta por visibilidad; nada se destruye
    /// hasta que un shell exterior reemplaza el contenido y la recoge el GC.
    /// <para>
    /// <paramref name="redirect"/> vacía el historial antes de empujar Page
    /// (caso típico: tras login, Sidebar Back vuelve sólo a Main).
    /// </para>
    /// </summary>
    Task<IBaseViewModel> OpenPageAsync<TVm, TIntent>(TIntent intent, bool redirect = false)
        where TVm : IBaseViewModel
        where TIntent : IBaseIntent;

    /// <summary>Overload de conveniencia para entradas sin intent.</summary>
    Task<IBaseViewModel> OpenPageAsync<TVm>(bool redirect = false) where TVm : IBaseViewModel;

    /// <summary>
    /// Vuelve a la página anterior. Deja el paso siguiente precalentado.
    /// Si no hay historial, no hace nada (no go to auth).
    /// </summary>
    Task ClosePageAsync();

    /// <summary>
    /// Abre una página de modal pane de contenido. La cap visual, escape,
    /// click fuera, drawer y anclaje responsive a carril viven en MainShell.
    /// </summary>
    Task<IBaseViewModel> OpenModalPageAsync<TVm, TIntent>(TIntent intent)
        where TVm : IBaseViewModel
        where TIntent : IBaseIntent;

    /// <summary>Cierra la modal pane de contenido actual.</summary>
    Task CloseModalPageAsync();

    /// <summary>
    /// Sustituye el contenido bajo el nav por una super-pantalla (auth,
    /// settings) sin tocar el shell: top bar y las dos columnas laterales
    /// quedan montadas, pero ocultas y sin interacción.
    /// </summary>
    void HideShellView();

    /// <summary>
    /// Retira del shell activo la página del <typeparamref name="TVm"/> indicado y
    /// su historial. Para los ViewModels SINGLETON cuyos datos se invalidan a
    /// mitad de sesión (p. ej. la ficha de cliente fuera de su flujo): el
    /// siguiente <c>OpenPageAsync</c> los vuelve a abrir y cargan frescos, en
    /// lugar de recuperar la página cacheada con datos viejos.
    /// </summary>
    bool RemovePageAsync<TVm>() where TVm : IBaseViewModel;

    /// <summary>
    /// True si la página del <typeparamref name="TVm"/> indicado queda bajo la cima
    /// de la pila del shell activo: hay alguna página encima.
    /// </summary>
    bool IsUnderTop<TVm>() where TVm : IBaseViewModel;

    /// <summary>
    /// Establece el host que aloja el contenido. Lo llama el shell que se pinta
    /// (Main o Customer) en su <c>OnAppearing</c>; así la navegación se resuelve
    /// siempre contra el shell visible, sin copias de estado.
    /// </summary>
    void SetShellHost(IShellHost host);

    /// <summary>
    /// Suelta el host si <paramref name="host"/> sigue siendo el registrado. La destrucción
    /// de un shell que no es el activo no debe borrar el host del shell activo.
    /// </summary>
    void ClearShellHost(IShellHost host);

    /// <summary>
    /// Abre la Main-shell view del ViewModel con <typeparamref name="TVm"/>.
    /// La lleva al cache; el caller se la pasa al shell externo.
    /// </summary>
    Task<IBaseShellViewModel> OpenShellViewAsync<TVm>() where TVm : IBaseShellViewModel;

    /// <summary>Overload con intent.</summary>
    Task<IBaseShellViewModel> OpenShellViewAsync<TVm, TIntent>(TIntent intent)
        where TVm : IBaseShellViewModel
        where TIntent : IBaseIntent;

    /// <summary>
    /// Libera la Main-shell view activa en el host registrado.
    /// Lo invoca el shell exterior cuando se desactiva.
    /// </summary>
    Task CloseShellViewAsync();

    /// <summary>
    /// Inicializa y calienta la page de la Main-shell sin insertarla en la UI.
    /// <paramref name="beforeStep"/> se ejecuta antes del calentamiento;
    /// si devuelve false, el calentamiento se aborta sin mover la pantalla visible.
    /// </summary>
    Task PrewarmShellViewAsync<TVm>(Func<Task<bool>>? beforeStep = null) where TVm : IBaseShellViewModel;

    /// <summary>True si la page de la Main-shell ya está caliente y disponible en cache.</summary>
    bool IsShellViewReady<TVm>() where TVm : IBaseShellViewModel;

    /// <summary>Restart: dispose + cache clear + open. Devuelve el nuevo VM inicializado.</summary>
    Task<IBaseShellViewModel> RestartShellViewAsync<TVm>() where TVm : IBaseShellViewModel;
}
