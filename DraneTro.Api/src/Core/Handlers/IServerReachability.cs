namespace DraneTro.Core.Services.Offline;

/// <summary>
/// The shared verdict on whether the server can be reached. Declared with the request path
/// (<see cref="DraneTro.Api.Core.Handlers.ReachabilityHandler"/>) that reports into it; the app's
/// core implements it.
/// </summary>
public interface IServerReachability
{
    bool IsOffline { get; }

    /// <summary>Fires when <see cref="IsOffline"/> changes.</summary>
    event Action? Changed;

    void ReportReached();

    void ReportUnreachable();

    /// <summary>Whether the caller may send the recovery probe of this interval.</summary>
    bool TryClaimProbe();

    /// <summary>A request is on its way to the server.</summary>
    void StartSessionRetry();

    /// <summary>A request got a response, whatever its status.</summary>
    void OnSuccess();

    /// <summary>A request ran out of its time budget.</summary>
    void OnOperationCancelled(string method, string url, double elapsedMs);

    /// <summary>A request failed in transport (DNS, TCP, TLS).</summary>
    void OnApiRequestFailed(string method, string url, string message, double elapsedMs);
}
