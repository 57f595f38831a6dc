using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using DraneTro.Core;
using DraneTro.Core.Helpers;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Services.Memory;
using DraneTro.Mobile.Services.Theme;
using DraneTro.Mobile.ViewModels.Base;
using DraneTro.Mobile.ViewModels.Main;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Services.Navigation;

/// <summary>
/// Pages and modals go through the app's navigation stack; Shell sections swap inside one host and
/// may be kept, hidden and reused instead of disposed.
/// </summary>
public class NavigationService : INavigationService
{
    [AllowNull, MaybeNull]
    private IMemoryService _memoryService;

    /// <summary>
    /// Resolved on first use and cached in the field, so construction needs no container.
    /// </summary>
    private IMemoryService MemoryService => DependencyResolver.GetService(ref _memoryService);

    [AllowNull, MaybeNull]
    private KeptShellSections _keptSections;
    private KeptShellSections KeptSections => DependencyResolver.GetService(ref _keptSections);
    public IBaseViewModel? CreatePage<TVm>() where TVm : IBaseViewModel
    {
        var vm = CreateViewModel<TVm>();
        if (vm is null)
            return null;
        vm.OnCreated();
        return vm;
    }

    /// <summary>
    /// Returns null and pushes nothing when there is no navigation, the view model is not typed for
    /// this intent, or it yields no live page.
    /// </summary>
    public async Task<IBaseViewModel?> OpenPageAsync<TVm, TIntent>(TIntent intent, bool isReset = false) where TVm : IBaseViewModel
        where TIntent : IBaseIntent
    {
        var nav = DraneTroApp.Navigation;
        var vm = CreateViewModel<TVm>();
        if (nav is null || vm is not BaseViewModel<TIntent> typedVm)
            return null;
        // The intent is set before OnCreated so creation can read it.
        typedVm.SetIntent(intent);
        typedVm.OnCreated();
        // The page is held weakly by the view model; a collected or non-ContentPage target counts
        // as no page.
        var page = vm.Page?.TryGetTarget(out var target) == true ? target as ContentPage : null;
        if (page is null)
        {
            vm.Dispose();
            return null;
        }

        await nav.PushAsync(page);
        // The new page is pushed first, so the stack is never empty while the rest is removed.
        if (isReset)
            await ResetStackToAsync(nav, page);
        // Reported only after the push and any reset have finished.
        MemoryService.ReportNavigation(
            isReset ? MemoryNavigationAction.ResetStack : MemoryNavigationAction.PushPage,
            typeof(TVm).Name);
        return vm;
    }

    /// <summary>
    /// Same as the intent overload, without setting an intent.
    /// </summary>
    public async Task<IBaseViewModel?> OpenPageAsync<TVm>(bool isReset = false) where TVm : IBaseViewModel
    {
        var nav = DraneTroApp.Navigation;
        var vm = CreateViewModel<TVm>();
        if (nav is null || vm is null)
            return null;
        vm.OnCreated();
        var page = vm.Page?.TryGetTarget(out var target) == true ? target as ContentPage : null;
        if (page is null)
        {
            vm.Dispose();
            return null;
        }

        await nav.PushAsync(page);
        if (isReset)
            await ResetStackToAsync(nav, page);
        MemoryService.ReportNavigation(
            isReset ? MemoryNavigationAction.ResetStack : MemoryNavigationAction.PushPage,
            typeof(TVm).Name);
        return vm;
    }

    /// <summary>
    /// Every modal and every page except keep is popped or removed and disposed; keep stays as the
    /// only page.
    /// </summary>
    private static async Task ResetStackToAsync(INavigation nav, Page keep)
    {
        // A view with a modal above it can't be reset underneath one.
        while (nav.ModalStack.Count > 0)
            (await nav.PopModalAsync(false) as IBasePage)?.Dispose();
        // Copied to a list first because RemovePage changes the stack being walked.
        foreach (var page in nav.NavigationStack.Where(x => x != keep).ToList())
        {
            nav.RemovePage(page);
            (page as IBasePage)?.Dispose();
        }
    }

    public async Task ClosePageAsync()
    {
        var nav = DraneTroApp.Navigation;
        // The root page is never popped.
        if (nav is null || nav.NavigationStack.Count <= 1)
            return;
        // Taken before the pop, since afterwards the top is the page beneath.
        var closedPage = nav.NavigationStack.LastOrDefault() as IBasePage;
        await nav.PopAsync();
        closedPage?.Dispose();
        // The Shell view under the closed page is told it is showing again.
        _currentShellView?.OnAppearing();
        MemoryService.ReportNavigation(MemoryNavigationAction.ClosePage, closedPage?.GetTypeName());
    }

