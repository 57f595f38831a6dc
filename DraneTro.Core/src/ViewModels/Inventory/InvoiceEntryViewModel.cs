using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Billing;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.ViewModels;

namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>
/// A delivery note blindly keyed: the operator types a supplier document as it lies in front of them, and the server decides where each line belongs.
/// Matching belongs to the server (<see cref="InvoiceService.AnalyzeAsync(AnalyzeInvoiceRequest)"/>); this class only remembers what the operator
/// chose when it could not, so the choice survives re-analysis.
/// </summary>
public partial class InvoiceEntryViewModel : ObservableObject
{
    private readonly InvoiceService _invoices;
    private readonly SupplierService _suppliers;
    private readonly ProductService _products;
    private readonly IProfileService _profile;
    private readonly SalesInvoiceService _purchases;
    private readonly StockService _stock;

    public InvoiceEntryViewModel(
        InvoiceService invoices,
        SupplierService suppliers,
        ProductService products,
        IProfileService profile,
        SalesInvoiceService purchases,
        StockService stock)
    {
        _invoices = invoices;
        _suppliers = suppliers;
        _products = products;
        _profile = profile;
        _purchases = purchases;
        _stock = stock;
    }

    [ObservableProperty]
    private bool _isLoading;

    [ObservableProperty]
    private string? _error;

    /// <summary>The supplier the whole document belongs to. Changing it re-runs the analysis.</summary>
    [ObservableProperty]
    private Guid? _supplierId;

    [ObservableProperty]
    private List<SupplierDto> _supplierList = new List<SupplierDto>();

    [ObservableProperty]
    private List<MeasurementUnitDto> _units = new List<MeasurementUnitDto>();

    [ObservableProperty]
    private List<ProductDto> _productList = new List<ProductDto>();

    [ObservableProperty]
    private List<ProductCategoryDto> _categories = new List<ProductCategoryDto>();

    [ObservableProperty]
    private string _documentNumber = string.Empty;

    [ObservableProperty]
    private DateOnly _date = DateOnly.FromDateTime(DateTime.Today);
    public bool IsLoggedIn => _profile.IsLoggedIn;
    public bool CanReceive => _profile.HasPermission(Permission.ManageStockMovements);
    public bool CanCreateProducts => _profile.HasPermission(Permission.ManageProducts);

    private bool _dateSetByUser;

    /// <summary>
    /// Lines the scan proposed a brand-new supplier for, so <see cref="SupplierId"/> must not wipe their decisions. The caller adopts the
    /// new supplier after the scan, and the decided analysis has to survive that change.
    /// </summary>
    private IReadOnlySet<InvoiceLineDraft> _scannedForNewSupplier = new HashSet<InvoiceLineDraft>();

    /// <summary>Set when the supplier changes programmatically to the one the scan recognised, so the analysis does not run twice.</summary>
    private bool _adoptingScannedSupplier;

    /// <summary>
    /// Bumped whenever the supplier changes, so an analysis still running against the previous supplier discards what it got back rather
    /// than painting a new supplier's match onto a document that is no longer its.
    /// </summary>
    private int _supplierGeneration;

    [ObservableProperty]
    private bool _isAnalyzing;

    /// <summary>
    /// How far back a receipt with the same document number still counts as the same document. Sixty days is past any payment term and
    /// past a month-end invoice being booked late, and short of a new season arriving with a recycled number.
    /// </summary>
    public static readonly TimeSpan DuplicateLookBack = TimeSpan.FromDays(60);

    /// <summary>
    /// Lines awaiting their own answer. Analyses run concurrently, so the count, not a flag, decides when the indicator goes off.
    /// </summary>
    private int _analysesInFlight;

    [ObservableProperty]
    private bool _isScanning;

    [ObservableProperty]
    private string? _scanError;

    /// <summary>
    /// Set when the document names a supplier that is not among the known ones, so the view can offer to create it. Cleared
    /// as soon as the operator creates it, which is what retires the offer.
    /// </summary>
    [ObservableProperty]
    private string? _scannedSupplierName;

