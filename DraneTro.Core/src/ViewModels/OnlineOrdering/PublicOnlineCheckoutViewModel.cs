using System.Collections.Generic;
using System.Text.Json;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Core.Services.OnlineOrdering;

namespace DraneTro.Core.ViewModels.OnlineOrdering;

/// <summary>
/// The guest's order form at the public ordering link.
/// </summary>
/// <remarks>
/// It holds what the guest is doing: how they fulfil, their details, whether they
/// accepted the terms, and what is still wrong with the form.
/// </remarks>
public partial class PublicOnlineCheckoutViewModel(PublicOnlineOrderService api, GuestStorage? storage = null) : ObservableObject
{
    /// <summary>How long is left over after the typing has stopped before the address is asked about.</summary>
    /// <remarks>
    /// Long enough that a guest typing their house number is not asked about half a street.
    /// </remarks>
    public static readonly TimeSpan AddressCheckDebounce = TimeSpan.FromMilliseconds(600);

    /// <summary>How long is left over after the basket has stopped changing before its slots are asked again.</summary>
    /// <remarks>
    /// Shorter than <see cref="AddressCheckDebounce"/>: changing a slot is a tap, not four
    /// keystrokes, and waiting is what makes the board feel stale.
    /// </remarks>
    public static readonly TimeSpan SlotsDebounce = TimeSpan.FromMilliseconds(400);

    private readonly PublicOnlineOrderService _api = api;
    [ObservableProperty] private PublicOnlineOrderingConfigDto? _config;
    private readonly GuestStorage? _storage = storage;
    [ObservableProperty] private bool _isLoading = true;
    [ObservableProperty] private string? _loadError;
    /// <summary>
    /// <see cref="Window"/> is asked of the clock several times in one render.
    /// It cannot change between two asks, so it is worked out once for it.
    /// </summary>
    /// <remarks>
    /// Keyed on the clock's minute and the configuration it was worked out from, not on
    /// the instant: the instant changes under every watcher, and remembering it would
    /// remember nothing. A new configuration, or the next minute, is a different question.
    /// </remarks>
    private (long Minute, PublicOnlineOrderingConfigDto Config, OnlineOrderWindow Window)? _windowCache;
    [ObservableProperty] private OnlineFulfillment _fulfillment = OnlineFulfillment.Pickup;
    [ObservableProperty] private OnlinePaymentChoice _payment = OnlinePaymentChoice.Cash;
    [ObservableProperty] private string _name = string.Empty;
    [ObservableProperty] private string _phone = string.Empty;
    [ObservableProperty] private string _email = string.Empty;
    [ObservableProperty] private string _street = string.Empty;
    [ObservableProperty] private string _houseNumber = string.Empty;
    [ObservableProperty] private string _apartment = string.Empty;
    [ObservableProperty] private string _city = string.Empty;
    [ObservableProperty] private string _postalCode = string.Empty;
    [ObservableProperty] private string _addressInstructions = string.Empty;
    /// <summary>What the guest wants said at the counter: a costume, a table, a name.</summary>
    [ObservableProperty] private string _pickupNote = string.Empty;
    [ObservableProperty] private string _notes = string.Empty;
    [ObservableProperty] private bool _asSoonAsPossible = true;
    [ObservableProperty] private CheckoutSlot? _slot;
    [ObservableProperty] private bool _acceptedTerms;
    public TimeProvider Clock { get; set; } = TimeProvider.System;
    [ObservableProperty] private bool _showProblems;
    private Guid _clientRequestId = Guid.NewGuid();
    [ObservableProperty] private bool _isPlacing;
    [ObservableProperty] private string? _placeError;
    private string? _clientRequestFingerprint;

    private DateTime Now => Clock.GetUtcNow().UtcDateTime;

    [ObservableProperty] private DeliveryCheckDto? _addressCheck;
    [ObservableProperty] private bool _isCheckingAddress;
    /// <summary>The address the answer is about. Kept beside it so an answer for old words is not shown.</summary>
    private string? _addressCheckKey;
    /// <summary>
    /// The address the service last could not answer about.
    /// </summary>
    /// <remarks>
    /// Kept apart from <see cref="_addressCheckKey"/>, which is only for an answer in hand: a
    /// pause in typing does not ask again about an address the service already failed on.
    /// </remarks>
    private string? _failedCheckKey;
    /// <summary>What the asking at the door is about, while the answer is out.</summary>
    /// <remarks>
    /// Kept apart from <see cref="_addressCheckKey"/>: the answer does not exist yet.
    /// <see cref="_pendingIsImmediate"/> says whether this one was asked without waiting out a pause.
    /// </remarks>
    private string? _pendingCheckKey;
    /// <summary>The ask at the door, while it is still undecided: a typist's is waiting out its pause; the kitchen's is out.</summary>
    /// <remarks>A second decision on it is joined rather than asked afresh.</remarks>
    private Task? _pendingCheck;
    private bool _pendingIsImmediate;
    /// <summary>The ask at the door, while it is still waiting: a keystroke takes from it, as from a pause.</summary>
    private CancellationTokenSource? _checkCts;

    /// <summary>Whether the service refused the order because of the address.</summary>
    public static bool IsAddressRefusal(ErrorCode code)
        => code is ErrorCode.ValidationError
               or ErrorCode.OnlineOrderOutsideDeliveryArea
               or ErrorCode.OnlineOrderAddressNotFound
               or ErrorCode.OnlineOrderAddressNotPrecise;

    /// <remarks>
    /// Keyed on the clock's minute and the arguments it was worked out from, not on the
    /// instant: this is asked many times a minute, and the instant changes under it.
    /// </remarks>
    private (long Minute, PublicOnlineOrderingConfigDto Config, int Estimate, IReadOnlyList<CheckoutSlot> Slots)? _slotCache;
    [ObservableProperty] private PublicOnlineSlotsDto? _serverSlots;
    [ObservableProperty] private bool _slotFullNotice;
    private readonly HashSet<CheckoutStep> _attempted = [];
    private string? _serverSlotsKey;
    private string? _pendingSlotsKey;
    private CancellationTokenSource? _serverSlotsCts;
    private bool _phoneLeft;

    /// <summary>Answer a field checked when the guest leaves it, not with each keystroke.</summary>
    public void LeavePhone()
    {
        CompletePhone();
        _phoneLeft = true;
        // Empty name refreshes every binding, since the phone problem and the loyalty offer both
        // depend on it.
        OnPropertyChanged(string.Empty);
    }

    private bool _emailLeft;

    /// <summary>
    /// The email checked once the guest has left it.
    /// </summary>
    /// <remarks>'someone@' is not yet an address while it is still being typed.</remarks>
    public void LeaveEmail()
    {
        _emailLeft = true;
        OnPropertyChanged(string.Empty);
    }

    [ObservableProperty] private CheckoutStep _step;

    /// <summary>
    /// The steps this order visits: address only for delivery.
    /// </summary>
    public IReadOnlyList<CheckoutStep> Steps => Fulfillment == OnlineFulfillment.Delivery
        ? Enum.GetValues<CheckoutStep>()
        : [.. Enum.GetValues<CheckoutStep>().Where(s => s != CheckoutStep.Address)];