    public async Task<IBaseViewModel?> OpenModalPageAsync<TVm, TIntent>(TIntent intent) where TVm : IBaseViewModel
        where TIntent : IBaseIntent
    {
        var nav = DraneTroApp.Navigation;
        var vm = CreateViewModel<TVm>();
        // A view model of the wrong type is disposed here, since nothing else owns it yet.
        if (nav is null || vm is not BaseViewModel<TIntent> typedVm)
        {
            vm?.Dispose();
            return null;
        }
        
        typedVm.SetIntent(intent);
        typedVm.OnCreated();
        var page = vm.Page?.TryGetTarget(out var target) == true ? target as ContentPage : null;
        if (page is null)
        {
            vm.Dispose();
            return null;
        }

        // Modals are pushed and popped without animation.
        await nav.PushModalAsync(page, false);
        MemoryService.ReportNavigation(MemoryNavigationAction.PushPage, typeof(TVm).Name);
        return vm;
    }

    public async Task CloseModalPageAsync()
    {
        var nav = DraneTroApp.Navigation;
        if (nav is null || nav.ModalStack.Count == 0)
            return;
        var closed = await nav.PopModalAsync(false);
        (closed as IBasePage)?.Dispose();
        MemoryService.ReportNavigation(MemoryNavigationAction.ClosePage, closed?.GetTypeName());
    }

    /// <summary>
    /// True only when the page just under the top has this view model type.
    /// </summary>
    public bool IsUnderTop<TVm>() where TVm : IBaseViewModel
    {
        var stack = DraneTroApp.Navigation?.NavigationStack;
        return stack is not null && stack.Count >= 2 && stack[^2] is BasePage<TVm>;
    }
    
    /// <summary>
    /// Removes the topmost page of this type, not only the top one, but never the last remaining
    /// page.
    /// </summary>
    public bool RemovePageAsync<TVm>() where TVm : IBaseViewModel
    {
        var nav = DraneTroApp.Navigation;
        if (nav is null || nav.NavigationStack.Count <= 1)
            return false;
        var page = nav.NavigationStack.LastOrDefault(x => x is BasePage<TVm>) as IBasePage;
        if (page is null)
            return false;
        nav.RemovePage(page as Page);
        page.Dispose();
        MemoryService.ReportNavigation(MemoryNavigationAction.RemovePage, typeof(TVm).Name);
        return true;
    }

    /// <summary>The host showing the current view; set before the first navigation.</summary>
    private IShellHost? _shellHost;

    /// <summary>The view currently held in the Shell's content slot.</summary>
    private IBaseShellView? _currentShellView;

    [AllowNull, MaybeNull]
    private IThemeService _themeService;
    
    private IThemeService ThemeService => DependencyResolver.GetService(ref _themeService);

    /// <summary>
    /// How long a theme must stay put before the rebuild runs. Waiting for the
    /// changes to stop rebuilds once, at the end, instead of on each change.
    /// </summary>
    private const int RewarmDelayMs = 1500;

    /// <summary>
    /// Created once on the first host, so a later host does not subscribe twice.
    /// </summary>
    private DelayedAsyncAction? _rewarm;

    public void SetShellHost(IShellHost host)
    {
        _shellHost = host;
        WatchTheme();
    }

    /// <summary>
    /// Rebuilds the kept views whenever the theme changes or settles, because a
    /// theme is only applied to a view that is wired into a window, and a kept
    /// view waiting for its next use is not. Without this a dark theme chosen
    /// at startup leaves every section still light when first opened.
    /// Nothing to unsubscribe from: the navigation service outlives the Shell
    /// host and the theme service alike.
    /// </summary>
    private void WatchTheme()
    {
        if (_rewarm is not null)
            return;
        // The delayed action trails the event, so each change restarts the wait
        // instead of queueing another rebuild behind it.
        _rewarm = new DelayedAsyncAction(RewarmSetAsideViewsAsync, RewarmDelayMs);
        // Changing sets views aside before the switch; StateChanged restarts the wait that ends in
        // the rebuild.
        ThemeService.Changing += SetAsideHiddenKeptViews;
        ThemeService.StateChanged += _rewarm.Restart;
    }

    /// <summary>
    /// Takes the hidden kept views out of the tree before the theme switch
    /// repaints them. They are about to be rebuilt anyway; letting them follow
    /// the switch through their bindings takes most of a second.
    /// </summary>
    private void SetAsideHiddenKeptViews()
    {
        _shellHost?.ReleaseHiddenViews();
        foreach (var section in KeptSections.All)
        {
            // The shown view is left alone; only hidden ones are taken out.
            if (section.View?.TryGetTarget(out var view) != true || view == _currentShellView)
                continue;
            if (view as View is { Parent: Layout layout } kept)
                layout.Remove(kept);
        }
    }

