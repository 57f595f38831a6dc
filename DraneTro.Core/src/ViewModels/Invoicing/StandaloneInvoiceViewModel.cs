using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Billing;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Inventory;
using DraneTro.Contracts.Tax;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Invoicing;

/// <summary>
/// Standalone invoice composer (PRODUCT_scope §8.6, §11.5a, FS-INV-005..012). Lines fill from the menu, an
/// inventory plan or the stock list; goods lines show on-hand and warn on short stock (mirror — posting issues
/// stock down).
/// </summary>
public partial class StandaloneInvoiceViewModel : ObservableObject
{
    private readonly SalesInvoiceService _invoices;
    private readonly TaxService _taxes;
    private readonly OfferItemService _offerItems;
    private readonly StockService _stock;
    private readonly SupplyPlanService _plans;
    private readonly SettingsService _settings;
    private readonly IProfileService _profile;
    private readonly ModuleService _modules;

    /// <summary>
    /// A single engine and rounding policy are shared by every instance; the policy rounds VAT per
    /// line and then sums the lines.
    /// </summary>
    private static readonly ITaxEngine Engine = new TaxEngine();
    private static readonly RoundingPolicy Policy = new("PL-HU-RATE-PROV", RoundingMode.HalfUp, VatRoundingLevel.PerLine, 6);

