using DraneTro.Mobile.Services.Navigation;
using DraneTro.Mobile.Services.Gestures;
using DraneTro.Core;
using DraneTro.Mobile.ViewModels.Main;
using DraneTro.Mobile.Views.Base;
using CommunityToolkit.Maui.Converters;
using DraneTro.Mobile.Controls.SelectDropdown;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Controls.Shapes;

namespace DraneTro.Mobile.Views.Main;

public partial class MainPage : BasePage<MainViewModel>, IMainPage, IShellHost, IHorizontalSwipeTarget
{
    const double DrawerWidth = 260;
    const double PinnedExpandedWidth = 240;
    const double PinnedRailWidth = 60;
    const uint SidebarAnimationMs = 250;
    const double BackdropOpacity = 0.45;
    const double HeaderBandHeight = 60;
    const double DialogGutter = 20;
    const string FoldAnimation = "SidebarFold";
    const uint FoldAnimationMs = 220;

    INavigationService NavigationService => DependencyResolver.GetService<INavigationService>();
    MainViewModel? _observed;
    TaskCompletionSource? _sidebarSettled;
    // Identifies the current list swap so handlers and stale completions from earlier
    // swaps can recognize themselves and stand down.
    int _menuSwitch;
    View? _shown;    // the view on screen
    DrawerMenu _shownMenu;
    (bool pinned, bool rail)? _modeApplied;
    double? _sectionLeft;
    Action? _pendingFold;
    readonly RectangleGeometry _panelClip = new RectangleGeometry(Unclipped);

    public MainPage()
    {
        InitializeComponent();
        // Starts offscreen to the left and ignores input until it is first opened.
        SidebarPanel.TranslationX = -SidebarPanel.WidthRequest;
        SidebarPanel.InputTransparent = true;
        SidebarPanel.Clip = _panelClip;
        NavigationService.SetShellHost(this);
        HorizontalSwipeRelay.Register(this);
        SelectDropdown.OpenChanged += OnControlDropdownOpenChanged;
    }

    void OnControlDropdownOpenChanged(bool open) => _observed?.SetControlDropdownOpen(open);

    void OnControlDropdownsCloseRequested() => SelectDropdown.CloseOpen();

    // Swipes reach the panel only while it is pinned or open.
    public VisualElement? SwipeArea =>
        _observed is null or { IsSidebarPinned: false, IsSidebarOpen: false } ? null : SidebarPanel;

    public void OnHorizontalSwipe(bool toLeft) => _observed?.SwipeSidebar(toLeft);

    // There is no nested navigation here: each page is a whole view the host
    // shows in place of the rest.
    public void SetShellContent(View content)
    {
        _shown = content;
        if (content is null)
        {
            ShellHost.Children.Clear();
            return;
        }
        // Copied with ToList because children are removed inside the loop.
        foreach (var child in ShellHost.Children.OfType<View>().ToList())
        {
            if (child == content)
                continue;

            // Views that stay in the host are only hidden, so a later visit finds them already
            // built; every other view is removed.
            if (child is IBaseShellView { StaysInHost: true })
                child.IsVisible = false;
            else
                ShellHost.Children.Remove(child);
        }

        content.Opacity = 1;
        content.InputTransparent = false;
        content.IsVisible = true;
        if (content.Parent != ShellHost)
            ShellHost.Children.Add(content);
    }

    // A view warmed in the host is parked at opacity 0 with input off, so it
    // renders and lays out without showing. If beforeLayout declines, the view is
    // left hidden in the host. Landing it is SetShellContent's.
    public async Task WarmUpAsync(View view, Func<Task<bool>>? beforeLayout = null)
    {
        if (view.Parent == ShellHost)
            return;

        view.Opacity = 0;
        view.InputTransparent = true;
        view.IsVisible = false;
        // Inserted at index 0 so the warming view sits beneath whatever is already in the host.
        ShellHost.Children.Insert(0, view);
        if (beforeLayout is not null && !await beforeLayout())
        {
            // Restores opacity and input only for a view that is not current, so it arrives ready
            // when landed later; the current view keeps the state SetShellContent gave it.
            if (view != _shown)
            {
                view.Opacity = 1;
                view.InputTransparent = false;
            }
            return;
        }

        // If the view was made current while beforeLayout ran, SetShellContent has already shown
        // it; flipping visibility or opacity here would undo that.
        if (view == _shown)
            return;

        view.IsVisible = true;
        // Awaited twice so the view gets roughly two frames of about 32 ms each, around 64 ms, to
        // lay out before it is hidden again.
        await WhenRenderedAsync();
        await WhenRenderedAsync();

        view.Opacity = 1;
        view.InputTransparent = false;
        // Checked again after the waits, because SetShellContent may have landed this view in the
        // meantime and it must then stay visible.
        if (view != _shown)
            view.IsVisible = false;
    }