    public int StepCount => Steps.Count;
    /// <summary>
    /// An index of -1, for a step not in this list such as Address after switching to pickup, shows
    /// as step 1.
    /// </summary>
    public int StepNumber => Math.Max(0, Steps.ToList().IndexOf(Step)) + 1;
    public bool IsFirstStep => Step == CheckoutStep.Basket;
    public bool IsLastStep => Step == CheckoutStep.Payment;

    /// <summary>
    /// Stays on the current step when none follows.
    /// </summary>
    private CheckoutStep NextStep => Steps.FirstOrDefault(s => s > Step, Step);
    private CheckoutStep PreviousStep => Steps.LastOrDefault(s => s < Step, Step);

    /// <summary>The step a problem is asked on.</summary>
    public static CheckoutStep StepOf(CheckoutProblem problem) => problem switch
    {
        CheckoutProblem.Closed or CheckoutProblem.EmptyBasket or CheckoutProblem.BelowMinimum
            => CheckoutStep.Basket,
        CheckoutProblem.TimeMissing => CheckoutStep.When,
        CheckoutProblem.AddressMissing or CheckoutProblem.OutsideDeliveryArea
            or CheckoutProblem.AddressNotFound or CheckoutProblem.AddressNotPrecise
            or CheckoutProblem.AddressCheckUnavailable => CheckoutStep.Address,
        CheckoutProblem.NameMissing or CheckoutProblem.PhoneMissing or CheckoutProblem.EmailInvalid or CheckoutProblem.EmailMissing
            => CheckoutStep.Details,
        _ => CheckoutStep.Payment,
    };

    /// <summary>The problems on the current step. Empty until the guest has asked to continue.</summary>
    public IReadOnlyList<CheckoutProblem> VisibleProblems(int lineCount, decimal subtotal) =>
        [.. Problems(lineCount, subtotal).Where(p => StepOf(p) == Step && (ShowProblems || _attempted.Contains(Step) || IsShownAtOnce(p)))];

    /// <summary>Whether this step is free of problems, checked before asking about it, for the navigation.</summary>
    public bool CanContinue(int lineCount, decimal subtotal) =>
        !Problems(lineCount, subtotal).Any(p => StepOf(p) == Step);

    /// <summary>Moves on, or says what is wrong with staying.</summary>
    /// <param name="lineCount">The number of lines in the basket.</param>
    /// <param name="subtotal">For the minimum-order check, which needs the figure the lines gave.</param>
    /// <returns>Whether the guest moved on.</returns>
    public bool Continue(int lineCount, decimal subtotal)
    {
        // The phone is completed before checking, so a local number the dial code makes valid is
        // not refused.
        if (Step == CheckoutStep.Details)
        {
            CompletePhone();
        }
        _attempted.Add(Step);
        var blocked = Problems(lineCount, subtotal).Any(p => StepOf(p) == Step);
        if (!blocked && !IsLastStep)
        {
            Step = NextStep;
        }
        // Empty name tells bindings that every property may have changed, since problems depend on
        // many fields.
        OnPropertyChanged(string.Empty);
        return !blocked;
    }

    /// <summary>
    /// Moves on from the step where the service's own check of the parts belongs.
    /// </summary>
    /// <remarks>
    /// The page reads what the guest typed when the fields are left, so on a fast typist the
    /// stored parts can be the ones before the last words. The button therefore looks once
    /// more when the words have moved while they were being asked about. Only on the address
    /// step.
    /// </remarks>
    public async Task<bool> ContinueAsync(string slug, int lineCount, decimal subtotal)
    {
        if (Step == CheckoutStep.Address)
        {
            // Three is the limit for a slow answer and a hurried keyboard; less and the button
            // could be asked about on every word the guest is still typing.
            for (var tries = 0; tries < 3; tries++)
            {
                // The key before and after the ask: equal means the answer is for the words now in
                // the fields.
                var asked = AddressKeyNow;
                await RefreshAddressCheckAsync(slug, debounce: false);
                if (asked == AddressKeyNow)
                {
                    break;
                }
            }
        }

        return Continue(lineCount, subtotal);
    }

    /// <summary>
    /// Moves back, unless this is the first step.
    /// </summary>
    public void Back()
    {
        if (!IsFirstStep)
        {
            Step = PreviousStep;
        }
    }

    /// <summary>Everything this order is missing, in the order the form asks for it.</summary>
    public IReadOnlyList<CheckoutProblem> Problems(int lineCount, decimal subtotal)
    {
        var problems = new List<CheckoutProblem>();

        if (!CanOrderAtAll)
        {
            problems.Add(CheckoutProblem.Closed);
        }

        if (lineCount == 0)
        {
            problems.Add(CheckoutProblem.EmptyBasket);
        }

        if (string.IsNullOrWhiteSpace(Name))
        {
            problems.Add(CheckoutProblem.NameMissing);
        }

        if (PhoneNormalizer.Normalize(Phone) is null)
        {
            problems.Add(CheckoutProblem.PhoneMissing);
        }

        if (string.IsNullOrWhiteSpace(Email))
        {
            problems.Add(CheckoutProblem.EmailMissing);
        }
        else if (!EmailRules.IsValid(Email))
        {
            problems.Add(CheckoutProblem.EmailInvalid);
        }

        if (Fulfillment == OnlineFulfillment.Delivery)
        {
            if (!IsAddressComplete)
            {
                problems.Add(CheckoutProblem.AddressMissing);
            }
            else if (NeedsAddressCheck)
            {
                // Only an answer for the current words counts; while one is out no problem is
                // added, so continuing is not blocked by a pending check.
                var mapped = CurrentAddressCheck?.Status switch
                {
                    DeliveryCheckStatus.OutsideArea => CheckoutProblem.OutsideDeliveryArea,
                    DeliveryCheckStatus.AddressNotFound => CheckoutProblem.AddressNotFound,
                    DeliveryCheckStatus.NotPrecise => CheckoutProblem.AddressNotPrecise,
                    DeliveryCheckStatus.Unavailable => CheckoutProblem.AddressCheckUnavailable,
                    // Found, or no answer for these words yet.
                    _ => (CheckoutProblem?)null,
                };
                if (mapped is { } problem)
                {
                    problems.Add(problem);
                }
            }
        }

        // Only with a non-empty basket, so an empty basket shows one problem, not two.
        if (lineCount > 0 && subtotal < MinimumOrder)
        {
            problems.Add(CheckoutProblem.BelowMinimum);
        }

        // A slot is needed when ASAP is off or cannot be honoured; a slot not among today's slots,
        // for example one from an earlier minute, counts as missing, as does one the service says
        // is full.
        if (!AsSoonAsPossible || !CanOrderAsap)
        {
            var chosen = Slot;
            // Slots are compared by value: CheckoutSlot is a record of instant and local time,
            // worked out afresh each minute.
            var known = chosen is not null && Slots(Now).Contains(chosen);
            if (chosen is null || !known || IsSlotFull(chosen))
            {
                problems.Add(CheckoutProblem.TimeMissing);
            }
        }

        if (RequiresTerms && !AcceptedTerms)
        {
            problems.Add(CheckoutProblem.TermsNotAccepted);
        }

        return problems;
    }

