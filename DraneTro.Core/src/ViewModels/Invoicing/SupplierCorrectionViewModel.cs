using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Billing;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Invoicing;

/// <summary>
/// A supplier's corrective purchase invoice set against the original it
/// corrects and the delivery that original was received with. Each line
/// the correction changes becomes a row paired with a received lot (by
/// supplier name, code or product name); the warehouse may re-point a row
/// at another lot. Confirming books the stock correction and then marks
/// the corrective invoice as integrated, linked to that correction.
/// </summary>
public partial class SupplierCorrectionViewModel : ObservableObject
{
    private readonly SalesInvoiceService _purchases;
    private readonly StockService _stock;
    private readonly IProfileService _profile;
    private readonly ModuleService _modules;

    public SupplierCorrectionViewModel(
        SalesInvoiceService purchases,
        StockService stock,
        IProfileService profile,
        ModuleService modules)
    {
        _purchases = purchases;
        _stock = stock;
        _profile = profile;
        _modules = modules;
    }

    public bool IsLoggedIn => _profile.IsLoggedIn;

    /// <summary>Needs the inventory module and the delivery permission.</summary>
    public bool CanView => _modules.IsInventoryEnabled
        && _profile.HasPermission(Permission.ManageStockMovements);

    // ---- loading ----------------------------------------------------

    [ObservableProperty] private bool _isLoading;
    [ObservableProperty] private SupplierCorrectionIssue _issue;
    [ObservableProperty] private string? _issueDetail;

    /// <summary>The corrective document itself.</summary>
    [ObservableProperty] private PurchaseInvoiceDto? _correction;

    /// <summary>The document the correction corrects.</summary>
    [ObservableProperty] private PurchaseInvoiceDto? _original;

