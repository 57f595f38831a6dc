using System.Diagnostics.CodeAnalysis;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using Microsoft.Maui.ApplicationModel;

using DraneTro.Api.Services;
using DraneTro.Contracts.Order;
using DraneTro.Core;
using DraneTro.Core.Helpers;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Helpers;
using DraneTro.Lib.Services;
using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.ViewModels.Shell.Workspace;

/// <summary>
/// The working surface of hands and rush hours: a live board for the floor who take the food
/// off the bench, and for the kitchen who put it on it.
///
/// It is a surface the host parks and resumes every time the appbar changes the section, so
/// the poll must never start twice and never run unattended. The window's Stopped and Resumed
/// events decide that.
/// </summary>
public partial class WorkspaceViewModel : BaseShellViewModel, IWorkspaceViewModel
{
    private static readonly TimeSpan LiveInterval = TimeSpan.FromSeconds(15);

    //Sales do not move as fast as the kitchen and cost a full day's orders, so they ride a slower
    //beat of the same clock.
    private const int SalesEveryTicks = 4;

    private IProfileService Auth { get; } = DependencyResolver.GetService<IProfileService>();
    private OrderService Orders { get; } = DependencyResolver.GetService<OrderService>();
    private OrganizationService Organization { get; } = DependencyResolver.GetService<OrganizationService>();

    [AllowNull, MaybeNull]
    private ILocalizationService Localization { get => DependencyResolver.GetService(ref field); }
    [AllowNull, MaybeNull]
    private ModuleService Modules { get => DependencyResolver.GetService(ref field); }
    [AllowNull, MaybeNull]
    private IUserActivityService UserActivity { get => DependencyResolver.GetService(ref field); }

    //An empty answer is still an answer, so SetRows runs unconditionally below - only a failed
    //call keeps what is already on the screen.
    private IReadOnlyList<OrderDto> _activeOrders = [];
    private IReadOnlyList<OrderDto> _todaysOrders = [];
    private bool _salesLoaded;

    //The first choice decides the scope, and from that moment it is never set again on its
    //own.
    private bool _scopeChosen;

