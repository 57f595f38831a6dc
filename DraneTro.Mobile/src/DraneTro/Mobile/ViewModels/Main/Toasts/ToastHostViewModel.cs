using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Core.Services;
using DraneTro.Core.Services.Localization;
using DraneTro.Lib.Services;

namespace DraneTro.Mobile.ViewModels.Main.Toasts;

/// <summary>
/// The toast overlay's own ViewModel.
///
/// It holds the observable list the UI can see, and keeps its items in step
/// with <see cref="IToastService"/>.
/// </summary>
public sealed partial class ToastHostViewModel : ObservableObject, IDisposable
{
    private readonly IToastService _toasts;
    private readonly IUiThread _ui;
    private readonly ILocalizationService _localization;
    private bool _disposed;

    public ObservableCollection<ToastRow> Items { get; } = [];

    [ObservableProperty]
    private bool _hasToasts;

    public ToastHostViewModel(
        IToastService toasts, IUiThread ui, ILocalizationService localization)
    {
        _toasts = toasts;
        _ui = ui;
        _localization = localization;

        // Subscribed before the first sync, so a change raised between the two is not lost; the
        // worst case is one extra sync.
        _toasts.ToastsChanged += OnToastsChanged;
        // Fills the list with whatever the service already holds, so toasts raised before this
        // host existed still show.
        Sync();
    }

    /// <summary>
    /// The service may raise on any thread, and the list is bound to a view,
    /// so it must only ever be touched on the UI thread. <c>IsMainThread</c>
    /// checks first to skip the hop in the usual case; UI-thread toasts pay
    /// nothing.
    /// </summary>
    private void OnToastsChanged()
    {
        // Checked first so a change raised on the UI thread syncs at once, without queueing a
        // second pass.
        if (_ui.IsMainThread) Sync();
        else _ui.BeginInvoke(Sync);
    }

    /// <summary>
    /// Rebuilds the rows from the service's toasts, in the service's order, so a dismissed toast
    /// leaves and a new one appears; HasToasts follows.
    /// </summary>
    private void Sync()
    {
        if (_disposed) return;
        Items.Clear();
        foreach (var item in _toasts.Toasts)
            Items.Add(new ToastRow(item, MessageFor(item), _toasts.Dismiss));
        HasToasts = Items.Count > 0;
    }

    /// <summary>Localisation enters here, not in the view or the service.</summary>
    private string MessageFor(ToastItem item) => item.Type switch
    {
        ToastType.NetworkError     => _localization["toast.networkError"],
        ToastType.ServerUnreachable => _localization["toast.serverUnreachable"],
        _                          => item.Message,
    };

    public void Dispose()
    {
        // Repeat calls are no-ops, so the handler is removed only once.
        if (_disposed) return;
        _disposed = true;
        // The service outlives this host; without this unsubscribe it would keep the host alive
        // and keep syncing a detached list.
        _toasts.ToastsChanged -= OnToastsChanged;
    }
}
