using System;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.ViewModels.Base;

/// <summary>
/// Las properties del Main-shell que el esqueleto consulta son nullable
/// cuando no hay shell activo (los `?.` y `if (x != null)` los cubren).
/// Encapsula esa variancia para asignarse a `IBaseShellViewModel` sin
/// añadir a cada call site `?.` por separado.
/// </summary>
public partial interface IBaseShellViewModel : IBaseViewModel, IDisposable
{
    /// <summary>
    /// WeakReference a la view del esqueleto XAML; se asigna en el ctor de la view.
    /// </summary>
    WeakReference<IBaseShellView> View { get; }

    /// <summary>
    /// Read by the skeleton header; may be empty while no shell is active.
    /// </summary>
    string HeaderTitle { get; }
    string HeaderSubtitle { get; }

    /// <summary>
    /// Lets the skeleton tell whether input belongs to a modal before it handles it.
    /// </summary>
    bool IsModalOpen { get; }
    bool IsDropdownOpen { get; }

    /// <summary>
    /// Called by the skeleton to close every open dropdown, for example before navigating.
    /// </summary>
    void CloseDropdowns();
}