    /// <summary>Warms up every kept view flagged <see cref="IKeptShellViewModel.RewarmsAfterThemeChange"/>.</summary>
    private async Task RewarmSetAsideViewsAsync()
    {
        // Copied first, since warming can add or forget sections.
        foreach (var section in KeptSections.All.Where(x => x.RewarmsAfterThemeChange).ToList())
            await WarmUpAsync(section);
    }

    /// <summary>
    /// Ignored unless host is the current one, so an old host closing late cannot clear a newer
    /// one.
    /// </summary>
    public void ClearShellHost(IShellHost host)
    {
        if (_shellHost != host)
            return;
        var closedView = _currentShellView?.GetTypeName();
        Release(_currentShellView);
        _currentShellView = null;
        _shellHost?.SetShellContent(null);
        _shellHost = null;
        MemoryService.ReportNavigation(MemoryNavigationAction.CloseShellView, closedView);
    }

    /// <summary>
    /// Shows a Shell view that has no page of its own. A section already created
    /// before is shown again untouched, keeping whatever it was working on.
    /// </summary>
    public Task<IBaseShellViewModel?> OpenShellViewAsync<TVm>() where TVm : IBaseShellViewModel
    {
        // A kept view model is neither created again nor given OnCreated.
        if (KeptSections.TryGet<TVm>(out var kept))
            return AttachShellViewAsync(kept, reused: true);
        return AttachShellViewAsync(CreateShellViewModel<TVm>());
    }

    /// <summary>
    /// Shows a Shell view that takes an intent. A kept section gets the intent
    /// and is shown again; otherwise the view is created with it.
    /// </summary>
    public Task<IBaseShellViewModel?> OpenShellViewAsync<TVm, TIntent>(TIntent intent)
        where TVm : IBaseShellViewModel where TIntent : IBaseIntent
    {
        if (KeptSections.TryGet<TVm>(out var kept))
        {
            (kept as BaseShellViewModel<TIntent>)?.SetIntent(intent);
            return AttachShellViewAsync(kept, reused: true);
        }
        if (CreateShellViewModel<TVm>() is not BaseShellViewModel<TIntent> viewModel)
            return Task.FromResult<IBaseShellViewModel?>(null);
        viewModel.SetIntent(intent);
        return AttachShellViewAsync(viewModel);
    }

    /// <summary>
    /// A kept current section starts over in place and stays shown; TVm is not checked against it.
    /// </summary>
    public Task<IBaseShellViewModel?> RestartShellViewAsync<TVm>() where TVm : IBaseShellViewModel
    {
        if (KeptViewModelOf(_currentShellView) is { } kept)
        {
            kept.StartOver();
            return Task.FromResult<IBaseShellViewModel?>(kept);
        }

        // Not kept: dispose the shown view, which is recreated on demand.
        var current = _currentShellView;
        _currentShellView = null;
        current?.Dispose();
        return AttachShellViewAsync(CreateShellViewModel<TVm>());
    }

    // Sections only set aside, so the tap that reaches for one gets its screen at once.
    public async Task PrewarmShellViewAsync<TVm>(Func<Task<bool>>? beforeStep = null) where TVm : IBaseShellViewModel
    {
        // Without a host there is nowhere to warm the view.
        if (_shellHost is null)
            return;
        IKeptShellViewModel? kept;
        if (!KeptSections.TryGet<TVm>(out kept))
        {
            // beforeStep returning false cancels before anything is created.
            if (beforeStep is not null && !await beforeStep())
                return;
            if (CreateShellViewModel<TVm>() is not IKeptShellViewModel viewModel)
                return;
            // OnCreated is called here because AttachShellViewAsync is skipped for prewarmed
            // sections.
            viewModel.OnCreated();
            kept = viewModel;
        }

        await WarmUpAsync(kept, beforeStep);
    }

    private async Task WarmUpAsync(IKeptShellViewModel kept, Func<Task<bool>>? beforeStep = null)
    {
        var host = _shellHost;
        // Skips the shown view and any view already in the tree, since warming would move it.
        if (host is null
            || kept.View?.TryGetTarget(out var view) != true
            || view is not View content
            || ReferenceEquals(_currentShellView, view) || content.Parent is not null)
            return;

        // The state can move on while waiting, so it is checked again before each step.
        await kept.PrewarmAsync();
        // The host may have changed or the view been shown during PrewarmAsync.
        if (!ReferenceEquals(_shellHost, host) || ReferenceEquals(_currentShellView, view) || content.Parent is not null)
            return;
        if (!await StillWantedAsync())
            return;
        view.PrepareForWarmUp();
        if (!await StillWantedAsync())
            return;
        await host.WarmUpAsync(content, beforeStep);

        async Task<bool> StillWantedAsync() =>
            (beforeStep is null || await beforeStep())
            && ReferenceEquals(_shellHost, host)
            && !ReferenceEquals(_currentShellView, view) && content.Parent is null;
    }