    /// <summary>Colours a field only once it is wrong and the guest has reason to be told so.</summary>
    public bool IsInvalid(CheckoutProblem problem, int lineCount, decimal subtotal) =>
        (ShowProblems || _attempted.Contains(StepOf(problem)) || IsShownAtOnce(problem))
        && Problems(lineCount, subtotal).Contains(problem);

    /// <summary>
    /// These show without an attempt to continue: email once left, phone once left and non-empty,
    /// and address and minimum as soon as they are known.
    /// </summary>
    private bool IsShownAtOnce(CheckoutProblem problem) => problem switch
    {
        CheckoutProblem.EmailInvalid => _emailLeft,
        CheckoutProblem.PhoneMissing => _phoneLeft && !string.IsNullOrWhiteSpace(Phone),
        CheckoutProblem.OutsideDeliveryArea or CheckoutProblem.BelowMinimum
            or CheckoutProblem.AddressNotFound or CheckoutProblem.AddressNotPrecise
            or CheckoutProblem.AddressCheckUnavailable => true,
        _ => false,
    };

    /// <summary>
    /// Back to the first step, with nothing yet shown as wrong.
    /// </summary>
    public void Restart()
    {
        _attempted.Clear();
        _phoneLeft = _emailLeft = false;
        ShowProblems = false;
        PlaceError = null;
        Step = CheckoutStep.Basket;
    }

    /// <summary>
    /// Places the order, or says what stopped it.
    /// </summary>
    /// <remarks>
    /// The request carries a fresh idempotency key only for a new attempt; a retry of the
    /// same attempt reuses it so a second tap cannot become a second ticket.
    /// </remarks>
    public Task<ApiResult<PlaceOnlineOrderResponse>> PlaceAsync(
        string slug, IEnumerable<IOnlineBasketLine> basket, decimal subtotal, bool embedded, string? embedHost, string? language)
        => PlaceAsync(slug, [.. basket.Select(b => new OnlineOrderLineRequest(b.OfferItemId, b.VariantId, b.Quantity, [.. b.ModifierIds]))],
            subtotal, embedded ? OnlineOrderOrigin.Embedded : OnlineOrderOrigin.Direct, embedHost, language);

    public async Task<ApiResult<PlaceOnlineOrderResponse>> PlaceAsync(
        string slug, IReadOnlyList<OnlineOrderLineRequest> lines, decimal subtotal,
        OnlineOrderOrigin origin, string? embedHost, string? language)
    {
        ShowProblems = true;
        CompletePhone();

        // Asked before the order goes: an answer left over for words edited since must
        // not be the one decided on.
        await RefreshAddressCheckAsync(slug, debounce: false);

        var problems = Problems(lines.Count, subtotal);
        if (problems.Count > 0)
        {
            // Back to the first step that still has a problem, so nothing is decided
            // on a screen the guest is not looking at.
            Step = problems.Min(StepOf);
            // Callers get null, not a failed result, when the form itself blocked the order; the
            // step has already moved to show why.
            return null!;
        }

        IsPlacing = true;
        PlaceError = null;

        var address = Fulfillment == OnlineFulfillment.Delivery
            ? new OnlineDeliveryAddressDto(Street.Trim(), HouseNumber.Trim(), Blank(Apartment), Blank(PostalCode), Blank(City), Blank(AddressInstructions))
            : null;

        var request = new PlaceOnlineOrderRequest(
            _clientRequestId, Fulfillment, Payment,
            new OnlineCustomerDto(Name.Trim(), Phone.Trim(), Blank(Email)),
            address,
            AsSoonAsPossible && CanOrderAsap ? null : Slot?.Utc,
            Blank(Notes), lines, AcceptedTerms, origin, embedHost, language,
            Website,
            Fulfillment == OnlineFulfillment.Pickup ? Blank(PickupNote) : null,
            AppliedCoupon,
            LoyaltyToken);

        // The fingerprint leaves out the key itself, so two taps on the same request compare equal
        // and keep one key, while any changed field gives a new key.
        var asked = JsonSerializer.Serialize(request with { ClientRequestId = Guid.Empty });
        if (_clientRequestFingerprint is not null && asked != _clientRequestFingerprint)
        {
            // Same attempt as before keeps its key; a changed request does not.
            _clientRequestId = Guid.NewGuid();
            request = request with { ClientRequestId = _clientRequestId };
        }
        _clientRequestFingerprint = asked;

        var result = await _api.PlaceAsync(slug, request);
        IsPlacing = false;

        if (result.IsSuccess)
        {
            // After a success the next order is a new attempt: a fresh key, and no fingerprint to
            // compare against.
            _clientRequestId = Guid.NewGuid();
            _clientRequestFingerprint = null;
            await KeepDetailsAsync(slug);
        }
        else
        {
            PlaceErrorCode = result.ErrorCode;
            PlaceError = result.ErrorMessage ?? string.Empty;

            if (result.ErrorCode == ErrorCode.OnlineOrderSlotFull)
            {
                SlotFullNotice = true;
                PlaceError = null;
                // The slot is cleared and ASAP turned off so the guest must choose a new time; the
                // full notice stays until a slot is chosen.
                Slot = null;
                AsSoonAsPossible = false;
                // Both keys are cleared so the refresh below asks again even for the same basket,
                // since the old answer said the slot was free.
                _serverSlotsKey = null;
                _pendingSlotsKey = null;
                Step = CheckoutStep.When;
                await RefreshSlotsWithLinesAsync(slug, lines);
            }
            else if (result.ErrorCode is ErrorCode.OnlineCouponInvalid or ErrorCode.OnlineCouponNotApplicable)
            {
                // The coupon went bad between the quote and the place. The guest
                // learns about it on the basket, and can order without one or use another.
                CouponProblem = result.ErrorCode == ErrorCode.OnlineCouponInvalid
                    ? OnlineCouponProblem.NotFound : OnlineCouponProblem.NotApplicable;
                AppliedCoupon = null;
                Quote = null;
                Step = CheckoutStep.Basket;
            }
            else if (result.ErrorCode is ErrorCode.OnlineLoyaltyTokenExpired or ErrorCode.OnlineLoyaltyPhoneChanged
                                       or ErrorCode.OnlineLoyaltyUnavailable)
            {
                // The card went bad between the quote and the place; the guest links it
                // again or orders without it.
                RemoveLoyalty();
                Quote = null;
                Step = CheckoutStep.Details;
            }
            else if (Fulfillment == OnlineFulfillment.Delivery && IsAddressRefusal(result.ErrorCode))
            {
                // The service's answer decides: the address is asked about again, so words
                // edited since are not judged by an old answer.
                Step = CheckoutStep.Address;
                // Both cleared so the check below cannot return the answer in hand for the same
                // words.
                _addressCheckKey = null;
                AddressCheck = null;
                await RefreshAddressCheckAsync(slug, debounce: false);
                // The general error is kept only when the fresh check finds nothing wrong on the
                // address step, so the guest still sees why the order failed.
                if (Problems(lines.Count, subtotal).Any(p => StepOf(p) == CheckoutStep.Address))
                {
                    // The address step shows its own problem, so the general error is not
                    // shown above it.
                    PlaceError = null;
                }
            }
        }

        return result;
    }

