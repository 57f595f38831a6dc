/*
 * Turns section and restart requests into events that are raised later on the main thread, so
 * subscribers handle them there whichever thread asked.
 */
using Microsoft.Maui.ApplicationModel;
using DraneTro.Mobile.ViewModels.Main;

namespace DraneTro.Mobile.Services.Navigation;

public sealed class ShellNavigator : IShellNavigator
{
    public event Action<ShellSection>? SectionRequested;

    public void RequestSection(ShellSection section)
    {
        // Returns before any handler runs; a request raised while nothing is subscribed is simply
        // not delivered.
        MainThread.BeginInvokeOnMainThread(
            () => { SectionRequested?.Invoke(section); });
    }

    /// <summary>
    /// Asks for <paramref name="section"/> to start over.
    /// </summary>
    public event Action<ShellSection>? RestartRequested;

    public void RequestRestart(ShellSection section)
    {
        MainThread.BeginInvokeOnMainThread(
            () => { RestartRequested?.Invoke(section); });
    }
}
