using System.Threading.Tasks;
using DraneTro.Mobile.Views.Base;


namespace DraneTro.Mobile.Views.Main;

/// <summary>
/// The main page is both a page and the host that shell views are parented to.
/// </summary>
public interface IMainPage : IBasePage, IShellHost
{
    /// <summary>
    /// Espera a que cualquier animación anterior del sidebar haya acabado.
    /// </summary>
    Task WhenSidebarSettledAsync();

    /// <summary>
    /// Espera a que la página haya terminado de pintarse.
    /// </summary>
    Task WhenRenderedAsync();
}