    public decimal InvoiceTotal => Lines.Sum(l => l.LineTotal);

    /// <summary>Suppliers a delivery can be attributed to: no one creates a delivery under an inactive supplier.</summary>
    public IEnumerable<SupplierDto> SelectableSuppliers => SupplierList.Where(s => s.IsActive);

    [ObservableProperty]
    private bool _isSaving;

    [ObservableProperty]
    private string? _saveError;

    [ObservableProperty]
    private List<InvoiceLineDraft> _lines = [];
    public MeasurementUnitDto? UnitById(Guid? id) => Units.FirstOrDefault(u => u.Id == id);
    public ProductDto? ProductById(Guid? id) => ProductList.FirstOrDefault(p => p.Id == id);
    public string? SupplierName(Guid? id) => SupplierList.FirstOrDefault(s => s.Id == id)?.Name;

    /// <summary>
    /// Active products a line may be received into: those in the line's own unit family, so a count never lands on a weight, or all
    /// of them while the line has no known unit yet.
    /// </summary>
    public IEnumerable<ProductDto> ProductsFor(InvoiceLineDraft line) =>
        ProductList.Where(p => p.IsActive).Where(p => UnitById(line.UnitId) is not { } unit || p.RootUnitId == unit.RootUnitId).OrderBy(p => p.Name);

    /// <summary>
    /// The flag is reset in finally, so an exception thrown from a Date change handler cannot leave
    /// later operator edits treated as scan-set dates.
    /// </summary>
    private void SetDateFromScan(DateOnly date)
    {
        _settingDateFromScan = true;
        try { Date = date; }
        finally { _settingDateFromScan = false; }
    }

    private bool _settingDateFromScan;

    public InvoiceLineDraft AddLine()
    {
        var line = new InvoiceLineDraft();
        line.PropertyChanged += (_, _) => NotifyLines();
        Lines = [.. Lines, line];
        return line;
    }

    public void RemoveLine(InvoiceLineDraft line) => Lines = Lines.Where(l => !ReferenceEquals(l, line)).ToList();

    private void NotifyLines()
    {
        OnPropertyChanged(nameof(InvoiceTotal));
        OnPropertyChanged(nameof(CanSave));
    }

    partial void OnSupplierIdChanged(Guid? value)
    {
        _supplierGeneration++;
        OnPropertyChanged(nameof(CanCreateSupplierFromPurchase));
        foreach (var line in Lines)
        {
            // Both keys are reset so every line counts as unanalysed under the new supplier and
            // the next AnalyzeAsync sends it again.
            line.AnalyzedKey = null;
            line.PendingKey = null;
            // An analysis the scan already decided belongs to the supplier we are adopting, and must not be erased by it.
            if (_scannedForNewSupplier.Contains(line)) continue;
            line.Analysis = null;
            // A supplier item belongs to the previous supplier, so a UseProduct line is turned
            // into a new batch on the same product rather than kept pointing at a foreign supplier
            // item.
            if (line.Action == InvoiceLineAction.UsePosition) Decide(line, InvoiceLineAction.LinkToProduct, productId: line.ProductId);
        }
        // While adopting the scanned supplier the caller runs the analysis itself, so starting one
        // here would send the same lines twice.
        if (!_adoptingScannedSupplier) _ = AnalyzeAsync();
    }

    partial void OnDateChanged(DateOnly value)
    {
        // Only dates the operator types are marked as theirs; a date set through SetDateFromScan
        // passes through this handler with the flag raised and leaves the mark alone.
        if (!_settingDateFromScan) _dateSetByUser = true;
    }

    partial void OnLinesChanged(List<InvoiceLineDraft> value) => NotifyLines();

    partial void OnIsAnalyzingChanged(bool value) => OnPropertyChanged(nameof(CanSave));

    partial void OnIsScanningChanged(bool value) => OnPropertyChanged(nameof(CanSave));

