using DraneTro.Contracts.Order;

namespace DraneTro.Mobile.ViewModels.Payment;

/// <summary>
/// Options controlling a payment sheet presentation.
/// </summary>
/// <param name="Precheck">
/// Optional gate run before the sheet shows; returns a user-facing message to block
/// or null to proceed. Null when unused.
/// </param>
/// <param name="OnAllReturned">
/// Optional callback for when the last pending item has been returned. Null when unused.
/// </param>
/// <param name="OnDiscountCommitted">
/// Optional callback receiving the discount card and vouchers to commit. Null when unused.
/// </param>
/// <param name="ClientNip">Optional buyer's NIP.</param>
public sealed record PaymentSheetOptions(
    Func<Task<string?>>? Precheck = null,
    Func<Task>? OnAllReturned = null,
    Action<DiscountCardDto, IReadOnlyList<VoucherDto>>? OnDiscountCommitted = null,
    string? ClientNip = null);
