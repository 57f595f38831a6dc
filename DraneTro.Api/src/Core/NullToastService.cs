/*
 * A stateless no-op toast sink shared as a single instance. Every show call is discarded, Toasts
 * is always empty, and handlers added to ToastsChanged are dropped without being stored.
 */
using DraneTro.Lib.Services;

namespace DraneTro.Api.Core;

internal sealed class NullToastService : IToastService
{
    public static readonly NullToastService Instance = new();
    private NullToastService() { }

    public IReadOnlyList<ToastItem> Toasts => [];

    public event Action? ToastsChanged
    {
        add    { }
        remove { }
    }

    public void ShowError(string message) { }
    public void ShowNetworkError() { }
    public void ShowSuccess(string message) { }
    public void ShowWarning(string message) { }
    public void Dismiss(Guid id) { }
}
