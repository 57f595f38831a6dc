/*
 * Holds the state of a payment drawer: applied coupons, a committed discount card, the estimated
 * discount and net total, a NIP tax number typed digit by digit, and the list of payment methods.
 * A host seeds the drawer through ResetForOpen or SyncDiscountFromHost. The view then drives card
 * search and selection, coupon apply and remove, and the NIP keypad. Coupons live in a plain list,
 * so each coupon change ends with RaiseCouponDerivedChanged to refresh the computed totals.
 * Enabled modules and profile permissions gate discounting and invoicing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Order;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels;

/// <summary>
/// Stan szuflady płatności: kupony, karta rabatowa, efektywna suma po rabacie, NIP/faktura i metody płatności.
/// </summary>
public partial class PaymentViewModel : ObservableObject
{
    private readonly VoucherService _voucherService;
    private readonly IProfileService _profileService;
    private readonly ModuleService _modules;

    public PaymentViewModel(VoucherService voucherService, IProfileService profileService, ModuleService modules)
    {
        _voucherService = voucherService;
        _profileService = profileService;
        _modules = modules;
    }

    /// <summary>
    /// Needs the discounts module plus either of the two permissions.
    /// </summary>
    public bool CanDiscount => _modules.IsDiscountsEnabled && (_profileService.HasPermission(Permission.ApplyDiscount) || _profileService.HasPermission(Permission.ApplyVoucher));

    /// <summary>
    /// The pool that SearchCards filters; when it is null, a search always yields no results.
    /// </summary>
    public List<DiscountCardDto>? AvailableCards { get; set; }

    public List<DiscountCardDto> CardSearchResults { get; } = [];

    // Wyszukiwanie + zatwierdzona karta.
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(SelectedCardId))]
    [NotifyPropertyChangedFor(nameof(DiscountBadgeCount))]
    private Guid? _committedCardId;
    [ObservableProperty] private string? _committedCardName;
    [ObservableProperty] private string? _committedCardOwner;
    [ObservableProperty] private bool _cardSearched;
    [ObservableProperty] private string _cardSearchInput = "";

    /// <summary>
    /// Changing Total notifies EstimatedDiscount and NetTotal, because both are computed from it.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(EstimatedDiscount))]
    [NotifyPropertyChangedFor(nameof(NetTotal))]
    private decimal _total;

    // === NIP + faktura VAT ===
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CustomerNip))]
    [NotifyPropertyChangedFor(nameof(NipDisplayString))]
    private string _nipInput = "";
    [ObservableProperty] private bool _invoiceAfterPayment;
    // Niepusta wartość błędu NIP trzyma klucz i18n (ValidateNip). NULL = OK.
    [ObservableProperty] private string? _nipErrorKey;
    [ObservableProperty] private bool _nipMode;
    /// <summary>
    /// True when the current NIP came from the client's record; OnNipInputChanged clears it once
    /// the input drops below 10 characters.
    /// </summary>
    [ObservableProperty] private bool _nipFromClient;
    public bool CanOfferInvoice => _modules.IsInvoicingEnabled && _profileService.HasPermission(Permission.IssueInvoices);

    // Kupony zastosowane w sesji płatności.
    public List<VoucherDto> AppliedCoupons { get; } = [];

    // Licznik zastosowanych rabatów (kupony + karta).
    public int DiscountBadgeCount => AppliedCoupons.Count + (CommittedCardId.HasValue ? 1 : 0);
    [ObservableProperty] private string _couponInput = "";
    [ObservableProperty] private string? _couponErrorKey;
    [ObservableProperty] private bool _couponApplying;

    /// <summary>
    /// When this is true and a resolver is set, ApplyCouponAsync rejects coupons that would not
    /// raise the resolved discount.
    /// </summary>
    public bool ValidateCouponEffect { get; set; } = true;

    /// <summary>
    /// Computes the total discount for a coupon list; it feeds EstimatedDiscount, capped at Total,
    /// and the effect check in ApplyCouponAsync.
    /// </summary>
    public Func<IReadOnlyList<VoucherDto>, decimal>? CouponDiscountResolver { get; set; }

    // Bez resolvera: kupony procentowe i kwotowe liczone od sumy, kupony kategorii/produktu pomijane.
    public decimal EstimatedDiscount => CouponDiscountResolver is not null
        ? System.Math.Min(CouponDiscountResolver(AppliedCoupons), Total)
        : ComputeCouponDiscount();
    /// <summary>
    /// Coupons tied to a category, subcategory or offer item add 0, a percentage adds
    /// Total*Value/100, a fixed coupon adds Value, and any other type adds 0; the sum is capped at
    /// Total. Example: with Total 200, a 10% coupon and a fixed 30 give 20+30=50, while a fixed 250
    /// instead gives 270, capped to 200.
    /// </summary>
    private decimal ComputeCouponDiscount() => AppliedCoupons.Count == 0 ? 0m
        : System.Math.Min(AppliedCoupons.Sum(c => c.CategoryId.HasValue || c.SubcategoryId.HasValue || c.OfferItemId.HasValue ? 0m
            : c.Type == VoucherType.Percentage ? Total * c.Value / 100m
            : c.Type == VoucherType.Fixed ? c.Value : 0m), Total);

    public decimal NetTotal => System.Math.Max(0m, Total - EstimatedDiscount);

    public Guid? SelectedCardId => CommittedCardId;

    /// <summary>
    /// A client NIP is used only if valid. When keptNip is given it wins if valid and otherwise
    /// yields empty, with no fallback to the client NIP. NipInput is set before NipFromClient
    /// because OnNipInputChanged may clear the flag; assigning the flag afterwards fixes its final
    /// value.
    /// </summary>
    public void ResetForOpen(DiscountCardDto? selectedCard, IReadOnlyList<VoucherDto>? selectedCoupons = null, string? clientNip = null, string? keptNip = null)
    {
        SyncDiscountFromHost(selectedCard, selectedCoupons);
        var clientNormalized = IsNipValid(clientNip ?? "") ? TaxIdRules.NormalizeNip(clientNip) : "";
        NipInput = keptNip is null ? clientNormalized : IsNipValid(keptNip) ? TaxIdRules.NormalizeNip(keptNip) : "";
        NipFromClient = NipInput.Length > 0 && NipInput == clientNormalized;
        NipErrorKey = null;
        NipMode = false;
        InvoiceAfterPayment = false;
        RaiseCouponDerivedChanged();
    }

    /// <summary>
    /// Replaces the coupons with the host's list and clears coupon input and errors. The owner name
    /// is trimmed, so missing names give "".
    /// </summary>
    public void SyncDiscountFromHost(DiscountCardDto? selectedCard, IReadOnlyList<VoucherDto>? selectedCoupons)
    {
        AppliedCoupons.Clear();
        if (selectedCoupons is { Count: > 0 }) AppliedCoupons.AddRange(selectedCoupons);
        CouponInput = ""; CouponErrorKey = null; CouponApplying = false;
        CommittedCardId = selectedCard?.Id;
        CommittedCardName = selectedCard is null ? null : CardNameDisplay(selectedCard);
        CommittedCardOwner = selectedCard is null ? null : $"{selectedCard.OwnerFirstName} {selectedCard.OwnerLastName}".Trim();
        ResetCardSearch();
        RaiseCouponDerivedChanged();
    }

    /// <summary>
    /// Input is split on spaces, and every word must appear as a whole word in the card's target
    /// text. Example: "00012" matches card number 12, but "12" does not, because the digit 0
    /// precedes it.
    /// </summary>
    public void SearchCards()
    {
        CardSearchResults.Clear();
        CardSearched = true;
        var words = CardSearchInput.Trim().Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || AvailableCards is null) return;
        foreach (var card in AvailableCards)
        {
            // Every token must be a standalone sequence of card-number/name/owner letters, not a substring of a larger word.
            var target = $"{card.CardNumber:D5} {card.Name} {card.OwnerFirstName} {card.OwnerLastName} {card.OwnerPhone} {card.OwnerEmail}";
            if (words.All(w => ContainsFullWord(target, w))) CardSearchResults.Add(card);
        }
    }

    /// <summary>
    /// Searches case-insensitively; a hit counts only if it is bounded by a non-letter, non-digit
    /// character or by the string edge, otherwise the search retries one position later. Example:
    /// "jan" in "janina jan" fails at index 0 because of the 'i', then succeeds at index 7.
    /// </summary>
    private static bool ContainsFullWord(string text, string word)
    {
        var index = 0;
        while (true)
        {
            index = text.IndexOf(word, index, StringComparison.OrdinalIgnoreCase);
            if (index < 0) return false;
            var startOk = index == 0 || !char.IsLetterOrDigit(text[index - 1]);
            var endOk = index + word.Length >= text.Length || !char.IsLetterOrDigit(text[index + word.Length]);
            if (startOk && endOk) return true;
            index++;
        }
    }

    public void SelectCard(System.Guid id, string name, string owner)
    {
        // Setting CommittedCardId also notifies SelectedCardId and DiscountBadgeCount through its
        // attributes.
        CommittedCardId = id; CommittedCardName = name; CommittedCardOwner = owner;
        CardSearchInput = ""; CardSearchResults.Clear(); CardSearched = false;
    }

    public void RemoveCard()
    {
        CommittedCardId = null; CommittedCardName = null; CommittedCardOwner = null;
        CardSearchInput = ""; CardSearchResults.Clear(); CardSearched = false;
    }

    public void ResetCardSearch()
    {
        CardSearchInput = ""; CardSearchResults.Clear(); CardSearched = false;
    }

    /// <summary>
    /// Methods that MethodsFor strips out of a configured list.
    /// </summary>
    public static readonly IReadOnlyList<PaymentMethod> OnDeliveryMethods =
    [
        PaymentMethod.CashOnDelivery, PaymentMethod.CardOnDelivery,
    ];

    /// <summary>Skonfigurowane metody bez płatności przy dostawie; brak ⇒ Cash+Card.</summary>
    public static IReadOnlyList<PaymentMethod> MethodsFor(IReadOnlyCollection<PaymentMethod>? configured)
    {
        // A null configuration, or one holding only on-delivery methods, falls back to a new copy
        // of DefaultMethods. Example: {CashOnDelivery} gives [Cash, CreditCard].
        var list = configured?.Where(m => !OnDeliveryMethods.Contains(m)).ToList() ?? [];
        return list.Count > 0 ? list : [.. DefaultMethods];
    }

    public static readonly IReadOnlyList<PaymentMethod> DefaultMethods = [PaymentMethod.Cash, PaymentMethod.CreditCard];

    /// <summary>Karta bez nazwy wyświetlana jako numer, np. #00012.</summary>
    public static string CardNameDisplay(DiscountCardDto c) =>
        string.IsNullOrWhiteSpace(c.Name) ? $"#{c.CardNumber:D5}" : c.Name;
    /// <summary>
    /// Unlike CommittedCardOwner, this result is not trimmed.
    /// </summary>
    public static string CardOwnerDisplay(DiscountCardDto c) => $"{c.OwnerFirstName} {c.OwnerLastName}";

    /// <summary>
    /// Builds a new list on each read.
    /// </summary>
    public IReadOnlyList<string> SelectedCouponCodes => AppliedCoupons.Select(v => v.Code).ToList();

    public async Task ApplyCouponAsync()
    {
        // Codes are trimmed and upper-cased before the duplicate check and the lookup.
        var code = CouponInput.Trim().ToUpperInvariant();
        if (string.IsNullOrEmpty(code)) return;
        if (AppliedCoupons.Any(c => c.Code == code))
        { CouponErrorKey = "orders.pay.coupon.alreadyApplied"; return; }

        // CouponApplying is true only while the lookup is awaited.
        CouponApplying = true;
        CouponErrorKey = null;
        var result = await _voucherService.GetByCodeAsync(code);
        CouponApplying = false;
        if (!result.IsSuccess || result.Data is null)
        { CouponErrorKey = "orders.pay.coupon.notFound"; return; }

        var voucher = result.Data;
        // Walidacja dostępności: wolny limit użyć (MaxUses / UsedCount + ReservedCount), okres ważności, aktywność.
        if (voucher.MaxUses.HasValue && voucher.UsedCount + voucher.ReservedCount >= voucher.MaxUses.Value)
        { CouponErrorKey = "orders.pay.coupon.exhausted"; return; }
        // Checks run in this order, so an expired and inactive coupon reports expired.
        var now = System.DateTime.UtcNow;
        if (voucher.ExpiresAt.HasValue && voucher.ExpiresAt.Value < now) { CouponErrorKey = "orders.pay.coupon.expired"; return; }
        if (voucher.StartsAt.HasValue && voucher.StartsAt.Value > now) { CouponErrorKey = "orders.pay.coupon.notStarted"; return; }
        if (!voucher.IsActive) { CouponErrorKey = "orders.pay.coupon.inactive"; return; }

        // The coupon is rejected when it does not raise the resolved discount and either targets
        // items or categories or a discount already exists. Example: before 20 and after 20 is
        // rejected; before 0 and after 0 for a plain order coupon is accepted.
        if (CouponDiscountResolver is not null && ValidateCouponEffect)
        {
            var hasCategoryEffect = voucher.Type is VoucherType.ItemPercentage or VoucherType.ItemFixed or VoucherType.ItemFree || voucher.CategoryId is not null || voucher.SubcategoryId is not null;
            var before = CouponDiscountResolver(AppliedCoupons);
            var after = CouponDiscountResolver([.. AppliedCoupons, voucher]);
            var changed = before > 0m;
            if (after <= before && (hasCategoryEffect || changed))
            { CouponErrorKey = "orders.pay.coupon.noEffect"; return; }
        }

        AppliedCoupons.Add(voucher);
        CouponInput = "";
        CouponErrorKey = null;
        RaiseCouponDerivedChanged();
    }

    /// <summary>
    /// Removes the first entry that equals v under VoucherDto's equality.
    /// </summary>
    public void RemoveCoupon(VoucherDto v)
    {
        AppliedCoupons.Remove(v);
        CouponErrorKey = null;
        RaiseCouponDerivedChanged();
    }

    /// <summary>
    /// AppliedCoupons raises no change events, so the computed properties must be notified by hand.
    /// </summary>
    void RaiseCouponDerivedChanged()
    {
        OnPropertyChanged(nameof(EstimatedDiscount));
        OnPropertyChanged(nameof(NetTotal));
        OnPropertyChanged(nameof(SelectedCouponCodes));
        OnPropertyChanged(nameof(DiscountBadgeCount));
    }

    // === NIP / faktura ===
    // Poprawny NIP albo null.
    public string? CustomerNip => IsNipValid(NipInput) ? NipInput.Trim() : null;

    /// <summary>
    /// Same rule as CanEnterNip.
    /// </summary>
    public bool NipAllowed(decimal total, decimal maxAmount) => CanEnterNip(total, maxAmount);

    /// <summary>
    /// True when the total exceeds the limit, invoicing is available, a valid NIP exists and no
    /// invoice is flagged yet.
    /// </summary>
    public bool InvoiceStillOwed(decimal total, decimal maxAmount) =>
        total > maxAmount && CanOfferInvoice && !InvoiceAfterPayment && CustomerNip is not null;

    public string? NipFor(decimal total, decimal maxAmount) => NipAllowed(total, maxAmount) ? CustomerNip : null;

    /// <summary>
    /// At or below the limit a NIP is always allowed; above it, only when invoicing is offered.
    /// Example: limit 450 and total 500 without invoicing gives false.
    /// </summary>
    public bool CanEnterNip(decimal total, decimal maxAmount) => total <= maxAmount || CanOfferInvoice;

    /// <summary>
    /// Only ever sets the flag to true; it never clears it.
    /// </summary>
    public void InvoiceIfOverLimit(decimal total, decimal maxAmount)
    {
        if (CustomerNip is not null && total > maxAmount && CanOfferInvoice)
            InvoiceAfterPayment = true;
    }

    // Format: 3-3-2-2.
    public string NipDisplayString
    {
        get
        {
            // Missing digits show as underscores. Example: "526" gives "526-___-__-__".
            var d = NipInput.PadRight(10, '_');
            return $"{d[..3]}-{d[3..6]}-{d[6..8]}-{d[8..10]}";
        }
    }

    public bool AppendNipDigit(char digit)
    {
        // Non-digits and an eleventh digit are refused and return false.
        if (!char.IsDigit(digit) || NipInput.Length >= 10) return false;
        NipInput += digit;
        NipErrorKey = null;
        // Pełny NIP ⇒ true.
        return NipInput.Length == 10;
    }

    public void BackspaceNip()
    {
        if (NipInput.Length > 0) NipInput = NipInput[..^1];
        NipErrorKey = null;
    }
    public void ClearNip() { NipInput = ""; NipErrorKey = null; }

    /// <summary>
    /// Hook generated for NipInput changes; editing a client-supplied NIP below full length drops
    /// the client flag.
    /// </summary>
    partial void OnNipInputChanged(string value)
    {
        if (NipFromClient && value.Length < 10) NipFromClient = false;
    }

    // Pole puste ⇒ OK. Niepuste i niepoprawne ⇒ błąd.
    public bool ValidateNip()
    {
        // Whitespace-only input counts as empty and valid.
        var trimmed = NipInput.Trim();
        if (string.IsNullOrEmpty(trimmed)) { NipErrorKey = null; return true; }
        var ok = IsNipValid(trimmed);
        NipErrorKey = ok ? null : "orders.pay.nip.invalid";
        return ok;
    }

    public static bool IsNipValid(string? nip) => DraneTro.Contracts.Common.TaxIdRules.IsValidPolishNip(nip);
}
