using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Extensions.DependencyInjection;
using DraneTro.Core;
using DraneTro.Core.Models.Common;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Utilities.Tracker;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Helpers;
using DraneTro.Lib.Services.Memory;
using DraneTro.Mobile.Services.Navigation;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.ViewModels.Base;

/// <summary>
/// Base ViewModel class that provides common properties, lazy-loaded
/// dependencies, and disposable patterns for Page ViewModels
/// </summary>
public class BaseViewModel : BaseVm, IDisposableFlag, IBaseViewModel
{
    /// <summary>A service from the app's container, for the view models' lazy service properties.</summary>
    protected static T GetService<T>() => DependencyResolver.GetService<T>();

    /// <summary>
    /// Lazy-loaded navigation service
    /// </summary>
    private INavigationService NavigationService =>
        DependencyResolver.GetService(ref _cachedNavigationService)!;
    
    /// <summary>
    /// Cached navigation service instance
    /// </summary>
    [AllowNull]
    [MaybeNull]
    private INavigationService? _cachedNavigationService;
    
    /// <summary>
    /// Reference to the XAML Page that this ViewModel is bound to
    /// </summary>
    public WeakReference<IBasePage>? Page { get; private set; }
    
    /// <summary>
    /// View-scoped <see cref="IServiceScope"/>, disposed together with this ViewModel.
    /// </summary>
    private IServiceScope? _serviceScope;
    
    /// <summary>
    /// Interlocked boolean flag for tracking disposal state
    /// </summary>
    private InterlockedBool _isDisposed;
    
    /// <summary>
    /// Gets whether this ViewModel has been disposed
    /// </summary>
    public bool IsDisposed => _isDisposed;
    
    /// <summary>
    /// Interlocked boolean flag for tracking loading state
    /// </summary>
    private InterlockedBool _isLoading;
    
    /// <summary>
    /// Gets or sets whether the ViewModel is currently loading data
    /// </summary>
    public bool IsLoading
    {
        get => _isLoading;
        set
        {
            // Exchange returns the old value, so only a real change raises PropertyChanged, even
            // with concurrent writers.
            if (_isLoading.Exchange(value) == value) return;
            OnPropertyChanged();
        }
    }
    
    /// <summary>
    /// Interlocked boolean flag for tracking busy state
    /// </summary>
    private InterlockedBool _isBusy;
    