    void OnShellHostSizeChanged(object? sender, EventArgs e) =>
        SizeOrderSkeleton();

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        _observed?.UpdateSidebarMode(width, height);
        SizeOrderSkeleton();
    }

    // Toggles between the full skeleton and the compact one for the host's
    // current size, falling back to the page size before the host is laid out.
    void SizeOrderSkeleton()
    {
        // Host size is used only when both dimensions are set, so width and height always come
        // from the same element.
        var width = ShellHost.Width > 0 && ShellHost.Height > 0 ? ShellHost.Width : Width;
        var height = ShellHost.Width > 0 && ShellHost.Height > 0 ? ShellHost.Height : Height;
        if (width <= 0 || height <= 0)
        {
            return;
        }

        if (OrderSkeleton.Content is not { } content
            || content.FindByName<View>("OrderSkeletonCheck") is not { } right
            || content.FindByName<View>("OrderSkeletonMenu") is not { } left)
        {
            return;
        }

        // Compact below 720 wide or 380 high; the check column is hidden and the menu spans both
        // columns.
        var compact = width < 720 || height < 380;
        right.IsVisible = !compact;
        Grid.SetColumnSpan(left, compact ? 2 : 1);
    }

    void OnOrderSkeletonCreated(object? sender, EventArgs e) => SizeOrderSkeleton();

    // The skeletons are dead weight while this page is off screen; the next
    // visit builds fresh ones.
    public void ReleaseHiddenViews()
    {
        RegisterSkeleton.Release();
        OrderSkeleton.Release();
    }

    // Disposed, cancelled, or never opened: the sidebar has nothing to settle.
    public Task WhenSidebarSettledAsync() => _sidebarSettled?.Task ?? Task.CompletedTask;

    // Completes after a short delay of about two frames.
    public Task WhenRenderedAsync()
    {
        var rendered = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        Dispatcher.DispatchDelayed(TimeSpan.FromMilliseconds(32), () => rendered.TrySetResult());
        return rendered.Task;
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        if (_observed is not null)
        {
            _observed.PropertyChanged -= OnViewModelPropertyChanged;
            _observed.ControlDropdownsCloseRequested -= OnControlDropdownsCloseRequested;
        }

        _observed = BindingContext as MainViewModel;
        if (_observed is not null)
        {
            _observed.PropertyChanged += OnViewModelPropertyChanged;
            _observed.ControlDropdownsCloseRequested += OnControlDropdownsCloseRequested;

            // Align the modes with the current window size.
            _observed.UpdateSidebarMode(Width, Height);
            ApplySidebarMode();
            // The first menu is placed without animation so no slide plays when a view model is
            // attached.
            SwitchMenuList(_observed.OpenMenu, animate: false);
        }
    }

    void OnViewModelPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (_observed == null) return;
        if (e.PropertyName == nameof(MainViewModel.IsSidebarPinned)
            || e.PropertyName == nameof(MainViewModel.IsSidebarRail))
        {
            ApplySidebarMode();
        }
        else if (e.PropertyName == nameof(MainViewModel.IsSidebarOpen) && !_observed.IsSidebarPinned)
        {
            AnimateSidebar(_observed.IsSidebarOpen);
        }
        else if (e.PropertyName == nameof(MainViewModel.OpenMenu))
        {
            SwitchMenuList(_observed.OpenMenu, _observed.IsSidebarOpen);
        }
    }

    VisualElement ListOf(DrawerMenu menu) => menu switch
    {
        DrawerMenu.Register => RegisterMenuList,
        DrawerMenu.Settings => SettingsMenuList,
        _ => MainMenuList,
    };

    // The lists slide across the menu-only width, so the header and footer
    // controls outside the menu panel never move.
    void SwitchMenuList(DrawerMenu target, bool animate)
    {
        var incoming = ListOf(target);
        var outgoing = ListOf(_shownMenu);
        // Going back to Main slides from the left (-1); Register and Settings come in from the
        // right (+1).
        var direction = target == DrawerMenu.Main ? -1 : 1;
        _shownMenu = target;
        var switchId = ++_menuSwitch;

        var lists = new[] { MainMenuList, RegisterMenuList, SettingsMenuList };
        foreach (var list in lists)
        {
            list.CancelAnimations();
            if (list == incoming || list == outgoing)
            {
                continue;
            }

            list.IsVisible = false;
            list.TranslationX = 0;
            list.InputTransparent = false;
        }

        if (!animate || incoming == outgoing)
        {
            if (outgoing != incoming)
            {
                outgoing.IsVisible = false;
                outgoing.TranslationX = 0;
                outgoing.InputTransparent = false;
            }
            incoming.IsVisible = true;
            incoming.TranslationX = 0;
            incoming.InputTransparent = false;

            return;
        }

        // Falls back to the panel's requested width before MenuLists has been laid out.
        var width = MenuLists.Width > 0 ? MenuLists.Width : SidebarPanel.WidthRequest;

        incoming.TranslationX = direction * width;
        incoming.IsVisible = true;
        // Both lists ignore input while sliding, so a tap cannot land mid-animation.
        incoming.InputTransparent = true;
        outgoing.InputTransparent = true;

        Dispatcher.Dispatch(async () =>
        {
            await Task.WhenAll(
                incoming.TranslateToAsync(0, 0, SidebarAnimationMs, Easing.CubicOut),
                outgoing.TranslateToAsync(-direction * width, 0, SidebarAnimationMs, Easing.CubicOut));

            if (switchId != _menuSwitch)
            {
                return;
            }

            outgoing.IsVisible = false;
            outgoing.TranslationX = 0;
            outgoing.InputTransparent = false;
            incoming.InputTransparent = false;
        });
    }

    void ApplySidebarMode()
    {
        if (_observed is null)
        {
            return;
        }

        var pinned = _observed.IsSidebarPinned;
        var rail = _observed.IsSidebarRail;
        // Repeated size changes with the same pinned and rail flags do nothing, so a running fold
        // is not cut short.
        if (_modeApplied is { } applied && applied.pinned == pinned && applied.rail == rail)
        {
            return;
        }
        var previousPinned = _modeApplied?.pinned;
        _modeApplied = (pinned, rail);

        // Any fold in progress or queued belongs to the previous mode and is dropped before the
        // new one applies.
        this.AbortAnimation(FoldAnimation);
        _pendingFold = null;

        if (pinned)
        {
            // Pinned mode: the panel sits in its slot next to the section column,
            // the backdrop and the animation state are out of play.
            var padding = rail ? RailPadding : DrawerPadding;
            SidebarPanel.Padding = padding;
            SidebarToggle.HorizontalOptions = rail ? LayoutOptions.Center : LayoutOptions.End;
            SidebarContent.HorizontalOptions = LayoutOptions.Start;
            // Content width is the pinned width less 1 and the panel's horizontal padding, e.g. 60
            // - 1 - padding for the rail.
            SidebarContent.WidthRequest = (rail ? PinnedRailWidth : PinnedExpandedWidth)
                                          - 1 - padding.HorizontalThickness;
            // Pinned to pinned is only a fold between rail and expanded widths; the slot width is
            // left for AnimateFold and the open/close state is not reset.
            if (previousPinned == true)
            {
                CenterSectionDialogs(rail ? PinnedRailWidth : PinnedExpandedWidth);
                AnimateFold(rail);
                return;
            }

            _panelClip.Rect = Unclipped;
            PinnedSidebarSlot.WidthRequest = rail ? PinnedRailWidth : PinnedExpandedWidth;
            // One less than the slot, matching the 1 subtracted from the content width, e.g. 240 -
            // 1 = 239 for an expanded panel.
            SidebarPanel.WidthRequest = PinnedSidebarSlot.WidthRequest - 1;
        }

        _sectionLeft = null;
        SectionColumn.TranslationX = 0;
        CenterSectionDialogs(pinned ? (rail ? PinnedRailWidth : PinnedExpandedWidth) : 0);

        // The first application has no previous mode (null), so it always goes on to reset the
        // panel and backdrop.
        if (previousPinned == pinned)
        {
            return;
        }

        // Mode switches happen on size changes, which can land while an open/close
        // animation is still running - its completion must not fight the new mode.
        SidebarPanel.CancelAnimations();
        SidebarBackdrop.CancelAnimations();
        // Releases anyone awaiting the old open/close before the panel is reset, so waits do not
        // hang.
        _sidebarSettled?.TrySetResult();
        _sidebarSettled = null;
        SidebarBackdrop.Opacity = 0;
        SidebarBackdrop.IsVisible = false;

        if (pinned)
        {
            SidebarPanel.Shadow = null;
            SidebarPanel.TranslationX = 0;
            SidebarPanel.InputTransparent = false;
            return;
        }

        _panelClip.Rect = Unclipped;

        // Back to overlay mode: slot styling off, back to the offscreen drawer state.
        SidebarPanel.ClearValue(Border.PaddingProperty);
        SidebarContent.ClearValue(VisualElement.WidthRequestProperty);
        SidebarContent.ClearValue(View.HorizontalOptionsProperty);
        SidebarPanel.ClearValue(VisualElement.WidthRequestProperty);
        SidebarPanel.ClearValue(VisualElement.ShadowProperty);
        // DrawerWidth is used here, not the panel width, because the width request was just
        // cleared.
        SidebarPanel.TranslationX = -DrawerWidth;
        SidebarPanel.InputTransparent = true;
    }

    // Content dialogs leave room for the pinned panel's slot, so the panel never
    // sits behind a modal; overlay mode passes no slot width.
    void CenterSectionDialogs(double slotWidth)
    {
        // Right padding grows by the slot width and bottom by the header band, e.g. a 240 slot
        // gives 20, 20, 260, 80.
        var padding = new Thickness(DialogGutter, DialogGutter, DialogGutter + slotWidth, DialogGutter + HeaderBandHeight);
        Resources["DialogScrimPadding"] = padding;
        // The dismiss margin is the padding negated, so the dismiss area reaches back out over the
        // padded edges.
        Resources["DialogDismissMargin"] = new Thickness(-padding.Left, -padding.Top, -padding.Right, -padding.Bottom);
    }

    // While a fold is under way the column is held at its recorded left edge; a
    // queued fold starts once the new width has been laid out.
    void OnSectionColumnSizeChanged(object? sender, EventArgs e)
    {
        if (_sectionLeft is not { } left)
        {
            return;
        }

        // Offsets the new layout position so the column appears unmoved at its recorded left edge
        // until the fold animates it.
        SectionColumn.TranslationX = left - SectionColumn.X;
        if (_pendingFold is { } fold)
        {
            _pendingFold = null;
            fold();
            return;
        }

        // The 1.5 tolerance allows for rounding in layout; once the column has reached the
        // recorded edge and no fold is running, the hold is released.
        if (!this.AnimationIsRunning(FoldAnimation) && Math.Abs(SectionColumn.X - left) < 1.5)
        {
            SettleSection();
        }
    }

    void SettleSection()
    {
        _sectionLeft = null;
        SectionColumn.TranslationX = 0;
    }

    void AnimateSidebar(bool open)
    {
        // The laid-out width is preferred; before layout the requested width stands in, so the
        // closing slide still goes fully off screen.
        var width = SidebarPanel.Width > 0 ? SidebarPanel.Width : SidebarPanel.WidthRequest;

        // Catch the click during the opening delay too, not just once the panel
        // is on its way over.
        SidebarPanel.InputTransparent = false;
        SidebarBackdrop.IsVisible = true;

        // Any earlier waiter is completed now, since this new animation replaces the one it was
        // waiting on.
        _sidebarSettled?.TrySetResult();
        var settled = _sidebarSettled = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);

        Dispatcher.Dispatch(async () =>
        {
            if (open)
            {
                await Task.WhenAll(
                    SidebarBackdrop.FadeToAsync(BackdropOpacity, SidebarAnimationMs, Easing.CubicOut),
                    SidebarPanel.TranslateToAsync(0, 0, SidebarAnimationMs, Easing.CubicOut));
                settled.TrySetResult();
            }
            else
            {
                await Task.WhenAll(
                    SidebarBackdrop.FadeToAsync(0, SidebarAnimationMs, Easing.CubicOut),
                    SidebarPanel.TranslateToAsync(-width, 0, SidebarAnimationMs, Easing.CubicOut));
                // Cleared and hidden only if no later open/close has replaced this source, so a newer
                // wait is never dropped and a reopened drawer keeps its backdrop.
                if (_sidebarSettled == settled)
                {
                    _sidebarSettled = null;
                    SidebarBackdrop.IsVisible = false;
                }
                settled.TrySetResult();
            }
        });
    }

    protected override void Dispose(bool disposing)
    {
        HorizontalSwipeRelay.Unregister(this);
        SelectDropdown.OpenChanged -= OnControlDropdownOpenChanged;
        if (_observed is not null)
        {
            _observed.ControlDropdownsCloseRequested -= OnControlDropdownsCloseRequested;
        }
        _sidebarSettled?.TrySetResult();
        _sidebarSettled = null;
        if (_observed is not null)
        {
            _observed.PropertyChanged -= OnViewModelPropertyChanged;
            _observed = null;
        }
        NavigationService.ClearShellHost(this);
        base.Dispose(disposing);
    }
}
