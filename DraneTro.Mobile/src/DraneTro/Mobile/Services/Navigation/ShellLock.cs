namespace DraneTro.Mobile.Services.Navigation;

/// <summary>
/// The one Shell, held weakly, and whether it is locked: a newly attached
/// Shell starts unlocked.
/// </summary>
public sealed class ShellLock
{
    private WeakReference<ILockableShell>? _shell;

    public bool IsLocked { get; private set; }

    public ILockableShell? Current =>
        _shell is not null && _shell.TryGetTarget(out var shell) ? shell : null;

    public void Attach(ILockableShell shell)
    {
        // Re-attaching the same Shell keeps its lock state; any other Shell resets it to unlocked.
        if (ReferenceEquals(Current, shell))
            return;
        _shell = new WeakReference<ILockableShell>(shell);
        IsLocked = false;
    }

    public void Detach(ILockableShell shell)
    {
        // A Shell that is no longer current cannot detach its successor.
        if (!ReferenceEquals(Current, shell))
            return;
        _shell = null;
        IsLocked = false;
    }

    public void MarkLocked() => IsLocked = true;

    public void MarkUnlocked() => IsLocked = false;
}