    partial void OnIsSavingChanged(bool value)
    {
        OnPropertyChanged(nameof(CanSave));
        OnPropertyChanged(nameof(CanLinkToEarlierReceipt));
    }

    partial void OnPurchaseChanged(PurchaseInvoiceDto? value) => OnPropertyChanged(nameof(CanCreateSupplierFromPurchase));

    public async Task AnalyzeAsync()
    {
        // Only lines with a name whose key differs from both the last analysed key and the key
        // already in flight are sent, so repeated calls while typing do not re-send a line that is
        // unchanged or already awaiting its answer.
        var pending = Lines
            .Where(l => !string.IsNullOrWhiteSpace(l.Name))
            .Select(l => (Line: l, Key: KeyOf(l)))
            .Where(x => x.Line.AnalyzedKey != x.Key && x.Line.PendingKey != x.Key)
            .ToList();
        if (pending.Count == 0) return;

        // The generation is captured before the await; the comparison after the await is what lets
        // a reply for a previous supplier be dropped.
        var generation = _supplierGeneration;
        // PendingKey is set before the request goes out, so a second AnalyzeAsync started while
        // this one runs skips these lines instead of sending them again.
        foreach (var (line, key) in pending) line.PendingKey = key;
        _analysesInFlight++;
        IsAnalyzing = true;
        ApiResult<AnalyzeInvoiceResponse> result;
        try
        {
            result = await _invoices.AnalyzeAsync(new AnalyzeInvoiceRequest(SupplierId, [.. pending.Select(x => x.Line.ToInput())]));
        }
        finally
        {
            // The counter is decremented in finally, so a call that throws still releases the
            // indicator; IsAnalyzing only drops once every concurrent call has returned.
            _analysesInFlight--;
            IsAnalyzing = _analysesInFlight > 0;
        }

        // The supplier changed while the server was answering: that reply describes the previous supplier's catalogue, so it must not be
        // applied. Lines keep their state and the new supplier's own analysis replaces what is here.
        if (generation != _supplierGeneration) return;

        // A PendingKey is cleared only when it still holds this call's key; a newer call that took
        // over the line with another key keeps its own marker.
        foreach (var (line, key) in pending) if (line.PendingKey == key) line.PendingKey = null;

        if (result is not { IsSuccess: true, Data: { } response })
        {
            // No answer means no opinion, not a guessed one: a wrong match is worse than an empty row.
            foreach (var (line, key) in pending) if (!line.IsDecidedByUser && KeyOf(line) == key) { line.Analysis = null; Decide(line, null); }
            return;
        }

        foreach (var analysis in response.Lines)
        {
            // The response index refers to the position in the pending list, not in Lines; an
            // index outside that list is ignored rather than applied to an unrelated line.
            if (analysis.Index < 0 || analysis.Index >= pending.Count) continue;
            var (line, key) = pending[analysis.Index];
            if (KeyOf(line) != key) continue; // the operator moved on before the answer came back
            Apply(line, analysis);
            // The key is read again instead of reusing the sent one; the check above guarantees
            // they are equal, so the line counts as analysed for exactly what was sent.
            line.AnalyzedKey = KeyOf(line);
        }
        NotifyLines();
    }

    /// <summary>
    /// The key covers the fields that make up a line's identity for matching; quantity and price
    /// are left out, so editing them never triggers a new analysis.
    /// </summary>
    private static string KeyOf(InvoiceLineDraft line) => $"{line.Name.Trim()}|{line.Sku.Trim()}|{line.UnitId}|{line.UnitText}";