    [ObservableProperty] private string _website = string.Empty;
    public bool CouponsOffered => Config?.CouponsOffered ?? false;
    /// <summary>The code put in by hand, not yet checked.</summary>
    [ObservableProperty] private string _couponInput = string.Empty;
    /// <summary>The code the service accepted, or <c>null</c> while none stands.</summary>
    [ObservableProperty] private string? _appliedCoupon;
    [ObservableProperty] private OnlineCouponProblem? _couponProblem;
    [ObservableProperty] private bool _isCheckingCoupon;

    /// <summary>What the order costs as the service works it out: the basket, the delivery fee,
    /// a coupon, and the loyalty discount.</summary>
    [ObservableProperty] private OnlineQuoteDto? _quote;
    /// <summary>The request the quote in hand was worked out for.</summary>
    private string? _quoteKey;
    /// <summary>The request the ask in flight is for, so a second refresh joins it.</summary>
    private string? _pendingQuoteKey;
    private CancellationTokenSource? _quoteCts;

    /// <summary>Whether this venue runs the loyalty scheme at all.</summary>
    public bool LoyaltyOffered => Config?.LoyaltyOffered ?? false;

    /// <summary>The service's signed token for the card.</summary>
    [ObservableProperty] private string? _loyaltyToken;
    /// <summary>The card holder's name, shown so the guest sees whose balance they spend.</summary>
    [ObservableProperty] private string? _loyaltyCardName;
    /// <summary>The number the link was read against, so a changed number undoes it.</summary>
    private string? _loyaltyPhoneKey;
    [ObservableProperty] private bool _loyaltyCodeSent;
    [ObservableProperty] private bool _isLoyaltyBusy;
    [ObservableProperty] private ErrorCode? _loyaltyError;
    /// <summary>Kept after a usable card is dropped, so the basket can say why one was not used.</summary>
    [ObservableProperty] private OnlineLoyaltyProblem? _loyaltyProblem;

    /// <summary>Whether a card can be offered: the scheme runs, none is linked, and the phone number is usable.</summary>
    public bool CanOfferLoyalty => LoyaltyOffered && LoyaltyToken is null
                                   && !string.IsNullOrEmpty(PhoneNormalizer.Normalize(Phone));

    /// <summary>Whether a card is linked to this order.</summary>
    public bool HasLoyaltyCard => LoyaltyToken is not null;

    /// <summary>Whether the venue takes orders now.</summary>
    public bool CanOrderAtAll => Window(Now)?.CanOrder ?? false;

    /// <summary>Whether "as soon as possible" answers to anything: the venue is open, or there is a kitchen waiting today.</summary>
    public bool CanOrderAsap => CanOrderAtAll && (ServerSlots?.AsapAvailable ?? true);

    /// <summary>Why the venue takes no orders at an instant, or <c>null</c> while it does.</summary>
    public OnlineClosedReason? ClosedReasonAt(DateTime utcNow)
    {
        if (Config is null)
        {
            return null;
        }

        if (IsSwitchedOff)
        {
            return Config.ClosedReason;
        }

        var window = Window(utcNow);
        return window is { State: OnlineOrderWindowState.Closed }
            ? window.Reason ?? OnlineClosedReason.OutsideHours
            : null;
    }

    public DateTime? OpensAtLocal(DateTime utcNow) => VenueLocal(Window(utcNow)?.OpensAt);

    public DateTime? OrdersFromLocal(DateTime utcNow) => VenueLocal(Window(utcNow)?.OrdersFrom);

    public DateTime? LastOrderAtLocal(DateTime utcNow) => VenueLocal(Window(utcNow)?.LastOrderAt);

    /// <summary>An instant on the venue's own clock.</summary>
    private DateTime? VenueLocal(DateTime? utc)
        => utc is { } value ? WorkingHoursEvaluator.ToLocal(Config?.TimeZone, value) : null;

    /// <summary>Asks the service which slots the basket can still take, once it has stopped changing.</summary>
    public async Task RefreshSlotsAsync(string slug, IEnumerable<IOnlineBasketLine> basket, bool debounce = true)
    {
        if (Config is null || IsSwitchedOff)
        {
            return;
        }

        // Lines are grouped by item, so two variants of one dish count together; each total is
        // clamped to 1..99, so 0 becomes 1 and 150 becomes 99.
        var lines = basket.GroupBy(b => b.OfferItemId)
            .Select(g => new PublicSlotsLine(g.Key, Math.Clamp(g.Sum(x => x.Quantity), 1, 99)))
            .ToList();

        // Only what steers the times: what is ordered, how it reaches the guest, and where.
        var delivery = Fulfillment == OnlineFulfillment.Delivery;
        // Address parts are blank for pickup, so editing the address never asks the slots again
        // while picking up.
        var key = string.Join(
            "|",
            Fulfillment,
            delivery ? City.Trim() : "",
            delivery ? PostalCode.Trim() : "",
            delivery ? Street.Trim() : "",
            delivery ? HouseNumber.Trim() : "",
            string.Join(",", lines.OrderBy(l => l.OfferItemId).Select(l => $"{l.OfferItemId}:{l.Quantity}")));

        // Skips an ask whose answer is in hand or already out; a failed answer leaves no answer
        // key, so the same words are asked again.
        if ((key == _serverSlotsKey && ServerSlots is not null) || key == _pendingSlotsKey)
        {
            return;
        }

        _serverSlotsCts?.Cancel();
        var cts = _serverSlotsCts = new CancellationTokenSource();
        _pendingSlotsKey = key;

        try
        {
            if (debounce)
            {
                try
                {
                    await Task.Delay(SlotsDebounce, cts.Token);
                }
                catch (TaskCanceledException)
                {
                    return;
                }
            }

            var result = await _api.GetSlotsAsync(slug, new PublicSlotsRequest(
                Fulfillment,
                delivery ? Blank(PostalCode) : null,
                delivery ? Blank(City) : null,
                lines,
                delivery ? Blank(Street) : null,
                delivery ? Blank(HouseNumber) : null));

            // An answer for a basket that changed while it was out is dropped.
            if (cts.IsCancellationRequested)
            {
                return;
            }

            if (result.IsSuccess && result.Data is { } data)
            {
                _serverSlotsKey = key;
                ServerSlots = data;
            }
        }
        finally
        {
            // Only the latest ask may clear the pending key; an older one that finishes after a
            // newer one started leaves the newer key standing, so a repeat of the newer request is
            // still joined.
            if (_pendingSlotsKey == key && ReferenceEquals(_serverSlotsCts, cts))
            {
                _pendingSlotsKey = null;
            }
        }
    }

    /// <summary>Whether the slot falls on the venue's today.</summary>
    public bool IsVenueToday(CheckoutSlot slot, DateTime utcNow)
        => Config is { } c && slot.VenueLocal.Date == WorkingHoursEvaluator.ToLocal(c.TimeZone, utcNow).Date;

