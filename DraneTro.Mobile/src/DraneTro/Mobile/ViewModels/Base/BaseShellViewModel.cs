using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.ViewModels.Base;

/// <summary>
/// Chrome-level ViewModel base, bound to a shell view rather than to a page.
/// </summary>
public class BaseShellViewModel : BaseViewModel, IBaseShellViewModel
{
    /// <summary>
    /// Weakly held, like <see cref="BaseViewModel.Page"/>.
    /// </summary>
    public WeakReference<IBaseShellView>? View { get; private set; }

    /// <summary>
    /// No backing field: each shell overrides what belongs in its header.
    /// </summary>
    public virtual string? HeaderTitle    => null;
    public virtual string? HeaderSubtitle => null;

    /// <summary>True while a modal sub-view (detail, cart, settings) is active.</summary>
    public virtual bool IsModalOpen => false;

    /// <summary>
    /// A chrome dropdown is currently showing.
    /// </summary>
    public virtual bool IsDropdownOpen => false;

    /// <summary>Dismisses all chrome dropdowns. Virtual because each shell owns its own dropdowns.</summary>
    public virtual void CloseDropdowns()
    {
    }

    protected BaseShellViewModel(IBaseShellView view)
    {
        // The context is set before the weak reference is taken, so the view is bound even if the
        // reference is never read.
        view.SetContext(this);
        View = new WeakReference<IBaseShellView>(view);
    }

    protected override void Dispose(bool disposing)
    {
        // The view is disposed only if it is still alive; a collected view is skipped.
        if (View?.TryGetTarget(out var shellView) ?? false)
            shellView.Dispose();

        // Cleared before the base runs, so the base never sees a stale view.
        View = null;

        base.Dispose(disposing);
    }
}

/// <summary>
/// Typed variant carrying an intent, mirroring <see cref="BaseViewModel{T}"/>.
/// </summary>
public class BaseShellViewModel<T> : BaseShellViewModel where T : IBaseIntent
{
    public T? Intent { get; private set; }

    protected BaseShellViewModel(IBaseShellView view) : base(view)
    {
    }

    /// <summary>
    /// A direct cast: an intent of the wrong type throws InvalidCastException here.
    /// </summary>
    public void SetIntent(IBaseIntent intent) => Intent = (T)intent;

    protected override void Dispose(bool disposing)
    {
        // Clearing goes through the cast, which passes for null, so the intent drops before the
        // base clean-up.
        SetIntent(null!);
        base.Dispose(disposing);
    }
}
