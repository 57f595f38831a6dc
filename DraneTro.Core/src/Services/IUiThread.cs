namespace DraneTro.Core.Services;

/// <summary>
/// The UI thread of the host.
/// </summary>
public interface IUiThread
{
    bool IsMainThread { get; }
    void BeginInvoke(Action action);
}