    /// <summary>Today's slots, from the venue's hours and the current lead time.</summary>
    public IReadOnlyList<CheckoutSlot> Slots(DateTime utcNow)
    {
        var config = Config;
        var window = config is null ? null : Window(utcNow);
        if (config is null || window is null)
        {
            return [];
        }

        // Minute number since year one: two instants in the same UTC minute share a key, so the
        // slots are worked out at most once a minute per configuration and lead time.
        var minute = utcNow.Ticks / TimeSpan.TicksPerMinute;
        var estimate = EstimatedMinutes;
        // The configuration is compared by reference: a newly loaded configuration always misses,
        // even with equal contents.
        if (_slotCache is var (cachedMinute, cachedConfig, cachedEstimate, cachedSlots)
            && cachedMinute == minute && ReferenceEquals(cachedConfig, config) && cachedEstimate == estimate)
        {
            return cachedSlots;
        }

        var slots = OnlineOrderingWindow.TodaySlots(window, config.LastOrderMinutesBeforeClosing,
            config.WorkingHours, config.TimeZone, estimate, utcNow)
            .Select(t => new CheckoutSlot(t, WorkingHoursEvaluator.ToLocal(config.TimeZone, t))).ToList();

        _slotCache = (minute, config, estimate, slots);
        return slots;
    }

    /// <summary>Whether the service says this slot is full.</summary>
    /// <remarks>
    /// Until the service has answered, no slot counts as full.
    /// </remarks>
    public bool IsSlotFull(CheckoutSlot slot)
        => ServerSlots?.Slots.FirstOrDefault(s => s.StartUtc == slot.Utc) is { Available: false };

    /// <summary>The soonest slot the guest can still take, or <c>null</c> when the day is full.</summary>
    public CheckoutSlot? FirstFreeSlot(DateTime utcNow)
        => Slots(utcNow).FirstOrDefault(s => !IsSlotFull(s));

    private void ResetPayment()
    {
        // Moves to the first offered choice only when the current one is not offered; with nothing
        // offered the choice is left as it is.
        if (!PaymentsOffered.Contains(Payment) && PaymentsOffered.Count > 0)
        {
            Payment = PaymentsOffered[0];
        }
        OnPropertyChanged(string.Empty);
    }

    public int EstimatedMinutes
        => Config is null ? 20
            : OnlineOrderingRules.LeadMinutes(Config.DefaultPrepMinutes, Fulfillment, Zone, BusyMinutesAt(Now));

    /// <summary>Before opening, when the first order would be ready, on the venue's clock.</summary>
    public DateTime? AsapReadyAtLocal(DateTime utcNow)
    {
        var window = Window(utcNow);
        var opensAt = window is { State: OnlineOrderWindowState.BeforeOpening, OpensAt: { } o } ? o : (DateTime?)null;
        return VenueLocal(opensAt?.AddMinutes(EstimatedMinutes));
    }

    /// <summary>The open, closed, or before-opening answer at an instant.</summary>
    /// <returns><c>null</c> until the configuration is with us, or while ordering is switched off.</returns>
    public OnlineOrderWindow? Window(DateTime utcNow)
    {
        var config = Config;
        if (config is null || IsSwitchedOff)
        {
            return null;
        }

        // Same minute key as the slots: an instant at 12:00:59 and one at 12:00:01 share one
        // window.
        var minute = utcNow.Ticks / TimeSpan.TicksPerMinute;
        if (_windowCache is var (cachedMinute, cachedConfig, cachedWindow)
            && cachedMinute == minute && ReferenceEquals(cachedConfig, config))
        {
            return cachedWindow;
        }

        var window = OnlineOrderingWindow.AsapWindow(config.OrdersFromMinutesBeforeOpening, config.LastOrderMinutesBeforeClosing, config.WorkingHours,
            config.TimeZone, utcNow);
        _windowCache = (minute, config, window);
        return window;
    }

    public bool IsAcceptingOrders => Window(Now)?.State == OnlineOrderWindowState.Open;
    public bool IsBeforeOpening    => Window(Now)?.State == OnlineOrderWindowState.BeforeOpening;

    /// <summary>
    /// The extra minutes the venue has added while busy, until the time it set.
    /// </summary>
    public int BusyMinutesAt(DateTime utcNow)
        => Config is { BusyMinutes: > 0, BusyUntil: { } until } c && DateTime.SpecifyKind(until, DateTimeKind.Utc) > utcNow ? c.BusyMinutes : 0;

    public bool IsEmbedAllowed(string? embeddingHost) =>
        Config is null || OnlineOrderingRules.IsEmbedHostAllowed(Config.AllowedEmbedDomains, embeddingHost);

    public bool RequiresTerms => Config?.RequireTermsAcceptance ?? true;

    /// <summary>Null when the venue has nothing of its own to say: the platform's general terms stand alone.</summary>
    public string? TermsText => string.IsNullOrWhiteSpace(Config?.TermsText) ? null : Config!.TermsText;

    public bool OffersPickup => Config?.PickupEnabled ?? false;
    public bool OffersDelivery => Config?.DeliveryEnabled ?? false;
    public IReadOnlyList<OnlinePaymentChoice> PaymentsOffered =>
        Config is null
            ? []
            : Fulfillment == OnlineFulfillment.Delivery ? Config.DeliveryPayments : Config.PickupPayments;

    /// <summary>Whether the guest pays for delivery.</summary>
    public bool ShowsDeliveryFee => Config?.DeliveryFeeCharged ?? true;

    public decimal DeliveryFee(decimal subtotal)
        => Zone is { } zone ? OnlineOrderingRules.DeliveryFee(zone, subtotal) : 0m;

    /// <summary>How much more the guest has to order to reach the zone's free-delivery threshold; <c>null</c> when there is none.</summary>
    public decimal? FreeDeliveryRemaining(decimal subtotal)
        => Zone is { FreeDeliveryFrom: { } free and > 0, Fee: > 0 } zone
            ? Math.Max(0m, free - subtotal)
            : null;

    public decimal MinimumOrder
        => Config is null ? 0m
            : Fulfillment == OnlineFulfillment.Delivery ? Zone?.MinimumOrder ?? 0m
            : Config.PickupMinimumOrder;

    /// <summary>The delivery zone the service found for the address.</summary>
    public DeliveryZoneDto? Zone =>
        Fulfillment == OnlineFulfillment.Delivery && Config is not null
            ? OnlineOrderingRules.ZoneOf(CurrentAddressCheck)
            : null;

    /// <summary>The service's answer for a found address, when it says where the address is.</summary>
    public DeliveryCheckDto? FoundAddress
        => CurrentAddressCheck is { Status: DeliveryCheckStatus.InZone } d && (!string.IsNullOrWhiteSpace(d.PostalCode) || !string.IsNullOrWhiteSpace(d.City))
            ? d
            : null;

    /// <summary>Whether the guest's address is worth asking the service about: street and house are both wanted at once.</summary>
    private bool IsAddressComplete => !string.IsNullOrWhiteSpace(Street) && !string.IsNullOrWhiteSpace(HouseNumber);

