using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Contracts.Catalog;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class OrderEntryViewModel
{
    public void AddLine(OfferItemDto item, OfferItemVariantDto? variant,
                        IReadOnlyList<CheckLineModifier>? modifiers,
                        decimal? manualPrice = null)
    {
        // The stock check's before-state: the basket before this line.
        var before = BasketNow();
        AddOrMerge(new OrderCheckLine(item, this, variant, modifiers, manualPrice));
        WarnIfShort(before);
    }

    internal List<Contracts.Inventory.AvailabilityCheckLine> BasketNow()
        => DraneTro.Core.Ordering.StockWarningService.BuildBasket(Lines.Cast<DraneTro.Core.Ordering.IOrderLine>());

    /// <summary>
    /// Evaluates the basket against stock and surfaces a shortfall — after
    /// the line is on screen. Fire-and-forget by design: a slow or failed
    /// check must never delay or undo what the cashier just did.
    /// </summary>
    internal void WarnIfShort(IReadOnlyList<Contracts.Inventory.AvailabilityCheckLine>? before = null)
    {
        if (_stockWarnings is null || _toast is null || IsPreviewMode) return;
        var basket = DraneTro.Core.Ordering.StockWarningService.BuildBasket(Lines.Cast<DraneTro.Core.Ordering.IOrderLine>());
        if (basket.Count == 0) return;
        // Runs off the UI thread and discards the task; any exception is swallowed inside, so
        // nothing reaches the caller.
        _ = Task.Run(async () =>
        {
            try
            {
                // Without a before-state the whole basket is checked; with one, only what was
                // added.
                var shortages = before is null
                    ? await _stockWarnings.CheckAsync(basket)
                    : await _stockWarnings.CheckAddedAsync(before, basket);
                if (shortages is { Count: > 0 })
                    _toast.ShowWarning(
                        _localization["orders.stock.short"] + " " +
                        DraneTro.Core.Ordering.StockWarningService.Summarize(shortages));
            }
            catch { /* best-effort */ }
        });
    }

    /// <summary>
    /// Manual price: items flagged for price input are priced by the cashier
    /// at the till.
    /// </summary>
    public static bool NeedsManualPrice(OfferItemDto item) => (item.Attributes & 8L) != 0;

    public string ManualPriceTitle => _manualPriceItem?.Name ?? string.Empty;

    public void OpenManualPrice(OfferItemDto item)
    {
        _manualPriceItem = item;
        // Prefilled with the list price in invariant format so the parse below accepts it.
        ManualPriceText = item.Price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
        OnPropertyChanged(nameof(ManualPriceTitle));
        ManualPriceOpen = true;
    }

    private bool TryParseManualPrice(out decimal price)
    {
        // A comma is accepted as decimal separator, so "4,50" and "4.50" both parse to 4.50;
        // negative prices are refused.
        return decimal.TryParse(
                   (ManualPriceText ?? string.Empty).Replace(',', '.'),
                   System.Globalization.NumberStyles.Number,
                   System.Globalization.CultureInfo.InvariantCulture,
                   out price)
               && price >= 0;
    }

    public bool CanConfirmManualPrice => TryParseManualPrice(out _);

    [RelayCommand(CanExecute = nameof(CanConfirmManualPrice))]
    private void ConfirmManualPrice()
    {
        // Checked again because the command can run after the text changed since CanExecute was
        // last evaluated.
        if (_manualPriceItem is null || !TryParseManualPrice(out var price)) return;
        AddLine(_manualPriceItem, null, null, price);
        ManualPriceOpen = false;
        // Cleared after the add, so a cancel or a second confirm cannot add the item twice.
        _manualPriceItem = null;
    }

    [RelayCommand]
    private void CancelManualPrice()
    {
        ManualPriceOpen = false;
        _manualPriceItem = null;
    }

    // ── Modifier customizer sheet ──────────────────────────────────────
    //
    // The sheet's source: an optional variant choice first, then one
    // modifier group per step.

    public ObservableCollection<VariantOption> CustomizerVariants { get; } = new();

    public ObservableCollection<ModifierGroupRow> CustomizerGroups { get; } = new();

    public bool CustomizerHasVariants => CustomizerVariants.Count > 0;

    public bool CustomizerHasModifiers => CustomizerGroups.Count > 0;

    /// <summary>
    /// Vacuously true with no groups, so a sheet without modifiers can always confirm.
    /// </summary>
    public bool CanConfirmCustomizer => CustomizerGroups.All(g => g.IsSatisfied);

    /// <summary>
    /// The same sheet serves adding a new item and managing modifiers of an existing group; the
    /// label follows which one is open.
    /// </summary>
    public string CustomizerConfirmText => _localization[_managePickerGroup is null ? "orders.manualPrice.add" : "orders.manageMods.apply"];

    // ── Step wizard state (OFF when a variant choice is shown) ──

    /// <summary>How many group steps the sheet has.</summary>
    public int CustomizerStepCount => CustomizerGroups.Count;

    /// <summary>Stepped only when there is more than one group to choose
    /// from — a single group (or none) gets the plain scroll sheet.</summary>
    public bool CustomizerIsStepped => !CustomizerOnVariants && CustomizerStepCount > 1;

    /// <summary>BACK only exists mid-flow — on the variant page the
    /// sheet's cancel is the way out.</summary>
    public bool CustomizerCanGoBack => !CustomizerOnVariants && CustomizerStep > 0;
}
