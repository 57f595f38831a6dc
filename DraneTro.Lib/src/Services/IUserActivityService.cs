/*
 * Tracks user idle time. Report marks activity, and BeginBusy and BeginBackgroundWork return
 * disposable scopes. Start takes the auto-lock settings, and InactivityElapsed carries the action
 * to take.
 */
using System;

namespace DraneTro.Lib.Services;

public interface IUserActivityService
{
    void Report();
    double SecondsSinceActivity { get; }
    bool IsBusy { get; }
    IDisposable BeginBusy();
    IDisposable BeginBackgroundWork();
    bool IsBackgroundWork { get; }
    void Start(bool autoLockEnabled, int timeoutSeconds);
    void Stop();
    event Action<InactivityAction> InactivityElapsed;
}

public enum InactivityAction
{
    None = 0,
    Lock = 1,
    Logout = 2,
}