    /// <summary>The words the address is asked about, as one key.</summary>
    private string AddressKeyNow => string.Join("|", Street.Trim(), HouseNumber.Trim(), City.Trim(), PostalCode.Trim());

    /// <summary>
    /// The answer for the current words, or <c>null</c> while they are still being asked about
    /// or have been changed since.
    /// </summary>
    public DeliveryCheckDto? CurrentAddressCheck
        => AddressCheck is not null && _addressCheckKey == AddressKeyNow ? AddressCheck : null;

    /// <summary>Whether the address should be looked up: delivery, and there are zones to look it up in.</summary>
    public bool NeedsAddressCheck => Fulfillment == OnlineFulfillment.Delivery && Config?.Zones is { Count: > 0 };

    /// <summary>
    /// Asks the service about the address, after a pause when debounced.
    /// </summary>
    /// <remarks>
    /// An ask for the same words joins the one already out.
    /// </remarks>
    public Task RefreshAddressCheckAsync(string slug, bool debounce = true)
    {
        if (!NeedsAddressCheck || !IsAddressComplete)
        {
            return Task.CompletedTask;
        }

        var key = AddressKeyNow;
        if (key == _addressCheckKey && AddressCheck is not null)
        {
            return Task.CompletedTask;
        }

        // Only debounced asks skip a failed address; a button press or placing the order still
        // asks again.
        if (debounce && key == _failedCheckKey)
        {
            // The service already failed on these words; a pause in typing does not ask again.
            return Task.CompletedTask;
        }

        // A debounced ask joins any pending ask for the same words; an immediate one joins only
        // another immediate one, because a debounced one still waiting would make it wait out the
        // pause.
        if (key == _pendingCheckKey && _pendingCheck is not null && (debounce || _pendingIsImmediate))
        {
            // While no answer is in, an ask for the same words joins the one out rather
            // than starting another.
            return _pendingCheck;
        }

        _checkCts?.Cancel();

        // Fresh, not the last one: a debounced ask left to die on cancellation taken from a
        // later keystroke would leave the flag standing and the service never asked at all.
        var cts = _checkCts = new CancellationTokenSource();
        _pendingCheckKey = key;
        _pendingIsImmediate = !debounce;

        var request = new DeliveryCheckRequest(Street.Trim(), HouseNumber.Trim(), Blank(PostalCode), Blank(City));
        // The task before the awaits, so a synchronous caller sees 'checking' the moment
        // this returns rather than at the first suspension inside.
        var start = new TaskCompletionSource();
        var task = _pendingCheck = CheckAddressAsync(slug, key, request, debounce, cts, start.Task);
        // An immediate ask shows 'checking' at once; a debounced one shows it only after its
        // pause, in CheckAddressAsync.
        if (!debounce)
        {
            IsCheckingAddress = true;
        }
        // Completed only after _pendingCheck and the flag are set, so CheckAddressAsync cannot
        // reach its finally and clear them before they are written.
        start.SetResult();
        return task;
    }

    private async Task CheckAddressAsync(
        string slug, string key, DeliveryCheckRequest request, bool debounce,
        CancellationTokenSource cts, Task start)
    {
        await start;
        try
        {
            if (debounce)
            {
                try
                {
                    await Task.Delay(AddressCheckDebounce, cts.Token);
                }
                catch (TaskCanceledException)
                {
                    return;
                }

                IsCheckingAddress = true;
            }

            var result = await _api.CheckDeliveryAsync(slug, request);
            // An answer for words the guest has since changed is dropped; the newer ask owns the
            // state.
            if (cts.IsCancellationRequested)
            {
                return;
            }

            // A failed ask is remembered against its words, so typing pauses do not repeat it.
            var answered = result.IsSuccess && result.Data is not null;
            // Success sets the answer and clears the failure; failure does the reverse, so the two
            // keys are never both set for the same outcome.
            _addressCheckKey = answered ? key : null;
            _failedCheckKey = answered ? null : key;
            AddressCheck = answered ? result.Data : null;
        }
        finally
        {
            // Only the ask still current clears the pending state and the checking flag; a
            // cancelled earlier ask finishing late must not clear the flag for the one now out.
            if (ReferenceEquals(_checkCts, cts))
            {
                _pendingCheckKey = null;
                _pendingCheck = null;
                IsCheckingAddress = false;
            }
        }
    }

    public ErrorCode PlaceErrorCode { get; private set; }

    /// <summary>Cleans what the guest types in the phone field.</summary>
    public void SetPhone(string? value) => Phone = Formatting.PhoneInput.Sanitize(value);

    /// <summary>
    /// Completes the number with the venue's dial code from what the guest typed.
    /// </summary>
    public void CompletePhone()
        => Phone = Formatting.PhoneInput.WithDialCode(Phone, Config?.CountryCode) ?? Phone;

    /// <summary>What to show as an example of the local style, with the venue's code when it has one.</summary>
    public string PhonePlaceholder => Formatting.PhoneInput.Placeholder(Config?.CountryCode);

    /// <summary>Whether order updates are sent by text message as well as in the page.</summary>
    public bool SmsUpdates => Config?.SmsUpdates ?? false;

    /// <summary>Loads the venue's configuration and the guest's remembered details.</summary>
    public async Task LoadAsync(string slug)
    {
        IsLoading = true;
        LoadError = null;

        var result = await _api.GetConfigAsync(slug);
        if (result.IsSuccess && result.Data is { } config)
        {
            Config = config;
            // Pickup unless only delivery is offered.
            Fulfillment = config.PickupEnabled || !config.DeliveryEnabled
                ? OnlineFulfillment.Pickup
                : OnlineFulfillment.Delivery;
            ResetPayment();
            // Restored after the fulfilment and payment are set, so the restored details are not
            // overwritten.
            await RestoreDetailsAsync(slug);
            // The venue's city fills only a city still empty after restoring, so a remembered city
            // wins.
            if (City.Length is 0 && !string.IsNullOrWhiteSpace(config.VenueCity))
            {
                City = config.VenueCity.Trim();
            }
        }
        else
        {
            LoadErrorCode = result.ErrorCode;
            LoadError = result.ErrorMessage ?? string.Empty;
        }

        IsLoading = false;
    }

    /// <summary>Why the configuration could not be loaded, for telling an outage from a closed venue.</summary>
    public ErrorCode LoadErrorCode { get; private set; }

    /// <summary>
    /// True when loading failed in a way that may pass, such as a lost connection.
    /// </summary>
    public bool LoadFailedTransiently => Config is null && LoadError is not null && GuestErrorText.IsTransient(LoadErrorCode);

    /// <summary>Whether the page should be turned off: there is no configuration, or the venue has switched ordering off.</summary>
    public bool IsSwitchedOff => Config is null || Config.ClosedReason is OnlineClosedReason.Disabled or OnlineClosedReason.Paused;

    /// <summary>When a closed venue next opens, on the venue's own clock.</summary>
    public DateTime? NextOpening(DateTime utcNow)
    {
        var window = Window(utcNow);
        return window is { State: OnlineOrderWindowState.Closed } ? VenueLocal(window.NextOpening) : null;
    }

