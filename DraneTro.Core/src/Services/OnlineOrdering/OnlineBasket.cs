using DraneTro.Contracts.Common;

namespace DraneTro.Core.Services.OnlineOrdering;

/// <summary>
/// The guest terminal talks to the company in the same shape everything else does: a code the
/// client can switch on, and sometimes a human sentence behind it.
/// </summary>
public static class GuestErrorText
{
    /// <summary>The key for an error code the guest terminal has words for.</summary>
    public const string CodeKeyPrefix = "onlineOrder.error.code.";

    /// <summary>
    /// What the guest terminal shows for this failure.
    ///
    /// The code decides. A few codes always have their own words; for the rest the resource is
    /// tried before the message, and a code with no resource at all answers with the message –
    /// the service writes those sentences already translated.
    /// </summary>
    public static string For(ErrorCode code, string message, Func<string, string> text)
    {
        // These codes ignore both the resource for the code and the service message, so their
        // wording is always the terminal's own.
        switch (code)
        {
            case ErrorCode.TooManyRequests:
                return text("onlineOrder.error.tooMany");
            case ErrorCode.OnlineOrderingUnavailable:
                return text("onlineOrder.error.offline");
            case ErrorCode.DependencyUnavailable:
                return text("onlineOrder.error.unavailable");
        }

        // The enum name is appended, e.g. "onlineOrder.error.code.NotFound"; renaming an enum
        // member changes the key it looks up.
        string key = CodeKeyPrefix + code;
        var translated = text(key);
        // The lookup is taken to return the key itself when no resource exists; a lookup that
        // returns anything else for a missing key would hide the message.
        if (translated != key)
            return translated;

        // A blank message falls back to the generic text, so the guest never sees an empty error.
        return string.IsNullOrWhiteSpace(message) ? text("onlineOrder.error.generic") : message;
    }

    /// <summary>Whether the order should be kept and tried again now.</summary>
    public static bool IsTransient(ErrorCode code) => code is
        ErrorCode.TooManyRequests or ErrorCode.OnlineOrderingUnavailable or ErrorCode.DependencyUnavailable;
}

/// <summary>
/// One line of the basket, in the shape it is stored in. A saved line names what was on it and
/// nothing else – no name, no price, because a basket saved yesterday has no right to say what
/// something costs.
/// </summary>
public sealed record StoredLine(
    Guid OfferItemId,
    Guid? VariantId,
    IReadOnlyList<Guid> ModifierIds,
    int Quantity);

/// <summary>
/// A basket as it is left on the terminal between visits.
/// 
/// Versioned so a later build can refuse a shape it does not read rather than misread one - a
/// basket that empties between visits costs a tap, a misread one costs a meal.
/// </summary>
public sealed record StoredBasket(int Version, DateTime SavedAtUtc, IReadOnlyList<StoredLine> Lines)
{
    /// <summary>One day. Long enough to survive a night, short enough that it is never a lie.</summary>
    public static readonly TimeSpan Lifetime = TimeSpan.FromHours(24);

    /// <summary>The only shape this build knows how to read and write.</summary>
    public const int CurrentVersion = 1;

    /// <summary>
    /// Strictly greater: a basket exactly 24 hours old is still valid. Both times must be UTC, or
    /// the age is off by the local offset.
    /// </summary>
    public bool IsExpired(DateTime utcNow) => utcNow - SavedAtUtc > Lifetime;

    /// <summary>
    /// Lines with an empty item id or a quantity of zero or less are dropped, and missing modifier
    /// lists become empty, so a stored line never carries a null list.
    /// </summary>
    public static StoredBasket FromOrder(IEnumerable<DraneTro.Contracts.OnlineOrdering.PublicOnlineOrderLineDto> lines, DateTime utcNow) =>
        new(
            CurrentVersion,
            utcNow,
            lines.Where(l => l.OfferItemId != Guid.Empty && l.Quantity > 0)
                .Select(l => new StoredLine(l.OfferItemId, l.VariantId, l.ModifierIds ?? Array.Empty<Guid>(), l.Quantity))
                .ToList());
}

/// <summary>
/// The details a guest gave last time, remembered so the second order is not a form refilled by
/// hand. Deliberately the part of the form that is the guest it is about and nothing of the meal.
/// </summary>
public sealed record RememberedDetails(
    string Name,
    string Phone,
    string Email,
    string Street,
    string HouseNumber,
    string Apartment,
    string PostalCode,
    string City);
