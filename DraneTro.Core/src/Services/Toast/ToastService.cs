using DraneTro.Core.Services.Offline;
using DraneTro.Lib.Services;

namespace DraneTro.Core.Services.Toast;

/// <summary>
/// The application's single bottom-sheet notification area.
/// Holds the queue of visible cards (capped at four) and fires <see cref="ToastsChanged"/>
/// on every mutation — the overlay re-renders on that event and never
/// polls.
/// </summary>
public class ToastService : IToastService
{
    private IServerReachability? reachability;

    /// <summary>Cards shown at once; the oldest make room for newer ones.</summary>
    private const int MaxVisible = 4;

    /// <summary>Minimum dwell time per message — short ones still stay readable.</summary>
    private const int AutoDismissMs = 4000;

    /// <summary>Hard cap for long messages.</summary>
    private const int MaxDisplayMs = 15000;

    private readonly Lock _gate = new();
    private readonly List<ToastItem> _toasts = [];

    public ToastService(IServerReachability? reachability = null)
    {
        this.reachability = reachability;
    }

    /// <summary>
    /// Auto-dismiss timeout for a message of this length: a fixed minimum that keeps
    /// short toasts from vanishing the instant they appear, growing at roughly 15 chars
    /// per second — an average reader finishes in time (a 150-char message dismisses at
    /// ~11 s, the typical comfortable-read case) — capped for the long ones.
    /// </summary>
    /// <param name="message">The message text (nullable).</param>
    /// <returns>The display time in milliseconds.</returns>
    private static int DisplayTime(string? message)
    {
        int length = message?.Length ?? 0;
        // Worked example: 150 chars gives 1500 + 10000 = 11500 ms; an empty or null message gives
        // 1500, raised to the 4000 floor; 203 chars or more reach the 15000 cap.
        return Math.Clamp(1500 + length * 1000 / 15, AutoDismissMs, MaxDisplayMs);
    }

    public IReadOnlyList<ToastItem> Toasts
    {
        get
        {
            // Returns a copy taken under the lock, so the overlay can enumerate while other
            // threads add or dismiss.
            using (_gate.EnterScope())
                return _toasts.ToArray();
        }
    }

    public event Action? ToastsChanged;

    public void ShowError(string message)
    {
        Add(new ToastItem(Guid.NewGuid(), ToastType.Error, message));
    }

    public void ShowNetworkError()
    {     
        // While the server is known to be unreachable the offline state already explains failures,
        // so no network card is stacked on top.
        if (reachability?.IsOffline == true)
            return;

        // At most one network card at a time; the check and the later Add take the lock
        // separately, so two concurrent callers can both pass.
        using (_gate.EnterScope())
            if (_toasts.Any(t => t.Type == ToastType.NetworkError))
                return;

        Add(new ToastItem(Guid.NewGuid(), ToastType.NetworkError, string.Empty));
    }

    public void ShowSuccess(string message)
    {
        Add(new ToastItem(Guid.NewGuid(), ToastType.Success, message));
    }

    public void ShowWarning(string message)
    {
        Add(new ToastItem(Guid.NewGuid(), ToastType.Warning, message));
    }

    public void Dismiss(Guid id)
    {
        int removed;
        using (_gate.EnterScope())
            removed = _toasts.RemoveAll(t => t.Id == id);

        // Raise only on an actual removal; the timed dismissal of a card already closed or evicted
        // stays silent.
        if (removed > 0)
            ToastsChanged?.Invoke();
    }

    /// <summary>
    /// Queues the card (dropping the oldest if needed) and schedules its
    /// auto-dismissal. Fire-and-forget: a card that is dismissed manually
    /// earlier just makes the scheduled dismissal a no-op.
    /// </summary>
    private void Add(ToastItem item)
    {              
        using (_gate.EnterScope())
        {
            _toasts.Add(item);
            // Evicts from the front, which holds the oldest card, until the cap of four holds
            // again.
            while (_toasts.Count > MaxVisible)
                _toasts.RemoveAt(0);
        }

        // Raised outside the lock so handlers can read Toasts without re-entering the gate.
        ToastsChanged?.Invoke();

        Guid id = item.Id;
        // The continuation runs on a pool thread, so ToastsChanged may fire off the UI thread;
        // subscribers must marshal.
        Task.Delay(DisplayTime(item.Message)).ContinueWith(_ => Dismiss(id));
    }

}