    public bool HasDiscount => Quote is { } quote && quote.CouponDiscount + quote.CardDiscount > 0m;

    /// <summary>The total the service quoted, or the basket and delivery fee while no quote is in hand.</summary>
    public decimal TotalFor(decimal subtotal) => Quote?.Total ?? subtotal + DeliveryFee(subtotal);

    /// <summary>Asks the service whether the typed coupon applies to this basket.</summary>
    /// <returns>Whether the coupon was applied.</returns>
    public async Task<bool> ApplyCouponAsync(string slug, IEnumerable<IOnlineBasketLine> basket)
    {
        var code = CouponInput.Trim();
        CouponProblem = null;
        if (code.Length == 0)
        {
            return false;
        }

        IsCheckingCoupon = true;
        try
        {
            var request = QuoteRequest(Lines(basket), code);
            var result = await _api.GetQuoteAsync(slug, request);
            if (!result.IsSuccess || result.Data is not { } quote)
            {
                // A failed ask is not blamed on the coupon; the service's error goes to the place
                // error.
                CouponProblem = null;
                PlaceErrorCode = result.ErrorCode;
                PlaceError = result.ErrorMessage ?? string.Empty;
                return false;
            }

            if (quote.CouponProblem is { } problem)
            {
                CouponProblem = problem;
                return false;
            }

            // The quote in hand already answers for the applied code, so the refresh the
            // change sets off does not ask again.
            var key = QuoteKey(request with { CouponCode = quote.CouponCode });
            // A refresh still waiting or in flight was for the request without this coupon;
            // cancelling it keeps its answer from replacing this quote.
            _quoteCts?.Cancel();
            _quoteKey = key;
            _pendingQuoteKey = key;
            try
            {
                AppliedCoupon = quote.CouponCode;
                CouponInput = string.Empty;
                Quote = quote;
            }
            finally
            {
                // Cleared once the change notifications have run inside the try, so a later real
                // change to the basket can still ask.
                _pendingQuoteKey = null;
            }
            return true;
        }
        finally
        {
            IsCheckingCoupon = false;
        }
    }

    public void RemoveCoupon()
    {
        AppliedCoupon = null;
        CouponProblem = null;
    }

    /// <summary>Asks the service for the order's price again once the basket has stopped changing.</summary>
    public async Task RefreshQuoteAsync(string slug, IEnumerable<IOnlineBasketLine> basket, bool debounce = true)
    {
        if (Config is null || IsSwitchedOff)
        {
            return;
        }

        var request = QuoteRequest(Lines(basket), AppliedCoupon);
        var key = QuoteKey(request);
        if ((key == _quoteKey && Quote is not null) || key == _pendingQuoteKey)
        {
            return;
        }

        // A quote for a different request is dropped at once, so totals fall back to the local
        // figure rather than show an old price while the new one is asked.
        if (key != _quoteKey)
        {
            Quote = null;
        }

        _quoteCts?.Cancel();
        var cts = _quoteCts = new CancellationTokenSource();
        _pendingQuoteKey = key;

        try
        {
            if (debounce)
            {
                try
                {
                    await Task.Delay(QuoteDebounce, cts.Token);
                }
                catch (TaskCanceledException)
                {
                    return;
                }
            }

            var result = await _api.GetQuoteAsync(slug, request);
            // A failed ask keeps the quote at null, which leaves the total on the local subtotal
            // and fee.
            if (cts.IsCancellationRequested || !result.IsSuccess || result.Data is not { } quote)
            {
                return;
            }

            _quoteKey = key;
            Quote = quote;

            // A coupon or card the service no longer honours is dropped here, with the reason kept
            // for the basket to show.
            if (quote.CouponProblem is { } problem && AppliedCoupon is not null)
            {
                CouponProblem = problem;
                AppliedCoupon = null;
            }

            if (quote.LoyaltyProblem is not null && LoyaltyToken is not null)
            {
                LoyaltyProblem = quote.LoyaltyProblem;
                LoyaltyToken = null;
                LoyaltyCardName = null;
            }
        }
        finally
        {
            // Only the current refresh clears the pending key, so a superseded one finishing late
            // does not let a second ask for the newer request start beside it.
            if (_pendingQuoteKey == key && ReferenceEquals(_quoteCts, cts))
            {
                _pendingQuoteKey = null;
            }
        }
    }

    /// <summary>Whether the six-digit code can be sent for checking.</summary>
    public bool CanVerifyLoyaltyCode => LoyaltyCode.Trim().Length == 6 && LoyaltyCode.Trim().All(char.IsAsciiDigit) && !IsLoyaltyBusy;

    /// <summary>Starts linking a card afresh.</summary>
    public void BeginLoyalty()
    {
        // The link is offered again after the card is dropped, from a clean step.
        LoyaltyCodeSent = false;
        LoyaltyCode = string.Empty;
        LoyaltyError = null;
    }

    /// <summary>Asks the service to text a code to the guest's phone.</summary>
    public async Task<bool> RequestLoyaltyCodeAsync(string slug, string? language)
    {
        // The number is completed with the venue's dial code first, as the card is kept
        // under the full number.
        CompletePhone();
        IsLoyaltyBusy = true;
        LoyaltyError = null;
        try
        {
            var result = await _api.RequestLoyaltyCodeAsync(slug, new LoyaltyCodeRequest(Phone.Trim(), language));
            if (!result.IsSuccess)
            {
                LoyaltyError = result.ErrorCode;
                return false;
            }
            LoyaltyCodeSent = true;
            return true;
        }
        finally
        {
            IsLoyaltyBusy = false;
        }
    }

    /// <summary>Checks the texted code and links the card to this order.</summary>
    /// <returns>Whether the card was taken for this order.</returns>
    public async Task<bool> VerifyLoyaltyCodeAsync(string slug)
    {
        if (!CanVerifyLoyaltyCode)
        {
            return false;
        }

        IsLoyaltyBusy = true;
        LoyaltyError = null;
        try
        {
            var result = await _api.VerifyLoyaltyCodeAsync(slug, new LoyaltyVerifyRequest(Phone.Trim(), LoyaltyCode.Trim()));
            if (!result.IsSuccess || result.Data is not { } verified)
            {
                LoyaltyError = result.ErrorCode;
                // A wrong code asks for a new one.
                if (result.ErrorCode == ErrorCode.OnlineLoyaltyCodeWrong)
                {
                    LoyaltyCodeSent = false;
                }
                return false;
            }

            LoyaltyToken = verified.Token;
            LoyaltyCardName = verified.CardName;
            LoyaltyProblem = null;
            // Kept normalized, so a change that normalizes to the same number does not drop the
            // card.
            _loyaltyPhoneKey = PhoneNormalizer.Normalize(Phone);
            return true;
        }
        finally
        {
            IsLoyaltyBusy = false;
        }
    }

    /// <summary>Drops the linked card for this order.</summary>
    public void RemoveLoyalty()
    {
        LoyaltyToken = null;
        LoyaltyCardName = null;
        _loyaltyPhoneKey = null;
        BeginLoyalty();
    }

