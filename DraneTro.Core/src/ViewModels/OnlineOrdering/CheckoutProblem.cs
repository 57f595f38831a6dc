namespace DraneTro.Core.ViewModels.OnlineOrdering;

/// <summary>What keeps the guest checkout from going on.</summary>
public enum CheckoutProblem
{
    Closed,
    EmptyBasket,
    BelowMinimum,
    TimeMissing,
    AddressMissing,
    OutsideDeliveryArea,
    AddressNotFound,
    AddressNotPrecise,
    AddressCheckUnavailable,
    NameMissing,
    PhoneMissing,
    EmailMissing,
    EmailInvalid,
    TermsNotAccepted,
}
