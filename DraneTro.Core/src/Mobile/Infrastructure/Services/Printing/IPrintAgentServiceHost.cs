namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// Starts and stops the foreground service that keeps the worker agent alive while
/// the app is backgrounded.
/// </summary>
public interface IPrintAgentServiceHost
{
    /// <summary>True on the platforms where the foreground service exists.</summary>
    bool IsSupported { get; }

    /// <summary>Starts the foreground service.</summary>
    void Start();

    /// <summary>Stops the foreground service.</summary>
    void Stop();
}