    /// <summary>
    /// Gets or sets whether the ViewModel is currently busy with an operation
    /// </summary>
    public bool IsBusy
    {
        get => _isBusy;
        set
        {
            // Same rule as IsLoading: unchanged writes raise nothing.
            if (_isBusy.Exchange(value) == value) return;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Initializes a new instance bound to the given page
    /// </summary>
    /// <param name="page">The page this ViewModel is bound to</param>
    public BaseViewModel(IBasePage page) : this()
    {
        // The page gets its context before the weak reference is stored; the ViewModel never keeps
        // the page alive.
        page.SetContext(this);
        Page = new WeakReference<IBasePage>(page);
    }
    
    /// <summary>
    /// Gets or sets the title displayed in the UI
    /// </summary>
    public string Title { get; set; } = string.Empty;

    /// <summary>
    /// Initializes a new instance of the BaseViewModel class
    /// </summary>
    protected BaseViewModel()
    {
        // Every construction path runs this, so each ViewModel is tracked, page-bound or not.
        this.TrackMethod();
        MemoryTrackingExtensions.TrackInstance(this, MemoryObjectKind.ViewModel);
    }
    
    /// <summary>
    /// Destructor for BaseViewModel ensuring proper cleanup
    /// </summary>
    ~BaseViewModel()
    {
        this.TrackMethod(eventStatus: TrackEventStatus.None);
        // GetAndSet marks the instance disposed and returns the old flag, so the finalizer and
        // Dispose run the clean-up at most once between them.
        if (_isDisposed.GetAndSet()) return;
        // With disposing false only Page is cleared; the service scope is not touched from the
        // finalizer thread.
        Dispose(disposing: false);
    }
    
    /// <summary>
    /// Disposes the ViewModel and releases all resources
    /// </summary>
    public void Dispose()
    {
        // A second Dispose returns here, before the leak watch or page disposal run again.
        if (_isDisposed.GetAndSet()) return;
        // Watched before clean-up, so an instance that outlives its disposal can be reported.
        MemoryTrackingExtensions.WatchForLeak(this);
        // The page is disposed before the overrides run, while Page still points at it.
        if (Page?.TryGetTarget(out var page) ?? false) page.Dispose();
        Dispose(disposing: true);
    }
    
    /// <summary>
    /// Core dispose method that handles resource cleanup
    /// </summary>
    /// <param name="disposing">Whether called from Dispose() (true) or destructor (false)</param>
    protected virtual void Dispose(bool disposing)
    {
        this.TrackMethod();
        // Cleared on both paths, so a finalized instance holds no page reference either.
        Page = null;
        
        // Managed clean-up runs only from Dispose; the finalizer stops here.
        if (!disposing) return;
        // The scope owns services resolved for this view; disposing it here ends them with the
        // ViewModel.
        _serviceScope?.Dispose();
        _serviceScope = null;
    }

    /// <summary>
    /// Stores the view-scoped service scope.
    /// </summary>
    public void SetServiceScope(IServiceScope serviceScope) => _serviceScope = serviceScope;
    
    /// <summary>
    /// Lifecycle method called when the ViewModel is created
    /// </summary>
    public virtual void OnCreated()
    {
    }

    /// <summary>
    /// Lifecycle method called when the ViewModel appears in the UI
    /// </summary>
    public virtual void OnAppearing()
    {
        // Fire-and-forget on the main thread, so appearing never waits for the load; every
        // appearance reloads.
        TasksExtensions.BeginSafeInvokeOnMainThread(LoadDataAsync);
    }
    
    /// <summary>
    /// Asynchronously loads data for the ViewModel
    /// </summary>
    /// <returns>Task representing the asynchronous operation</returns>
    public virtual Task LoadDataAsync()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Navigates to a ViewModel of the specified type
    /// </summary>
    /// <typeparam name="TVm">The type of ViewModel to navigate to</typeparam>
    protected async Task OpenPageAsync<TVm>() where TVm : IBaseViewModel
    {
        // Navigation always runs on the main thread, whichever thread calls this.
        await TasksExtensions.SafeInvokeOnMainThread(() => NavigationService.OpenPageAsync<TVm>());
    }
    
    /// <summary>
    /// Navigates to a ViewModel of the specified type, replacing the current page
    /// </summary>
    /// <typeparam name="TVm">The type of ViewModel to navigate to</typeparam>
    protected async Task OpenPageInsteadAsync<TVm>() where TVm : IBaseViewModel
    {
        // Replaces the current page rather than pushing a new one on top.
        await TasksExtensions.SafeInvokeOnMainThread(() => NavigationService.OpenPageAsync<TVm>(redirect: true));
    }
    
    /// <summary>
    /// Navigates to a ViewModel of the specified type without awaiting the result
    /// </summary>
    /// <typeparam name="TVm">The type of ViewModel to navigate to</typeparam>
    protected void OpenPage<TVm>() where TVm : IBaseViewModel
    {
        // Returns before navigation finishes, so callers cannot tell when or whether it completed.
        TasksExtensions.BeginSafeInvokeOnMainThread(() => NavigationService.OpenPageAsync<TVm>());
    }
    
    /// <summary>
    /// Navigates to a ViewModel of the specified type without awaiting, replacing the current page
    /// </summary>
    /// <typeparam name="TVm">The type of ViewModel to navigate to</typeparam>
    protected void OpenPageInstead<TVm>() where TVm : IBaseViewModel
    {
        TasksExtensions.BeginSafeInvokeOnMainThread(() => NavigationService.OpenPageAsync<TVm>(redirect: true));
    }
}

/// <summary>
/// Generic base ViewModel class with support for typed ViewModel context
/// </summary>
/// <typeparam name="T">The type of ViewModel context</typeparam>
public class BaseViewModel<T> : BaseViewModel where T : IBaseIntent
{
    /// <summary>
    /// Gets the typed ViewModel context
    /// </summary>
    public T? Intent { get; private set; }
    
    /// <summary>
    /// Initializes a new instance with a page reference
    /// </summary>
    /// <param name="page">The page this ViewModel is bound to</param>
    public BaseViewModel(IBasePage page) : base(page) { }
    
    /// <summary>
    /// Sets the ViewModel context with type casting
    /// </summary>
    /// <param name="intent">The context to set</param>
    public void SetIntent(IBaseIntent intent) => Intent = (T)intent;
    
    /// <summary>
    /// Disposes the ViewModel and clears the intent
    /// </summary>
    /// <param name="disposing">Whether called from Dispose() or destructor</param>
    protected override void Dispose(bool disposing)
    {
        // Cleared before the base dispose, so the intent is dropped on both the Dispose and the
        // finalizer paths.
        SetIntent(null!);
        base.Dispose(disposing);
    }
}
