/*
 * Shows online-order counts from a shared badge in a widget, re-raising property notifications
 * whenever the badge fires Changed. LoadAsync awaits the counter refresh before marking the view
 * model loaded, so Waiting stays null until then. Dispose detaches the handler.
 */
namespace DraneTro.Core.ViewModels.OnlineOrdering;

using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Services.OnlineOrdering;

/// <summary>
/// The online-orders widget: waiting and in-hand counts from the shared badge.
/// </summary>
public sealed class OnlineOrdersWidgetViewModel : ObservableObject, IDisposable
{
    private readonly OnlineOrderCounter _counter;
    private readonly OnlineOrderBadge _badge;
    private bool _loaded;

    public OnlineOrdersWidgetViewModel(OnlineOrderCounter counter, OnlineOrderBadge badge)
    {
        _counter = counter;
        _badge = badge;
        // The badge holds this handler until Dispose runs, which keeps this view model reachable
        // from it.
        _badge.Changed += OnBadgeChanged;
    }

    /// <summary>Null until the first load completes.</summary>
    public int? Waiting => _loaded ? _badge.Waiting : null;
    public int InHand => _badge.InHand;
    public bool HasKitchenRejection => _badge.HasKitchenRejection;

    public async Task LoadAsync()
    {
        await _counter.RefreshAsync();
        // Set only after the await, so a failed refresh leaves Waiting null.
        _loaded = true;
        // Raised directly so bindings see Waiting change from null even if the badge raised no
        // Changed event.
        OnBadgeChanged();
    }

    private void OnBadgeChanged()
    {
        this.OnPropertyChanged(nameof(Waiting));
        this.OnPropertyChanged(nameof(InHand));
        this.OnPropertyChanged(nameof(HasKitchenRejection));
    }

    public void Dispose() => _badge.Changed -= OnBadgeChanged;
}
