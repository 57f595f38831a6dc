/*
 * Drives the inventory screen: it shows on-hand stock as a filtered, sorted and paged list,
 * expands one product's lots, and runs the receive and withdraw (waste or consume) sheets.
 * LoadAsync must run first, because it loads the stock and then the products, suppliers and units
 * that every unit check, default unit and shelf-life value reads. The derived list is cached until
 * NotifyList clears it; search, low-only and sort changes also go back to page 1. Change hooks on
 * the sheet fields recompute submit eligibility and unit issues, and the withdraw quantity is
 * capped at on-hand stock converted to the chosen unit. After a successful submit, stock is
 * reloaded, and lots are reloaded too when the expanded row is the product just changed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Inventory
{
    /// <summary>
    /// 현재고 + 로트 조회. 입고·폐기·소비도 이 화면에서 한다.
    /// </summary>
    public partial class StockViewModel : ObservableObject
    {
        /// <summary>
        /// Set only by the constructor; the stock service serves on-hand, lots and movements, and
        /// the product service supplies both products and units.
        /// </summary>
        private readonly StockService _stockService;
        private readonly IProfileService _profile;
        private readonly ProductService _productService;
        private readonly SupplierService _supplierService;

        /// <summary>
        /// Starts true and goes false only at the end of LoadAsync; ReloadAsync leaves it alone.
        /// </summary>
        [ObservableProperty] private bool _isLoading = true;
        /// <summary>
        /// The stock-list read failure; a successful reload clears it, and a failed one keeps the
        /// previous Stock.
        /// </summary>
        [ObservableProperty] private string? _error;
        [ObservableProperty] private string _searchQuery = string.Empty;
        [ObservableProperty] private bool _lowOnly;
        /// <summary>
        /// Assigning a new list runs OnStockChanged, which clears the filter cache.
        /// </summary>
        [ObservableProperty] private List<ProductStockDto> _stock = new();
        [ObservableProperty] private List<ProductDto> _products = new();
        [ObservableProperty] private List<SupplierDto> _suppliers = new();
        [ObservableProperty] private List<MeasurementUnitDto> _units = new();

        // 펼친 상품의 로트. 행을 다시 누르면 접힌다.
        [ObservableProperty] private List<StockLotDto> _lots = new();
        /// <summary>
        /// Null means no row is expanded; ToggleLotsAsync is the only place that sets it.
        /// </summary>
        [ObservableProperty] private System.Guid? _expandedProductId;
        [ObservableProperty] private bool _isLotsLoading;
        // 재고를 만지는(입고·폐기·소비) 동안의 실패와 진행 표시 — `Error`(화면 전체 상태) 대신 입력의 것.
        [ObservableProperty] private string? _submitError;
        /// <summary>
        /// True only while a service call is in flight; each change re-raises both CanSubmit
        /// properties.
        /// </summary>
        [ObservableProperty] private bool _isSubmitting;
        // 정렬 — 같은 컬럼 머리글을 다시 누르면 방향이 뒤집힌다.
        [ObservableProperty] private StockSort _sortColumn;
        [ObservableProperty] private bool _sortAscending = true;
        /// <summary>
        /// Starts at 1 and is put back to 1 whenever the filter or sort changes; GoToPage clamps
        /// what it stores.
        /// </summary>
        [ObservableProperty] private int _page = 1;
        // 검색·보기 필터·정렬을 거친 목록의 캐시 — 셋 중 하나나 재고가 바뀌면 NotifyList가 비운다.
        private List<ProductStockDto>? _filteredCache;

        // 상품·단위를 읽지 못한 이유 — 입고·폐기 시트를 열 때 먼저 보여 준다.
        private string? _referenceDataError;

        // 입고 시트
        [ObservableProperty] private System.Guid? _receiveProductId;
        [ObservableProperty] private System.Guid? _receiveUnitId;
        [ObservableProperty] private System.Guid? _receiveSupplierId;
        [ObservableProperty] private decimal? _receiveQuantity;
        [ObservableProperty] private decimal? _receiveUnitPrice;
        [ObservableProperty] private string _receiveLotNumber = string.Empty;
        [ObservableProperty] private string _receiveDocument = string.Empty;
        [ObservableProperty] private bool _receiveHasExpiry;
        /// <summary>
        /// Also recomputed by ResetExpiry from the chosen product's shelf life.
        /// </summary>
        [ObservableProperty] private System.DateTime _receiveExpiry = System.DateTime.Today.AddMonths(1);

        // 폐기·소비 시트
        [ObservableProperty] private bool _withdrawIsWaste;
        [ObservableProperty] private System.Guid? _withdrawProductId;
        [ObservableProperty] private System.Guid? _withdrawUnitId;
        [ObservableProperty] private string _withdrawProductName = string.Empty;
        [ObservableProperty] private string _withdrawUnitAbbreviation = string.Empty;
        /// <summary>
        /// On-hand quantity copied from the stock row; WithdrawOnHandInSelectedUnit treats it as a
        /// count of the product's stock unit.
        /// </summary>
        [ObservableProperty] private decimal _withdrawOnHand;
        [ObservableProperty] private decimal? _withdrawQuantity;
        /// <summary>
        /// Reset to Other each time the sheet opens; only the waste request sends it.
        /// </summary>
        [ObservableProperty] private WasteReason _withdrawReason = WasteReason.Other;
        [ObservableProperty] private string _withdrawNote = string.Empty;

        /// <summary>
        /// Only stores the services; nothing is loaded until LoadAsync.
        /// </summary>
        public StockViewModel(StockService stockService, ProductService productService, SupplierService supplierService, IProfileService profile)
        {
            _profile = profile; _stockService = stockService; _productService = productService; _supplierService = supplierService;
        }

        public bool IsLoggedIn => _profile.IsLoggedIn;
        /// <summary>
        /// Manage permission implies view, so either one opens the screen.
        /// </summary>
        public bool CanView => _profile.HasPermission(Permission.ViewInventory) || CanManage;
        public bool CanManage => _profile.HasPermission(Permission.ManageStockMovements);

        /// <summary>
        /// Filtered rows are computed on first read and cached until NotifyList. A blank query
        /// matches every row; otherwise name or SKU must contain it, ignoring case, and a null SKU
        /// never matches. With LowOnly on and query "ab", only below-minimum rows containing "ab"
        /// remain.
        /// </summary>
        public List<ProductStockDto> FilteredStock => _filteredCache ??= Sort(Stock.Where(s =>
            (!LowOnly || s.IsBelowMinimum)
            && (string.IsNullOrWhiteSpace(SearchQuery)
                || s.ProductName.Contains(SearchQuery, System.StringComparison.OrdinalIgnoreCase)
                || (s.Sku?.Contains(SearchQuery, System.StringComparison.OrdinalIgnoreCase) ?? false))));

        /// <summary>화면에 실리는 한 장 — 전체 목록을 한 번에 그리지 않는다.</summary>
        public List<ProductStockDto> PagedStock => ListView.Page(FilteredStock, Page);
        /// <summary>
        /// Both are derived from the filtered count, so they move together with PagedStock.
        /// </summary>
        public int TotalPages => ListView.TotalPages(FilteredStock.Count);
        public int SafePage => ListView.SafePage(Page, FilteredStock.Count);

        // 고른 컬럼으로 정렬한다. 그 밖의 값은 상품 이름순이다.
        private List<ProductStockDto> Sort(IEnumerable<ProductStockDto> rows) => SortColumn switch
        {
            StockSort.OnHand => ListView.OrderByNullsLast(rows, s => (decimal?)s.OnHand, SortAscending).ToList(),
            StockSort.Value => ListView.OrderByNullsLast(rows, s => (decimal?)s.Value, SortAscending).ToList(),
            StockSort.Lots => ListView.OrderByNullsLast(rows, s => (int?)s.OpenLotCount, SortAscending).ToList(),
            StockSort.EarliestExpiry => ListView.OrderByNullsLast(rows, s => s.EarliestExpiry, SortAscending).ToList(),
            _ => ListView.OrderByText(rows, s => s.ProductName, SortAscending).ToList(),
        };

        /// <summary>
        /// Clicking the current column flips direction; another column resets to ascending.
        /// Example: sorted by name, click OnHand for ascending, click OnHand again for descending.
        /// Each actual change rewinds to page 1.
        /// </summary>
        public void SortBy(StockSort column)
        {
            if (SortColumn == column) SortAscending = !SortAscending;
            else { SortAscending = true; SortColumn = column; }
        }

        /// <summary>
        /// Clamped against the filtered count, so a page past the end is never stored here.
        /// </summary>
        public void GoToPage(int page) => Page = ListView.SafePage(page, FilteredStock.Count);

        /// <summary>
        /// Setting Page runs NotifyList through OnPageChanged only if Page was not already 1, so
        /// NotifyList is called here as well.
        /// </summary>
        private void NotifyListRewound() { Page = 1; NotifyList(); }

        private void NotifyList()
        {
            // The cache must be cleared before the notices go out, or bindings would re-read the
            // stale list.
            _filteredCache = null;
            OnPropertyChanged(nameof(FilteredStock));
            OnPropertyChanged(nameof(PagedStock));
            OnPropertyChanged(nameof(TotalPages));
            OnPropertyChanged(nameof(SafePage));
        }

        /// <summary>
        /// Search, filter and sort reshape the list, so the old page may not exist and the view
        /// goes back to page 1; stock and page changes keep the page.
        /// </summary>
        partial void OnSearchQueryChanged(string value) => NotifyListRewound();
        partial void OnLowOnlyChanged(bool value) => NotifyListRewound();
        partial void OnStockChanged(List<ProductStockDto> value) => NotifyList();
        partial void OnSortColumnChanged(StockSort value) => NotifyListRewound();
        partial void OnSortAscendingChanged(bool value) => NotifyListRewound();
        partial void OnPageChanged(int value) => NotifyList();

        /// <summary>
        /// Both submit flags depend on IsSubmitting, so the buttons turn off during a call.
        /// </summary>
        partial void OnIsSubmittingChanged(bool value)
        {
            OnPropertyChanged(nameof(CanSubmitReceive));
            OnPropertyChanged(nameof(CanSubmitWithdraw));
        }

        // ── 입고 · 폐기 ─────────────────────────

        /// <summary>현재고가 있는 상품 — 폐기할 상품은 이 안에서만 고른다.</summary>
        public IEnumerable<ProductStockDto> WithdrawableProducts => Stock.Where(s => s.OnHand > 0m);

        /// <summary>입고 상품의 선택지 — 취급을 멈춘 상품에는 들일 수 없다.</summary>
        public IEnumerable<ProductDto> ReceivableProducts => Products.Where(p => p.IsActive);

        /// <summary>입고처는 있어도 없어도 된다 — 선택지에는 들일 만한 것만 둔다.</summary>
        public IEnumerable<SupplierDto> SelectableSuppliers => Suppliers.Where(s => s.IsActive);

        /// <summary>
        /// A zero unit price is allowed but a zero quantity is not. The unit-issue check also
        /// requires that a usable unit is chosen once a product is set.
        /// </summary>
        public bool CanSubmitReceive
            => !IsSubmitting
               && ReceiveProductId.HasValue
               && ReceiveUnitIssue == StockUnitIssue.None
               && ReceiveQuantity is > 0
               && ReceiveUnitPrice is >= 0;

        /// <summary>
        /// The unit issue depends on both product and unit, so a change to either re-raises it and
        /// the submit flag.
        /// </summary>
        private void NotifyReceiveUnit()
        {
            OnPropertyChanged(nameof(CanSubmitReceive));
            OnPropertyChanged(nameof(ReceiveUnitIssue));
        }

        partial void OnReceiveProductIdChanged(System.Guid? value) => NotifyReceiveUnit();
        partial void OnReceiveUnitIdChanged(System.Guid? value) => NotifyReceiveUnit();
        partial void OnReceiveQuantityChanged(decimal? value) => OnPropertyChanged(nameof(CanSubmitReceive));
        partial void OnReceiveUnitPriceChanged(decimal? value) => OnPropertyChanged(nameof(CanSubmitReceive));

        /// <summary>고른 상품의 보존기간(일). 상품이 없거나 정해지지 않았으면 null.</summary>
        public int? ReceiveShelfLifeDays => ReceiveProductId is { } id
            ? Products.FirstOrDefault(p => p.Id == id)?.ShelfLifeDays
            : null;

        /// <summary>입고 시트를 연다. 상품의 기본 입고처·단위와 기본 유통기한이 채워진다.</summary>
        public void BeginReceive(System.Guid? productId)
        {
            // A null product opens an empty sheet, and DefaultUnitFor then yields a null unit.
            ReceiveProductId = productId;
            ReceiveUnitId = DefaultUnitFor(productId);
            // The product's default supplier, or null when there is no product or it is not in
            // Products.
            var defaultSupplierId = productId is { } pid
                ? Products.FirstOrDefault(p => p.Id == pid)?.DefaultSupplierId
                : null;
            ReceiveSupplierId = defaultSupplierId;
            ReceiveQuantity = null;
            ReceiveUnitPrice = null;
            ReceiveLotNumber = string.Empty;
            ReceiveDocument = string.Empty;
            // Must run after ReceiveProductId is set, because the default date reads that
            // product's shelf life.
            ResetExpiry();
            // 기준 데이터(상품·단위)를 읽지 못했으면 그 이유를 먼저 보여 준다.
            SubmitError = _referenceDataError;
            IsSubmitting = false;
        }

        /// <summary>시트에서 상품을 바꿀 때 — 단위와 유통기한을 새 상품에 맞춘다.</summary>
        public void SelectReceiveProduct(System.Guid productId)
        {
            // Supplier, quantity, price, lot and document are kept; only the unit and expiry
            // follow the new product.
            ReceiveProductId = productId;
            ReceiveUnitId = DefaultUnitFor(productId);
            ResetExpiry();
        }

        /// <summary>유통기한을 기본 모양으로 돌린다 — 체크를 풀고, 날짜는 보존기간(없으면 30일)만큼 뒤로 둔다.</summary>
        public void ResetExpiry()
        {
            ReceiveHasExpiry = false;
            // Example: a shelf life of 14 days gives today plus 14; an unset shelf life gives
            // today plus 30.
            ReceiveExpiry = System.DateTime.Today.AddDays(ReceiveShelfLifeDays ?? 30);
        }

        /// <summary>
        /// Call only when CanSubmitReceive is true: product, quantity, unit and price are read with
        /// .Value and throw if null. Returns false with SubmitError set when the service fails.
        /// </summary>
        public async Task<bool> SubmitReceiveAsync()
        {
            SubmitError = null;
            IsSubmitting = true;
            var result = await _stockService.ReceiveAsync(new ReceiveStockRequest(
                ReceiveProductId!.Value,
                ReceiveQuantity!.Value,
                ReceiveUnitId!.Value,
                ReceiveUnitPrice!.Value,
                ReceiveSupplierId,
                // 켜지 않은 채 든 날짜는 서버로 보내지 않는다(늘 채워져 있다).
                ReceiveHasExpiry ? System.DateOnly.FromDateTime(ReceiveExpiry) : null,
                string.IsNullOrWhiteSpace(ReceiveLotNumber) ? null : ReceiveLotNumber.Trim(),
                string.IsNullOrWhiteSpace(ReceiveDocument) ? null : ReceiveDocument.Trim()));
            // Reset before the result check so both paths end with IsSubmitting false.
            IsSubmitting = false;
            if (!result.IsSuccess) { SubmitError = result.ErrorMessage; return false; }
            // Reloads stock before the lots so the list and the expanded lots show the same state.
            await ReloadAsync();
            // 펼쳐 둔 상품이 방금 입고한 것이면 로트도 새로 읽는다.
            if (ExpandedProductId == ReceiveProductId) await RefreshLotsAsync();
            return true;
        }

        /// <summary>
        /// Every enum value in declaration order, as the reason choices for the waste sheet.
        /// </summary>
        public static IReadOnlyList<WasteReason> WasteReasons { get; } = System.Enum.GetValues<WasteReason>();

        /// <summary>
        /// No upper bound is checked here; ClampWithdrawQuantity keeps the quantity at or below
        /// on-hand stock. The reason is not required.
        /// </summary>
        public bool CanSubmitWithdraw
            => !IsSubmitting
               && WithdrawProductId.HasValue
               && WithdrawUnitIssue == StockUnitIssue.None
               && WithdrawQuantity is > 0;

        /// <summary>
        /// Product or unit changes move both the limit and its unit label, so the quantity is
        /// clamped again afterwards.
        /// </summary>
        private void NotifyWithdrawUnit()
        {
            OnPropertyChanged(nameof(CanSubmitWithdraw));
            OnPropertyChanged(nameof(WithdrawUnitIssue));
            OnPropertyChanged(nameof(WithdrawOnHandInSelectedUnit));
            OnPropertyChanged(nameof(WithdrawOnHandAbbreviation));
            ClampWithdrawQuantity();
        }

        partial void OnWithdrawProductIdChanged(System.Guid? value) => NotifyWithdrawUnit();
        partial void OnWithdrawUnitIdChanged(System.Guid? value) => NotifyWithdrawUnit();

        partial void OnWithdrawOnHandChanged(decimal value)
        {
            OnPropertyChanged(nameof(WithdrawOnHandInSelectedUnit));
            ClampWithdrawQuantity();
        }

        /// <summary>
        /// When the clamp rewrites the quantity, the nested change already raised
        /// CanSubmitWithdraw, so it returns early.
        /// </summary>
        partial void OnWithdrawQuantityChanged(decimal? value)
        {
            if (ClampWithdrawQuantity()) return;
            OnPropertyChanged(nameof(CanSubmitWithdraw));
        }

        // 단위만 바꿔도 상한이 다시 맞춰진다.
        // 상품을 고르는 동안에는 필드마다 걸린 상한 맞춤을 미루고, 끝난 뒤 한 번만 맞춘다.
        private bool _isSelectingWithdrawProduct;

        /// <summary>
        /// Returns true only when the quantity was lowered. Example: on hand 2 with a stock factor
        /// of 1000, and a chosen unit factor of 1, gives a limit of 2000, so 2500 becomes 2000.
        /// With no product, or a limit of zero or less, the quantity is left as typed.
        /// </summary>
        private bool ClampWithdrawQuantity()
        {
            // While SelectWithdrawProduct is assigning fields one by one, the limit would mix the
            // new product with the old on-hand amount or unit.
            if (_isSelectingWithdrawProduct) return false;
            var max = WithdrawOnHandInSelectedUnit;
            if (!WithdrawProductId.HasValue || max <= 0m) return false;
            if (WithdrawQuantity is not { } q || q <= max) return false;
            WithdrawQuantity = max;
            return true;
        }

        /// <summary>폐기 시트를 연다. 행이 없으면 상품을 비운 채 연다.</summary>
        public void BeginWithdraw(ProductStockDto? row, bool isWaste)
        {
            // Quantity, reason and note are reset on every open; the product is set last, through
            // the select or clear path.
            WithdrawIsWaste = isWaste;
            WithdrawQuantity = null;
            WithdrawReason = WasteReason.Other;
            WithdrawNote = string.Empty;
            // 기준 데이터(상품·단위)를 읽지 못했으면 그 이유를 먼저 보여 준다.
            SubmitError = _referenceDataError;
            IsSubmitting = false;
            if (row is not null) SelectWithdrawProduct(row);
            else ClearWithdrawProduct();
        }

        /// <summary>폐기할 상품을 고른다 — 단위를 새로 맞추고 수량을 상한 안으로 줄인다.</summary>
        public void SelectWithdrawProduct(ProductStockDto row)
        {
            // try/finally makes sure the flag is turned off even if a setter throws.
            _isSelectingWithdrawProduct = true;
            try
            {
                WithdrawProductId = row.ProductId;
                WithdrawProductName = row.ProductName;
                WithdrawUnitAbbreviation = row.UnitAbbreviation;
                WithdrawOnHand = row.OnHand;
                WithdrawUnitId = DefaultUnitFor(row.ProductId);
            }
            finally
            {
                _isSelectingWithdrawProduct = false;
            }
            // The one clamp, run with all of the new product's values in place.
            ClampWithdrawQuantity();
        }

        /// <summary>
        /// With the product null, the clamp triggered by these setters does nothing.
        /// </summary>
        private void ClearWithdrawProduct()
        {
            WithdrawProductId = null;
            WithdrawProductName = string.Empty;
            WithdrawUnitAbbreviation = string.Empty;
            WithdrawOnHand = 0m;
            WithdrawUnitId = null;
        }

        /// <summary>
        /// Same precondition as receive: product, quantity and unit must be set, as
        /// CanSubmitWithdraw checks.
        /// </summary>
        public async Task<bool> SubmitWithdrawAsync()
        {
            SubmitError = null;
            IsSubmitting = true;
            // The note is trimmed, and a blank note is sent as null.
            var note = string.IsNullOrWhiteSpace(WithdrawNote) ? null : WithdrawNote.Trim();
            // 폐기는 사유와 함께, 그 밖의 출고는 소비로 보낸다.
            var result = WithdrawIsWaste
                ? await _stockService.WasteAsync(new WasteStockRequest(WithdrawProductId!.Value, WithdrawQuantity!.Value, WithdrawUnitId!.Value, WithdrawReason, null, note))
                : await _stockService.ConsumeAsync(new ConsumeStockRequest(WithdrawProductId!.Value, WithdrawQuantity!.Value, WithdrawUnitId!.Value, null, note));
            // As with receive, the flag is reset before the result is examined.
            IsSubmitting = false;
            if (!result.IsSuccess) { SubmitError = result.ErrorMessage; return false; }
            await ReloadAsync();
            // 입고와 같은 규칙 — 펼쳐 둔 상품이 방금 비운 것이면 로트도 새로 읽는다.
            if (ExpandedProductId == WithdrawProductId) await RefreshLotsAsync();
            return true;
        }

        /// <summary>유통기한이 오늘보다 앞인가.</summary>
        public static bool IsExpired(System.DateOnly? expiry) => expiry is { } d && d < System.DateOnly.FromDateTime(System.DateTime.Today);

        /// <summary>로트가 받은 날부터 상품의 보존기간(`ShelfLifeDays`)을 넘겼는가. 보존기간이 없으면 false.</summary>
        public bool IsPastShelfLife(StockLotDto lot)
        {
            // Uses the UTC date, while IsExpired uses the local date. Example: received on day 1
            // with 10 days of shelf life gives a limit of day 11; the lot is past it from day 12.
            var days = Products.FirstOrDefault(p => p.Id == lot.ProductId)?.ShelfLifeDays;
            return days is { } d && System.DateOnly.FromDateTime(lot.ReceivedAt.AddDays(d)) < System.DateOnly.FromDateTime(System.DateTime.UtcNow.Date);
        }

        /// <summary>id의 단위 — 없거나 못 찾으면 null.</summary>
        public MeasurementUnitDto? UnitById(System.Guid? id) => Units.FirstOrDefault(u => id.HasValue && u.Id == id.Value);

        /// <summary>그 상품과 같은 루트(RootUnitId)의 단위. 상품을 고르지 않았으면 모든 단위, 상품을 못 찾으면 빈 목록.</summary>
        public IEnumerable<MeasurementUnitDto> CompatibleUnits(System.Guid? productId)
        {
            // No product gives every unit, an unknown product gives none, and otherwise the units
            // sharing the product's root.
            if (productId is null) return Units;
            var product = Products.FirstOrDefault(p => p.Id == productId.Value);
            if (product is null) return System.Array.Empty<MeasurementUnitDto>();
            return Units.Where(u => u.RootUnitId == product.RootUnitId);
        }

        // 상품의 재고 단위를 쓸 수 있으면 그것을, 아니면 같은 루트의 첫 단위(이름순)를 고른다.
        private System.Guid? DefaultUnitFor(System.Guid? productId)
        {
            // A null id matches no product, so it returns null.
            var product = Products.FirstOrDefault(p => p.Id == productId);
            if (product is null) return null;
            var compatible = CompatibleUnits(productId).ToList();
            // Units are sorted by name in LoadAsync, so the fallback is the first compatible unit
            // by name.
            return compatible.Any(u => u.Id == product.StockUnitId)
                ? product.StockUnitId
                : compatible.FirstOrDefault()?.Id;
        }

        /// <summary>선택한 단위가 그 상품과 같은 루트에 속하는가.</summary>
        public bool IsUnitUsable(System.Guid? productId, System.Guid? unitId)
            => unitId.HasValue && CompatibleUnits(productId).Any(u => u.Id == unitId.Value);

        /// <summary>입고·폐기에서 단위를 쓸 수 없는 이유.</summary>
        public StockUnitIssue UnitIssue(System.Guid? productId, System.Guid? unitId)
        {
            // Checks run in order: no product, missing reference data, a product with no
            // compatible unit, no unit chosen, then whether the unit is usable. The first that
            // applies is returned.
            if (!productId.HasValue) return StockUnitIssue.None;
            // 단위를 한 번도 받지 못했거나 상품 목록에 그 상품이 없으면 확정할 수 없다.
            if (Units.Count == 0 || Products.All(p => p.Id != productId.Value))
                return StockUnitIssue.ReferenceDataMissing;
            // The product's root has no loaded unit, so no choice could ever pass.
            if (!CompatibleUnits(productId).Any()) return StockUnitIssue.ProductUnitOutOfDate;
            if (!unitId.HasValue) return StockUnitIssue.NoUnitChosen;
            return IsUnitUsable(productId, unitId) ? StockUnitIssue.None : StockUnitIssue.UnitNotUsable;
        }

        /// <summary>
        /// Recomputed on each read; the change hooks raise notices so the bindings re-read them.
        /// </summary>
        public StockUnitIssue ReceiveUnitIssue => UnitIssue(ReceiveProductId, ReceiveUnitId);
        public StockUnitIssue WithdrawUnitIssue => UnitIssue(WithdrawProductId, WithdrawUnitId);

        /// <summary>현재고를 폐기 시트에서 고른 단위로 환산한 양 — 수량의 상한으로 쓴다.</summary>
        public decimal WithdrawOnHandInSelectedUnit
        {
            get
            {
                // Falls back to the raw on-hand when the product or unit is unknown, or the unit
                // factor is zero or less, which also avoids dividing by zero.
                var product = Products.FirstOrDefault(p => p.Id == WithdrawProductId);
                var unit = UnitById(WithdrawUnitId);
                if (product is null || unit is null || unit.FactorToRoot <= 0m) return WithdrawOnHand;
                return WithdrawOnHand * product.StockUnitFactorToRoot / unit.FactorToRoot; // 재고 단위 n개 = 루트 n × 재고계수
            }
        }

        /// <summary>
        /// The chosen unit's abbreviation, or the stock row's when the unit is not found.
        /// </summary>
        public string WithdrawOnHandAbbreviation => UnitById(WithdrawUnitId)?.Abbreviation ?? WithdrawUnitAbbreviation;

        /// <summary>
        /// Stock is loaded first, then the reference data is fetched in parallel.
        /// </summary>
        public async Task LoadAsync()
        {
            await ReloadAsync();
            // 입고·폐기에 필요한 기준 데이터만 읽는다.
            var productsTask = _productService.GetAllAsync();
            var suppliersTask = _supplierService.GetAllAsync();
            var unitsTask = _productService.GetUnitsAsync();
            await Task.WhenAll(productsTask, suppliersTask, unitsTask);
            // 실패한 항목은 앞의 값을 그대로 두고, 상품·단위를 못 읽은 이유만 남긴다.
            if (productsTask.Result.IsSuccess) Products = productsTask.Result.Data ?? new();
            if (suppliersTask.Result.IsSuccess) Suppliers = suppliersTask.Result.Data ?? new();
            if (unitsTask.Result.IsSuccess) Units = (unitsTask.Result.Data ?? new()).OrderBy(u => u.Name).ToList();
            // A product failure takes precedence over a unit failure; a supplier failure is not
            // recorded. Only sheets opened afterwards show it.
            _referenceDataError = productsTask.Result.IsSuccess
                ? (unitsTask.Result.IsSuccess ? null : unitsTask.Result.ErrorMessage)
                : productsTask.Result.ErrorMessage;
            // Set even if every read failed, so the screen leaves its loading state.
            IsLoading = false;
        }

        public async Task ReloadAsync()
        {
            var stockResult = await _stockService.GetOnHandAsync();
            if (stockResult.IsSuccess) { Stock = stockResult.Data ?? new(); Error = null; }
            else Error = stockResult.ErrorMessage;
            // Also covers the failure path, where Stock was not replaced and OnStockChanged did
            // not run.
            NotifyList();
        }

        /// <summary>
        /// Clicking the expanded row collapses it; clicking another row switches to that row.
        /// </summary>
        public async Task ToggleLotsAsync(ProductStockDto row)
        {
            if (ExpandedProductId == row.ProductId) { ExpandedProductId = null; return; }
            ExpandedProductId = row.ProductId;
            // Clears the previous product's lots so they are not shown while the new ones load.
            Lots = new();
            IsLotsLoading = true;
            await RefreshLotsAsync();
            IsLotsLoading = false;
        }

        private async Task RefreshLotsAsync()
        {
            // Does nothing when no row is expanded.
            if (ExpandedProductId is not { } productId) return;
            var lotsResult = await _stockService.GetLotsAsync(productId);
            // A failed read shows an empty lot list and sets no error.
            Lots = lotsResult.IsSuccess ? lotsResult.Data ?? new() : new();
        }
    }
}
