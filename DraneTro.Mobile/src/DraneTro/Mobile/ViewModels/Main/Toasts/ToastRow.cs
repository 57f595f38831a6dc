using CommunityToolkit.Mvvm.Input;
using DraneTro.Lib.Services;

namespace DraneTro.Mobile.ViewModels.Main.Toasts;

/// <summary>
/// One visible toast as the view binds it — already resolved into display
/// strings, so the view carries no conversion logic. <see cref="Id"/> is not
/// display data: the host matches its collection against the service's by id.
/// </summary>
public sealed partial class ToastRow
{
    /// <summary>
    /// Kept whole so the id and the type flags always read from the same item.
    /// </summary>
    private readonly ToastItem _item;

    /// <summary>The dismiss action the host owns, so a row never reaches the service itself.</summary>
    private readonly System.Action<Guid> _dismiss;

    public ToastRow(ToastItem item, string message, System.Action<Guid> dismiss)
    {
        _item = item;
        Message = message;
        // The row only calls this delegate with its own id and holds no reference to the service.
        _dismiss = dismiss;
    }

    public Guid Id => _item.Id;
    public string Message { get; }

    /// <summary>Booleans rather than the enum, so the view can bind them directly.</summary>
    public bool IsWarning => _item.Type == ToastType.Warning;
    public bool IsSuccess => _item.Type == ToastType.Success;

    /// <summary>
    /// The generated DismissCommand passes this row's id, not any display data.
    /// </summary>
    [RelayCommand]
    private void Dismiss() => _dismiss(_item.Id);
}
