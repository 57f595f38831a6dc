using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Printer;
using DraneTro.Core;
using DraneTro.Core.Formatting;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Printing;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.ViewModels;
using DraneTro.Lib.Services;

namespace DraneTro.Mobile.ViewModels.Payment;

public sealed partial class PaymentSheetViewModel : ObservableObject
{
    private const string NipCountry = "PL";

    public const string ClearKey = "X";

    // Numpad key routed through the normal input path — the one exception is that it
    // is disabled in NIP mode, because NIP is exactly 10 digits.
    private const string DoubleZeroKey = "00";

    // Payment amounts are money, never longer than max + ",00".
    private const int MaxDigits = 8;

    private const string ScrollTextIcon = "scroll_text_icon.png";
    private const string PercentIcon = "percent_icon.png";

    private readonly OrdersActiveViewModel _active;
    private readonly PaymentViewModel _pay;

    public PaymentViewModel Pay => _pay;

    private ModuleService Modules => DependencyResolver.GetService<ModuleService>();
    private ILocalizationService Localization => DependencyResolver.GetService<ILocalizationService>();

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsAnyOpen))]
    private bool _isOpen;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsAnyOpen))]
    private bool _discountOpen;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsAnyOpen))]
    private bool _splitsOpen;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsAnyOpen))]
    private bool _changeOpen;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsAnyOpen))]
    private bool _overpayOpen;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsAnyOpen))]
    private bool _payingWarningOpen;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsAnyOpen))]
    private bool _nipEraseOpen;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsAnyOpen))]
    private bool _precheckOpen;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsAnyOpen))]
    private bool _payConfirmOpen;

    /// <summary>
    /// True while any dialog over this sheet is up — payment is modal, no other
    /// paragon action may run underneath it.
    /// </summary>
    public bool IsAnyOpen =>
        IsOpen || DiscountOpen || SplitsOpen || ChangeOpen || OverpayOpen ||
        PayingWarningOpen || NipEraseOpen || PrecheckOpen || PayConfirmOpen;

    [ObservableProperty]
    private bool _isBusy;

    [ObservableProperty]
    private string? _error;

    [ObservableProperty]
    private string? _nipEraseMessage = string.Empty;

    [ObservableProperty]
    private bool _splitsBusy;

    [ObservableProperty]
    private string? _splitsError;

    [ObservableProperty]
    private bool _fiscalUncertain;

    [ObservableProperty]
    private decimal _change;

    [ObservableProperty]
    private decimal _pendingOverpay;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(OverpayIsCash), nameof(OverpayModifierVisible))]
    private PaymentMethod _pendingOverpayMethod;

    // Methods show in the order the BOS settings name them.
    private IReadOnlyList<PaymentMethod> _methods = [];
    private readonly Dictionary<PaymentMethod, PaymentMethodOption> _methodTiles = [];

    /// <summary>Cash and Wash — the methods that always get a tile beside the keypad.</summary>
    private static readonly PaymentMethod[] SideMethods = [PaymentMethod.Cash, PaymentMethod.CreditCard];

    /// <summary>The left-side column: Cash, Wash and Precheck.</summary>
    public ObservableCollection<PaymentMethodOption> SideTiles { get; } = [];

    /// <summary>Grid tiles packed three to a row.</summary>
    public ObservableCollection<PaymentTileRow> TileRows { get; } = [];

    private readonly List<PaymentMethodOption> _gridTiles = [];

    // The NIP entry tile, present only where NIP is supported.
    private PaymentMethodOption? _nipTile;

    /// <summary>
    /// Whether Discount was last laid into the payment grid. <see cref="Refresh"/> rebuilds
    /// the rows only when this no longer matches <see cref="DiscountInGrid"/>.
    /// </summary>
    private bool _discountInGrid;

    private PaymentSheetOptions _options = new();

    private string _digits = string.Empty;

    private DiscountCardDto? _committedCard;
    private IReadOnlyList<VoucherDto> _committedCoupons = [];

    public PaymentSheetViewModel(OrdersActiveViewModel active, PaymentViewModel pay)
    {
        _active = active;
        _pay = pay;
        var localization = DependencyResolver.GetService<ILocalizationService>();
        PrecheckTile = new PaymentMethodOption(localization["orders.pay.prebill"], ScrollTextIcon, PrecheckAsync);
        DiscountTile = new PaymentMethodOption(localization["orders.pay.discount"], PercentIcon, OpenDiscountAsync);
    }

    public PaymentMethodOption PrecheckTile { get; }

    public PaymentMethodOption DiscountTile { get; }

    public bool SplitMode => Modules.IsOrderSplitReceiptEnabled;

    public decimal PaidSoFar => Splits.Sum(s => s.Amount);

    public decimal Remaining => Math.Max(0m, _pay.NetTotal - PaidSoFar);

    // What the first tap starts from — the whole paragon, or what is left of it.
    private decimal Threshold => SplitMode ? Remaining : _pay.NetTotal;

    public decimal EffectiveAmount => _firstInput ? ParseDigits(_digits) : Threshold;

    private bool _firstInput;

    public ObservableCollection<SplitEntryRow> Splits { get; } = [];

    private bool _wasPayingOnOpen;

    /// <summary>
    /// True once a split payment is recorded through this sheet.
    /// </summary>
    private bool _hadSplitPayments;

    /// <summary>
    /// True once the paragon has gone through payment — either method, and for a
    /// split too once the full amount is covered.
    /// </summary>
    private bool _paid;

    /// <summary>
    /// The method whose charge is still in flight.
    /// </summary>
    private PaymentMethod? _payingWith;

    private TaskCompletionSource<bool>? _completion;

    public bool NipMode => _pay.NipMode;

    public bool ShowAmount => !NipMode;

    public string NipDisplay => _pay.NipDisplayString;

    public bool ShowRemainingLabel => SplitMode && !NipMode;

    public bool ShowRemainingValue => _firstInput;

    public bool SplitStarted => SplitMode && PaidSoFar > 0m;

    public bool ShowDiscount => _pay.CanDiscount;

    public bool ShowSavedNip => _pay.NipInput.Length == 10 && !NipMode;

    private string? NipForParagon => _pay.NipFor(_pay.Total, Modules.NipMaxAmount);

    public bool SavedNipIsError => _pay.NipErrorKey is not null;

    public bool OverpayIsCash => PendingOverpayMethod == PaymentMethod.Cash;

    public bool OverpayModifierVisible => !OverpayIsCash && !string.IsNullOrEmpty(Modules.OverpayModifierName);

    public string? OverpayModifierName => Modules.OverpayModifierName;

    private bool HasCheckLines => _active.PayingOrderItems.Count > 0;

    // A paragon with lines but nothing left to charge.
    private bool IsZeroDue => PaidSoFar == 0m && HasCheckLines && Threshold == 0m;

    /// <summary>
    /// Prefers Cash, then the first method that is neither Voucher nor on-delivery, then the first
    /// method of all; with no methods it falls back to the enum default.
    /// </summary>
    private PaymentMethod ZeroDueMethod =>
        _methods.Contains(PaymentMethod.Cash)
            ? PaymentMethod.Cash
            : _methods.FirstOrDefault(m => m != PaymentMethod.Voucher && !PaymentViewModel.OnDeliveryMethods.Contains(m),
                _methods.FirstOrDefault());

    private bool OverpayConfigured => Modules.IsOrderOverpayEnabled && Modules.OverpayModifierId.HasValue;

    /// <summary>
    /// Disabled when busy, when there is nothing to charge on a paragon that still has something
    /// due, or when a typed amount falls short of the full total outside split mode.
    /// </summary>
    private bool PaymentDisabled =>
        IsBusy
        || (EffectiveAmount == 0m && !IsZeroDue)
        || (!SplitMode && _firstInput && EffectiveAmount < _pay.NetTotal);

    /// <summary>
    /// Non-cash methods are also blocked when the typed amount exceeds what is owed and there is no
    /// overpay modifier to absorb it.
    /// </summary>
    private bool CardPaymentDisabled =>
        PaymentDisabled || (_firstInput && EffectiveAmount > Threshold && !OverpayConfigured);

    /// <summary>
    /// Once a split has started, only Cash, Wash and Card remain usable.
    /// </summary>
    private bool IsDisabledForSplit(PaymentMethod m) =>
        SplitStarted && m is not (PaymentMethod.Cash or PaymentMethod.CreditCard);

    private bool SupportsNip =>
        string.Equals(Modules.CountryCode, NipCountry, StringComparison.OrdinalIgnoreCase) && Modules.IsOrderNipEnabled;

    public bool HasDiscountCards => _pay.AvailableCards is { Count: > 0 };

    public bool CardSelected => _pay.CommittedCardId.HasValue;

    public bool CardSearchVisible => !CardSelected;

    public IReadOnlyList<DiscountCardDto> CardResults => _pay.CardSearchResults.ToList();

    public bool HasCardResults => _pay.CardSearchResults.Count > 0;

    public bool CardNotFound => _pay.CardSearched && _pay.CardSearchResults.Count == 0;

    public IReadOnlyList<VoucherDto> Coupons => _pay.AppliedCoupons.ToList();

    public bool HasCoupons => _pay.AppliedCoupons.Count > 0;

    public string? CouponError => _pay.CouponErrorKey is { } key ? Localization[key] : null;

    /// <summary>
    /// Closes the sheet unless a payment is in flight. With a split still open,
    /// a warning is shown instead.
    /// </summary>
    [RelayCommand]
    private async Task Close()
    {
        if (IsBusy) return;

        // Something was paid on this sheet: closing away is Done.
        if (_wasPayingOnOpen || _active.PayingOrderIsPayingStatus || _hadSplitPayments)
        {
            if (!SplitStarted)
            {
                IsOpen = false;
                // In split mode the host is told every split came back before the sheet reports
                // done.
                if (SplitMode) await (_options.OnAllReturned?.Invoke() ?? Task.CompletedTask);
                Complete();
                return;
            }
        }
        // A paying paragon or a started split cannot be closed silently; the guest sees a warning
        // and the sheet stays open.
        if (_active.PayingOrderIsPayingStatus || SplitStarted)
        {
            PayingWarningOpen = true;
            return;
        }

        IsOpen = false;
        Complete();
    }

    [RelayCommand]
    private void DismissPayingWarning() => PayingWarningOpen = false;

    private void Complete()
    {
        // Detaching first stops host changes from refreshing a sheet that is closing.
        _pay.PropertyChanged -= OnPayChanged;
        CancelPayConfirm();
        IsOpen = false;
        // The field is cleared before the result is set, so a re-entrant Complete or Detach cannot
        // set it twice.
        var completion = _completion;
        _completion = null;
        completion?.TrySetResult(_paid);
    }

    public void Detach()
    {
        _pay.PropertyChanged -= OnPayChanged;
        _completion?.TrySetResult(false);
        _completion = null;
    }

    /// <summary>
    /// The host awaits this to learn how it closed. True when any payment occurred —
    /// it cannot be derived afterwards: a split that settles leaves the paragon's
    /// own status exactly as it was, indistinguishable from a close before it.
    /// </summary>
    public async Task<bool> OpenAsync(Guid orderId, PaymentSheetOptions? options = null)
    {
        // A second open settles the earlier caller with false before it is replaced, so no awaiter
        // hangs.
        _completion?.TrySetResult(false);
        // Continuations run asynchronously, so the host's await does not resume inside Complete
        // while the sheet is still unwinding.
        var completion = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        _completion = completion;
        _options = options ?? new PaymentSheetOptions();

        var loadSettings = ReloadSettingsAsync();
        var preparing = _active.PreparePayAsync(orderId);

        // Settings and the paragon load together; tiles below depend on both, so nothing is built
        // before this.
        await Task.WhenAll(loadSettings, preparing);
        var (resumable, alreadyPaying) = preparing.Result;

        Splits.Clear();
        foreach (var (id, amount, method) in resumable ?? [])
            Splits.Add(NewSplitRow(id, amount, method));

        _wasPayingOnOpen = alreadyPaying;
        _hadSplitPayments = false;
        _paid = false;
        _payingWith = null;
        _digits = string.Empty;
        _firstInput = false;
        _pendingAllPaidOrderId = null;
        _pendingAllPaidMethod = null;
        _pendingFinish = null;
        CancelPayConfirm();
        Error = null;
        IsBusy = false;

        // An unresolved fiscal receipt is checked on every open and blocks silently only by its
        // error text.
        FiscalUncertain = await _active.HasUncertainFiscalReceiptAsync();
        if (FiscalUncertain)
            Error = Localization["orders.pay.fiscal.uncertain"];

        // Unsubscribe before resetting so the reset's own change events do not trigger a refresh
        // on half-set state, then subscribe again once the total is set.
        _pay.PropertyChanged -= OnPayChanged;
        _pay.AvailableCards = _active.ActiveCards;
        _pay.CouponDiscountResolver = _active.ResolveCouponDiscount;
        _committedCard = _active.PayingOrderCard;
        _committedCoupons = _active.PayingOrderPendingCoupons;
        _pay.ResetForOpen(_committedCard, _committedCoupons,
            clientNip: options?.ClientNip);
        // The total is taken after the reset because it depends on the coupons the reset restores.
        _pay.Total = _active.PayingTotalWith(_pay.AppliedCoupons, _pay.SelectedCardId);
        _pay.PropertyChanged += OnPayChanged;

        BuildTiles(_active.PayingOrderType ?? OrderType.DineIn);
        Refresh();
        IsOpen = true;

        return await completion.Task;
    }

    private async Task ReloadSettingsAsync()
    {
        var (settings, scope) = DependencyResolver.GetServiceWithScope<DraneTro.Api.Services.SettingsService>();
        try { await Modules.ReloadAsync(settings); }
        finally { scope.Dispose(); }
    }

    private void BuildTiles(OrderType orderType)
    {
        // The methods enabled in the BOS settings.
        _methods = PaymentViewModel.MethodsFor(Modules.EnabledPaymentMethods);
        _methodTiles.Clear();
        SideTiles.Clear();
        _gridTiles.Clear();

        foreach (var method in _methods)
        {
            var tile = new PaymentMethodOption(PaymentMethods.Label(Localization, method), PaymentMethods.Icon(method),
                () => RequestMethodAsync(method))
            {
                Kind = method switch
                {
                    PaymentMethod.Cash => PaymentTileKind.Cash,
                    PaymentMethod.CreditCard => PaymentTileKind.Wash,
                    _ => PaymentTileKind.Neutral,
                },
            };
            _methodTiles[method] = tile;
        }

        // Side tiles keep the fixed Cash then Wash order, not the settings order.
        foreach (var method in SideMethods)
            if (_methodTiles.TryGetValue(method, out var side))
                SideTiles.Add(side);
        SideTiles.Add(PrecheckTile);

        foreach (var method in _methods)
            if (!SideMethods.Contains(method))
                _gridTiles.Add(_methodTiles[method]);

        // The NIP tile is created fresh per build and goes last in the grid.
        _nipTile = SupportsNip
            ? new PaymentMethodOption("NIP", "receipt_text_icon.png", ToggleNipAsync) : null;
        if (_nipTile is not null)
            _gridTiles.Add(_nipTile);

        RebuildTileRows();
    }

    /// <summary>
    /// Packs the method grid into rows of three, with Discount appended while it belongs in the grid.
    /// </summary>
    private void RebuildTileRows()
    {
        // Recorded before building, so Refresh can compare against what was last laid out.
        _discountInGrid = DiscountInGrid;
        var tiles = _discountInGrid ? [.. _gridTiles, DiscountTile] : _gridTiles;
        TileRows.Clear();
        // Seven tiles give rows of 3, 3 and 1, the last row padded with nulls.
        for (var i = 0; i < tiles.Count; i += 3)
            TileRows.Add(new PaymentTileRow(tiles[i],
                i + 1 < tiles.Count ? tiles[i + 1] : null,
                i + 2 < tiles.Count ? tiles[i + 2] : null));
        OnPropertyChanged(nameof(HasGridTiles));
    }

    /// <summary>
    /// Whether Discount sits in the grid: it is shown and no split has started.
    /// </summary>
    private bool DiscountInGrid => ShowDiscount && !SplitStarted;

    /// <summary>Whether any method clears the keypad into the tile grid.</summary>
    public bool HasGridTiles => TileRows.Count > 0;

    /// <summary>Recomputes every tile's enabled state and the amount shown.</summary>
    private void Refresh()
    {
        foreach (var (method, tile) in _methodTiles)
        {
            // While a failed close waits to be retried, only its method stays enabled.
            if (_pendingFinish is { } finish)
            {
                // During a pending retry every other tile is off, so the close cannot be attempted
                // with a second method.
                tile.IsEnabled = !IsBusy && method == finish.Method;
                tile.IsBusy = IsBusy && _payingWith == method;
                continue;
            }

            // For a zero-due paragon only the single zero-due method is enabled; otherwise Cash
            // follows the general rule and every other method the stricter card rule.
            tile.IsEnabled = !NipMode
                && !IsDisabledForSplit(method)
                && !(IsZeroDue
                    ? (IsBusy || method != ZeroDueMethod)
                    : method == PaymentMethod.Cash
                        ? PaymentDisabled
                        : CardPaymentDisabled);
            tile.IsBusy = IsBusy && _payingWith == method;
        }
        if (_nipTile is not null)
        {
            // The NIP tile is off above the configured maximum amount and once splitting has
            // begun.
            _nipTile.IsEnabled = !IsBusy && _pay.Total <= Modules.NipMaxAmount && !SplitStarted;
            _nipTile.Kind = NipMode || NipForParagon is not null ? PaymentTileKind.Accent
                : _pay.NipErrorKey is not null ? PaymentTileKind.Danger
                : PaymentTileKind.Neutral;
        }
        PrecheckTile.IsEnabled = !IsBusy && !NipMode && !SplitStarted;
        DiscountTile.IsEnabled = !IsBusy && !NipMode;
        DiscountTile.Badge = _pay.DiscountBadgeCount;

        // Rows are rebuilt only when Discount's place changes, so tile objects and their bindings
        // survive ordinary refreshes.
        if (_discountInGrid != DiscountInGrid)
            RebuildTileRows();

        OnPropertyChanged(nameof(EffectiveAmount));
        OnPropertyChanged(nameof(Remaining));
        OnPropertyChanged(nameof(PaidSoFar));
        OnPropertyChanged(nameof(NipMode));
        OnPropertyChanged(nameof(ShowAmount));
        OnPropertyChanged(nameof(NipDisplay));
        OnPropertyChanged(nameof(ShowRemainingLabel));
        OnPropertyChanged(nameof(ShowRemainingValue));
        OnPropertyChanged(nameof(SplitStarted));
        OnPropertyChanged(nameof(ShowDiscount));
        OnPropertyChanged(nameof(ShowSavedNip));
        OnPropertyChanged(nameof(SavedNipIsError));
        PressKeyCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Raises the discount panel's properties, then refreshes the sheet.
    /// </summary>
    private void RefreshDiscount()
    {
        OnPropertyChanged(nameof(HasDiscountCards));
        OnPropertyChanged(nameof(CardSelected));
        OnPropertyChanged(nameof(CardSearchVisible));
        OnPropertyChanged(nameof(CardResults));
        OnPropertyChanged(nameof(HasCardResults));
        OnPropertyChanged(nameof(CardNotFound));
        OnPropertyChanged(nameof(Coupons));
        OnPropertyChanged(nameof(HasCoupons));
        OnPropertyChanged(nameof(CouponError));
        Refresh();
    }

    // The discount line is part of the paragon total, so the total is recomputed
    // whenever the discount changes.
    private void OnPayChanged(object? sender, PropertyChangedEventArgs e)
    {
        // An empty or null property name means every property changed, so each check also matches
        // it.
        if (e.PropertyName is nameof(PaymentViewModel.NetTotal)
                           or nameof(PaymentViewModel.DiscountBadgeCount)
                           or nameof(PaymentViewModel.SelectedCardId)
                           or "" or null)
        {
            var total = _active.PayingTotalWith(_pay.AppliedCoupons, _pay.SelectedCardId);
            // The total is set only when it differs, which keeps this handler from firing itself
            // again through the total's change event.
            if (total != _pay.Total) _pay.Total = total;
        }

        if (e.PropertyName is nameof(PaymentViewModel.CardSearchInput) or "" or null)
            SearchCardsCommand.NotifyCanExecuteChanged();
        if (e.PropertyName is nameof(PaymentViewModel.CouponInput) or nameof(PaymentViewModel.CouponApplying) or "" or null)
            ApplyCouponCommand.NotifyCanExecuteChanged();

        Refresh();
    }

    /// <summary>The double-zero key is not a digit in NIP mode — the NIP is exactly 10.</summary>
    private bool CanPressKey(string key) => !IsBusy && !(NipMode && key == DoubleZeroKey);

    [RelayCommand(CanExecute = nameof(CanPressKey))]
    private void PressKey(string key)
    {
        if (NipMode)
        {
            PressNipKey(key);
            Refresh();
            return;
        }

        if (key == ClearKey)
        {
            // Wipes the field to zero.
            _firstInput = true;
            _digits = string.Empty;
        }
        else if (!_firstInput)
        {
            // Mirrors the grid: the first tap overwrites, it does not append.
            _firstInput = true;
            _digits = key;
        }
        else
        {
            _digits += key;
            // Cap the length. Trim from the left so a mis-tap keeps the newest digits.
            if (_digits.Length > MaxDigits)
                _digits = _digits[^MaxDigits..];
        }

        Refresh();
    }

    private void PressNipKey(string key)
    {
        if (key == ClearKey)
        {
            _pay.BackspaceNip();
            return;
        }

        // Only single characters go through; a digit the NIP cannot take ends here with no
        // validation.
        if (key.Length != 1 || !_pay.AppendNipDigit(key[0])) return;

        // Once the digit is taken the NIP is validated; a bad one asks to be erased.
        if (_pay.ValidateNip())
            _pay.NipMode = false;
        else
            AskNipErase(Localization[_pay.NipErrorKey!], exitsNipMode: false);
    }

    private static decimal ParseDigits(string digits)
    {
        // Each digit is a hundredth, so "1250" reads as 12.50 and "00" after it makes 1250.00. An
        // empty or unparsable string gives zero.
        return long.TryParse(digits, out var value) ? value / 100m : 0m;
    }

    /// <summary>
    /// Opens NIP entry, or leaves it: a partly typed NIP asks to be erased first,
    /// anything else is validated on the way out.
    /// </summary>
    private Task ToggleNipAsync()
    {
        if (!_pay.NipMode)
        {
            _pay.NipMode = true;
            Refresh();
            return Task.CompletedTask;
        }

        var filled = _pay.NipInput.Length;
        // A complete 10-digit NIP or an empty one exits straight away; only a partial one prompts.
        if (filled > 0 && filled < 10)
        {
            AskNipErase(Localization["orders.pay.nip.confirmErase"], exitsNipMode: true);
            Refresh();
            return Task.CompletedTask;
        }

        // Validation runs on exit so an error tile kind shows even for a NIP left empty.
        _pay.ValidateNip();
        _pay.NipMode = false;
        Refresh();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Stops at the question and waits. Changing the mode before the guest decides would
    /// blank the very field the erase is about while its label is still being shown.
    /// </summary>
    private void AskNipErase(string message, bool exitsNipMode)
    {
        NipEraseMessage = message;
        _eraseExitsNipMode = exitsNipMode;
        NipEraseOpen = true;
    }

    /// <summary>
    /// Clears the NIP, leaving NIP entry too when the prompt came from the tile.
    /// </summary>
    [RelayCommand]
    private void ConfirmNipErase()
    {
        NipEraseOpen = false;
        _pay.ClearNip();
        if (_eraseExitsNipMode) _pay.NipMode = false;
        Refresh();
    }

    // Whether confirming the erase also leaves NIP entry: the keypad prompt stays in it,
    // the tile prompt leaves it.
    private bool _eraseExitsNipMode;

    /// <summary>The guest keeps the wrong number typed and corrects it in place.</summary>
    [RelayCommand]
    private void CancelNipErase() => NipEraseOpen = false;

    /// <summary>The method the guest reached for.</summary>
    private PaymentMethod? _confirmMethod;

    /// <summary>What the confirmation overlay asks about.</summary>
    public string ConfirmMethodLabel =>
        _confirmMethod is { } m ? PaymentMethods.Label(Localization, m) : string.Empty;

    public string ConfirmMethodIcon =>
        _confirmMethod is { } m ? PaymentMethods.Icon(m) : string.Empty;

    /// <summary>
    /// Every method tile passes through here. A charge that opens the overpay choice goes
    /// straight on; everything else asks once more before anything goes out.
    /// </summary>
    private Task RequestMethodAsync(PaymentMethod method)
    {
        if (IsBusy) return Task.CompletedTask;

        // The overpay dialog stands in for the confirmation.
        if (_pendingFinish is null && OpensOverpayChoice(method))
            return ChooseMethodAsync(method);

        _confirmMethod = method;
        OnPropertyChanged(nameof(ConfirmMethodLabel));
        OnPropertyChanged(nameof(ConfirmMethodIcon));
        PayConfirmOpen = true;
        return Task.CompletedTask;
    }

    /// <summary>True when choosing this method would open the overpay choice.</summary>
    private bool OpensOverpayChoice(PaymentMethod method) =>
        OverpayConfigured
        // On-delivery methods have nothing to hand back.
        && !PaymentViewModel.OnDeliveryMethods.Contains(method)
        && !IsZeroDue && _firstInput && EffectiveAmount > Threshold;

    [RelayCommand]
    private async Task ConfirmPayAsync()
    {
        if (_confirmMethod is not { } method) return;

        _confirmMethod = null;
        PayConfirmOpen = false;
        await ChooseMethodAsync(method);
    }

    [RelayCommand]
    private void CancelPayConfirm()
    {
        _confirmMethod = null;
        PayConfirmOpen = false;
    }

    private async Task ChooseMethodAsync(PaymentMethod method)
    {
        // A failed close is retried with the method it was started with.
        if (_pendingFinish is { } finish)
        {
            // Busy is set around the retry so no tile is pressed while it runs.
            BeginPaying(finish.Method);
            await FinishSplitsAsync(finish.OrderId, finish.Method);
            EndPaying();
            return;
        }

        // Only the very first payment can overpay: once part of the paragon is settled,
        // the remainder is the last thing taken and there is nothing left to give back.
        // Nor when the charge is already zero — a reverted or printed order has nothing
        // left to collect, and a typed amount must not invent a cash change against it.
        var overpay = !IsZeroDue && _firstInput && EffectiveAmount > Threshold
            ? EffectiveAmount - Threshold
            : 0m;

        // Nothing physical leaves the till — there is no change to hand back.
        var nothingToReturn = PaymentViewModel.OnDeliveryMethods.Contains(method);

        // On-delivery methods and a missing modifier skip the choice; the amount is then paid
        // without a modifier.
        if (overpay > 0 && OverpayConfigured && !nothingToReturn)
        {
            PendingOverpay = overpay;
            PendingOverpayMethod = method;
            OverpayOpen = true;
            return;
        }

        // Zero-due and on-delivery payments close the paragon in full even in split mode.
        if (SplitMode && !IsZeroDue && !nothingToReturn)
        {
            await SplitPayAsync(method);
            return;
        }

        // The change belongs to the cash, never to a card — a guest hands coins over,
        // a card is charged for exactly what the receipt says.
        await PayInFullAsync(method, overpay > 0 && method == PaymentMethod.Cash ? overpay : 0m);
    }

    [RelayCommand]
    private Task ConfirmReceiptPrintedAsync() => ResolveFiscalAsync(printed: true);

    [RelayCommand]
    private Task ConfirmReceiptNotPrintedAsync() => ResolveFiscalAsync(printed: false);

    private async Task ResolveFiscalAsync(bool printed)
    {
        await _active.ResolveUncertainFiscalReceiptAsync(printed);
        FiscalUncertain = false;
        Error = null;
    }

    /// <summary>Pays the remainder with the chosen method. A leftover overpay closes as sale plus change.</summary>
    private async Task PayInFullAsync(PaymentMethod method, decimal cashChange)
    {
        BeginPaying(method);
        var outcome = await _active.PayAsync(method, _pay.SelectedCardId, _pay.AppliedCoupons,
            customerNip: NipForParagon);
        EndPaying();
        if (outcome.Error != null)
        {
            // A known error key is shown as local text, otherwise the host's message.
            Error = outcome.ErrorKey != null ? Localization[outcome.ErrorKey] : outcome.Error;
            // The flag follows the error key, so a later non-fiscal error clears it.
            FiscalUncertain = outcome.ErrorKey == "orders.pay.fiscal.uncertain";
            return;
        }

        // Set before the change dialog, so a paid result is reported even if the guest only
        // dismisses change.
        _paid = true;
        IsOpen = false;

        WarnIfNoReceiptPrinter(method);

        if (cashChange > 0)
        {
            Change = cashChange;
            ChangeOpen = true;
        }
        else
        {
            Complete();
        }
    }

    /// <summary>
    /// After a Cash or Wash payment in a fiscal country, warns when printers exist but none is
    /// chosen for receipts. The warning is advice, not a block.
    /// </summary>
    private void WarnIfNoReceiptPrinter(PaymentMethod method)
    {
        if (!Countries.SupportsFiscal(Modules.CountryCode)) return;
        if (method is not (PaymentMethod.Cash or PaymentMethod.CreditCard)) return;

        // This device prints fiscal receipts itself.
        if (DependencyResolver.GetService<ILocalPrintService>().HandlesFiscalReceipts) return;

        // Fire and forget: the sheet closes without waiting for the printer lookup.
        _ = Task.Run(async () =>
        {
            var (settings, settingsScope) = DependencyResolver.GetServiceWithScope<DraneTro.Api.Services.SettingsService>();
            var (printerApi, printerScope) = DependencyResolver.GetServiceWithScope<DraneTro.Api.Services.PrinterService>();
            try
            {
                var settingsTask = settings.GetResolvedAsync();
                var printersTask = printerApi.GetAllAsync();
                await Task.WhenAll(settingsTask, printersTask);

                if (!settingsTask.Result.IsSuccess || !printersTask.Result.IsSuccess) return;

                // A printer already chosen for receipts is not a missing one.
                var chosen = settingsTask.Result.Data?
                    .FirstOrDefault(x => x.Key == "order.receipt.printer")?.Value;
                // Any parsable id counts as chosen, whether or not that printer still exists.
                if (Guid.TryParse(chosen, out _)) return;

                // No printers at all means nothing to warn about.
                if (printersTask.Result.Data is not { Count: > 0 }) return;

                // A quiet warning: the order is settled either way.
                DependencyResolver.GetService<IToastService>().ShowWarning(Localization["orders.noPrinter.warn"]);
            }
            catch
            {
                // Advice only — a failed lookup must never disturb a settled order.
            }
            finally
            {
                settingsScope.Dispose();
                printerScope.Dispose();
            }
        });
    }

    /// <summary>
    /// Marks the sheet busy and shows a spinner on the paying method's tile.
    /// </summary>
    private void BeginPaying(PaymentMethod method)
    {
        _payingWith = method;
        IsBusy = true;
        Error = null;
        Refresh();
    }

    private void EndPaying()
    {
        IsBusy = false;
        _payingWith = null;
        Refresh();
    }

    [RelayCommand]
    private async Task DismissChange()
    {
        ChangeOpen = false;

        // A split paid in full with change still owes the close.
        if (_pendingAllPaidOrderId is { } paidOrderId
            && _pendingAllPaidMethod is { } allMethod)
        {
            _pendingAllPaidOrderId = null;
            _pendingAllPaidMethod = null;
            await FinishSplitsAsync(paidOrderId, allMethod);
            return;
        }

        Complete();
    }

    [RelayCommand]
    private async Task ConfirmOverpayInclude()
    {
        OverpayOpen = false;

        BeginPaying(PendingOverpayMethod);
        var outcome = await _active.PayWithOverpayAsync(PendingOverpayMethod, PendingOverpay, NipForParagon,
            Localization["orders.pay.overpay.item"]);
        EndPaying();
        if (outcome.Error != null)
        {
            Error = outcome.Error;
            return;
        }

        _paid = true;
        IsOpen = false;
        Complete();
    }

    [RelayCommand]
    private async Task ConfirmOverpayReturnChange()
    {
        OverpayOpen = false;

        if (SplitMode && !IsZeroDue)
            await SplitPayAsync(PendingOverpayMethod);
        else
            await PayInFullAsync(PendingOverpayMethod, PendingOverpay);
    }

    [RelayCommand]
    private void CancelOverpay()
    {
        OverpayOpen = false;
        PendingOverpay = 0m;
    }

    /// <summary>
    /// Records a split payment; once the recorded amounts cover the total, the
    /// paragon closes.
    /// </summary>
    private async Task SplitPayAsync(PaymentMethod method)
    {
        // The charge is capped at the remainder. With 30.00 left and 50.00 typed, 30.00 is charged
        // and change is 20.00.
        var amountToCharge = Math.Max(0m, Math.Min(EffectiveAmount, Remaining));
        var change = EffectiveAmount > Remaining ? EffectiveAmount - Remaining : 0m;

        // A full-value first split asks no more of the guest than plain payment:
        // close the bill with the chosen method and settle in one request, running
        // the usual close receipts (a cash change stays a cash change).
        if (PaidSoFar == 0 && EffectiveAmount >= Remaining)
        {
            await PayInFullAsync(method, method == PaymentMethod.Cash ? change : 0m);
            return;
        }

        BeginPaying(method);
        var outcome = await _active.SplitPayAsync(amountToCharge, method, _pay.SelectedCardId, _pay.AppliedCoupons,
            customerNip: NipForParagon);
        EndPaying();
        if (outcome.Error != null)
        {
            Error = outcome.Error;
            return;
        }

        // Without a receipt id the charge is not listed, so it cannot be returned from the picker.
        if (outcome.ReceiptId is { } receiptId)
        {
            Splits.Add(NewSplitRow(receiptId, amountToCharge, method));
            _hadSplitPayments = true;
        }

        // Remaining is recomputed from the rows, so it only falls once the new row is added.
        if (Remaining > 0)
        {
            // Next split starts over from the new remainder, with method selection back on.
            _digits = string.Empty;
            _firstInput = false;
            Refresh();
            return;
        }

        IsOpen = false;

        if (change > 0)
        {
            Change = change;
            // The order id and method are kept so DismissChange can close the paragon afterwards.
            _pendingAllPaidOrderId = outcome.OrderId;
            _pendingAllPaidMethod = method;
            ChangeOpen = true;
            // FinishSplitsAsync resumes in DismissChange, after the guest
            // has seen the change.
        }
        else
        {
            await FinishSplitsAsync(outcome.OrderId, method);
        }
    }

    /// <summary>
    /// All splits recorded: close the paragon exactly like a full payment
    /// (either method). A close that fails keeps the sheet up and the amounts
    /// intact, so the guest can settle again without paying twice.
    /// </summary>
    private async Task FinishSplitsAsync(Guid? orderId, PaymentMethod method)
    {
        var outcome = await _active.AllSplitsPaidAsync(orderId, method, customerNip: NipForParagon);
        if (outcome.Error != null)
        {
            // Kept so the next method tile retries the close alone — re-showing the
            // split step would make the guest pay twice.
            _pendingFinish = (orderId, method);
            Error = outcome.Error;
            // The sheet reopens for the retry because it was hidden before the close was
            // attempted.
            IsOpen = true;
            Refresh();
            return;
        }

        _pendingFinish = null;
        _paid = true;
        WarnIfNoReceiptPrinter(method);
        Complete();
    }

    /// <summary>A close that failed after all splits were paid, kept for the retry.</summary>
    private (Guid? OrderId, PaymentMethod Method)? _pendingFinish;

    /// <summary>Cash overpay waits for the change dialog before the host settles the paragon.</summary>
    private Guid? _pendingAllPaidOrderId;
    private PaymentMethod? _pendingAllPaidMethod;

    private SplitEntryRow NewSplitRow(Guid receiptId, decimal amount, PaymentMethod method) =>
        new(receiptId, amount, PaymentMethods.Label(Localization, method), PaymentMethods.Icon(method), ReturnSplitAsync);

    [RelayCommand]
    private void OpenSplits()
    {
        SplitsError = null;
        SplitsOpen = true;
    }

    [RelayCommand]
    private void CloseSplits()
    {
        // The picker stays open while a return is in flight.
        if (!SplitsBusy)
            SplitsOpen = false;
    }

    /// <summary>
    /// Returns a single split payment; the picker closes once none is left.
    /// </summary>
    private async Task ReturnSplitAsync(SplitEntryRow row)
    {
        if (SplitsBusy) return;

        SplitsBusy = true;
        SplitsError = null;
        var outcome = await _active.ReturnSplitPayAsync(row.ReceiptId);
        // Cleared before the error check so the picker can be closed again after a failure.
        SplitsBusy = false;

        if (outcome.Error != null)
        {
            SplitsError = outcome.Error;
            return;
        }

        // Removing the row raises Remaining, and Refresh re-enables methods for the returned
        // amount.
        Splits.Remove(row);
        if (Splits.Count == 0)
            SplitsOpen = false;
        Refresh();
    }

    private async Task PrecheckAsync()
    {
        // Busy blocks every tile while the precheck prints.
        IsBusy = true;
        Error = null;
        Refresh();

        var done = _options.Precheck is { } precheck ? await RunHostPrecheckAsync(precheck)
            : await PrintPrecheckOnReceiptPrinterAsync();

        IsBusy = false;
        Refresh();

        // The confirmation shows only when the print job or host precheck succeeded.
        if (done) PrecheckOpen = true;
    }

    private async Task<bool> RunHostPrecheckAsync(Func<Task<string?>> precheck)
    {
        // The host returns null on success and an error text otherwise.
        Error = await precheck();
        return Error is null;
    }

    private async Task<bool> PrintPrecheckOnReceiptPrinterAsync()
    {
        var order = _active.PayingOrderSnapshot;
        if (order is null) return false;

        var (settings, settingsScope) = DependencyResolver.GetServiceWithScope<DraneTro.Api.Services.SettingsService>();
        var (printerApi, printerScope) = DependencyResolver.GetServiceWithScope<DraneTro.Api.Services.PrinterService>();
        try
        {
            var resolved = await settings.GetResolvedAsync();

            // The receipt printer chosen in the settings.
            var printerId = resolved.Data?
                .FirstOrDefault(x => x.Key == "order.receipt.printer")?.Value;
            if (!Guid.TryParse(printerId, out var receiptPrinterId))
            {
                Error = Localization["orders.noPrinter.warn"];
                return false;
            }

            var intent = BuildPreCheck(order);
            var result = await printerApi.CreatePrintJobAsync(new CreatePrintJobRequest(
                PrintJobType.PreCheck, order.Id, receiptPrinterId, intent));

            if (!result.IsSuccess)
            {
                Error = result.ErrorMessage ?? Localization["orders.precheck.failed"];
                return false;
            }

            return true;
        }
        finally
        {
            settingsScope.Dispose();
            printerScope.Dispose();
        }
    }

    /// <summary>Builds the pre-check intent from the displayed paragon, including pending coupons.</summary>
    private PreCheckJobData BuildPreCheck(OrderDto order)
    {
        var coupons = _pay.AppliedCoupons;
        List<(decimal Rate, decimal TaxAmount)> taxGroups = [.. _active.TaxGroupsWith(order, coupons)];

        var discounts = new List<PreCheckDiscountLine>();
        var cardDiscount = _active.TotalCardDiscount(order);
        if (cardDiscount > 0)
            discounts.Add(new PreCheckDiscountLine(Localization["orders.receipt.summary.cardDiscount"], cardDiscount));
        foreach (var (name, value) in _active.CouponRowsWith(order, coupons))
            discounts.Add(new PreCheckDiscountLine($"{Localization["orders.receipt.summary.couponDiscount"]} · {name}", value));

        var me = DependencyResolver.GetService<IProfileService>().CurrentUser;
        // Empty names trim to an empty string and are sent as no waiter.
        var waiter = me is null ? null : $"{me.FirstName} {me.LastName}".Trim();

        return new PreCheckJobData(
            OrderNumber: order.OrderNumber.ToString(),
            TableName: order.TableName,
            Subtotal: order.SubTotal,
            Tax: taxGroups.Sum(g => g.TaxAmount),
            Total: _active.DisplayTotalWith(order, coupons),
            Items: order.Items.Select(i => new PreCheckJobItem(
                i.Name, i.Quantity, i.UnitPrice, i.TotalPrice,
                i.Modifiers.Select(m => new PreCheckJobModifier(m.Name, m.PriceAdjustment)).ToList())).ToList(),
            CreatedByName: string.IsNullOrEmpty(waiter) ? null : waiter,
            TaxLines: taxGroups.Count > 0
                ? taxGroups.Select(g => new PreCheckTaxLine($"VAT {g.Rate:0.##}%", g.TaxAmount)).ToList() : null,
            PagerNumber: Modules.IsOrderPagerEnabled ? order.PagerNumber : null,
            Discount: discounts.Sum(d => d.Amount),
            DiscountLines: discounts.Count > 0 ? discounts : null,
            BigOrderNumber: Modules.IsPreCheckBigNumberEnabled);
    }

    [RelayCommand]
    private void DismissPrecheck() => PrecheckOpen = false;

    /// <summary>A tap on the dimmed backdrop closes the sheet, as its close button does.</summary>
    public void OnBackdropTap()
    {
        if (CloseCommand.CanExecute(null)) CloseCommand.Execute(null);
    }

    /// <summary>A tap on the discount line opens the discount editor, where a card is scanned or typed.</summary>
    public void TryOpenDiscountScan() => OpenDiscountAsync();

    /// <summary>
    /// Owns the discount only while it is being edited: opening copies the host's
    /// current choice in, OK hands it back, cancel drops it. Closing away counts as
    /// cancel — nothing is applied until the guest confirms.
    /// </summary>
    private Task OpenDiscountAsync()
    {
        // Discounts are locked once a split has started, because paid splits were charged against
        // the old total.
        if (SplitStarted) return Task.CompletedTask;

        // The editor starts from the last committed choice, dropping any uncommitted edits.
        _pay.SyncDiscountFromHost(_committedCard, _committedCoupons);
        RefreshDiscount();
        DiscountOpen = true;
        return Task.CompletedTask;
    }

    [RelayCommand]
    private void CommitDiscount()
    {
        // The card is looked up among active cards first, then all cards; an id found in neither
        // commits as no card.
        var card = _pay.CommittedCardId is { } id
            ? _active.ActiveCards.FirstOrDefault(c => c.Id == id)
              ?? _active.AllCards.FirstOrDefault(c => c.Id == id)
            : null;
        _committedCard = card;
        // Copied, so later edits in the panel do not change what was committed.
        _committedCoupons = [.. _pay.AppliedCoupons];

        // The host applies the discount to the open paragon.
        _options.OnDiscountCommitted?.Invoke(card, _committedCoupons);

        DiscountOpen = false;
        Refresh();
    }

    [RelayCommand]
    private void CancelDiscount()
    {
        _pay.SyncDiscountFromHost(_committedCard, _committedCoupons);
        DiscountOpen = false;
        // Restores the fields the guest opened with.
        RefreshDiscount();
    }

    private bool CanSearchCards() => !string.IsNullOrWhiteSpace(_pay.CardSearchInput);
    private bool CanApplyCoupon() => !string.IsNullOrWhiteSpace(_pay.CouponInput) && !_pay.CouponApplying;

    [RelayCommand(CanExecute = nameof(CanSearchCards))]
    private void SearchCards()
    {
        _pay.SearchCards();
        RefreshDiscount();
    }

    [RelayCommand]
    private void SelectCard(DiscountCardDto card)
    {
        _pay.SelectCard(card.Id, PaymentViewModel.CardNameDisplay(card), PaymentViewModel.CardOwnerDisplay(card));
        RefreshDiscount();
    }

    [RelayCommand]
    private void RemoveCard()
    {
        _pay.RemoveCard();
        RefreshDiscount();
    }

    [RelayCommand(CanExecute = nameof(CanApplyCoupon))]
    private async Task ApplyCoupon()
    {
        await _pay.ApplyCouponAsync();
        RefreshDiscount();
    }

    [RelayCommand]
    private void RemoveCoupon(VoucherDto voucher)
    {
        _pay.RemoveCoupon(voucher);
        RefreshDiscount();
    }
}