    /// <summary>
    /// Show what the server proposed and, unless the operator has already decided the line, take its recommendation as the line's action.
    /// </summary>
    public void Apply(InvoiceLineDraft line, InvoiceLineAnalysis analysis)
    {
        line.Analysis = analysis;
        // Pricing fields belong to the document, but they are reference data (how much a pack weighs, which unit it counts in) rather than
        // part of the identity a match was chosen for, so they may be proposed even to a line the operator already decided.
        // A field the operator has set stays theirs.
        line.ApplyFromAnalysis(() =>
        {
            if (analysis.Kind == InvoiceMatchKind.SupplierItem)
            {
                // A supplier item's unit replaces the line's one unless the operator chose it; a
                // null suggestion keeps the current unit.
                if (!line.IsUnitSetByUser) line.UnitId = analysis.UnitId ?? line.UnitId;
                // A supplier conversion owns its pack fields: a matched product still being typed into carries only a purchase-unit
                // guess, and keeping that guess after the supplier has answered is what turns a 6-pack into one packaging unit.
                if (!line.IsPackSetByUser)
                {
                    line.PackQuantity = analysis.PackQuantity;
                    line.PackLabel = analysis.PackLabel ?? string.Empty;
                }
                return;
            }
            // For a pick the product owns the unit; the suggestion fills it only over a blank.
            if (line.UnitId is null) line.UnitId = analysis.UnitId;
            if (line.PackQuantity is null && analysis.PackQuantity is { } pack)
            {
                line.PackQuantity = pack;
                if (string.IsNullOrWhiteSpace(line.PackLabel)) line.PackLabel = analysis.PackLabel ?? string.Empty;
            }
        });

        // Pricing fields are proposed above even for a decided line; from here on the operator's
        // decision is never overwritten.
        if (line.IsDecidedByUser) return;
        if (analysis is { Kind: InvoiceMatchKind.SupplierItem, SupplierItemId: { } supplierItemId }) Decide(line, InvoiceLineAction.UsePosition, supplierItemId, analysis.ProductId);
        else if (analysis is { Recommendation: InvoiceRecommendation.ProductMatchKnownSupplier or InvoiceRecommendation.ProductMatchNewSupplier, ProductId: { } existing }) Decide(line, InvoiceLineAction.LinkToProduct, productId: existing);
        else if (CanCreateProducts) Decide(line, InvoiceLineAction.CreateProduct);
        else Decide(line, null);
    }

    private void Decide(InvoiceLineDraft line, InvoiceLineAction? action, Guid? supplierItemId = null, Guid? productId = null)
    {
        line.Action = action;
        // Identifiers the action does not use are cleared, so a line never carries a stale
        // supplier item or product from an earlier decision.
        line.SupplierItemId = action == InvoiceLineAction.UsePosition ? supplierItemId : null;
        line.ProductId = action is InvoiceLineAction.UsePosition or InvoiceLineAction.LinkToProduct ? productId : null;
        // The product name is prefilled from the line name only when empty, so a name the operator
        // already typed survives a second decision.
        if (action == InvoiceLineAction.CreateProduct && string.IsNullOrWhiteSpace(line.NewProductName)) line.NewProductName = line.Name.Trim();
        NotifyLines();
    }

    /// <summary>The operator picked the product. The matched supplier item is kept only when it leads to that same product.</summary>
    public void ChooseProduct(InvoiceLineDraft line, Guid productId)
    {
        line.IsDecidedByUser = true;
        // The supplier item is kept only when the operator picks the very product it maps to; any
        // other pick becomes a plain new batch on that product.
        if (line.Analysis is { Kind: InvoiceMatchKind.SupplierItem, SupplierItemId: { } supplierItemId, ProductId: { } proposed } && proposed == productId)
            Decide(line, InvoiceLineAction.UsePosition, supplierItemId, productId);
        else Decide(line, InvoiceLineAction.LinkToProduct, productId: productId);
    }

    /// <summary>An explicit choice: choosing to create a product on a suggested match must not have a matching proposal silently undo it.</summary>
    public void ChooseCreateProduct(InvoiceLineDraft line)
    {
        // Without create permission the call does nothing, leaving the line's current decision
        // unchanged.
        if (!CanCreateProducts) return;
        line.IsDecidedByUser = true;
        Decide(line, InvoiceLineAction.CreateProduct);
    }

