/*
 * Base for full-screen pages bound to a view model of type T: SetContext assigns the view model,
 * OnAppearing forwards to it, and Dispose tears it down. Teardown runs once, from either Dispose
 * or the finalizer, and it clears the binding context, disposes the view model and forces a
 * collection.
 */
using DraneTro.Core.Helpers;
using DraneTro.Core.Utilities.Tracker;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Helpers;
using DraneTro.Mobile.Services.Theme;
using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.Views.Base;

public class BasePage<T> : ContentPage, IBasePage where T : IBaseViewModel
{
    private InterlockedBool _isDisposed = new();

    /// <summary>
    /// Throws InvalidCastException if the context is not a T, and yields null before SetContext has
    /// been called.
    /// </summary>
    public T ViewModel => (T)BindingContext;

    public bool IsDisposed => _isDisposed;

    public BasePage()
    {
        this.TrackMethod();
        this.TrackInstance(DraneTro.Lib.Services.Memory.MemoryObjectKind.Page);

        // Hides the navigation bar for every page derived from this class.
        NavigationPage.SetHasNavigationBar(this, false);
    }

    ~BasePage()
    {
        this.TrackMethod(eventStatus: TrackEventStatus.InternalCallback);
        // Skips teardown when Dispose has already run.
        if (_isDisposed.GetAndSet()) return;
        Dispose(disposing: false);
    }

    /// <summary>
	/// Frees the allocated resources of the current page.
	/// </summary>
	public void Dispose()
    {
        if (_isDisposed.GetAndSet()) return;
        this.TrackMethod(eventStatus: TrackEventStatus.InternalCallback);
        this.WatchForLeak();
        Dispose(disposing: true);
    }

    protected virtual void Dispose(bool disposing)
    {
        // Captured before the context is cleared, so the view model can still be disposed
        // afterwards.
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

    public void SetContext<TI>(BaseViewModel<TI> viewModel) where TI : IBaseIntent
    {
        BindingContext = viewModel;
    }

    public void SetContext(BaseViewModel viewModel)
    {
        BindingContext = viewModel;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Assumes SetContext was called first, because a null view model throws here.
        ViewModel.OnAppearing();
    }
}