    // A view not built yet has nothing to ask.
    public bool IsShellViewReady<TVm>() where TVm : IBaseShellViewModel =>
        _shellHost is not null && KeptSections.TryGet<TVm>(out var kept)
        && kept.View?.TryGetTarget(out var view) == true
        && view is View content && content.Parent is not null;
    
    public void HideShellView()
    {
        var current = _currentShellView;
        if (current is null)
            return;
        // Cleared before Release, so a view being hidden is never reported as current.
        _currentShellView = null;
        // A kept view stays behind the host, set aside once the display settles;
        // a view not kept is disposed and recreated when asked for again.
        if (KeptViewModelOf(current) is { CanStayHidden: true } && current is View content)
            content.IsVisible = false;
        Release(current);
        MemoryService.ReportNavigation(MemoryNavigationAction.CloseShellView,
            current.GetTypeName());
    }

    public Task CloseShellViewAsync()
    {
        var closedView = _currentShellView?.GetTypeName();
        // Content is cleared before the view is released, so the host never shows a disposed view.
        _shellHost?.SetShellContent(null);
        Release(_currentShellView);
        _currentShellView = null;
        MemoryService.ReportNavigation(MemoryNavigationAction.CloseShellView, closedView);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Puts <paramref name="viewModel"/>'s view into the host and marks it the
    /// active one, displacing the view that was shown before.
    /// <paramref name="reused"/> says the view model already has its view, so
    /// the <c>OnCreated</c> step is skipped; a failure then leaves the
    /// already-created view model to its owner to dispose. A fresh one is
    /// disposed when it cannot be attached.
    /// </summary>
    private Task<IBaseShellViewModel?> AttachShellViewAsync(IBaseShellViewModel? viewModel,
        bool reused = false)
    {
        if (_shellHost is null || viewModel is null)
        {
            if (viewModel is not null && !reused)
                viewModel.Dispose();
            return Task.FromResult<IBaseShellViewModel?>(null);
        }

        if (!reused)
            viewModel.OnCreated();
        IBaseShellView? view = null;
        if (viewModel.View?.TryGetTarget(out var shellView) == true)
            view = shellView;
        if (view is not View content)
        {
            if (!reused)
                viewModel.Dispose();
            return Task.FromResult<IBaseShellViewModel?>(null);
        }

        var displaced = _currentShellView;
        // Order matters: the new content goes in before the old view is released, so the host
        // never shows nothing; the same view shown again is not released.
        _shellHost.SetShellContent(content);
        _currentShellView = view;
        if (!ReferenceEquals(displaced, view))
            Release(displaced);
        view.OnAppearing();
        MemoryService.ReportNavigation(MemoryNavigationAction.OpenShellView, viewModel.GetTypeName());
        return Task.FromResult<IBaseShellViewModel?>(viewModel);
    }

    /// <summary>
    /// A kept view that can stay hidden is only told it is hidden; otherwise it is forgotten and
    /// disposed.
    /// </summary>
    private void Release(IBaseShellView? view)
    {
        if (KeptViewModelOf(view) is { } kept)
        {
            // A view that cannot be reused after leaving it is forgotten with it.
            if (kept.CanStayHidden)
            {
                kept.OnHidden();
                return;
            }
            KeptSections.Forget(kept);
        }
        view?.Dispose();
    }

    /// <summary>
    /// Only view models still held by KeptSections count as kept; a forgotten one is treated as
    /// ordinary.
    /// </summary>
    private IKeptShellViewModel? KeptViewModelOf(IBaseShellView? view) =>
        view is BindableObject { BindingContext: IKeptShellViewModel kept }
            && KeptSections.Holds(kept)
            ? kept
            : null;

    private IBaseShellViewModel? CreateShellViewModel<TVm>() where TVm : IBaseShellViewModel
    {
        if (CreateViewModel<TVm>() is not IBaseShellViewModel viewModel)
            return null;
        // A kept section: remembered under its type, created once like any section.
        if (viewModel is IKeptShellViewModel kept)
            KeptSections.Keep<TVm>(kept);
        return viewModel;
    }

    private IBaseViewModel? CreateViewModel<TVm>() where TVm : IBaseViewModel
    {
        // The scope goes with the view model so disposing it can release the scoped services.
        var (viewModel, serviceScope) = DependencyResolver.GetServiceWithScope(typeof(TVm));
        if (viewModel is not IBaseViewModel typedViewModel)
            return null;
        typedViewModel.SetServiceScope(serviceScope);
        return typedViewModel;
    }
}
