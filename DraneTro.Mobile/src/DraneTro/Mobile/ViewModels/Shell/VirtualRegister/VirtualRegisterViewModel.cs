/*
 * Drives a register screen that lists active orders as check group rows, with creator, payment and
 * type filters, a confirm dialog and a payment sheet. It wraps an OrdersActiveViewModel for data
 * and filter state. LoadDataAsync subscribes to that model and to the order outbox, initializes
 * the model and builds rows. It may also reopen payment for the order named in the intent.
 * Property changes on the model become notifications for the derived properties here, and group
 * changes trigger a delayed rebuild on the main thread. That rebuild either replaces the row
 * collection or reconciles it in place.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using DraneTro.Contracts.Order;
using DraneTro.Core;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Offline;
using DraneTro.Core.ViewModels;
using DraneTro.Mobile.ViewModels.Base;
using DraneTro.Mobile.ViewModels.Payment;
using DraneTro.Mobile.Views.Shell.VirtualRegister;
using DraneTro.Lib.Extensions;

namespace DraneTro.Mobile.ViewModels.Shell.VirtualRegister;

public partial class VirtualRegisterViewModel(
    IVirtualRegisterView virtualRegisterView,
    OrdersActiveViewModel active,
    PaymentViewModel pay) : BaseShellViewModel<VirtualRegisterIntent>(virtualRegisterView), IVirtualRegisterViewModel
{
    private readonly OrdersActiveViewModel _active = active;

    /// <summary>
    /// Lazily built option lists, cached on first read. Only the creator list is reset, when
    /// StaffUsers changes; the payment and type rows read their checked state through lambdas, so
    /// their cache stays valid.
    /// </summary>
    private IReadOnlyList<CreatorOption>? _creatorOptions;
    private IReadOnlyList<FilterOptionRow>? _paymentOptions;
    private IReadOnlyList<FilterOptionRow>? _typeOptions;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsModalOpen))]
    private bool _confirmVisible;

    [ObservableProperty]
    private string _confirmMessage = string.Empty;

    [ObservableProperty]
    private string _confirmButtonText = string.Empty;

    /// <summary>
    /// The action run when the confirm dialog is accepted; both answers clear it.
    /// </summary>
    private Func<Task>? _pendingAction;
    /// <summary>
    /// Makes sure OnPaySheetChanged is attached at most once.
    /// </summary>
    private bool _observingPaySheet;
    private ObservableCollection<CheckGroupRow> _groups = new ObservableCollection<CheckGroupRow>();
    /// <summary>
    /// Order id whose payment was already reopened, so a repeated LoadDataAsync with the same
    /// intent does not open the sheet again.
    /// </summary>
    private Guid? _resumedPaymentFor;
    /// <summary>
    /// Coalesces rebuild requests that arrive within the settle delay into one rebuild.
    /// </summary>
    private bool _rebuildQueued;
    /// <summary>
    /// Becomes true the first time IsLoading turns false and never goes back. It separates "not yet
    /// loaded" from "loaded and empty".
    /// </summary>
    private bool _loadedOnce;
    /// <summary>
    /// Context the current rows were built under; a different one forces a full rebuild instead of
    /// a reconcile.
    /// </summary>
    private RowContext? _rowContext;

    #region IVirtualRegisterViewModel

    public Task PrewarmAsync()
        => Task.CompletedTask;

    public void OnHidden()
    {
    }

    public void StartOver()
    {
    }

    #endregion

    /// <summary>
    /// The screen may stay hidden only while neither the confirm dialog nor the payment sheet is
    /// open.
    /// </summary>
    public bool CanStayHidden => !IsModalOpen;

    public OrdersActiveViewModel Active => _active;

    private ILocalizationService Localization => DependencyResolver.GetService(ref field);

    private ModuleService Modules => DependencyResolver.GetService(ref field);

    private IOrderOutbox Outbox => DependencyResolver.GetService(ref field);

    /// <summary>
    /// The fixed All and My entries come first, then one entry per staff user labelled first name,
    /// space, last name.
    /// </summary>
    public IReadOnlyList<CreatorOption> CreatorOptions => _creatorOptions ??=
    [
        new CreatorOption(OrdersActiveViewModel.AllId, Localization["orders.filter.all"]),
        new CreatorOption(OrdersActiveViewModel.MyId, Localization["orders.filter.my"]),
        .. _active.StaffUsers.Select(u => new CreatorOption(u.Id, u.FirstName + " " + u.LastName)),
    ];

    public CreatorOption? SelectedCreator
    {
        // Yields null when the current filter id matches no option.
        get => CreatorOptions.FirstOrDefault(o => o.Id == _active.CreatorFilterId);
        set
        {
            // Null and the already selected creator are ignored, so a picker echoing its value
            // back does not call SelectCreator again.
            if (value is not null && value.Id != _active.CreatorFilterId)
            {
                _active.SelectCreator(value.Id);
            }
        }
    }

    /// <summary>
    /// The first row is the "all" entry (last argument true). It is checked when the filter is
    /// empty, and choosing it clears the filter; each other row toggles one method.
    /// </summary>
    public IReadOnlyList<FilterOptionRow> PaymentOptions => _paymentOptions ??=
    [
        new FilterOptionRow(
            Localization["orders.filter.payment.all"],
            () => _active.PaymentFilter.Count == 0,
            _active.ClearPaymentFilter,
            true),
        .. PaymentMethodFilter.All.Select(m => new FilterOptionRow(
            PaymentMethods.Label(Localization, m),
            () => _active.PaymentFilter.Contains(m),
            () => _active.TogglePaymentMethod(m),
            false)),
    ];

    public IReadOnlyList<FilterOptionRow> TypeOptions => _typeOptions ??=
    [
        new FilterOptionRow(
            Localization["orders.filter.type.all"],
            () => _active.TypeFilter.Count == 0,
            _active.ClearTypeFilter,
            true),
        .. OrderTypeFilter.All.Select(t => new FilterOptionRow(
            TypeLabel(t),
            () => _active.TypeFilter.Contains(t),
            () => _active.ToggleOrderType(t),
            false)),
    ];

    /// <summary>
    /// For example, with no methods selected this shows the "all" label, with one it shows that
    /// method's label, and with three it formats the count 3.
    /// </summary>
    public string PaymentFilterText
        => SelectionText(_active.PaymentFilter, "orders.filter.payment.all", m => PaymentMethods.Label(Localization, m));

    public string TypeFilterText
        => SelectionText(_active.TypeFilter, "orders.filter.type.all", TypeLabel);

    /// <summary>
    /// The lowercased enum name is appended to "orderType." to form the localization key.
    /// </summary>
    private string TypeLabel(OrderType type)
        => Localization["orderType." + type.ToString().ToLowerInvariant()];

    private string SelectionText<T>(IReadOnlyCollection<T> selected, string allKey, Func<T, string> label)
        => selected.Count switch
        {
            0 => Localization[allKey],
            1 => label(selected.First()),
            _ => Localization.Format("orders.filter.selectedCount", selected.Count),
        };

    /// <summary>
    /// Replaces any pending action, so only the most recent request runs on confirm.
    /// </summary>
    public void RequestConfirm(string messageKey, string confirmKey, Func<Task> action)
    {
        ConfirmMessage = Localization[messageKey];
        ConfirmButtonText = Localization[confirmKey];
        _pendingAction = action;
        ConfirmVisible = true;
    }

    [RelayCommand]
    private async Task ConfirmYes()
    {
        // The action is taken and cleared before it is awaited, so the dialog closes first and a
        // second tap during the await finds nothing to run.
        var action = _pendingAction;
        _pendingAction = null;
        ConfirmVisible = false;

        if (action != null)
        {
            await action();
        }
    }

    [RelayCommand]
    private void ConfirmNo()
    {
        _pendingAction = null;
        ConfirmVisible = false;
    }

    /// <summary>
    /// Built in the initializer from the primary constructor's parameters.
    /// </summary>
    public PaymentSheetViewModel PaySheet { get; } = new PaymentSheetViewModel(active, pay);

    public Task OpenPaymentSheet(Guid checkId)
    {
        EnsurePaySheetObserved();
        // Opening is fire-and-forget, so the returned task completes at once rather than when the
        // sheet closes.
        PaySheet.OpenAsync(checkId, new PaymentSheetOptions(null, () => _active.AllReceiptsReturnedAsync(), null, null)).Forget();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Subscribes on first open only; Dispose removes the handler either way.
    /// </summary>
    private void EnsurePaySheetObserved()
    {
        if (_observingPaySheet)
        {
            return;
        }

        _observingPaySheet = true;
        PaySheet.PropertyChanged += OnPaySheetChanged;
    }

    /// <summary>
    /// IsModalOpen is computed, so changes in PaySheet.IsAnyOpen have to be raised for it here.
    /// </summary>
    private void OnPaySheetChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(PaymentSheetViewModel.IsAnyOpen))
        {
            OnPropertyChanged(nameof(IsModalOpen));
        }
    }

    public override bool IsModalOpen => ConfirmVisible || PaySheet.IsAnyOpen;

    public ObservableCollection<CheckGroupRow> Groups
    {
        get => _groups;
        private set
        {
            _groups = value;
            OnPropertyChanged(nameof(Groups));
        }
    }

    /// <summary>
    /// True while there are no rows and either no load has finished or the model has filtered
    /// orders not yet turned into rows. It never overlaps HasNoChecks, which requires a finished
    /// load with zero filtered orders.
    /// </summary>
    public bool IsInitialLoading
        => Groups.Count == 0 && (!_loadedOnce || _active.FilteredOrders.Count > 0);

    public bool HasNoChecks
        => Groups.Count == 0 && _loadedOnce && _active.FilteredOrders.Count == 0 && !HasLoadError;

    public string? LoadError
    {
        get
        {
            if (!string.IsNullOrEmpty(_active.Error))
            {
                // When offline, a network message is shown instead of the generic load error.
                return Localization[Reachability.IsOffline ? "toast.networkError" : "mobile.register.loadError"];
            }

            return null;
        }
    }

    public bool HasLoadError => !string.IsNullOrEmpty(_active.Error);

    private IServerReachability Reachability => DependencyResolver.GetService(ref field);

    public override async Task LoadDataAsync()
    {
        // Removing before adding keeps repeated LoadDataAsync calls from stacking duplicate
        // handlers.
        _active.PropertyChanged -= OnActiveChanged;
        _active.PropertyChanged += OnActiveChanged;
        Outbox.Changed -= OnOutboxChanged;
        Outbox.Changed += OnOutboxChanged;

        await _active.InitializeAsync();
        // Builds rows here as well, so they appear even if initialization raises no Groups change.
        RebuildGroups();

        if (Intent?.PayOrderId is { } pay && pay != _resumedPaymentFor)
        {
            _resumedPaymentFor = pay;
            await OpenPaymentSheet(pay);
        }
    }

    private void OnOutboxChanged()
    {
        // The outbox can raise Changed after disposal, so a disposed instance does nothing.
        if (IsDisposed)
        {
            return;
        }

        _active.RefreshQueuedAsync().Forget();
    }

    private void OnActiveChanged(object? sender, PropertyChangedEventArgs e)
    {
        // This is a separate check rather than a case in the switch below, so a Groups change
        // still rebuilds rows.
        if (e.PropertyName == nameof(OrdersActiveViewModel.Groups))
        {
            RebuildGroups();
        }

        switch (e.PropertyName)
        {
            case nameof(OrdersActiveViewModel.StaffUsers):
                _creatorOptions = null;
                OnPropertyChanged(nameof(CreatorOptions));
                OnPropertyChanged(nameof(SelectedCreator));
                break;
            case nameof(OrdersActiveViewModel.CreatorFilterId):
                OnPropertyChanged(nameof(SelectedCreator));
                break;
            case nameof(OrdersActiveViewModel.PaymentFilter):
                OnPropertyChanged(nameof(PaymentFilterText));
                break;
            case nameof(OrdersActiveViewModel.TypeFilter):
                OnPropertyChanged(nameof(TypeFilterText));
                break;
            case nameof(OrdersActiveViewModel.Error):
                OnPropertyChanged(nameof(LoadError));
                OnPropertyChanged(nameof(HasLoadError));
                OnPropertyChanged(nameof(HasNoChecks));
                break;
        }

        if (e.PropertyName == nameof(OrdersActiveViewModel.SelectedGroupKey))
        {
            // Selection refresh touches the rows, so it is marshalled to the main thread because
            // the change may be raised elsewhere.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                foreach (var row in Groups)
                {
                    row.RefreshSelection();
                }
            });
        }

        if (e.PropertyName == nameof(OrdersActiveViewModel.IsLoading))
        {
            // Only the transition to not loading marks the first load as done; the notifications
            // below fire for both transitions.
            if (!_active.IsLoading)
            {
                _loadedOnce = true;
            }

            OnPropertyChanged(nameof(HasNoChecks));
            OnPropertyChanged(nameof(IsInitialLoading));
        }
    }

    private static readonly TimeSpan RebuildSettle = TimeSpan.FromMilliseconds(60);

    private void RebuildGroups()
    {
        // Hopping to the main thread first means _rebuildQueued and Groups are only touched there.
        if (!MainThread.IsMainThread)
        {
            MainThread.BeginInvokeOnMainThread(RebuildGroups);
            return;
        }

        // A rebuild is already scheduled, and it will read the latest _active.Groups when it runs,
        // so this request is absorbed.
        if (_rebuildQueued)
        {
            return;
        }

        _rebuildQueued = true;

        Application.Current!.Dispatcher.DispatchDelayed(RebuildSettle, () =>
        {
            // The flag is cleared before the work, so a change raised during the rebuild schedules
            // a fresh one.
            _rebuildQueued = false;

            if (IsDisposed)
            {
                return;
            }

            // While the first load is still running and no rows exist, nothing is built yet.
            if (_active.IsLoading && Groups.Count == 0)
            {
                return;
            }

            var ctx = RowContext.Current(_active, Modules);

            // Full replacement happens when there are no rows or the context differs by record
            // equality. Cards and Vouchers are compared with their Equals, TaxEnabled by value.
            if (Groups.Count == 0 || ctx != _rowContext)
            {
                _rowContext = ctx;
                Groups = new ObservableCollection<CheckGroupRow>(_active.Groups.Select(g => new CheckGroupRow(_active, this, g)));
            }
            else
            {
                Reconcile(_active.Groups);
            }

            OnPropertyChanged(nameof(HasNoChecks));
            OnPropertyChanged(nameof(IsInitialLoading));
        });
    }

    /// <summary>
    /// Updates Groups in place toward the order of fresh, reusing a row when Shows reports it still
    /// matches. For example, Groups [A,B,C] with fresh [C,A2,D], where A2 is A changed, gives next
    /// [C,newA,D]. The removal pass turns Groups into [newA,C]: B is removed and A is replaced
    /// where it stands. The ordering pass then moves C to 0 and inserts D at 2, giving [C,newA,D].
    /// </summary>
    private void Reconcile(IReadOnlyList<ActiveOrderGroup> fresh)
    {
        // ToDictionary throws if two current rows share a key, so row keys must be unique.
        var byKey = Groups.ToDictionary(r => r.Key);
        var next = new List<CheckGroupRow>(fresh.Count);

        var swapped = new Dictionary<string, CheckGroupRow>();

        foreach (var g in fresh)
        {
            if (byKey.TryGetValue(g.Key, out var row))
            {
                if (row.Shows(g))
                {
                    next.Add(row);
                    continue;
                }

                var replacement = new CheckGroupRow(_active, this, g);
                next.Add(replacement);
                // A replacement is recorded by key so the removal pass can swap it into the old
                // row's slot instead of removing and inserting.
                swapped[g.Key] = replacement;
            }
            else
            {
                next.Add(new CheckGroupRow(_active, this, g));
            }
        }

        // Membership uses reference identity, because a replaced row must count as gone even
        // though its key matches.
        var stay = next.ToHashSet(ReferenceEqualityComparer.Instance);

        // Iterates backwards so RemoveAt does not shift indexes still to be visited.
        for (var i = Groups.Count - 1; i >= 0; i--)
        {
            if (!stay.Contains(Groups[i]))
            {
                if (swapped.TryGetValue(Groups[i].Key, out var replacement))
                {
                    Groups[i] = replacement;
                }
                else
                {
                    Groups.RemoveAt(i);
                }
            }
        }

        for (var i = 0; i < next.Count; i++)
        {
            var row = next[i];
            if (i < Groups.Count && ReferenceEquals(Groups[i], row))
            {
                continue;
            }

            var from = -1;
            // Only positions after i are searched, since positions before i already match next.
            for (var j = i + 1; j < Groups.Count; j++)
            {
                if (ReferenceEquals(Groups[j], row))
                {
                    from = j;
                    break;
                }
            }

            if (from >= 0)
            {
                Groups.Move(from, i);
            }
            else
            {
                Groups.Insert(i, row);
            }
        }
    }

    /// <summary>
    /// Each handler is removed even if it was never attached, which is harmless for events; then
    /// the payment sheet is detached before base disposal.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        _active.PropertyChanged -= OnActiveChanged;
        Outbox.Changed -= OnOutboxChanged;
        PaySheet.PropertyChanged -= OnPaySheetChanged;
        PaySheet.Detach();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Snapshot of the inputs whose change forces Groups to be rebuilt from scratch instead of
    /// reconciled.
    /// </summary>
    private sealed record RowContext(
        object? Cards,
        object? Vouchers,
        bool TaxEnabled)
    {
        public static RowContext Current(OrdersActiveViewModel active, ModuleService modules)
            => new(active.AllCards, active.AllVouchers, modules.IsTaxEnabled);
    }
}