    /// <summary>The product the line will receive into, if the decision names one — for pricing hints that are about stock, not about the document.</summary>
    public ProductDto? TargetProduct(InvoiceLineDraft line) =>
        line.Action is InvoiceLineAction.UsePosition or InvoiceLineAction.LinkToProduct ? ProductById(line.ProductId) : null;

    /// <summary>What, if anything, keeps a line from being sent. Reported one line at a time so the document can name it.</summary>
    public InvoiceLineIssue IssueOf(InvoiceLineDraft line)
    {
        if (string.IsNullOrWhiteSpace(line.Name)) return InvoiceLineIssue.NameMissing;
        // Quantity must be strictly positive; a price of zero passes, so free goods can be
        // received, while a negative price cannot.
        if (line.Quantity is not { } qty || qty <= 0) return InvoiceLineIssue.QuantityInvalid;
        if (line.UnitPrice is not { } price || price < 0) return InvoiceLineIssue.PriceInvalid;
        if (line.PackQuantity is { } pack && pack <= 0) return InvoiceLineIssue.PackInvalid;
        if (UnitById(line.UnitId) is not { } unit) return InvoiceLineIssue.UnitMissing;
        var decided = line.Action switch
        {
            InvoiceLineAction.UsePosition => line.SupplierItemId is not null,
            InvoiceLineAction.LinkToProduct => line.ProductId is not null,
            InvoiceLineAction.CreateProduct => CanCreateProducts,
            null => false,
            _ => true,
        };
        if (!decided) return InvoiceLineIssue.DecisionMissing;
        if (line.Action == InvoiceLineAction.CreateProduct && string.IsNullOrWhiteSpace(line.NewProductName)) return InvoiceLineIssue.NewProductNameMissing;
        // Checked after the decision so a product in another unit family is reported as
        // incompatible, not as missing.
        if (TargetProduct(line) is { } target && target.RootUnitId != unit.RootUnitId) return InvoiceLineIssue.UnitIncompatible;
        return InvoiceLineIssue.None;
    }

    public bool CanSave =>
        CanReceive && !IsSaving && !IsAnalyzing && !IsScanning && Lines.Count > 0
        && Lines.All(l => IssueOf(l) == InvoiceLineIssue.None)
        && (PossibleDuplicate is null || DuplicateConfirmed);

    /// <summary>
    /// Receives the document into stock and, when it came from a purchase invoice, marks that invoice as received.
    /// </summary>
    public async Task<ReceiveInvoiceResponse?> SaveAsync()
    {
        // CanSave is checked again because the command may be invoked after the state it was
        // enabled for has changed.
        if (!CanSave) return null;
        IsSaving = true;
        SaveError = null;

        var payload = new ReceiveInvoiceRequest(
            SupplierId,
            string.IsNullOrWhiteSpace(DocumentNumber) ? null : DocumentNumber.Trim(),
            ReceivedAt(Date),
            [.. Lines.Select(l => new ReceiveInvoiceLine(
                l.Name.Trim(),
                string.IsNullOrWhiteSpace(l.Sku) ? null : l.Sku.Trim(),
                l.Quantity!.Value,
                l.UnitId!.Value,
                l.PackQuantity,
                string.IsNullOrWhiteSpace(l.PackLabel) ? null : l.PackLabel.Trim(),
                l.UnitPrice!.Value,
                l.Action!.Value,
                l.SupplierItemId,
                l.ProductId,
                l.Action == InvoiceLineAction.CreateProduct
                    ? new NewProductFields(l.NewProductName.Trim(), null, l.NewProductCategoryId, null, null)
                    : null,
                l.ExpiryDate,
                null))]);

        var result = await _invoices.ReceiveAsync(payload);
        // IsSaving is cleared before the purchase status call, so the operator regains the screen
        // as soon as stock is received.
        IsSaving = false;
        if (result is not { IsSuccess: true, Data: { } received })
        {
            SaveError = result?.ErrorMessage;
            return null;
        }

        // The purchase is recorded last and best-effort: a card that failed to carry its batch over is for the operator to see,
        // not a reason to report the invoice as un-worked when its lines are in stock.
        if (PurchaseInvoiceId is { } purchaseId)
        {
            var recorded = await _purchases.SetPurchaseStatusAsync(purchaseId, new SetPurchaseInvoiceStatusRequest(PurchaseInvoiceStatus.Received, received.ReceiptBatchId));
            // A failed status update is reported separately and the receipt is still returned,
            // because its stock is already in.
            PurchaseLinkError = recorded.IsSuccess ? null : recorded.ErrorMessage;
        }
        return received;
    }
    #region Zakupy z KSeF