    private InterlockedBool _refreshing;
    private CancellationTokenSource? _pollCts;
    private Window? _window;
    private bool _isBackgrounded;
    private bool _isHidden;
    private WorkspaceAccess _access;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsScopeMine), nameof(ShowSales))]
    private WorkspaceScope _scope = WorkspaceScope.Mine;

    public Task PrewarmAsync()
    {
        return Task.CompletedTask;
    }

    public void OnHidden()
    {
        _isHidden = true;

        //Cancelling is not waiting: the poll has to stop now.
        _pollCts?.Cancel();
        _pollCts?.Dispose();
        _pollCts = null;
    }

    public void StartOver()
    {
    }

    public bool HasOrderData => _access.HasOrderData;

    public bool HasNoOrderData => !_access.HasOrderData;
    public bool ShowKitchen => _access.ShowKitchen;
    public bool CanChooseScope => _access.CanChooseScope;
    public bool HasHeaderActions => _access.CanChooseScope;
    public bool ShowToCollect => _access.ShowToCollect;

    public bool ShowSales => _access.ShowSales(Scope);

    public bool IsScopeMine => Scope == WorkspaceScope.Mine;

    [RelayCommand]
    private void ShowMine() => ChooseScope(WorkspaceScope.Mine);

    [RelayCommand]
    private void ShowAll() => ChooseScope(WorkspaceScope.All);

    //The choice is rebuilt at once instead of being left for the next poll.
    private void ChooseScope(WorkspaceScope scope)
    {
        // Set before Scope so anything reacting to the scope change already sees the choice as
        // made by the user.
        _scopeChosen = true;
        Scope = scope;
        Rebuild();
    }

    public override string HeaderTitle => Localization["nav.workspace"];

    //_staleSince when the answer is behind, nothing when it is current.
    public override string? HeaderSubtitle => _staleSince;

    [ObservableProperty]
    private bool _hasLoaded;

    private string? _staleSince;

    [ObservableProperty]
    private string? _waitingCount;

    [ObservableProperty]
    private string? _cookingCount;

    [ObservableProperty]
    private string? _readyCount;

    [ObservableProperty]
    private string? _waitingOrders;

    [ObservableProperty]
    private string? _cookingOrders;

    [ObservableProperty]
    private string? _readyOrders;

    [ObservableProperty, AllowNull, MaybeNull]
    private string _missingText;

    [ObservableProperty]
    private bool _hasMissing;

    [ObservableProperty]
    private string? _openChecksCount;

    [ObservableProperty, AllowNull, MaybeNull]
    private string _toCollectText;

    [ObservableProperty]
    private string? _salesTitle;

    [ObservableProperty]
    private string? _salesAmount;

    [ObservableProperty]
    private string? _salesMeta;

    //The panes that replace the two dashboard lists. Where the kitchen is shown the first pane is
    //what is ready to take and the second is the rest of what is in the kitchen; for a cashier
    //the first pane is what is still to be paid and the second is empty.
    public WorkspaceListPanel Primary { get; } = new(GetService<ILocalizationService>());

    public WorkspaceListPanel Secondary { get; } = new(GetService<ILocalizationService>());

    public bool HasSecondary => _access.ShowKitchen;

    private const string Placeholder = "—";
    private const string Blank = " ";

    private DateTime? _lastSuccess;
    private bool _isStale;

    //Entry is recomputed rather than cached: the metrics it reads are settings the session can
    //change under the view between two ticks.
    private bool _accessApplied;

    public override async Task LoadDataAsync()
    {
        //The host parks sections rather than creating them, so a second LoadDataAsync is the
        //same view coming back. Setting this here undoes OnHidden.
        _isHidden = false;
        AttachWindow();
        ApplyAccess();

        if (_access.HasOrderData)
        {
            //Prices are formatted with the organization's settings, so they are loaded once here,
            //before the board has anything to format.
            await Modules.EnsureOrgLoadedAsync(Organization);
            // Not a background refresh, so it is not wrapped in user-activity background work.
            await RefreshAsync(includeSales: true, background: false);
        }

        StartPolling();
    }

    //The host reuses this instance for every visit, so repeated entry must not stack up timers.
    private void StartPolling()
    {
        // A view without order data never polls, and a disposed one must not start a loop that
        // nobody will cancel.
        if (_pollCts is not null || !_access.HasOrderData || IsDisposed)
        {
            return;
        }

        _pollCts = new CancellationTokenSource();
        PollAsync(_pollCts.Token).Forget();
    }

    //The pause lives here, where the trigger does, rather than in a System.Timers.Timer, which
    //ticks faithfully under a minimized window. The token stops the wait.
    private async Task PollAsync(CancellationToken token)
    {
        using var timer = new PeriodicTimer(LiveInterval);

        try
        {
            var tick = 0;

            // WaitForNextTickAsync returns only after a full interval, so the first poll lands 15
            // seconds after entry; the immediate load is the RefreshAsync in LoadDataAsync.
            while (await timer.WaitForNextTickAsync(token))
            {
                // A stopped window still lets the timer tick, but the tick counter only advances
                // on refreshes that actually run, so the sales cadence counts attended ticks, not
                // elapsed time.
                if (!_isBackgrounded)
                {
                    tick++;
                    // The first tick after entry always carries sales if they have never loaded,
                    // so a failed first load is retried on the next beat instead of waiting for
                    // the fourth. With SalesEveryTicks at 4 and a 15 second interval, sales
                    // otherwise refresh once a minute.
                    await RefreshAsync(!_salesLoaded || tick % SalesEveryTicks == 0, background: true);
                }
            }
        }
        catch (OperationCanceledException)
        {
        }
    }

    private async Task RefreshAsync(bool includeSales, bool background)
    {
        //Refreshes never overlap: the resume handler and the poll can both call this, and an
        //older answer must not land after the newer one.
        if (_refreshing.GetAndSet())
        {
            return;
        }

        try
        {
            ApplyAccess();

            // Only poll and resume refreshes are reported as background work; the scope ends when
            // the requests and rebuild finish.
            using var scope = background ? UserActivity.BeginBackgroundWork() : null;

            //The two calls go out together: today's is independent of the active answer.
            var activeTask = Orders.GetActiveAsync(System.DateTime.UtcNow.Date);
            var todayTask = includeSales ? Orders.GetTodaysAsync() : null;

            // Both requests are already in flight here; awaiting the active one first does not
            // delay today's.
            var active = await activeTask;
            var today = todayTask is null ? null : await todayTask;

            // The view can be disposed while the requests are out, and nothing past this point may
            // touch state or raise notifications on a disposed instance.
            if (IsDisposed)
            {
                return;
            }

            // A failed active answer keeps the previous orders on screen and only marks the board
            // stale, so a dropped connection never blanks it.
            var stale = !active.IsSuccess;

            if (active.IsSuccess)
            {
                _activeOrders = active.Data ?? [];
            }

            if (today is not null)
            {
                if (today.IsSuccess)
                {
                    _todaysOrders = today.Data ?? [];
                    _salesLoaded = true;
                }
                else
                {
                    // A failed sales answer also marks the board stale even when the active orders
                    // came back, because the sales figures on screen are then behind.
                    stale = true;
                }
            }

            //Only a successful active answer stamps the board current.
            if (active.IsSuccess)
            {
                _lastSuccess = DateTime.Now;
                HasLoaded = true;
            }

            _isStale = stale;
            Rebuild();
        }
        finally
        {
            // Cleared in finally so an exception from a request does not leave every later refresh
            // skipped for the life of the instance.
            _refreshing.GetAndClear();
        }
    }

    private void Rebuild()
    {
        // RefreshAsync can resume off the main thread, and the bound properties and panes must
        // only change on it, so the whole rebuild is re-posted rather than split.
        if (!MainThread.IsMainThread)
        {
            MainThread.BeginInvokeOnMainThread(Rebuild);
            return;
        }

        // The stale subtitle needs a last success to name a time; stale with no success yet shows
        // nothing.
        var staleSince = _isStale && _lastSuccess is { } at
            ? Localization.Format("mobile.workspace.stale", at.ToString("t", Localization.Culture))
            : null;

        // HeaderSubtitle is a computed override, so its change is raised by hand and only when the
        // text actually differs.
        if (staleSince != _staleSince)
        {
            _staleSince = staleSince;
            OnPropertyChanged(nameof(HeaderSubtitle));
        }

        // Before the first successful active answer there is nothing to count, so the tiles keep
        // their initial values instead of showing zeros that look like an empty kitchen.
        if (!HasLoaded)
        {
            return;
        }

        var userId = Auth.CurrentUser?.Id;
        var nowUtc = System.DateTime.UtcNow;
        var nowLocal = System.DateTime.Now;

        var scoped = WorkspaceMetrics.ForScope(_activeOrders, Scope, userId);

        BuildKitchen(scoped);
        BuildOpenChecks(scoped);
        BuildSales(userId);
        BuildLists(scoped, nowUtc, nowLocal);
    }

    private void BuildKitchen(IReadOnlyList<OrderDto> active)
    {
        var load = WorkspaceMetrics.Kitchen(active);

        //The second line is the plural of a noun, not bold text under a number: both columns
        //end on "orders", which lines them up and says what the figure above them counts.
        WaitingCount = load.Waiting.ToString(System.Globalization.CultureInfo.CurrentCulture);
        CookingCount = load.Cooking.ToString(System.Globalization.CultureInfo.CurrentCulture);
        ReadyCount = load.Ready.ToString(System.Globalization.CultureInfo.CurrentCulture);

        WaitingOrders = Localization.Format("mobile.workspace.orders", load.WaitingOrders);
        CookingOrders = Localization.Format("mobile.workspace.orders", load.CookingOrders);
        ReadyOrders = Localization.Format("mobile.workspace.orders", load.ReadyOrders);

        HasMissing = load.Missing > 0;
        MissingText = HasMissing
            ? Localization.Format("mobile.workspace.kitchen.missing", load.Missing)
            : Blank;
    }

    //Count and money together, not the count above a list of checks: what is still owed is
    //the reason the screen exists.
    private void BuildOpenChecks(IReadOnlyList<OrderDto> active)
    {
        var summary = WorkspaceMetrics.OpenChecksSummary(active);
        OpenChecksCount = summary.Count.ToString(System.Globalization.CultureInfo.CurrentCulture);
        ToCollectText = Localization.Format(
            "mobile.workspace.openChecks.toCollect", Price(summary.ToCollect));
    }

    //Today's sales, for the whole venue or for the current user depending on the scope.
    private void BuildSales(System.Guid? userId)
    {
        var venue = _access.IsVenueSales(Scope);

        SalesTitle = Localization[venue
            ? "mobile.workspace.sales"
            : "mobile.workspace.sales.mine"];

        // Until today's orders have loaded once, the sales figures are left untouched rather than
        // shown as zero; the title still follows the scope.
        if (!_salesLoaded)
        {
            return;
        }

        // Sales follow the access rule for the venue figure rather than Scope directly, so the
        // list filter and the sales filter can differ for the same scope.
        var summary = WorkspaceMetrics.Sales(WorkspaceMetrics.ForScope(
            _todaysOrders, venue ? WorkspaceScope.All : WorkspaceScope.Mine, userId));

        SalesAmount = Price(summary.Total);
        SalesMeta = Localization.Format("mobile.workspace.sales.meta",
            summary.Orders, Price(summary.AverageCheck));
    }

    private void BuildLists(IReadOnlyList<OrderDto> active, System.DateTime nowUtc, System.DateTime nowLocal)
    {
        if (_access.ShowKitchen)
        {
            Primary.Title = Localization["mobile.workspace.readyToTake"];
            Primary.EmptyText = Localization["mobile.workspace.readyToTake.empty"];
            Primary.SetRows([.. WorkspaceMetrics.ReadyToTake(active, nowUtc).Select(t =>
                Row(t.Order,
                    Localization.Format("mobile.workspace.readyToTake.items", t.ReadyItems, t.KitchenItems),
                    Minutes(t.AgeMinutes), isLate: false, isHighlighted: true))]);

            Secondary.Title = Localization["mobile.workspace.inKitchen"];
            Secondary.EmptyText = Localization["mobile.workspace.inKitchen.empty"];
            Secondary.SetRows([.. WorkspaceMetrics
                .InKitchen(active, nowUtc, nowLocal, 20d).Select(t =>
                {
                    var o = t.Order;
                    var stage = t.Stage == KitchenStage.Cooking
                        ? Localization["mobile.workspace.kitchen.cooking"]
                        : Localization["mobile.workspace.kitchen.waiting"];
                    var time = t.DueAt is { } due
                        ? Localization.Format("mobile.workspace.dueAt", due.ToString("t", Localization.Culture))
                        : Minutes(t.AgeMinutes);
                    return Row(o, stage, time, t.IsLate, false);
                })]);
        }
        else
        {
            //One panel suffices for a cashier: the second one is emptied.
            Primary.Title = Localization["dashboard.widget.openOrders.title"];
            Primary.EmptyText = Localization["mobile.workspace.openChecks.empty"];
            Primary.SetRows([.. WorkspaceMetrics
                .OpenChecks(active, nowUtc).Select(c =>
                {
                    return Row(c.Order, Price(c.Outstanding), Minutes(c.AgeMinutes),
                        isLate: false, isHighlighted: false);
                })]);

            // Clearing the second pane matters when access changes between ticks from a kitchen
            // view to a cashier view; otherwise its old rows would stay.
            Secondary.SetRows([]);
        }
    }

    private WorkspaceOrderRow Row(OrderDto order, string detail, string time, bool isLate, bool isHighlighted)
        => new(order.Id, $"#{order.OrderNumber}", Place(order), detail, time, isLate, isHighlighted);

    //The table wins, then the pager, then the check name; the order's type is the fallback.
    private string Place(OrderDto order)
    {
        // The type label is computed first but only used when no table, pager or check name is
        // present; an unknown type falls back to an empty place.
        var what = order.Type switch
        {
            OrderType.DineIn => Localization["orderType.dinein"],
            OrderType.TakeOut => Localization["orderType.takeout"],
            OrderType.Delivery => Localization["orderType.delivery"],
            OrderType.Pickup => Localization["orderType.pickup"],
            OrderType.Online => Localization["orderType.online"],
            OrderType.Corporate => Localization["orderType.corporate"],
            _ => string.Empty
        };

        if (!string.IsNullOrWhiteSpace(order.TableName))
        {
            return order.TableName;
        }

        if (order.PagerNumber is { } pager)
        {
            return $"{Localization["orders.pager.label"]} {pager}";
        }

        return string.IsNullOrWhiteSpace(order.CheckName) ? what : order.CheckName;
    }

    private string Minutes(double minutes) => Localization.Format(
        "mobile.workspace.minutes", (int)System.Math.Floor(minutes));

    private string Price(decimal value) => PriceFormatter.FormatPrice(value, Modules);

    //Stopped arrives when a window pauses - minimized, or covered by another app on desktop -
    //and Resumed when it is showing again.
    //
    //The window is taken lazily, not in the constructor: this VM is created during navigation,
    //and Windows is empty until the shell has one to give.
    private void AttachWindow()
    {
        if (_window is not null)
        {
            return;
        }

        // Only the first window is watched; if none exists yet this returns with _window still
        // null, and the next LoadDataAsync tries again.
        _window = Application.Current?.Windows.FirstOrDefault();

        if (_window is null)
        {
            return;
        }

        _window.Stopped += OnWindowStopped;
        _window.Resumed += OnWindowResumed;
    }

    /// <summary>
    /// Only a flag is set here; the poll keeps its timer and simply skips ticks while backgrounded.
    /// </summary>
    private void OnWindowStopped(object? sender, EventArgs e) => _isBackgrounded = true;

    private void OnWindowResumed(object? sender, EventArgs e)
    {
        _isBackgrounded = false;

        if (_isHidden)
        {
            return;
        }

        //A window that is still up between tabs never sends Stopped, so the guard above is
        //the only thing keeping a hidden surface from refreshing unattended.
        if (HasOrderData)
        {
            // Resuming refreshes at once with sales, instead of waiting up to 15 seconds for the
            // next tick.
            RefreshAsync(includeSales: true, background: true).Forget();
        }
    }

    protected override void Dispose(bool disposing)
    {
        // Cancel stops a running poll; the window handlers are detached so a disposed view cannot
        // be refreshed by a later Resumed.
        _pollCts?.Cancel();
        _pollCts?.Dispose();
        _pollCts = null;

        if (_window is not null)
        {
            _window.Stopped -= OnWindowStopped;
            _window.Resumed -= OnWindowResumed;
            _window = null;
        }

        base.Dispose(disposing);
    }
}
