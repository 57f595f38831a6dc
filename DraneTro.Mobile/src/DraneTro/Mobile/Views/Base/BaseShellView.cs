/*
 * Base for embedded shell views bound to a view model of type T, following the same pattern as the
 * page base. SetContext assigns the view model, and OnAppearing forwards to it when one is set.
 * Dispose runs once: it detaches the view from its parent layout, clears the context, disposes the
 * view model and forces a collection. Subclasses may override KeepsInHost, which StaysInHost
 * exposes publicly, and PrepareForWarmUp, which does nothing here.
 */
using DraneTro.Core.Helpers;
using DraneTro.Core.Utilities.Tracker;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Helpers;
using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.Views.Base;

public class BaseShellView<T> : ContentView, IBaseShellView where T : IBaseShellViewModel
{
    private InterlockedBool _isDisposed = new();

    public T ViewModel => (T)BindingContext;

    public bool IsDisposed => _isDisposed;

    protected virtual bool KeepsInHost => false;

    public bool StaysInHost => KeepsInHost;

    public virtual void PrepareForWarmUp()
    {
    }

    public BaseShellView()
    {
        this.TrackMethod();
        this.TrackInstance(DraneTro.Lib.Services.Memory.MemoryObjectKind.ShellView);
    }

    ~BaseShellView()
    {
        this.TrackMethod(eventStatus: TrackEventStatus.InternalCallback);
        if (_isDisposed.GetAndSet()) return;
        Dispose(disposing: false);
    }

    /// <summary>
	/// Frees the allocated resources of the current view.
	/// </summary>
	public void Dispose()
    {
        if (_isDisposed.GetAndSet()) return;
        this.TrackMethod(eventStatus: TrackEventStatus.InternalCallback);

        // Detaches from the parent layout first, so the disposed view is no longer in the visual
        // tree; parents that are not a Layout are left as they are.
        if (Parent is Layout layout) layout.Remove(this);

        this.WatchForLeak();
        Dispose(disposing: true);
    }

    protected virtual void Dispose(bool disposing)
    {
        IDisposable? disposableViewModel = BindingContext as IDisposable;

        try
        {
            BindingContext = null; // ensure the binding context is untouched by subsequent callbacks
        }
        catch { } // Could be already disposed by the predicessors

        if (disposableViewModel != null)
            disposableViewModel.Dispose();

        GcHelper.Collect();
    }

    public void SetContext<TI>(BaseShellViewModel<TI> viewModel) where TI : IBaseIntent
    {
        BindingContext = viewModel;
    }

    public void SetContext(BaseShellViewModel viewModel)
    {
        BindingContext = viewModel;
    }

    public void OnAppearing()
    {
        // Unlike the page base, this tolerates a view model that was never set.
        ViewModel?.OnAppearing();
    }
}
