using System.ComponentModel;
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Helpers;

namespace DraneTro.Core.Models.Common;

/// <summary>
/// Helpers de Notificación de cambios
/// </summary>
public static class NotifyPropertyChangesExtension
{
    /// <summary>
    /// Redelega la notificación de cambios de propiedad desde una propiedad de un objeto BaseVm hacia otra propiedad de otro objeto BaseVm.
    /// </summary>
    /// <param name="sender">Objeto BaseVm desde donde debe redelegarse la notificación de cambios.</param>
    /// <param name="toPropertyName">Propiedad que debe ser notificada como cambiada.</param>
    /// <param name="fromProperties">Propiedades que al cambiar en el BaseVm, implican que la propiedad de destino ha cambiado.</param>
    public static void RedeliverPropertyChanges(this BaseVm sender, string toPropertyName, params string[] fromProperties)
    {
        // The lambda captures the sender and is never unsubscribed, so it lasts as long as the
        // view model does.
        sender.PropertyChanged += (o, args) =>
        {
            // Determino si el valor ha cambiado
            if (fromProperties.Contains(args.PropertyName))
            {
                // Disparo el evento de cambio como la propiedad que debo redelegar
                sender.OnPropertyChanged(toPropertyName);
            }
        };
    }

    /// <summary>
    /// Redelega la notificación de cambios de propiedad desde una propiedad de un objeto BaseVm hacia otra propiedad de otro objeto BaseVm.
    /// </summary>
    /// <param name="fromVm">Objeto BaseVm desde donde debe redelegarse la notificación de cambios.</param>
    /// <param name="toVm">Objeto BaseVm desde hacia donde debe redelegarse la notificación de cambios.</param>
    /// <param name="toPropertyName">Propiedad que debe ser notificada como cambiada.</param>
    /// <param name="fromProperties">Propiedades que al cambiar en el "fromVm", implican que la propiedad de "toVm" ha cambiado.</param>
    public static void RedeliverPropertyChanges(this BaseVm fromVm, BaseVm toVm, string toPropertyName, params string[] fromProperties)
    {
        // The handler on fromVm keeps toVm alive for as long as fromVm lives.
        fromVm.PropertyChanged += (o, args) =>
        {
            // Determino si el valor ha cambiado
            if (fromProperties.Contains(args.PropertyName))
            {
                toVm.OnPropertyChanged(toPropertyName);
            }
        };
    }
}

/// <summary>
/// Clase base para los VMs.
/// </summary>
public class BaseVm : ObservableObject, INotifyPropertyChanged, INotifyPropertyChangedFlag
{
    /// <summary>
    /// This is a reference-counted flag. Each Disable needs a matching Enable before notifications
    /// resume.
    /// </summary>
    private RefCntFlag _notificationBlockingFlag;
    private readonly MainThreadDispatcher<PropertyChangedEventArgs> _dispatcher;

    /// <summary>
    /// True cuando estan habilitadas las notificaciones de cambios. Ej. for Data-Binding.
    /// </summary>
    public bool IsNotifyPropertyChangesEnabled => !_notificationBlockingFlag;

    /// <summary>
    /// Habilita las notificaciones de cambios
    /// </summary>
    public void EnableNotifyPropertyChanges()
    {
        _notificationBlockingFlag.Clear();
    }

    /// <summary>
    /// Deshabilita las notificaciones de cambios.
    /// </summary>
    public void DisableNotifyPropertyChanges()
    {
        _notificationBlockingFlag.Set();
    }

    /// <inheritdoc />
    public new event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Constructor.
    /// </summary>
    public BaseVm()
    {
        _dispatcher = new MainThreadDispatcher<PropertyChangedEventArgs>(PropertyChangeHandler);
    }

    private bool CanNotifyPropertyChanged
    {
        get
        {
            return
                PropertyChanged != null &&
                IsNotifyPropertyChangesEnabled &&
                this is not IDisposableFlag { IsDisposed: true };
        }
    }

    private void PropertyChangeHandler(PropertyChangedEventArgs e)
    {
        // double check si hay observers, puede que algun thread
        // relanzado en el dispatcher ya haya finalizado la
        // operación y liberado el último observer.
        if (!CanNotifyPropertyChanged)
            return;

        try
        {
            // Invoke base event
            PropertyChanged?.Invoke(this, e);
        }
        catch (Exception ex)
        {
            // Track crash
            ex.TrackError();
        }
    }

    /// <inheritdoc />
    public void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        if (!CanNotifyPropertyChanged)
            return;

        OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
    }

    /// <inheritdoc />
    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        if (!CanNotifyPropertyChanged)
            return;

        // Delivers the change on the main thread, either directly or by queuing it.
        _dispatcher.InvokeOrDispatch(e);
    }

    /// <summary>
    /// Sólo setea el valor si es distinto al actual y notifica el cambio.
    /// </summary>
    /// <typeparam name="T">Tipo del campo a chequear</typeparam>
    /// <param name="backingField">Campo en el que se almacena el valor.</param>
    /// <param name="value">Nuevo valor</param>
    /// <param name="propertyName">Nombre de la propiedad.</param>
    /// <returns>True si el valor cambió.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    protected bool SetProperty<T>(ref T backingField, T value, [CallerMemberName] string? propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(backingField, value))
        {
            return false;
        }

        OnPropertyChanging(propertyName);
        backingField = value;
        OnPropertyChanged(propertyName);

        return true;
    }

    /// <summary>
    /// Fuerza que todas las propiedades se actualicen.
    /// </summary>
    public void OnAllPropertiesChanged()
    {
        // An empty property name tells bindings that every property changed.
        OnPropertyChanged(string.Empty);
    }
}
