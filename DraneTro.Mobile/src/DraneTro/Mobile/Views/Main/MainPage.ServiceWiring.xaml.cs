using DraneTro.Mobile.Infrastructure.Pins;
using DraneTro.Mobile.Services.Drawer;
using DraneTro.Mobile.Services.Gestures;
using DraneTro.Mobile.ViewModels.Main;
using DraneTro.Mobile.Views.Base;
using DraneTro.Mobile.Views.Drawers;
using DraneTro.Mobile.Views.Shell.Sidebar;

namespace DraneTro.Mobile.Views.Main;

public partial class MainPage : BasePage<MainViewModel>, IMainPage, IShellHost, IHorizontalSwipeTarget
{
    private readonly IHorizontalDrawerController _drawer;
    private readonly IPinService                 _pinService;
    private readonly ISidebarController          _sidebar;
    private readonly SwipeGestureCoordinator     _swipeCoordinator;

    public MainPage(MainViewModel viewModel, ISidebarController sidebar,
                    SwipeGestureCoordinator swipeCoordinator,
                    IHorizontalDrawerController drawer,
                    IPinService pinService) : base(viewModel)
    {
        InitializeComponent();
        _sidebar          = sidebar;
        _swipeCoordinator = swipeCoordinator;
        _drawer           = drawer;
        _pinService       = pinService;

        MainContent.Content = new MainContentContainer();
        RegisterSelfAsSidebarHost();
        RegisterGestureTarget();
        WireUpSidebar();
        WireUpPinBadge();
    }

    protected override void OnHandlerChanged()
    {
        base.OnHandlerChanged();

        // Pointer hooks exist only when the platform view is a WinUI element; on other platforms
        // these handlers are never added.
#if WINDOWS
        if (Handler?.PlatformView is Microsoft.UI.Xaml.UIElement platformView)
        {
            // handledEventsToo: pointer events still arrive after a child control has handled them.
            platformView.AddHandler(
                Microsoft.UI.Xaml.UIElement.PointerMovedEvent,
                new Microsoft.UI.Xaml.Input.PointerEventHandler((_, args) =>
                    _swipeCoordinator.OnPointerMoved(
                        (float)args.GetCurrentPoint(platformView).Position.X)),
                handledEventsToo: true);
            // Release and exit both end a swipe, so a pointer that leaves the page mid-drag does
            // not leave the gesture pending.
            platformView.AddHandler(
                Microsoft.UI.Xaml.UIElement.PointerReleasedEvent,
                new Microsoft.UI.Xaml.Input.PointerEventHandler((_, _) => _swipeCoordinator.OnPointerReleased()),
                handledEventsToo: true);
            platformView.AddHandler(
                Microsoft.UI.Xaml.UIElement.PointerExitedEvent,
                new Microsoft.UI.Xaml.Input.PointerEventHandler((_, _) => _swipeCoordinator.OnPointerReleased()),
                handledEventsToo: true);
            platformView.AddHandler(
                Microsoft.UI.Xaml.UIElement.PointerPressedEvent,
                new Microsoft.UI.Xaml.Input.PointerEventHandler(PrototypeReEnterDebugPoc.OnPagePointerPressed),
                handledEventsToo: true);
            platformView.AddHandler(
                Microsoft.UI.Xaml.UIElement.KeyDownEvent,
                new Microsoft.UI.Xaml.Input.KeyEventHandler(PrototypeReEnterDebugPoc.OnPageKeyDown),
                handledEventsToo: true);
            // The provider reads Handler on each call, so it yields the current platform view
            // rather than the one captured here, and null once the handler is gone.
            _swipeCoordinator.WinUIRootProvider = () => Handler?.PlatformView;
        }
#endif
        PrototypeReEnterDebugPoc.AttachLifecycleHandlers(this);
    }

    private void RegisterSelfAsSidebarHost()
    {
        // Only the concrete SidebarController accepts a host; other implementations of
        // ISidebarController are left without one.
        if (_sidebar is SidebarController sc) sc.SetHost(this);
    }

    private void RegisterGestureTarget()
    {
        _swipeCoordinator.Target = this;
    }

    private void WireUpSidebar()
    {
        _sidebar.LogoutRequested += OnSidebarLogoutRequested;
        _sidebar.Mode.OnFirstAccess();
    }

    private void WireUpPinBadge()
    {
        // Both calls are fire-and-forget, so exceptions from them are not observed here, and the
        // badge refresh runs its own LoadAsync after this one.
        _ = _pinService.LoadAsync();
        _ = RefreshPinBadgeAsync();
        _pinService.PinsChanged += OnPinsChanged;
    }

    private void OnPinsChanged(object? sender, PinsChangedEventArgs e)
    {
        // Pin changes may arrive off the UI thread, so the badge update is marshalled through the
        // dispatcher.
        Dispatcher.Dispatch(() => ViewModel.HasPin = e.Config.PinnedNavSlots.Count > 0);
    }

    private async Task RefreshPinBadgeAsync()
    {
        await _pinService.LoadAsync();
        Dispatcher.Dispatch(() => ViewModel.HasPin = _pinService.Config.PinnedNavSlots.Count > 0);
    }

    private async void OnSidebarLogoutRequested(object? sender, EventArgs e)
    {
        // The confirmation only becomes visible here; logout itself is not performed by this
        // handler.
        ViewModel.IsLogoutConfirmVisible = true;
        // Sub-menus are locked on a worker thread without being awaited, so the confirmation
        // appears before locking finishes.
        _ = Task.Run(async () => await _sidebar.LockAllSubMenusAsync());
    }

    public void InitializeWorkspaceAndShowShell()
    {
        WorkspaceView.IsVisible = true;
        ShellOverlay.IsVisible  = false;

        // Layout uses the first window's page, or null when there is no application or window.
        ViewModel.InitializeLayoutMode(Application.Current?.Windows.FirstOrDefault()?.Page);
    }
}