    [ObservableProperty] private bool _isLoading;
    [ObservableProperty] private string? _error;
    [ObservableProperty] private DateOnly? _saleDate;
    [ObservableProperty] private Guid? _supplyPlanId;
    [ObservableProperty] private string? _supplyPlanName;
    [ObservableProperty] private bool _isSubmitting;
    [ObservableProperty] private string? _submitError;
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsTestDocument))]
    private InvoiceEnvironment _environment = InvoiceEnvironment.Test;   // the tenant's PROD/TEST mode badge (NF-016)

    /// <summary>The tenant tax catalog / menu / products / open plans, for the composer's pickers.</summary>
    [ObservableProperty] private IReadOnlyList<TaxDto> _taxList = [];
    [ObservableProperty] private IReadOnlyList<OfferItemDto> _menuItems = [];
    [ObservableProperty] private IReadOnlyList<ProductStockDto> _products = [];
    [ObservableProperty] private IReadOnlyList<SupplyPlanSummaryDto> _openPlans = [];
    [ObservableProperty] private bool _pricesIncludeTax = true;
    [ObservableProperty] private IReadOnlyList<string> _planSkipped = [];   // plan lines skipped when filling

    /// <summary>Takes the shared buyer card; it is started standalone on each load.</summary>
    public StandaloneInvoiceViewModel(SalesInvoiceService invoices, TaxService taxes, OfferItemService offerItems, StockService stock,
        SupplyPlanService plans, SettingsService settings, IProfileService profile, ModuleService modules, IssueInvoiceViewModel buyer)
    {
        _invoices = invoices; _taxes = taxes; _offerItems = offerItems; _stock = stock; _plans = plans; _settings = settings; _profile = profile; _modules = modules;
        Buyer = buyer;
        // Any buyer card change re-gates the submit button through CanSubmit.
        buyer.PropertyChanged += (_, _) =>
        {
            OnPropertyChanged(nameof(CanSubmit));
        };
    }

    /// <summary>Lines authored so far (oldest first).</summary>
    public List<StandaloneInvoiceLine> Lines { get; } = [];

    public bool IsLoggedIn => _profile.IsLoggedIn;
    public bool CanView => _modules.IsInvoicingEnabled && _profile.HasPermission(Permission.IssueInvoices);
    public bool CanUseStock => _modules.IsInventoryEnabled;     // stock pickers/fill follow the Inventory module toggle (D-061)

    /// <summary>The buyer card — the composer's single source of truth for Business/Consumer, tax-ID format and
    /// JST/GV/pay data (FS-KSEF-NEW-041).</summary>
    public IssueInvoiceViewModel Buyer { get; }

    /// <summary>Whether issuing now creates a TEST document (the tenant's PROD/TEST mode, default) — drives the composer's mode badge (NF-016).</summary>
    public bool IsTestDocument => Environment != InvoiceEnvironment.Production;

    /// <summary>The live compute preview (recomputed on every line/price-mode change) — the totals the composer snapshots on issue (FS-INV-009).</summary>
    public TaxResult? Preview { get; private set; }

    /// <summary>Whether any goods line exceeds on-hand (a warning — selling from foreign stock is allowed, posting handles it).</summary>
    public bool HasShortStock => Lines.Any(l => l.IsShortOfStock);

    public bool CanSubmit => CanView && !IsSubmitting && Lines.Count > 0 && Lines.All(l => l.IsComplete)
        && Buyer.IsBuyerValid && Preview is { IsUsable: true };

    /// <summary>One-tap default for new lines: the catalog tax flagged default, else the only tax.</summary>
    private Guid? DefaultTaxId => TaxList.FirstOrDefault(t => t.IsDefault)?.Id ?? (TaxList.Count == 1 ? TaxList[0].Id : null);

    /// <summary>Resets the composer and fetches the tenant tax catalog, the dispatchable menu, the stock list and the open plans.</summary>
    public async Task LoadAsync()
    {
        IsLoading = true;
        Error = null;
        // The buyer card is reset for each load; its IdempotencyKey is the one used on issue.
        Buyer.StartStandalone();
        PricesIncludeTax = _modules.IsTaxInclusive;     // the org's tax model default (NF-015)
        Environment = await ReadEnvironmentAsync();     // the tenant's PROD/TEST mode (NF-016)

        var taxResult = await _taxes.GetAllAsync();
        // Without the tax catalog no line can be priced, so loading stops here, leaving menu,
        // stock and plans unfetched.
        if (taxResult is not { IsSuccess: true, Data: { } taxes })
        {
            Error = taxResult?.ErrorMessage;
            IsLoading = false;
            return;
        }
        TaxList = taxes;
        var menuResult = await _offerItems.GetAvailableAsync();
        // A failed menu, stock or plan fetch falls back to an empty list rather than blocking the
        // composer.
        MenuItems = menuResult is { IsSuccess: true, Data: { } menu } ? menu : [];
        // Stock and plans are fetched only while the Inventory module is on. Otherwise whatever
        // was loaded earlier stays.
        if (CanUseStock)
        {
            var stockResult = await _stock.GetOnHandAsync(includeInactive: false);
            Products = stockResult is { IsSuccess: true, Data: { } products } ? products : [];
            var plansResult = await _plans.GetAllAsync();
            OpenPlans = plansResult is { IsSuccess: true, Data: { } allPlans }
                ? allPlans.Where(p => p.InvoicedDocumentId is null).ToList()
                : [];
        }
        // Recompute runs after loading so the preview picks up the new tax list and price mode.
        IsLoading = false;
        Recompute();
    }

    /// <summary>The tenant's configured PROD/TEST mode, read from the organisation settings; a non-KSeF org is <see cref="InvoiceEnvironment.Production"/>, and an absent/unreadable row defaults to <see cref="InvoiceEnvironment.Test"/> — until proven PROD, a new-KSeF document is a test document (NF-016).</summary>
    private async Task<InvoiceEnvironment> ReadEnvironmentAsync()
    {
        // Without KSeF there is no test environment to send to, so the settings row is not read at
        // all and the document is always Production.
        if (!_modules.UsesKsef)
            return InvoiceEnvironment.Production;
        var settingsResult = await _settings.GetOrganizationAsync();
        var value = settingsResult is { IsSuccess: true, Data: { } settings }
            ? settings.FirstOrDefault(s => s.Key == "invoicing.environment")?.Value
            : null;
        // Anything unparsable, or a numeric value outside the enum, counts as Test, so a missing
        // or mistyped setting can never make a document look like Production.
        return Enum.TryParse<InvoiceEnvironment>(value, true, out var parsed) && Enum.IsDefined(parsed)
            ? parsed
            : InvoiceEnvironment.Test;
    }

    /// <summary>Adds a line from the menu (the item's price, or a picked size/variant's).</summary>
    public StandaloneInvoiceLine AddMenuItem(OfferItemDto item, OfferItemVariantDto? variant = null, decimal quantity = 1m)
        => Add(new StandaloneInvoiceLine
        {
            Source = SalesLineSource.CatalogItem,
            SourceId = item.Id,
            VariantId = variant?.Id,
            Description = variant is null ? item.Name : $"{item.Name} — {variant.Name}",
            UnitPrice = variant?.Price ?? item.Price,
            TaxId = item.TaxId ?? DefaultTaxId,
            Quantity = quantity,
        });

    /// <summary>Adds a goods line from the stock list (on-hand shown; a short warning if over).</summary>
    public StandaloneInvoiceLine AddProduct(ProductStockDto product)
        => Add(new StandaloneInvoiceLine
        {
            Source = SalesLineSource.StockProduct,
            SourceId = product.ProductId,
            OnHand = product.OnHand,
            Description = product.ProductName,
            Unit = product.UnitAbbreviation,
            TaxId = DefaultTaxId,
        });

    /// <summary>Adds a blank service line (a free typed line — price it, set the tax).</summary>
    public StandaloneInvoiceLine AddService()
        => Add(new StandaloneInvoiceLine { Source = SalesLineSource.Service, TaxId = DefaultTaxId });

    public void RemoveLine(StandaloneInvoiceLine line)
    {
        // Detach before removing so the removed line no longer drives Recompute.
        line.PropertyChanged -= OnLineChanged;
        Lines.Remove(line);
        Recompute();
    }

    /// <summary>Fills the composer from an inventory plan: menu lines (item or size/variant) become lines priced from the menu; lines whose
    /// menu entry is gone are listed in <see cref="PlanSkipped"/>. The plan is remembered for the issue call
    /// (non-binding submit-time re-check).</summary>
    public async Task<bool> FillFromPlanAsync(Guid planId)
    {
        var result = await _plans.GetByIdAsync(planId);
        if (result is not { IsSuccess: true, Data: { } plan })
        {
            // A fetch failure is reported through SubmitError, not Error, so the loaded composer
            // stays usable.
            SubmitError = result?.ErrorMessage;
            return false;
        }
        // Handlers are detached before Clear so that replaced lines can't keep triggering
        // Recompute on this composer.
        foreach (var removed in Lines.ToList())
            removed.PropertyChanged -= OnLineChanged;
        Lines.Clear();
        var skipped = new List<string>();
        foreach (var planLine in plan.Lines)
        {
            var (item, variant) = MenuEntryOf(planLine);
            // A plan line whose menu entry no longer exists is skipped and reported by name
            // instead of failing the whole fill.
            if (item is null)
                skipped.Add(planLine.TargetName);
            else
                AddMenuItem(item, variant, planLine.Quantity);
        }
        // The plan is remembered only after a successful fetch. A failed fetch leaves the current
        // lines and plan untouched.
        SupplyPlanId = plan.Id;
        SupplyPlanName = plan.Name;
        PlanSkipped = skipped;
        Recompute();
        return true;
    }

    /// <summary>A plan line's menu entry: a menu item, or one of its sizes/variants (the loaded menu carries
    /// each item's sizes/variants) — a size already resolved to an Item dispatches a menu item; else looked up.</summary>
    private (OfferItemDto?, OfferItemVariantDto?) MenuEntryOf(SupplyPlanLineDto line)
    {
        // Non-variant targets match a menu item by id. Variant targets scan each item's variants,
        // and the first match wins.
        if (line.TargetType != RecipeTargetType.OfferItemVariant)
            return (MenuItems.FirstOrDefault(i => i.Id == line.TargetId), null);
        foreach (var item in MenuItems)
        {
            var variant = item.Variants.FirstOrDefault(v => v.Id == line.TargetId);
            if (variant is not null)
                return (item, variant);
        }
        return (null, null);
    }

    /// <summary>Clears the remembered plan (a manually edited composer no longer equals its plan).</summary>
    public void ClearPlan()
    {
        SupplyPlanId = null;
        SupplyPlanName = null;
        PlanSkipped = [];
    }

    private StandaloneInvoiceLine Add(StandaloneInvoiceLine line)
    {
        // Every line change recomputes the preview, which also refreshes HasShortStock and
        // CanSubmit.
        line.PropertyChanged += OnLineChanged;
        Lines.Add(line);
        Recompute();
        return line;
    }

    private void OnLineChanged(object? sender, PropertyChangedEventArgs e) => Recompute();

    partial void OnPricesIncludeTaxChanged(bool value) => Recompute();

    partial void OnSaleDateChanged(DateOnly? value) => Recompute();

    partial void OnIsSubmittingChanged(bool value) => OnPropertyChanged(nameof(CanSubmit));

    /// <summary>The live compute preview, valid only while every line is costable and the tax catalog is loaded;
    /// otherwise null.</summary>
    private void Recompute()
    {
        Preview = null;
        // The preview needs every line to have a tax, a quantity above zero and a price of zero or
        // more, plus a loaded tax catalog. If any of these fails, Preview stays null and CanSubmit
        // stays false.
        if (Lines.Count > 0 && Lines.All(l => l.TaxId.HasValue && l.Quantity > 0m && l.UnitPrice >= 0m) && TaxList.Count > 0)
        {
            // The rule set is rebuilt from the tenant tax list on every recompute, with the tax
            // GUID (N format) as both the rule and category key. A zero rate is treated as Exempt
            // and anything else as Standard.
            var ruleSet = new TaxRuleSetVersion("tenant-taxes", 1, DateOnly.MinValue, null, "tenant-taxes",
                TaxList.Select(t => new TaxRuleRow(t.Id.ToString("N"), t.Id.ToString("N"), t.Value,
                    t.Value == 0m ? RateKind.Exempt : RateKind.Standard)).ToList());
            var request = new TaxRequest(
                Jurisdiction: "PL",
                TaxPointDate: SaleDate ?? DateOnly.FromDateTime(DateTime.Today),
                Currency: "PLN",
                MinorUnits: 2,
                Basis: PricesIncludeTax ? PriceBasis.Gross : PriceBasis.Net,
                SupplyType: "OnPremise",
                BuyerKind: Buyer.IsBusiness ? "Business" : "Consumer",
                SellerVatRegistered: true,
                Lines: [.. Lines.Select((l, i) => new TaxLine($"L{i}", null, l.TaxId!.Value.ToString("N"), l.Quantity, l.UnitPrice))],
                Discounts: []);
            Preview = Engine.Calculate(request, ruleSet, Policy);
        }
        // Lines is a plain List, so these notifications are how bindings learn about edits to it.
        OnPropertyChanged(nameof(Preview));
        OnPropertyChanged(nameof(Lines));
        OnPropertyChanged(nameof(HasShortStock));
        OnPropertyChanged(nameof(CanSubmit));
    }

    /// <summary>Submits the composed line set through the one authorization path; null when nothing valid to send.</summary>
    public async Task<ApiResult<SalesDocumentDto>?> SubmitAsync()
    {
        // CanSubmit also guards against a double submit, because IsSubmitting is set before the
        // first await.
        if (!CanSubmit)
            return null;
        IsSubmitting = true;
        SubmitError = null;
        try
        {
            // The one buyer-card pipeline (no-VAT line, new-KSeF buyer DTO) — the same call the sales-order path makes.
            var buyer = await Buyer.BuildBuyerAsync();
            // A null buyer means the card rejected its data. Nothing is sent in that case.
            if (buyer is null)
            {
                // The card already reported why.
                SubmitError = Buyer.SubmitError;
                return null;
            }
            var request = new IssueStandaloneInvoiceRequest(
                Buyer: buyer,
                Lines: [.. Lines.Select(l => new StandaloneInvoiceLineRequest(
                    l.Source, l.SourceId, l.VariantId, l.Description.Trim(), l.Quantity, l.UnitPrice,
                    l.TaxId!.Value, string.IsNullOrWhiteSpace(l.Unit) ? null : l.Unit.Trim()))],
                PricesIncludeTax: PricesIncludeTax,
                SaleDate: SaleDate,
                IdempotencyKey: Buyer.IdempotencyKey,                               // H25 — one key per composer session (the card GUID)
                SupplyPlanId: SupplyPlanId);
            var result = await _invoices.IssueStandaloneAsync(request);
            // On failure the lines are kept so the user can correct them and try again.
            if (!result.IsSuccess)
                SubmitError = result.ErrorMessage;
            return result;
        }
        finally
        {
            // Always reset, even if the buyer build or the issue call throws, so the button
            // re-enables.
            IsSubmitting = false;
        }
    }
}
