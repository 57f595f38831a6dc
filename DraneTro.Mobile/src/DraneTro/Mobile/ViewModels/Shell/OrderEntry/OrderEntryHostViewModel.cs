/*
 * Hosts the order-entry screen in the shell and gives each visit a fresh set of check view models:
 * order, active-orders payments and payment sheet. `OnHidden` releases the current set and raises
 * `_needsNewCheck`. The next `LoadDataAsync` or `StartOver` then resolves new instances from the
 * service provider, carries the catalog across and rewires events. Modal and dropdown flags from
 * the order and payment sheet are folded into `IsModalOpen` and `IsDropdownOpen`. The class
 * registers itself as the payment presenter and persists the menu view mode in storage.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Core;
using DraneTro.Core.Services;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.ViewModels;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Services;
using DraneTro.Mobile.ViewModels.Base;
using DraneTro.Mobile.Views.Shell.OrderEntry;
using DraneTro.Mobile.ViewModels.Payment;
using DraneTro.Mobile.Services.Payment;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DraneTro.Contracts.Order;

namespace DraneTro.Mobile.ViewModels.Shell.OrderEntry;

/// <summary>
/// The view is the shell's order entry view; the order, payment and payment-sheet models are
/// the first check's, and the provider hands out fresh ones for every later check.
/// </summary>
public sealed class OrderEntryHostViewModel(IOrderEntryView view, IServiceProvider serviceProvider,
    OrderEntryViewModel order, OrdersActiveViewModel payments, PaymentViewModel payment)
    : BaseShellViewModel(view), IOrderEntryViewModel, IShellLeaveGuard
{
    /// <summary>
    /// Kept so `RenewCheck` can resolve new instances after construction.
    /// </summary>
    private IServiceProvider sp = serviceProvider;

    /// <summary>
    /// Must name every order property `IsModalOpen` reads. A property left out here would change
    /// without `IsModalOpen` raising a notification.
    /// </summary>
    private static readonly HashSet<string> ModalFlags = new()
    {
        nameof(OrderEntryViewModel.CustomizerVisible),
        nameof(OrderEntryViewModel.IsOrderTypeSheetOpen),
        nameof(OrderEntryViewModel.IsTableSheetOpen),
        nameof(OrderEntryViewModel.CheckModPickerOpen),
        nameof(OrderEntryViewModel.DiscountPickerOpen),
        nameof(OrderEntryViewModel.ClientPickerOpen),
        nameof(OrderEntryViewModel.MoreMenuOpen),
        nameof(OrderEntryViewModel.ManualPriceOpen),
        nameof(OrderEntryViewModel.TabRenameOpen),
        nameof(OrderEntryViewModel.IsRemoveLineConfirmOpen),
        nameof(OrderEntryViewModel.IsNoteDialogOpen),
        nameof(OrderEntryViewModel.ManageModsOpen),
        nameof(OrderEntryViewModel.CourierTenderPickerOpen),
    };

    [AllowNull, MaybeNull] private ILocalizationService Localization => GetService<ILocalizationService>();
    [AllowNull, MaybeNull] private IStorageService Storage        => GetService<IStorageService>();
    [AllowNull, MaybeNull] private IOrderPaymentPresenter Presenter => GetService<IOrderPaymentPresenter>();
    [AllowNull, MaybeNull] private ModuleService Modules          => GetService<ModuleService>();

    private OrderEntryViewModel _order = order;
    private OrdersActiveViewModel _payments = payments;
    private PaymentSheetViewModel _paySheet = new PaymentSheetViewModel(payments, payment);
    /// <summary>
    /// Kept so `Dispose` can tell whether the presenter still points at this instance.
    /// </summary>
    private Func<Guid, Task<bool>> _present;
    /// <summary>
    /// Reset on each renewal so the next payment initializes the new payments model.
    /// </summary>
    private bool _paymentsReady;
    private bool _checkLoaded;
    private bool _needsNewCheck;

    public OrderEntryViewModel Order => _order;

    public PaymentSheetViewModel PaySheet => _paySheet;

    public override string HeaderTitle => Localization["nav.orders.new"];

    /// <summary>
    /// False while a check is released, since the released order no longer drives the screen.
    /// </summary>
    public override bool IsModalOpen => !_needsNewCheck && (_order.CustomizerVisible
        || _order.IsOrderTypeSheetOpen || _order.IsTableSheetOpen
        || _order.CheckModPickerOpen || _order.DiscountPickerOpen || _order.ClientPickerOpen
        || _order.MoreMenuOpen || _order.ManualPriceOpen || _order.TabRenameOpen
        || _order.IsRemoveLineConfirmOpen || _order.IsNoteDialogOpen || _order.ManageModsOpen
        || _order.CourierTenderPickerOpen || _paySheet.IsAnyOpen);

    public override bool IsDropdownOpen => !_needsNewCheck && _order.IsSelectDropdownOpen;

    public override void CloseDropdowns()
    {
        if (_order.CloseSelectDropdownsCommand.CanExecute(null))
            _order.CloseSelectDropdownsCommand.Execute(null);
    }

    public bool HasUnsavedWork => _order.HasUnsavedChecks;

    public Task DiscardUnsavedWorkAsync() => _order.DiscardChecksAsync();

    public override void OnCreated()
    {
        base.OnCreated();

        // An absent or unrecognised stored value leaves the order's default mode in place.
        if (Enum.TryParse<MenuViewMode>(Storage.GetString("orders.menu.viewMode"), out var mode))
            _order.MenuViewMode = mode;

        _order.DeferToNextFrame = a => Application.Current?.Dispatcher
            .DispatchDelayed(TimeSpan.FromMilliseconds(20), a);

        Hook();

        // Unsubscribing first keeps a repeated `OnCreated` from adding a second handler.
        Modules.StateChanged -= OnModulesChanged;
        Modules.StateChanged += OnModulesChanged;

        _present = PresentPaymentAsync;
        Presenter.Present = _present;
    }

    /// <summary>
    /// Must pair with `Release`; every model swap relies on hooking the new set and releasing the
    /// old one exactly once.
    /// </summary>
    private void Hook()
    {
        _order.PropertyChanged += OnOrderPropertyChanged;
        _paySheet.PropertyChanged += OnPaySheetPropertyChanged;
        _payments.SubmitCreatedOrder = _order.SubmitForPaymentAsync;
    }

    private void Release()
    {
        _order.Detach();
        _order.PropertyChanged -= OnOrderPropertyChanged;
        _paySheet.PropertyChanged -= OnPaySheetPropertyChanged;
        _paySheet.Detach();
        _payments.SubmitCreatedOrder = null;
    }

    private void RenewCheck()
    {
        var outgoing = _order;
        // `OnHidden` has already released the outgoing set, so releasing it again is skipped.
        if (!_needsNewCheck) Release();
        var next = sp.GetRequiredService<OrderEntryViewModel>();
        // The outgoing order is passed to the new order even when it has already been released.
        next.AdoptCatalogFrom(outgoing);
        _order = next;
        _payments = sp.GetRequiredService<OrdersActiveViewModel>();
        _paySheet = new PaymentSheetViewModel(_payments, sp.GetRequiredService<PaymentViewModel>());
        _paymentsReady = false;
        Hook();
        // Raised so bindings move from the old instances to the new ones.
        OnPropertyChanged(nameof(Order));
        OnPropertyChanged(nameof(PaySheet));
        OnPropertyChanged(nameof(IsModalOpen));
    }

    public Task PrewarmAsync() => _order.PreloadCatalogAsync();

    public bool RewarmsAfterThemeChange => true;

    public void OnHidden()
    {
        // Repeated hides do nothing until a renewal clears the flag.
        if (IsDisposed || _needsNewCheck) return;
        Release();
        _needsNewCheck = true;
        OnPropertyChanged(nameof(IsModalOpen));
    }

    /// <summary>
    /// Hides first so the current check is released, then renews at once and clears the flag
    /// instead of waiting for the next load.
    /// </summary>
    public void StartOver()
    {
        // If the check is already hidden, `OnHidden` returns early and `RenewCheck` skips the
        // release, so nothing is released twice.
        OnHidden();
        RenewCheck();
        _needsNewCheck = false;
        _checkLoaded = true;
        // The order is captured so a later renewal cannot redirect this initialization to another
        // instance.
        var order = _order;
        TasksExtensions.BeginSafeInvokeOnMainThread(() => order.InitializeAsync());
    }

    /// <summary>
    /// The first call initializes the injected check, and later calls do nothing. After a hide, the
    /// next call renews the check and initializes the new one.
    /// </summary>
    public override Task LoadDataAsync()
    {
        if (IsDisposed) return Task.CompletedTask;
        if (_needsNewCheck)
        {
            RenewCheck();
            _needsNewCheck = false;
        }
        else if (_checkLoaded)
            return Task.CompletedTask;
        _checkLoaded = true;
        return _order.InitializeAsync();
    }

    private async Task<bool> PresentPaymentAsync(Guid orderId)
    {
        Func<Task<string>> precheck = null;
        // If a renewal swaps `_payments` during initialization, the comparison fails and the loop
        // initializes the new instance as well.
        while (!_paymentsReady)
        {
            var payments = _payments;
            await payments.InitializeForPaymentAsync();
            _paymentsReady = payments == _payments;
        }

        var order = _order;
        // A pre-check step is offered only when the order can print one; it reports the order's
        // submit error after printing.
        if (order.CanPrintPreCheck)
            precheck = async () =>
            {
                await order.PrintPreCheckCommand.ExecuteAsync(null);
                return order.SubmitError;
            };

        return await _paySheet.OpenAsync(orderId, new PaymentSheetOptions(
            precheck,
            null,
            order.AdoptPaymentDiscount,
            order.SelectedClient?.TaxId));
    }

    private void OnOrderPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(OrderEntryViewModel.MenuViewMode))
            Storage.SetString("orders.menu.viewMode", _order.MenuViewMode.ToString());
        // An empty property name means every property changed, so both aggregates are re-raised.
        if (string.IsNullOrEmpty(e.PropertyName) || ModalFlags.Contains(e.PropertyName))
            OnPropertyChanged(nameof(IsModalOpen));
        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == nameof(OrderEntryViewModel.IsSelectDropdownOpen))
            OnPropertyChanged(nameof(IsDropdownOpen));
    }

    private void OnPaySheetPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(PaymentSheetViewModel.IsAnyOpen))
            OnPropertyChanged(nameof(IsModalOpen));
    }

    private void OnModulesChanged()
    {
        // Runs on the dispatcher and rechecks disposal there; a released order is not reconciled.
        Application.Current?.Dispatcher.Dispatch(() =>
        {
            if (IsDisposed) return;
            if (!_needsNewCheck) _order.ReconcileOrderType();
        });
    }

    protected override void Dispose(bool disposing)
    {
        // Skipped when `OnHidden` has already released the set.
        if (disposing && !_needsNewCheck)
            Release();

        if (disposing)
            Modules.StateChanged -= OnModulesChanged;

        // Cleared only if no later host has replaced the delegate.
        if (Presenter.Present == _present)
            Presenter.Present = null;

        base.Dispose(disposing);
    }
}