    /// <summary>The code the guest types from the text message.</summary>
    [ObservableProperty] private string _loyaltyCode = string.Empty;

    /// <summary>Whether the guest wants their details kept on this device for the next order.</summary>
    [ObservableProperty] private bool _rememberDetails;
    [ObservableProperty] private bool _hasRememberedDetails;

    public static readonly TimeSpan QuoteDebounce = TimeSpan.FromMilliseconds(400);

    private static IReadOnlyList<OnlineOrderLineRequest> Lines(IEnumerable<IOnlineBasketLine> basket)
        => [.. basket.Select(b => new OnlineOrderLineRequest(b.OfferItemId, b.VariantId, b.Quantity, [.. b.ModifierIds]))];

    /// <summary>Everything in the request that can change the price; the name, email and terms cannot.</summary>
    private static string QuoteKey(PlaceOnlineOrderRequest request)
        => JsonSerializer.Serialize(request with
        {
            Customer = request.Customer with { Name = string.Empty, Email = null },
            AcceptedTerms = false,
        });

    private PlaceOnlineOrderRequest QuoteRequest(IReadOnlyList<OnlineOrderLineRequest> lines, string? coupon)
    {
        // Apartment and instructions are left out as they do not change the price.
        var address = Fulfillment == OnlineFulfillment.Delivery && Street.Trim().Length > 0 && HouseNumber.Trim().Length > 0
            ? new OnlineDeliveryAddressDto(Street.Trim(), HouseNumber.Trim(), null, Blank(PostalCode), Blank(City), null)
            : null;

        return new PlaceOnlineOrderRequest(
            Guid.Empty, Fulfillment, Payment,
            new OnlineCustomerDto(Name.Trim(), Phone.Trim(), Blank(Email)),
            address,
            null,
            null, lines, AcceptedTerms, OnlineOrderOrigin.Direct, null, null,
            null,
            null,
            coupon,
            LoyaltyToken);
    }

    /// <summary>Fills the fields the guest has left empty from the details kept for this venue.</summary>
    private async Task RestoreDetailsAsync(string slug)
    {
        if (_storage is null || await _storage.LoadDetailsAsync(slug) is not { } details)
        {
            return;
        }

        HasRememberedDetails = true;
        // Remembering stays on when details were found, so the next order saves them again unless
        // the guest turns it off.
        RememberDetails = true;
        if (Name.Length == 0)
        {
            Name = details.Name ?? string.Empty;
        }
        if (Phone.Length == 0)
        {
            SetPhone(details.Phone);
        }
        if (Email.Length == 0)
        {
            Email = details.Email ?? string.Empty;
        }
        if (Street.Length == 0)
        {
            Street = details.Street ?? string.Empty;
        }
        if (HouseNumber.Length == 0)
        {
            HouseNumber = details.HouseNumber ?? string.Empty;
        }
        if (Apartment.Length == 0)
        {
            Apartment = details.Apartment ?? string.Empty;
        }
        if (City.Length == 0)
        {
            City = details.City ?? string.Empty;
        }
        if (PostalCode.Length == 0)
        {
            PostalCode = details.PostalCode ?? string.Empty;
        }
    }

    /// <summary>Keeps the details after an order when the guest asked for it, and forgets them when they no longer do.</summary>
    private async Task KeepDetailsAsync(string slug)
    {
        if (_storage is null)
        {
            return;
        }

        // Turning remembering off forgets kept details only after a successful order.
        if (!RememberDetails)
        {
            if (HasRememberedDetails)
            {
                await ForgetDetailsAsync(slug);
            }
            return;
        }

        await _storage.SaveDetailsAsync(slug, new RememberedDetails(
            Name.Trim(), Phone.Trim(), Email.Trim(), Street.Trim(), HouseNumber.Trim(),
            Apartment.Trim(), Blank(PostalCode), City.Trim()));
        HasRememberedDetails = true;
    }

    public async Task ForgetDetailsAsync(string slug)
    {
        RememberDetails = false;
        HasRememberedDetails = false;
        if (_storage is not null)
        {
            await _storage.ForgetDetailsAsync(slug);
        }
    }

    private Task RefreshSlotsWithLinesAsync(string slug, IReadOnlyList<OnlineOrderLineRequest> lines)
        => RefreshSlotsAsync(slug, lines.Select(l => (IOnlineBasketLine)new RequestLine(l)).ToList(), debounce: false);

    private static string? Blank(string? value) => string.IsNullOrWhiteSpace(value) ? null : value.Trim();

    partial void OnConfigChanged(PublicOnlineOrderingConfigDto? value) => OnPropertyChanged(nameof(SmsUpdates));

    partial void OnFulfillmentChanged(OnlineFulfillment value) => ResetPayment();

    partial void OnPhoneChanged(string value)
    {
        // A card linked under another number is not spent on this one.
        if (LoyaltyToken is not null && PhoneNormalizer.Normalize(value) != _loyaltyPhoneKey)
        {
            RemoveLoyalty();
            LoyaltyProblem = OnlineLoyaltyProblem.PhoneChanged;
        }
        OnPropertyChanged(nameof(CanOfferLoyalty));
    }

    partial void OnAsSoonAsPossibleChanged(bool value)
    {
        if (value)
        {
            Slot = null;
        }
    }

    partial void OnSlotChanged(CheckoutSlot? value)
    {
        if (value is not null)
        {
            SlotFullNotice = false;
        }
    }

    partial void OnAddressCheckChanged(DeliveryCheckDto? value) => OnPropertyChanged(string.Empty);

    partial void OnServerSlotsChanged(PublicOnlineSlotsDto? value) => OnPropertyChanged(string.Empty);

    partial void OnStepChanged(CheckoutStep value)
    {
        OnPropertyChanged(nameof(StepNumber));
        OnPropertyChanged(nameof(StepCount));
        OnPropertyChanged(nameof(IsFirstStep));
        OnPropertyChanged(nameof(IsLastStep));
    }

    partial void OnQuoteChanged(OnlineQuoteDto? value) => OnPropertyChanged(nameof(HasDiscount));

    partial void OnLoyaltyTokenChanged(string? value)
    {
        OnPropertyChanged(nameof(HasLoyaltyCard));
        OnPropertyChanged(nameof(CanOfferLoyalty));
    }

    partial void OnLoyaltyCodeChanged(string value) => OnPropertyChanged(nameof(CanVerifyLoyaltyCode));

    partial void OnIsLoyaltyBusyChanged(bool value) => OnPropertyChanged(nameof(CanVerifyLoyaltyCode));

    /// <summary>A line of a placed request, read as a basket line so the slots can be asked again.</summary>
    private sealed record RequestLine(OnlineOrderLineRequest Line) : IOnlineBasketLine
    {
        public Guid OfferItemId => Line.OfferItemId;
        public Guid? VariantId => Line.VariantId;
        public int Quantity => Line.Quantity;
        public IEnumerable<Guid> ModifierIds => Line.ModifierIds ?? Array.Empty<Guid>();
    }
}
