namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Why the customer's stored online token is no longer usable. Drives the wording
/// the customer sees — a generic "link expired" would leave a customer whose phone
/// changed wondering why the WWW has stopped recognising them.
/// </summary>
public enum OnlineLoyaltyProblem
{
    /// <summary>Expired, or the site secret was regenerated.</summary>
    TokenExpired = 0,

    /// <summary>The phone used on the WWW no longer matches the card.</summary>
    PhoneChanged = 1,

    /// <summary>The card has been deactivated.</summary>
    CardInactive = 2,

    /// <summary>Could not verify the token; the app signs the customer out either way.</summary>
    Unavailable = 3,
}