    [ObservableProperty]
    private Guid? _purchaseInvoiceId;

    [ObservableProperty]
    private PurchaseInvoiceDto? _purchase;
    [ObservableProperty]
    private PurchaseFillIssue _purchaseIssue;

    [ObservableProperty]
    private string? _purchaseIssueDetail;

    [ObservableProperty]
    private string? _purchaseLinkError;

    /// <summary>
    /// An earlier receipt with the same document number, when one was found. Setting one holds the save until the operator has
    /// confirmed the document is a different one, and clearing it releases the guard.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanSave), nameof(CanLinkToEarlierReceipt))]
    private DeliverySummaryDto? _possibleDuplicate;

    /// <summary>The operator has seen the warning above and chosen to receive the document anyway.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanSave))]
    private bool _duplicateConfirmed;

    public bool CanCreateSupplierFromPurchase => Purchase is not null && SupplierId is null && CanReceive;

    public async Task<bool> LoadPurchaseAsync(Guid id)
    {
        PurchaseIssue = PurchaseFillIssue.None;
        PurchaseIssueDetail = null;
        // The duplicate warning and its confirmation are reset first, so a confirmation given for
        // one invoice never carries over to the next.
        PossibleDuplicate = null;
        DuplicateConfirmed = false;
        var result = await _purchases.GetPurchaseAsync(id);
        if (result is not { IsSuccess: true, Data: { } invoice })
        {
            PurchaseIssue = PurchaseFillIssue.Unavailable;
            PurchaseIssueDetail = result?.ErrorMessage;
            return false;
        }

        // Purchase is set even when the fill is refused below, so the view can show which invoice
        // was refused.
        Purchase = invoice;
        if (invoice.Summary.Status == PurchaseInvoiceStatus.Received)
            return Fail(PurchaseFillIssue.AlreadyReceived);
        if (invoice.CorrectedKsefNumber is not null || invoice.CorrectedInvoiceNumber is not null)
            return Fail(PurchaseFillIssue.Correction);
        if (invoice.ParseProblem is { } problem)
        {
            PurchaseIssueDetail = problem;
            return Fail(PurchaseFillIssue.Unreadable);
        }

        // Only lines with a positive quantity that do not describe the state before a correction become stock.
        Lines = [];
        foreach (var row in invoice.Lines.Where(l => !l.IsStateBefore && l.Quantity is > 0))
        {
            var line = AddLine();
            line.Name = row.Name;
            line.Sku = row.Code ?? string.Empty;
            line.Quantity = row.Quantity;
            line.UnitText = row.Unit;
            // The net unit price is rounded to two decimals with halves away from zero; 12.345
            // becomes 12.35 and 12.344 becomes 12.34.
            line.UnitPrice = row.UnitNetPrice is { } net ? Math.Round(net, 2, MidpointRounding.AwayFromZero) : null;
        }
        // If no row qualifies, one empty line is still added so the document is never left without
        // a line to type into.
        if (Lines.Count == 0) AddLine();

        DocumentNumber = invoice.Summary.InvoiceNumber;
        SetDateFromScan(invoice.SaleDate ?? invoice.Summary.IssueDate);
        PurchaseInvoiceId = id;

        // A supplier matches only when active and sharing the normalised tax id; an empty
        // normalised id never matches, so two blank ids are not treated as the same supplier.
        var supplier = SupplierList.FirstOrDefault(s => s.IsActive && SameNip(s.TaxId, invoice.Summary.SellerNip));
        ScannedSupplierName = supplier is null ? invoice.Summary.SellerName ?? invoice.Summary.SellerNip : null;
        // Setting SupplierId already starts an analysis through OnSupplierIdChanged; the explicit
        // call runs only when the supplier is unchanged or unknown.
        if (supplier is not null && SupplierId != supplier.Id) SupplierId = supplier.Id;
        else await AnalyzeAsync();
        OnPropertyChanged(nameof(CanCreateSupplierFromPurchase));
        NotifyLines();
        // The duplicate search runs last, once the document number and supplier have been filled
        // in.
        PossibleDuplicate = await FindEarlierReceiptAsync(invoice, supplier?.Id);
        return true;

        bool Fail(PurchaseFillIssue issue)
        {
            PurchaseIssue = issue;
            return false;
        }
    }

