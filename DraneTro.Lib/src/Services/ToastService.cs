/*
 * Defines the toast kinds, a toast record identified by a Guid, and a service contract whose
 * ToastsChanged event tells listeners the list changed.
 */
namespace DraneTro.Lib.Services;

public enum ToastType
{
    Error,
    NetworkError,
    Success,
    Warning,
    ServerUnreachable
}

public record ToastItem(Guid Id, ToastType Type, string Message);

public interface IToastService
{
    IReadOnlyList<ToastItem> Toasts { get; }
    event Action ToastsChanged;
    void ShowError(string message);
    void ShowNetworkError();
    void ShowSuccess(string message);
    void ShowWarning(string message);
    /// <summary>
    /// Takes the Id carried by a ToastItem.
    /// </summary>
    void Dismiss(Guid id);
}
