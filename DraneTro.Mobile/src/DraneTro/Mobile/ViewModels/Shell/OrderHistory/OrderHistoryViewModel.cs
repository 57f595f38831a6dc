/*
 * Turns the shared orders-history model into a shell page. LoadDataAsync subscribes to that
 * model's PropertyChanged, initializes it and builds `Days`, a list of date groups that each hold
 * display rows for the current page. Page, group and loading changes rebuild every row, while a
 * selection change only re-reads each existing row's expanded flag. Rows read their total,
 * expansion and returns from the shared model rather than keeping copies. The filter and paging
 * commands only call the shared model, and the page updates through the change events that follow.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Core;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.ViewModels;
using DraneTro.Mobile.ViewModels.Base;
using DraneTro.Mobile.Views.Shell.OrderHistory;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DraneTro.Mobile.ViewModels.Shell.OrderHistory;

/// <summary>
/// One day group of the (already paged) history listing.
/// </summary>
public sealed class HistoryDayRow
{
    public HistoryDayRow(string dateLabel, IReadOnlyList<HistoryOrderRow> orders)
    {
        DateLabel = dateLabel;
        Orders = orders;
    }

    public string DateLabel { get; }
    public IReadOnlyList<HistoryOrderRow> Orders { get; }
}

/// <summary>
/// One order row of the history listing — display-ready, with its expand/collapse toggle.
/// </summary>
public partial class HistoryOrderRow : ObservableObject
{
    /// <summary>
    /// Shared source for this row's total, expansion state and returns flag, so the row itself
    /// holds only the order and its status label.
    /// </summary>
    private readonly OrdersHistoryViewModel _history;

    public HistoryOrderRow(OrdersHistoryViewModel history, DraneTro.Contracts.Order.OrderDto order, string statusLabel)
    {
        _history = history;
        Order = order;
        StatusLabel = statusLabel;
    }

    public DraneTro.Contracts.Order.OrderDto Order { get; }
    public string StatusLabel { get; }

    public decimal DisplayTotal => _history.OrderDisplayTotal(Order);

    /// <summary>
    /// Only one row on the page can be expanded, since every row compares against the single
    /// SelectedOrderId; this getter raises no change by itself, so RefreshExpanded must be called
    /// when the selection moves.
    /// </summary>
    public bool IsExpanded => _history.SelectedOrderId == Order.Id;

    public IReadOnlyList<DraneTro.Contracts.Order.OrderItemDto> Items => Order.Items;

    public bool HasReturns => _history.OrderHasReturns(Order);

    [RelayCommand]
    private void Toggle() => _history.ToggleOrder(Order.Id);

    /// <summary>Re-read <see cref="IsExpanded"/> after the selection changes.</summary>
    public void RefreshExpanded()
    {
        OnPropertyChanged(nameof(IsExpanded));
    }
}

/// <summary>
/// Orders history shell page. One shared <see cref="OrdersHistoryViewModel"/> holds the
/// creator filter and renders <c>PagedDateGroups</c> one page at a time.
/// </summary>
public partial class OrderHistoryViewModel(IOrderHistoryView orderHistoryView, OrdersHistoryViewModel history)
    : BaseShellViewModel(orderHistoryView), IOrderHistoryViewModel, IKeptShellViewModel
{
    private OrdersHistoryViewModel _history = history;

    public Task PrewarmAsync() => Task.CompletedTask;
    public void OnHidden() { }
    public void StartOver() { }

    public OrdersHistoryViewModel History => _history;
    private ILocalizationService Localization => DependencyResolver.GetService<ILocalizationService>();

    public ObservableCollection<HistoryDayRow> Days { get; } = new ObservableCollection<HistoryDayRow>();
    /// <summary>
    /// Flat list of every row currently shown, kept so a selection change can refresh all rows
    /// without walking the day groups.
    /// </summary>
    private readonly List<HistoryOrderRow> _orderRows = new List<HistoryOrderRow>();

    /// <summary>
    /// These computed flags raise no change events of their own; RebuildDays raises them. For
    /// example, page 1 of 3 gives CanPrev false, CanNext true and PageLabel "1 / 3".
    /// </summary>
    public bool HasDays => Days.Count > 0;
    public bool ShowPager => _history.TotalPages > 1;
    public bool CanPrev => _history.Page > 1;
    public bool CanNext => _history.Page < _history.TotalPages;
    public string PageLabel => $"{_history.Page} / {_history.TotalPages}";
    public bool CreatorIsMine => _history.CreatorFilterId == OrdersHistoryViewModel.MyId;

    public override async Task LoadDataAsync()
    {
        // Detaching before attaching keeps repeated loads from subscribing twice, which would run
        // every rebuild twice.
        _history.PropertyChanged -= OnHistoryChanged;
        _history.PropertyChanged += OnHistoryChanged;
        await _history.InitializeAsync();
        // Builds the rows once after initialization, even if initialization raised no matching
        // change event.
        RebuildDays();
    }

    private void OnHistoryChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(OrdersHistoryViewModel.SelectedOrderId):
                // A selection change keeps the existing rows and only updates their expanded
                // state.
                foreach (var row in _orderRows) row.RefreshExpanded();
                break;
            case nameof(OrdersHistoryViewModel.PagedDateGroups):
            case nameof(OrdersHistoryViewModel.Page):
            case nameof(OrdersHistoryViewModel.IsLoading):
                RebuildDays();
                break;
        }
    }

    private void RebuildDays()
    {
        // Change events can arrive off the UI thread, and `Days` is bound to the UI, so the
        // rebuild is queued on the main thread and this call returns before it runs.
        if (!MainThread.IsMainThread)
        {
            MainThread.BeginInvokeOnMainThread(RebuildDays);
            return;
        }

        // Both lists are cleared together so `_orderRows` always matches the rows shown in `Days`.
        Days.Clear();
        _orderRows.Clear();
        foreach (var group in _history.PagedDateGroups)
        {
            var rows = group.Orders.Select(o => new HistoryOrderRow(_history, o, StatusLabel(o.Status))).ToList();
            _orderRows.AddRange(rows);
            Days.Add(new HistoryDayRow(DateLabel(group.Date), rows));
        }
        OnPropertyChanged(nameof(HasDays));
        OnPropertyChanged(nameof(ShowPager));
        OnPropertyChanged(nameof(CanPrev));
        OnPropertyChanged(nameof(CanNext));
        OnPropertyChanged(nameof(PageLabel));
        OnPropertyChanged(nameof(CreatorIsMine));
    }

    /// <summary>
    /// Only Cancelled and Completed get localized text, under keys such as
    /// "ordersHistory.status.completed". Every other status shows its raw enum name.
    /// </summary>
    private string StatusLabel(DraneTro.Contracts.Order.OrderStatus status)
        => status == DraneTro.Contracts.Order.OrderStatus.Cancelled || status == DraneTro.Contracts.Order.OrderStatus.Completed
            ? Localization["ordersHistory.status." + status.ToString().ToLowerInvariant()]
            : status.ToString();

    /// <summary>
    /// Formats as weekday name, unpadded day number and full month name with no year, in the
    /// localization service's culture.
    /// </summary>
    private string DateLabel(DateTime date)
        => date.ToString("dddd, d MMMM", Localization.Culture);

    [RelayCommand]
    private Task ShowMineAsync() => _history.SelectCreatorAsync(OrdersHistoryViewModel.MyId);

    [RelayCommand]
    private Task ShowAllAsync() => _history.SelectCreatorAsync(OrdersHistoryViewModel.AllId);

    [RelayCommand]
    private async Task PrevPageAsync() { if (CanPrev) await _history.GoToPageAsync(_history.Page - 1); }

    [RelayCommand]
    private async Task NextPageAsync() { if (CanNext) await _history.GoToPageAsync(_history.Page + 1); }

    protected override void Dispose(bool disposing)
    {
        // Detaches so the shared model stops triggering rebuilds on a disposed page.
        _history.PropertyChanged -= OnHistoryChanged;
        base.Dispose(disposing);
    }
}
