using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Contracts.Order;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.ViewModels;

namespace DraneTro.Mobile.ViewModels.Shell.VirtualRegister;

// Одна строка списка активных заказов — группа чеков (стол, пейджер или
// заказ без этикетки): этикетка, время, статус, сумма по всей группе.
// Выбор строки раскрывает её чеки. Общая для строки стола и пейджера: обеим
// нужны одни и те же признаки статусов и агрегаты.
public sealed partial class CheckGroupRow(
    OrdersActiveViewModel active, VirtualRegisterViewModel parent,
    ActiveOrderGroup group) : ObservableObject
{
    private static ILocalizationService Localization =>
        Core.DependencyResolver.GetService<ILocalizationService>();

    private readonly OrdersActiveViewModel _active = active;
    private readonly ActiveOrderGroup _group = group;

    // Ленивый кеш Total: считается один раз на жизнь объекта строки.
    private decimal? _total;

    // Показывает ли строка ту же группу с тем же содержимым чеков.
    public bool Shows(ActiveOrderGroup group)
    {
        // Any change to key, label, label kind or check count means the row must be rebuilt rather
        // than kept.
        if (group.Key != _group.Key || group.Label != _group.Label
            || group.LabelKind != _group.LabelKind || group.Checks.Count != _group.Checks.Count)
            return false;

        // Checks are compared pairwise by position, so the same checks in a different order count
        // as a different group.
        for (var i = 0; i < group.Checks.Count; i++)
        {
            if (!ActiveOrderList.SameContent(group.Checks[i], _group.Checks[i])) return false;
        }
        return true;
    }

    // Ключ группы (ActiveOrderGroup.Key).
    public string Key => _group.Key;

    /// <summary>
    /// Built once in the constructor from the group passed in; the row never picks up later changes
    /// to the group.
    /// </summary>
    public IReadOnlyList<OpenCheckRow> Checks { get; } = group.Checks
        .Select(c => new OpenCheckRow(active, parent, c))
        .ToList();

    // Вид этикетки группы: стол, пейджер или без этикетки.
    public bool IsTable => _group.LabelKind == OrderGroupLabelKind.Table;
    public bool IsPager => _group.LabelKind == OrderGroupLabelKind.Pager;
    public bool HasIdentity => _group.LabelKind != OrderGroupLabelKind.None;

    public string Label => _group.Label;

    // Группа из одного заказа показывается одной строкой вместе с его чеком.
    public bool IsSingle => Checks.Count == 1;
    public bool IsMulti => Checks.Count > 1;
    /// <summary>
    /// Single throws on an empty group, so it may be read only when IsSingle is true.
    /// </summary>
    public OpenCheckRow Single => Checks[0];

    // Номер заказа — только у одиночной группы.
    public string OrderNumber => IsSingle ? Single.Number : string.Empty;

    // Одиночный заказ — время и имя чека (или статус очереди).
    // Многозаказная группа — счётчик чеков.
    public string Description => IsSingle
        ? Single.IsQueued
            ? $"{Single.Time} · {Single.QueuedStatus}"
            : Single.Time + " (" + (Single.Check.CheckName ?? Localization["ordersActive.check"]) + ")"
        : $"{Checks.Count} {Localization["ordersActive.checks"]}";

    /// <summary>
    /// Status flags are computed once at construction and raise no change notifications, so a
    /// status change needs a new row.
    /// </summary>
    public bool HasPostponed { get; } = group.Checks.SelectMany(c => c.Items)
        .Any(i => i.Status == OrderItemStatus.Postponed);

    public bool HasRejected { get; } = group.Checks.SelectMany(c => c.Items)
        .Any(i => i.Status == OrderItemStatus.Rejected);

    public bool HasReady { get; } = group.Checks.SelectMany(c => c.Items)
        .Any(i => i.Status == OrderItemStatus.Ready);

    public bool HasDelivering { get; } = group.Checks.SelectMany(c => c.Items)
        .Any(i => i.Status == OrderItemStatus.Delivering);

    // Есть блюда, готовые к подаче: «Готов» или «Выносится».
    public bool HasReadyToServe => HasReady || HasDelivering;

    /// <summary>
    /// A group with no items at all is not counted as completed: All would be true on an empty
    /// sequence, so Any is checked first.
    /// </summary>
    public bool IsAllCompleted { get; } = group.Checks.SelectMany(c => c.Items).Any()
        && group.Checks.SelectMany(c => c.Items)
            .All(i => i.Status == OrderItemStatus.Completed);

    // Хотя бы один заказ группы пришёл из QR-меню.
    public bool IsQr { get; } = group.Checks.Any(OrderOrigin.IsQrMenu);

    // Хотя бы один заказ группы стоит в очереди.
    public bool HasQueued { get; } = group.Checks.Any(c => active.IsQueued(c.Id));

    /// <summary>
    /// The same rule holds here: true if any check of the group is being paid, set once.
    /// </summary>
    public bool IsPaying { get; } = group.Checks.Any(c =>
        c.PaymentStatus == DraneTro.Contracts.Order.PaymentStatus.Paying);

    // Сумма по всей группе, считается один раз.
    public decimal Total => _total ??= group.Checks.Sum(active.DisplayTotal);

    /// <summary>
    /// Without a selected group, SelectedGroupKey is null and no row is selected or dimmed.
    /// </summary>
    public bool IsSelected => _active.SelectedGroupKey == Key;

    // Выбрана другая группа — эту строку приглушить.
    public bool IsDimmed => _active.SelectedGroupKey != null && !IsSelected;

    // Итог виден, пока строка не выбрана.
    public bool ShowTotal => !IsSelected;

    // Выбранная одиночная группа показывает свой чек.
    public bool ShowSingleBody => IsSingle && IsSelected;

    // Выбранная многозаказная группа показывает список своих чеков.
    public bool ShowMultiBody => IsMulti && IsSelected;

    /// <summary>
    /// The generated ToggleCommand passes the key to the parent list model, which decides on
    /// selection and expansion.
    /// </summary>
    [RelayCommand]
    private void Toggle() => _active.SelectAndToggleGroup(Key);

    // Пересчитать только производные от IsSelected признаки.
    public void RefreshSelection()
    {
        // Every property that depends on IsSelected must be listed here, or the view keeps a stale
        // value after the selection changes.
        OnPropertyChanged(nameof(IsSelected));
        OnPropertyChanged(nameof(IsDimmed));
        OnPropertyChanged(nameof(ShowTotal));
        // ShowSingleOpenActions is included because it also depends on IsSelected.
        OnPropertyChanged(nameof(ShowSingleOpenActions));
        OnPropertyChanged(nameof(ShowSingleBody));
        OnPropertyChanged(nameof(ShowMultiBody));
    }

    /// <summary>
    /// The other single-order action flags do not depend on selection and are not refreshed in
    /// RefreshSelection.
    /// </summary>
    public bool IsRefundOrder => IsSingle && Single.IsRefundOrder;
    public bool ShowSinglePay => IsSingle && Single.CanPay;
    public bool ShowSingleNextCourse => IsSingle && Single.CanStartNextCourse;
    public bool ShowSingleComplete => IsSingle && Single.CanComplete;
    /// <summary>
    /// A paid refund order does not show the paid mark.
    /// </summary>
    public bool ShowSinglePaid => IsSingle && Single.IsPaid && !IsRefundOrder;
    public bool ShowSingleRefund => IsSingle && Single.CanRefund;
    public bool ShowSingleCloseRefund => IsSingle && Single.CanCloseRefund;
    public bool ShowSingleOpenActions => IsSingle && IsSelected && Single.CanCancel;
}