    /// <summary>
    /// Linking needs the loaded purchase, because it marks that purchase as received against the
    /// earlier batch.
    /// </summary>
    public bool CanLinkToEarlierReceipt => CanReceive && PossibleDuplicate is not null && PurchaseInvoiceId is not null && !IsSaving;

    /// <summary>The operator has read the warning and is certain this is a different document that happens to share the number.</summary>
    public void ConfirmNotDuplicate() => DuplicateConfirmed = true;

    /// <summary>
    /// This document IS an earlier receipt, seen a second time: the purchase card points at that batch and its stock is not entered again.
    /// </summary>
    public async Task<bool> LinkToEarlierReceiptAsync()
    {
        if (!CanLinkToEarlierReceipt) return false;

        IsSaving = true;
        SaveError = null;
        // The purchase is pointed at the earlier batch's id and no stock is entered, so the goods
        // are not counted twice.
        var linked = await _purchases.SetPurchaseStatusAsync(PurchaseInvoiceId!.Value, new SetPurchaseInvoiceStatusRequest(PurchaseInvoiceStatus.Received, PossibleDuplicate!.Id));
        IsSaving = false;
        if (!linked.IsSuccess) { SaveError = linked.ErrorMessage; return false; }
        return true;
    }

    /// <summary>
    /// The delivery this document already produced, if one was taken from the same supplier within the look-back window.
    /// </summary>
    private async Task<DeliverySummaryDto?> FindEarlierReceiptAsync(PurchaseInvoiceDto invoice, Guid? supplierId)
    {
        var number = NormalizeDocumentNumber(invoice.Summary.InvoiceNumber);
        // A number that normalises to nothing cannot identify a document, so no duplicate is
        // searched for.
        if (number.Length == 0) return null;

        // The window runs back from the sale date, or the issue date without one; a sale on 1
        // March searches deliveries from 31 December on.
        var issued = (invoice.SaleDate ?? invoice.Summary.IssueDate).ToDateTime(TimeOnly.MinValue, DateTimeKind.Utc) - DuplicateLookBack;
        // The server search is only a prefilter of at most 200 results; the exact comparison is
        // the normalised one below.
        var result = await _stock.GetDeliveriesAsync(issued, null, invoice.Summary.InvoiceNumber.Trim(), 200);
        if (result is not { IsSuccess: true, Data: { } candidates }) return null;

        return candidates
            .Where(d => d.DocumentNumber is not null && NormalizeDocumentNumber(d.DocumentNumber) == number)
            .Where(d => supplierId is null || d.SupplierId is null || d.SupplierId == supplierId)
            .OrderByDescending(d => d.ReceivedAt)
            .FirstOrDefault();
    }

    /// <summary>
    /// A document number in the form two copies of it are compared in: no whitespace, and case ignored, because the same invoice is
    /// sometimes quoted back as "4462/PR/2026" and sometimes as "4462 / PR/2026" or " 4462/pr/2026 ". The words are never
    /// changed — the receipt keeps what the operator typed — this is only how two of them are judged to be one document.
    /// </summary>
    public static string NormalizeDocumentNumber(string? number) =>
        string.Concat((number ?? string.Empty).Where(c => !char.IsWhiteSpace(c))).ToUpperInvariant();