    /// <summary>The delivery the original was received with.</summary>
    [ObservableProperty] private DeliveryDto? _delivery;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanBook))]
    private bool _isBooking;

    [ObservableProperty] private string? _bookError;
    [ObservableProperty] private string? _linkError;

    [ObservableProperty] private IReadOnlyList<SupplierCorrectionRow> _rows = [];

    /// <summary>Every goods line of the delivery, the lots a row may be
    /// pointed at.</summary>
    public IReadOnlyList<DeliveryLineDto> Lots =>
        Delivery?.Lines ?? [];

    /// <summary>The receipt line a row's <see cref="SupplierCorrectionRow.LotId"/>
    /// points at.</summary>
    public DeliveryLineDto? LotOf(SupplierCorrectionRow row) =>
        Lots.FirstOrDefault(l => l.LotId == row.LotId);

    /// <summary>
    /// The rows the confirm books: included, within the received goods and
    /// changing something.
    /// </summary>
    private IEnumerable<SupplierCorrectionRow> ToBook =>
        Rows.Where(r => r.Included && !r.IsMoreGoods && r.HasChange);

    /// <summary>Some row adds goods beyond the receipt; such rows are not
    /// booked here.</summary>
    public bool HasMoreGoods => Rows.Any(r => r.IsMoreGoods);

    /// <summary>
    /// The confirm needs a loaded correction with no issue and at least
    /// one row to book, each pointed at a lot of its own.
    /// </summary>
    public bool CanBook => CanView && !IsBooking
        && Issue == SupplierCorrectionIssue.None
        && ToBook.Any()
        && ToBook.All(r => r.LotId != null)
        // two rows of one confirm must not correct the same receipt line
        // twice
        && ToBook.Select(r => r.LotId).Distinct().Count()
            == ToBook.Count();

    /// <summary>
    /// Loads the correction, the original it corrects and the delivery the
    /// original was received with, and derives the rows.
    /// </summary>
    public async Task LoadAsync(Guid purchaseId)
    {
        IsLoading = true;
        Issue = SupplierCorrectionIssue.None;
        IssueDetail = null;
        // The rows are cleared before loading, so a failed load leaves nothing for the confirm to
        // book.
        Rows = [];
        try
        {
            var loaded = await _purchases.GetPurchaseAsync(purchaseId);
            // A null result and a failed call are handled alike, and the service's message, if
            // any, becomes the detail.
            if (loaded is not { IsSuccess: true, Data: { } correction })
            {
                Fail(SupplierCorrectionIssue.Unavailable, loaded?.ErrorMessage);
                return;
            }
            Correction = correction;
            // A document that names neither a corrected KSeF number nor a corrected invoice number
            // is not a correction.
            if (correction.CorrectedKsefNumber == null && correction.CorrectedInvoiceNumber == null)
            {
                Fail(SupplierCorrectionIssue.NotACorrection);
                return;
            }
            // Only an accepted correction can be booked. Any other status is treated as already
            // handled.
            if (correction.Summary.Status != PurchaseInvoiceStatus.Received)
            {
                Fail(SupplierCorrectionIssue.AlreadyHandled);
                return;
            }
            if (correction.ParseProblem is { } problem)
            {
                Fail(SupplierCorrectionIssue.Unavailable, problem);
                return;
            }
            if (correction.CorrectedPurchase is not { } original)
            {
                Fail(SupplierCorrectionIssue.OriginalNotInRegister);
                return;
            }
            // the original must already be received into stock
            if (original.Status != PurchaseInvoiceStatus.Received
                || original.ReceiptBatchId is not { } batch)
            {
                Fail(SupplierCorrectionIssue.OriginalNotReceived);
                return;
            }
            var loadedOriginal = await _purchases.GetPurchaseAsync(original.Id);
            // A missing original does not stop the load. The rows then fall back to the
            // correction's own before-lines, and lots match by the row's name.
            Original = loadedOriginal is { IsSuccess: true, Data: { } data } ? data : null;

            var loadedDelivery = await _stock.GetDeliveryAsync(batch);
            if (loadedDelivery is not { IsSuccess: true, Data: { } delivery })
            {
                Fail(SupplierCorrectionIssue.DeliveryUnavailable, loadedDelivery?.ErrorMessage);
                return;
            }
            Delivery = delivery;

            Rows = BuildRows(
                correction.Lines,
                Original?.Lines ?? [],
                delivery.Lines);

            foreach (var row in Rows)
            {
                // Edits to a row, such as its lot, return quantity or include flag, must refresh
                // CanBook and the other derived properties.
                row.PropertyChanged += (_, _) => NotifyRows();
            }
            NotifyRows();
        }
        finally
        {
            IsLoading = false;
        }
    }

    private void Fail(SupplierCorrectionIssue issue, string? detail = null)
    {
        Issue = issue;
        IssueDetail = detail;
    }

    private void NotifyRows()
    {
        OnPropertyChanged(nameof(CanBook));
        OnPropertyChanged(nameof(HasMoreGoods));
        OnPropertyChanged(nameof(Lots));
    }

    /// <summary>
    /// The warehouse points a row at a receipt line (the combo runs over
    /// <see cref="Lots"/>) and takes the suggested return and price for it.
    /// </summary>
    public void ChooseLot(SupplierCorrectionRow row, Guid lotId)
    {
        // An id that is not among the delivery's lines is ignored, and the row keeps its current
        // lot and figures.
        var lot = Lots.FirstOrDefault(l => l.LotId == lotId);
        if (lot == null)
            return;
        // Choosing a lot overwrites any return quantity and price already typed for the row.
        row.LotId = lotId;
        Prefill(row, lot);
    }

    /// <summary>
    /// Confirm: books the stock correction for the rows to book, then marks
    /// the corrective invoice integrated and linked to that correction. A
    /// failed booking is reported in <see cref="BookError"/>; a failed link
    /// in <see cref="LinkError"/>, the booking standing.
    /// </summary>
    public async Task<bool> BookAsync()
    {
        // The guard is rechecked here because the command may fire after the rows or the loaded
        // documents have changed.
        if (!CanBook || Correction is not { } correction || Delivery is not { } delivery)
            return false;
        IsBooking = true;
        BookError = null;
        LinkError = null;
        try
        {
            var request = new SupplierCorrectionRequest(
                delivery.Id,
                correction.Summary.InvoiceNumber,
                null,
                ToBook.Select(row => new SupplierCorrectionLine(
                        row.LotId!.Value,
                        row.ReturnQuantity,
                        row.NewUnitPrice))
                    .ToList(),
                correction.Summary.Id);
            var booked = await _stock.BookSupplierCorrectionAsync(request);
            // When the booking fails, the invoice status is left untouched, so the confirm can be
            // tried again.
            if (booked is not { IsSuccess: true, Data: { } response })
            {
                BookError = booked?.ErrorMessage;
                return false;
            }
            // the stock is corrected: mark the invoice integrated and link
            // it to the correction; a failed link does not undo the booking
            var linked = await _purchases.SetPurchaseStatusAsync(
                correction.Summary.Id,
                new SetPurchaseInvoiceStatusRequest(
                    PurchaseInvoiceStatus.Received,
                    response.CorrectionId));
            // A failed link still returns true, because the stock is booked. The caller must not
            // book again; only the status link is left to redo.
            LinkError = linked.IsSuccess ? null : linked.ErrorMessage;
            return true;
        }
        finally
        {
            IsBooking = false;
        }
    }

    // ---- derivation -------------------------------------------------

    /// <summary>
    /// Pairs each after-line of the correction with its before-line, or
    /// else with the original's line of the same code or name, and keeps
    /// the lines that change quantity or price. A new line with a negative
    /// quantity is a return; one with a negative unit price lowers the
    /// original's price by that much. Each kept row within the receipt is
    /// paired with a lot and prefilled.
    /// </summary>
    public static IReadOnlyList<SupplierCorrectionRow> BuildRows(
        IReadOnlyList<PurchaseInvoiceLineDto> correction,
        IReadOnlyList<PurchaseInvoiceLineDto> original,
        IReadOnlyList<DeliveryLineDto> lots)
    {
        var beforeLines = correction.Where(l => l.IsStateBefore).ToList();
        var rows = new List<SupplierCorrectionRow>();
        foreach (var line in correction.Where(l => !l.IsStateBefore))
        {
            var amends = SameLine(beforeLines, line);
            // Removing the matched before-line keeps a second after-line of the same code or name
            // from pairing with it again.
            if (amends != null)
                beforeLines.Remove(amends);
            // Without a before-line in the correction, the original's line supplies the baseline
            // quantity, price and unit.
            var before = amends ?? SameLine(original, line);
            decimal quantityChange;
            decimal? priceAfter = null;
            if (amends != null)
            {
                // The before-line of the correction itself gives the baseline. Example: after 8,
                // before 10 gives -2. A missing quantity counts as zero on either side.
                quantityChange = (line.Quantity ?? 0) - (amends.Quantity ?? 0);
                // A price counts as changed only when the after-price is present and differs from
                // the before-price, so an unpriced after-line changes quantity only.
                if (line.UnitNetPrice is { } unitAfter && unitAfter != amends.UnitNetPrice)
                    priceAfter = unitAfter;
            }
            else if (line.Quantity is { } quantity && quantity < 0)
            {
                quantityChange = quantity;
            }
            else if (line.UnitNetPrice is { } priceDelta && priceDelta < 0
                && before?.UnitNetPrice is { } priceBefore)
            {
                quantityChange = 0;
                priceAfter = priceBefore + priceDelta;
            }
            else
            {
                // Any other after-line without a before-line counts as whole added quantity. A
                // positive quantity makes the row extra goods.
                quantityChange = line.Quantity ?? 0;
            }
            // nothing changed — not a row
            if (quantityChange == 0 && priceAfter == null)
                continue;
            var row = new SupplierCorrectionRow
            {
                Name = line.Name,
                Code = line.Code,
                InvoiceUnit = line.Unit ?? before?.Unit,
                QuantityBefore = before?.Quantity,
                PriceBefore = before?.UnitNetPrice,
                QuantityChange = quantityChange,
                PriceAfter = priceAfter,
            };
            // Rows adding goods beyond the receipt get no lot and no prefill, and they are never
            // booked.
            if (!row.IsMoreGoods)
            {
                // The match uses the original invoice's line, not the before-line, because lots
                // were received under the original's supplier item names.
                var lot = MatchLot(lots, row, SameLine(original, line));
                if (lot != null)
                {
                    row.LotId = lot.LotId;
                    Prefill(row, lot);
                }
            }
            rows.Add(row);
        }
        return rows;
    }

    /// <summary>
    /// The suggested return and price in lot units: the invoice's figures
    /// converted by how many lot units the original invoiced per invoice
    /// unit (one to one when either quantity is unknown).
    /// </summary>
    private static void Prefill(SupplierCorrectionRow row, DeliveryLineDto lot)
    {
        // Converts invoice units to lot units by the original's ratio. Example: 10 boxes invoiced
        // and 120 pieces received gives 12 per unit, so a change of -2 boxes suggests a return of
        // 24 pieces, and a new price of 60 per box becomes 5 per piece. A zero, negative or
        // unknown quantity on either side falls back to 1.
        var lotUnitsPerInvoiceUnit = row.QuantityBefore is > 0 && lot.PurchaseQuantity is > 0
            ? lot.PurchaseQuantity.Value / row.QuantityBefore.Value
            : 1m;
        // Only a negative quantity change suggests a return. The quantity is flipped to positive
        // and rounded to four places; an increase suggests nothing to return here.
        row.ReturnQuantity = row.QuantityChange < 0
            ? Math.Round(-row.QuantityChange * lotUnitsPerInvoiceUnit, 4)
            : 0;
        // With no new price the row keeps the lot's price, so null here means the price is
        // unchanged, not zero.
        row.NewUnitPrice = row.PriceAfter is { } price
            ? Math.Round(price / lotUnitsPerInvoiceUnit, 4)
            : null;
    }

    /// <summary>
    /// The lot a row returns: the one received under the original line's
    /// supplier name, else the one whose code matches the row's, else the
    /// one of that product name.
    /// </summary>
    private static DeliveryLineDto? MatchLot(
        IReadOnlyList<DeliveryLineDto> lots,
        SupplierCorrectionRow row,
        PurchaseInvoiceLineDto? original)
    {
        var name = original?.Name ?? row.Name;
        // The supplier item name is tried first, then the code, then the product name. Within each
        // step the first lot in delivery order wins, so two lots that look the same are told apart
        // only by order.
        return lots.FirstOrDefault(l => SameText(l.SupplierItemName, name))
            ?? lots.FirstOrDefault(l => row.Code != null && SameText(l.Sku, row.Code))
            ?? lots.FirstOrDefault(l => SameText(l.ProductName, name));
    }

    private static PurchaseInvoiceLineDto? SameLine(
        IEnumerable<PurchaseInvoiceLineDto> lines, PurchaseInvoiceLineDto line) =>
        lines.FirstOrDefault(l => line.Code != null && SameText(l.Code, line.Code))
            ?? lines.FirstOrDefault(l => SameText(l.Name, line.Name));

    private static bool SameText(string? a, string? b) =>
        a != null && b != null && string.Equals(a.Trim(), b.Trim(),
            StringComparison.OrdinalIgnoreCase);
}
