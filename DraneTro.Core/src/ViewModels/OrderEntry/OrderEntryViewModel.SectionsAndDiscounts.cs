/*
 * Builds the order-entry catalogue: section cards (top-level categories, or an opened category's
 * subcategories behind a back card) and item rows chosen by search text, the selected category or
 * subcategory, or favourites. Both rebuilds can replace their collection outright or reconcile it
 * in place through MergeInto, which matches entries by string key so unchanged elements keep their
 * identity. Receipt totals, tax rows and discount figures are computed on read from Lines, while
 * card and coupon state lives in the shared PaymentViewModel; discount actions update that model,
 * rebuild the row lists, then call NotifyDiscount so dependent properties refresh and the dialog's
 * Total follows. Client properties read the active tab's attached client and the chosen order
 * type's rules, with a debounced live search.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Order;
using DraneTro.Core.ViewModels.Crm;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services.Sync;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class OrderEntryViewModel : ObservableObject
{
    /// <summary>
    /// Recomputes the section cards and either merges them into Sections, only refreshes active
    /// flags, or swaps in a new collection, then raises IsRibbonVisible.
    /// </summary>
    private void RebuildSections(bool merge = false)
    {
        // While _detached is set nothing is rebuilt, so Sections keeps its last contents.
        if (_detached) return;
        var cards = new List<CatalogSectionCard>();
        // Subcategory cards appear only when the opened category has subcategories; otherwise the
        // ribbon falls back to all categories, even with a category selected.
        if (_selectedCategory is { } opened && HasSubs(opened))
        {
            cards.Add(CatalogSectionCard.Back(this, _localization["orders.back"]));
            foreach (var sub in ActiveSubs(opened))
            {
                var card = CatalogSectionCard.ForSubcategory(this, sub, AbsoluteImageUrl(sub.ImageUrl));
                card.IsActive = _selectedSubcategory?.Id == sub.Id;
                cards.Add(card);
            }
        }
        else
        {
            foreach (var category in _categories.OrderBy(c => c.DisplayOrder))
            {
                var card = CatalogSectionCard.ForCategory(this, category, AbsoluteImageUrl(category.ImageUrl));
                card.IsActive = _selectedCategory?.Id == category.Id;
                cards.Add(card);
            }
        }

        // Merge in place: updating persistent card objects differentially keeps each
        // card's bindings stable instead of swapping the whole collection.
        if (merge)
        {
            // Cards are matched by SectionKey; a card whose name, colour and image match keeps its
            // old instance and only takes the new IsActive, while any visible change replaces it.
            MergeInto(Sections, cards, SectionKey,
                (a, b) => a.Name == b.Name && a.Color == b.Color && a.ImageUrl == b.ImageUrl,
                (kept, wanted) => kept.IsActive = wanted.IsActive);
        }
        else if (Sections.Count == cards.Count
                 && Sections.Zip(cards).All(p => SectionKey(p.First) == SectionKey(p.Second)))
        {
            // Same count and same keys in the same order means only the highlight can differ, so
            // the existing cards are kept and the collection raises no change at all.
            foreach (var (kept, wanted) in Sections.Zip(cards))
                kept.IsActive = wanted.IsActive;
        }
        else
        {
            // Card widths are set before the new collection is assigned, so bound views never see
            // cards with an unset width.
            var width = IsSplitLayout ? SectionCardSize : SectionCardSizeNarrow;
            foreach (var card in cards) card.CardWidth = width;
            Sections = new ObservableCollection<CatalogSectionCard>(cards);
        }

        // The merge path skips the width loop above, so newly inserted cards get their width
        // through ApplySectionCardWidth afterwards.
        if (merge) ApplySectionCardWidth();
        OnPropertyChanged(nameof(IsRibbonVisible));
    }

    /// <summary>
    /// Catalogue images come as paths on the server; an absolute address is kept as it is.
    /// </summary>
    internal string AbsoluteImageUrl(string? url) =>
        string.IsNullOrEmpty(url) || Uri.IsWellFormedUriString(url, UriKind.Absolute)
            ? url ?? string.Empty
            : _config.BaseUrl.TrimEnd('/') + "/" + url.TrimStart('/');

    /// <summary>
    /// Prefixes keep a category and a subcategory with the same Id from matching each other; any
    /// other kind, such as the back card, gets the fixed key "back".
    /// </summary>
    private static string SectionKey(CatalogSectionCard card) => card.Kind switch
    {
        SectionKind.Category => $"c:{card.Category!.Id}",
        SectionKind.Subcategory => $"s:{card.Subcategory!.Id}",
        _ => "back",
    };

    /// <summary>
    /// Reconciles <paramref name="target"/> with <paramref name="desired"/> in place
    /// (skips unchanged entries, moves moved ones, replaces changed ones, adds/removes
    /// at the tail) so elements outside the delta keep their identity and no
    /// ItemsControl over the collection ever sees a reset.
    /// </summary>
    private static void MergeInto<T>(ObservableCollection<T> target, IReadOnlyList<T> desired,
        Func<T, string> key, Func<T, T, bool> same, Action<T, T>? keep = null)
    {
        // Example with target keys [a,b,c] and desired [b,d]: at i=0 b is found at index 1 and
        // moved to 0, giving [b,a,c]; at i=1 d is not found from index 2 on, so it is inserted,
        // giving [b,d,a,c]; the tail loop then removes a and c.
        for (var i = 0; i < desired.Count; i++)
        {
            var wanted = desired[i];
            var k = key(wanted);
            if (i >= target.Count || key(target[i]) != k)
            {
                var found = -1;
                // The search starts after i, so an element already placed at an earlier index is
                // never moved again; a key repeated in desired with no later match is inserted
                // anew.
                for (var j = i + 1; j < target.Count; j++)
                    if (key(target[j]) == k) { found = j; break; }
                if (found < 0)
                {
                    // An inserted element is the desired object itself, so neither same nor keep
                    // is consulted for it.
                    target.Insert(i, wanted);
                    continue;
                }
                target.Move(found, i);
            }
            // When same holds the existing instance stays and keep copies state into it; otherwise
            // an index assignment replaces it with the desired object.
            if (same(target[i], wanted)) keep?.Invoke(target[i], wanted);
            else target[i] = wanted;
        }
        while (target.Count > desired.Count) target.RemoveAt(target.Count - 1);
    }

    /// <summary>
    /// Picks the visible items by mode, wraps each in a CatalogItemRow, fills Items by merge or
    /// full replacement, then sets the header and raises the emptiness flags.
    /// </summary>
    private void RebuildItems(bool merge = false, bool forceRowRefresh = false)
    {
        if (_detached) return;
        var query = SearchText?.Trim();
        List<OfferItemDto> items;
        string? header;
        // Search looks through items of every category, matching names case-insensitively by
        // substring, and shows no header.
        if (IsSearching)
        {
            items = _categories.SelectMany(c => c.Items)
                .Where(i => IsOrderable(i) && i.Name.Contains(query!, StringComparison.OrdinalIgnoreCase))
                .OrderBy(i => i.DisplayOrder).ToList();
            header = null;
        }
        else if (_selectedCategory is null)
        {
            // With no category selected the list shows orderable favourites from all categories;
            // the favourites header appears only when at least one exists.
            items = _categories.SelectMany(c => c.Items)
                .Where(i => i.IsFavorite && IsOrderable(i))
                .OrderBy(i => i.DisplayOrder).ToList();
            header = items.Count > 0 ? _localization["orders.favorites"] : null;
        }
        else if (_selectedSubcategory is not null)
        {
            items = _selectedCategory.Items
                .Where(i => i.SubcategoryId == _selectedSubcategory.Id && IsOrderable(i))
                .OrderBy(i => i.DisplayOrder).ToList();
            header = _selectedSubcategory.Name;
        }
        else
        {
            // A category opened without a subcategory lists only items that belong to no
            // subcategory.
            items = _selectedCategory.Items
                .Where(i => i.SubcategoryId is null && IsOrderable(i))
                .OrderBy(i => i.DisplayOrder).ToList();
            header = _selectedCategory.Name;
        }

        if (merge)
        {
            // Rows whose item content is unchanged are kept (with their virtualized
            // containers) untouched by the differential sync.
            MergeInto(Items, items.Select(i => new CatalogItemRow(i, this)).ToList(),
                row => row.Item.Id.ToString(),
                (a, b) => !forceRowRefresh && ContentFingerprint.Same(a.Item, b.Item),
                keep: null);
        }
        else
        {
            // Outside merge mode all rows are rebuilt through _items.ReplaceAll.
            _items.ReplaceAll(items.Select(i => new CatalogItemRow(i, this)));
        }
        ItemsHeader = header;
        // The rebuild just produced current rows, so the stale flag is cleared here.
        AreItemsStale = false;
        OnPropertyChanged(nameof(HasItems));
        OnPropertyChanged(nameof(NoSearchResults));
        OnPropertyChanged(nameof(IsCatalogEmpty));
    }

    /// <summary>
    /// The check area shows loading only while the catalogue or check is pending and no lines exist
    /// yet; once lines exist neither loading nor empty is shown.
    /// </summary>
    public bool IsCheckLoading => (IsCatalogLoading || IsCheckPending) && !HasLines;
    public bool IsCheckEmpty => !IsCatalogLoading && !IsCheckPending && !HasLines;
    public bool IsCatalogEmpty => !IsCatalogLoading && LoadError is null && _categories.Count == 0;

    public decimal Subtotal => ReceiptCalculator.Subtotal(Lines, 0m);
    public decimal Total => ReceiptCalculator.Total(Lines, 0m, _modules.IsTaxEnabled, _modules.IsTaxInclusive);

    // ── Tax breakdown (display only) ─────────────────────────────────────────────

    public IReadOnlyList<TaxLineRow> TaxRows
    {
        get
        {
            // With tax disabled the list is empty, which also makes ShowTaxLines false.
            if (!_modules.IsTaxEnabled) return Array.Empty<TaxLineRow>();
            var prefix = _localization[_modules.IsTaxInclusive ? "orders.receipt.summary.tax.included" : "orders.receipt.summary.tax"];
            var groups = ReceiptCalculator.TaxGroups(Lines, _modules.IsTaxInclusive).ToList();
            var rows = new List<TaxLineRow>(groups.Count);
            // Groups are lettered A, B, C in the order TaxGroups returns them; a 21 rate prints as
            // "prefix A 21%" and 9.5 as "prefix B 9.5%" because of the 0.## format.
            for (var i = 0; i < groups.Count; i++)
                rows.Add(new TaxLineRow($"{prefix} {(char)('A' + i)} {groups[i].Rate:0.##}%", groups[i].Tax));
            return rows;
        }
    }

    /// <summary>
    /// Rebuilds the whole TaxRows list on every read.
    /// </summary>
    public bool ShowTaxLines => TaxRows.Count > 0;

    // ── Discount (cards + coupons) ───────────────────────────────────────────────

    public PaymentViewModel Discount => _discount;

    /// <summary>The discount feature: enabled in the settings AND allowed by the
    /// payment view model the dialog binds.</summary>
    public bool IsDiscountVisible => _modules.IsDiscountsEnabled && Discount.CanDiscount;

    /// <summary>
    /// Resolves the selected card Id against AvailableCards; the result is null when no card is
    /// selected, no list exists, or the Id is not in it.
    /// </summary>
    private DiscountCardDto? SelectedCard => Discount.SelectedCardId is { } id
        ? Discount.AvailableCards?.FirstOrDefault(c => c.Id == id) : null;

    public decimal CardDiscount => CardDiscountCalculator.TotalDiscount(Lines, SelectedCard, 0m);

    /// <summary>Coupons are total-based: they weigh the order total.</summary>
    public decimal CouponDiscount => CouponDiscountCalculator.TotalDiscount(
        Lines, Discount.AppliedCoupons, Total);

    /// <summary>
    /// The total is clamped at zero: a total of 10 with a card discount of 4 and coupons worth 8
    /// gives 0, not -2.
    /// </summary>
    public decimal DiscountedTotal => Math.Max(0m, Total - CardDiscount - CouponDiscount);
    public decimal DiscountAmount => CardDiscount + CouponDiscount;
    public bool HasCardDiscount => CardDiscount > 0;
    public bool HasCouponDiscount => CouponDiscount > 0;
    public bool HasDiscount => HasCardDiscount || HasCouponDiscount;

    public IReadOnlyList<(VoucherDto Voucher, decimal Amount)> CouponRows =>
        CouponDiscountCalculator.Compute(Lines, Discount.AppliedCoupons, Total).ByCoupon;

    /// <summary>Seeds this order's committed discount: card + coupons, mirrored
    /// into the payment view model that drives the dialog.</summary>
    public void SetAppliedDiscount(DiscountCardDto? card, IReadOnlyList<VoucherDto> coupons)
    {
        // The card becomes the only available card so read-only views resolve it.
        Discount.AvailableCards = card is null ? null : [card];
        // Selecting the card by Id works because the list above now holds exactly that card; with
        // no card any previous selection is removed.
        if (card is not null) Discount.SelectCard(card.Id, PaymentViewModel.CardNameDisplay(card), PaymentViewModel.CardOwnerDisplay(card));
        else Discount.RemoveCard();
        // Clearing first makes the applied coupons exactly the given list, with no leftovers from
        // an earlier order.
        Discount.AppliedCoupons.Clear();
        Discount.AppliedCoupons.AddRange(coupons);
        NotifyDiscount();
    }

    /// <summary>Re-seeds this order's discount from the pair the host committed.
    /// <c>NotifyDiscount</c> also rewrites the payment view model's Total to this
    /// order's.</summary>
    public void AdoptPaymentDiscount(DiscountCardDto? card, IReadOnlyList<VoucherDto> coupons)
    {
        // The host is authoritative: the committed pair wins.
        // The committed card joins the available set first, since a committed
        // card missing from AvailableCards would resolve to nothing.
        if (card is not null && Discount.AvailableCards?.Any(c => c.Id == card.Id) != true)
            Discount.AvailableCards = (Discount.AvailableCards ?? []).Append(card).ToList();
        // Runs only after the committed card is in AvailableCards, so SelectedCard can resolve it
        // when NotifyDiscount recomputes.
        Discount.SyncDiscountFromHost(card, coupons);
        NotifyDiscount();
    }

    // ── Discount picker ──────────────────────────────────────────────────────────

    /// <summary>Feeds the discount-validity rule (a coupon must have an effect under
    /// the actual total) and pushes the live total into the payment dialog.</summary>
    private void WireDiscount()
    {
        // The resolver closes over this view model, so each call measures candidate coupons
        // against the current Lines and Total rather than those at wiring time.
        Discount.CouponDiscountResolver = coupons =>
            CouponDiscountCalculator.TotalDiscount(Lines, coupons, Total);
        Discount.ValidateCouponEffect = true;
        // Push the live total into the dialog.
        Discount.Total = Total;
    }

    /// <summary>
    /// The discount properties are computed on read with no backing fields, so each must be raised
    /// here after any change to lines, card or coupons.
    /// </summary>
    private void NotifyDiscount()
    {
        // Keep the dialog's total in step with this order.
        Discount.Total = Total;
        OnPropertyChanged(nameof(CardDiscount));
        OnPropertyChanged(nameof(CouponDiscount));
        OnPropertyChanged(nameof(DiscountedTotal));
        OnPropertyChanged(nameof(DiscountAmount));
        OnPropertyChanged(nameof(HasCardDiscount));
        OnPropertyChanged(nameof(HasCouponDiscount));
        OnPropertyChanged(nameof(HasDiscount));
        OnPropertyChanged(nameof(CouponRows));
        OnPropertyChanged(nameof(HasDiscountCards));
        OnPropertyChanged(nameof(CardSelected));
        OnPropertyChanged(nameof(CardNotFound));
        OnPropertyChanged(nameof(HasCoupons));
        OnPropertyChanged(nameof(CouponError));
    }

    /// <summary>
    /// These row lists are copies of the payment model's state and are refreshed only by
    /// RebuildCardResults and RebuildCoupons.
    /// </summary>
    public ObservableCollection<DiscountCardRow> CardResults { get; } = [];
    public ObservableCollection<CouponChipRow> Coupons { get; } = [];

    /// <summary>
    /// A null AvailableCards makes the lifted comparison false, so no cards means false.
    /// </summary>
    public bool HasDiscountCards => Discount.AvailableCards?.Count > 0;
    public bool CardSelected => Discount.CommittedCardId is not null;
    public bool CardNotFound => Discount.CardSearched && Discount.CardSearchResults.Count == 0;
    public bool HasCoupons => Discount.AppliedCoupons.Count > 0;
    /// <summary>
    /// CouponErrorKey holds a localization key; the text shown is the localized string.
    /// </summary>
    public string? CouponError => Discount.CouponErrorKey is { } key ? _localization[key] : null;

    [RelayCommand]
    private void OpenDiscount()
    {
        // Row lists are rebuilt from the payment model before opening, so the picker reflects
        // changes made while it was closed.
        MoreMenuOpen = false;
        RebuildCardResults();
        RebuildCoupons();
        NotifyDiscount();
        DiscountPickerOpen = true;
    }

    [RelayCommand]
    private void CloseDiscount() => DiscountPickerOpen = false;

    private void RebuildCardResults()
    {
        CardResults.Clear();
        foreach (var card in Discount.CardSearchResults)
            CardResults.Add(new DiscountCardRow(card, this));
    }

    private void RebuildCoupons()
    {
        Coupons.Clear();
        foreach (var voucher in Discount.AppliedCoupons)
            Coupons.Add(new CouponChipRow(voucher, this));
    }

    [RelayCommand]
    private void SearchCards()
    {
        // The search runs in the payment model; the row list is rebuilt from its CardSearchResults
        // afterwards.
        Discount.SearchCards();
        RebuildCardResults();
        NotifyDiscount();
    }

    /// <summary>
    /// Called from a card row; rebuilding the results refreshes the row states after the selection
    /// changes.
    /// </summary>
    internal void SelectCard(DiscountCardDto card)
    {
        Discount.SelectCard(card.Id, PaymentViewModel.CardNameDisplay(card), PaymentViewModel.CardOwnerDisplay(card));
        RebuildCardResults();
        NotifyDiscount();
    }

    [RelayCommand]
    private void RemoveCard()
    {
        Discount.RemoveCard();
        RebuildCardResults();
        NotifyDiscount();
    }

    [RelayCommand]
    private async Task ApplyCoupon()
    {
        await Discount.ApplyCouponAsync();
        // After the await the code may be off the main thread, so the recompute is marshalled
        // through _ui when needed.
        if (_ui.IsMainThread) RecomputeTotalDiscount();
        else _ui.BeginInvoke(RecomputeTotalDiscount);
    }

    /// <summary>
    /// Called from a coupon chip; the chips are rebuilt so the removed coupon disappears.
    /// </summary>
    internal void RemoveCoupon(VoucherDto voucher)
    {
        Discount.RemoveCoupon(voucher);
        RebuildCoupons();
        NotifyDiscount();
    }

    // ── CRM client picker (Klientų servisas) ─────────────────────────────────────

    /// <summary>Who this order is for: search + the manual create form, seeded with
    /// the attached client.</summary>
    public ClientPickerViewModel ClientPicker => _clientPicker;

    /// <summary>
    /// CRM must be enabled and the user needs either the view or the manage permission.
    /// </summary>
    public bool CanAttachClient => _modules.IsCrmEnabled
        && (_profile.HasPermission(Permission.ViewClients) || _profile.HasPermission(Permission.ManageClients));

    /// <summary>
    /// Clients are stored per tab, so switching _activeTabId changes which client every client
    /// property reports.
    /// </summary>
    public OrderClientSelection? SelectedClient =>
        _tabClients.TryGetValue(_activeTabId, out var client) ? client : null;

    public bool HasClient => SelectedClient is not null;

    /// <summary>The attached client shown as a tile value; null when none is attached.</summary>
    public string? ClientTileValue => SelectedClient?.DisplayName;

    /// <summary>
    /// When order types are disabled this is null, so every type-derived flag below is false.
    /// </summary>
    private OrderType? ChosenType => _modules.IsOrderTypeEnabled ? _selectedOrderType : null;

    public bool IsDeliveryOrder => ChosenType is { } t && OrderTypeRules.NeedsAddress(t);

    public bool IsClientTypeOrder => ChosenType is { } t && OrderTypeRules.NeedsClient(t);

    /// <summary>
    /// A client is demanded only for client-type orders with CRM enabled and the ManageClients
    /// permission; ViewClients alone does not make it required.
    /// </summary>
    public bool ClientRequired => IsClientTypeOrder && _modules.IsCrmEnabled && _profile.HasPermission(Permission.ManageClients);

    /// <summary>Can this ticket go out to the kitchen? A client-type order also
    /// needs a client and — for delivery — a delivery address outside any excluded
    /// zone.</summary>
    public bool ClientReady => !ClientRequired || SelectedClient is { } c
        && (!IsDeliveryOrder || (c.AddressId is not null && !c.IsOutsideDeliveryZone));

    private bool TableIsMoot => ChosenType is { } t && OrderTypeRules.HidesTable(t);

    private bool PagerIsMoot => ChosenType is { } t && OrderTypeRules.HidesPager(t);

    /// <summary>Pay-in-queue types finalize at the till, not at the waiter's table.</summary>
    public bool PaysInQueue => ChosenType is { } t && OrderTypeRules.PaysInQueue(t);

    public bool IsDeliveryClientVisible => IsClientTypeOrder && CanAttachClient && !IsPreviewMode;

    public string DeliveryClientLabel => SelectedClient?.DisplayName ?? _localization["orders.more.client"];

    /// <summary>
    /// Delivery orders show the client's address; other order types show the phone number.
    /// </summary>
    public string? DeliveryClientAddress => IsDeliveryOrder
        ? SelectedClient?.AddressText
        : SelectedClient?.Phone;

    public bool HasDeliveryClientAddress => !string.IsNullOrWhiteSpace(DeliveryClientAddress);

    /// <summary>Landscape (split) layout only.</summary>
    public bool ShowDeliveryClientAddress => HasDeliveryClientAddress && IsSplitLayout;

    [RelayCommand]
    private void OpenClientPicker()
    {
        // The handler is attached once, guarded by the flag, so reopening the picker does not
        // subscribe it again.
        if (!_clientPickerHooked)
        {
            ClientPicker.PropertyChanged += OnClientPickerPropertyChanged;
            _clientPickerHooked = true;
        }
        // Records whether a client was already attached when the picker opened.
        _clientPickerOpenedWithClient = SelectedClient is not null;
        // The picker is reset with the attached client and the delivery flag before the result and
        // address rows are rebuilt from it.
        ClientPicker.Reset(SelectedClient, IsDeliveryOrder);
        RebuildClientResults();
        RebuildClientAddresses();
        NotifyStagedClient();
        OnPropertyChanged(nameof(ClientSearchText));
        NotifyClientPickerState();
        MoreMenuOpen = false;
        ClientPickerOpen = true;
    }

    [RelayCommand]
    private void CloseClientPicker() => ClientPickerOpen = false;

    public ObservableCollection<ClientResultRow> ClientResults { get; } = [];
    public ObservableCollection<ClientAddressRow> ClientAddresses { get; } = [];

    public string? ClientSearchText
    {
        get => ClientPicker.SearchQuery;
        set
        {
            // Setting the same text again does nothing, so no notification or search is triggered.
            if (ClientPicker.SearchQuery == value) return;
            ClientPicker.SearchQuery = value;
            OnPropertyChanged();
            DebounceClientSearch();
        }
    }

    /// <summary>Live search while typing (300 ms debounce).</summary>
    private async void DebounceClientSearch()
    {
        // Each call takes a new generation; after the delay only the newest proceeds. Typing "a"
        // then "b" within 300 ms creates generations 1 and 2, and generation 1 exits on waking.
        var generation = ++_clientSearchGeneration;
        await Task.Delay(300);
        if (generation != _clientSearchGeneration) return;
        await ClientPicker.SearchAsync();
        // Checked again after the search so slow results from an older query never overwrite rows
        // from a newer one.
        if (generation != _clientSearchGeneration) return;
        _ui.BeginInvoke(RebuildClientResults);
    }

    public bool HasClientResults => ClientResults.Count > 0;
    /// <summary>
    /// Not-found appears only after a finished search without error and without rows;
    /// ShowClientHint covers the state before any search.
    /// </summary>
    public bool ClientNotFound => ClientPicker.Searched && !ClientPicker.IsSearching
        && ClientPicker.Error is null && ClientResults.Count == 0;
    public bool IsClientSearching => ClientPicker.IsSearching;
    public bool ShowClientHint => !ClientPicker.IsSearching && ClientPicker.Error is null
        && !ClientPicker.Searched && ClientResults.Count == 0;
    /// <summary>
    /// Errors are hidden while a search runs, so an old message disappears as soon as a new search
    /// starts.
    /// </summary>
    public string? ClientSearchError => ClientPicker.IsSearching ? null : ClientPicker.Error;
    public bool HasClientSearchError => ClientSearchError is not null;

    public OrderClientSelection? StagedClient => ClientPicker.Current;
    public bool HasStagedClient => StagedClient is not null;
    public string? StagedClientName => StagedClient?.DisplayName;
    public string? StagedClientPhone => StagedClient?.Phone;
    public bool StagedClientHasCard => StagedClient?.Card is not null;
    /// <summary>
    /// The address list is shown only for delivery orders once a client is staged, and
    /// HasNoAddresses only within that case.
    /// </summary>
    public bool IsAddressListVisible => IsDeliveryOrder && HasStagedClient;
    public bool HasNoAddresses => IsAddressListVisible && ClientAddresses.Count == 0;

    /// <summary>
    /// A staged client can be applied; a delivery order also needs the address picked.
    /// </summary>
    public bool CanConfirmClient => StagedClient is { } c && (!IsDeliveryOrder || c.AddressId is not null);
}