    /// <summary>
    /// The supplier the invoice names, when no saved one matched it: created from its own data (name, NIP, address) and adopted for the
    /// receipt, so the document's lines can be analysed against a real supplier in the same step instead of being sent away to another
    /// screen. The analysis that the adoption re-runs is the point — it is what finds the prices and codes from earlier deliveries.
    /// </summary>
    public async Task<bool> CreateSupplierFromPurchaseAsync()
    {
        if (!CanCreateSupplierFromPurchase || Purchase is not { } invoice) return false;

        var result = await _suppliers.CreateAsync(new CreateSupplierRequest(
            invoice.Summary.SellerName ?? invoice.Summary.SellerNip, null, null, null,
            invoice.Summary.SellerNip, invoice.SellerAddress, null));
        if (result is not { IsSuccess: true, Data: { } supplier })
        {
            SaveError = result?.ErrorMessage;
            return false;
        }

        // The new supplier is added to the list before SupplierId is set, so lookups by id find it
        // at once.
        SupplierList = [.. SupplierList, supplier];
        ScannedSupplierName = null;
        // Setting the id re-runs the analysis against the new supplier through
        // OnSupplierIdChanged.
        SupplierId = supplier.Id;
        OnPropertyChanged(nameof(CanCreateSupplierFromPurchase));
        return true;
    }

    private static bool SameNip(string a, string b)
    {
        var left = TaxIdRules.NormalizeNip(a);
        return left is { Length: > 0 } && left == TaxIdRules.NormalizeNip(b);
    }

    /// <summary>
    /// The moment the goods arrived, as the operator stands in the warehouse. A document dated today is stamped with this instant rather
    /// than with midnight, so two deliveries taken on the same day come out in their own order and succession keeps its meaning. An
    /// earlier date — a late invoice, a backdated entry — is recorded at midday: it marks the day and the later deliveries on it still
    /// outrank it.
    /// </summary>
    public static DateTime ReceivedAt(DateOnly date, DateTime? now = null)
    {
        var moment = now ?? DateTime.Now;
        // A date of today or later takes the current instant; an earlier one takes local noon of
        // that day, both converted to UTC.
        return date >= DateOnly.FromDateTime(moment)
            ? moment.ToUniversalTime()
            : date.ToDateTime(new TimeOnly(12, 0), DateTimeKind.Local).ToUniversalTime();
    }

    /// <summary>
    /// Loads suppliers, units, products and categories, and starts the document with one empty line.
    /// </summary>
    public async Task LoadAsync()
    {
        IsLoading = true;
        Error = null;

        var suppliersTask = _suppliers.GetAllAsync();
        var unitsTask = _products.GetUnitsAsync();
        var productsTask = _products.GetAllAsync();
        var categoriesTask = _products.GetCategoriesAsync();
        // The four loads run concurrently; only unit and product failures are reported, and the
        // product error is kept only if no unit error came first.
        await Task.WhenAll(suppliersTask, unitsTask, productsTask, categoriesTask);

        if (suppliersTask.Result is { IsSuccess: true } suppliers) SupplierList = suppliers.Data ?? [];
        if (unitsTask.Result is { IsSuccess: true } units) Units = (units.Data ?? []).OrderBy(x => x.Name).ToList();
        else Error = unitsTask.Result?.ErrorMessage;
        if (productsTask.Result is { IsSuccess: true } products) ProductList = products.Data ?? [];
        else Error ??= productsTask.Result?.ErrorMessage;
        // Categories with a standard key sort first, then by their sort order; inactive ones are
        // left out.
        if (categoriesTask.Result is { IsSuccess: true } categories) Categories = (categories.Data ?? []).Where(x => x.IsActive).OrderBy(x => x.StandardKey is null).ThenBy(x => x.SortOrder).ToList();

        // A line is added only when none exists, so reloading keeps lines already entered or
        // filled from a purchase.
        if (Lines.Count == 0) AddLine();
        IsLoading = false;
    }

    #endregion
}
