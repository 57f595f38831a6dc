namespace DraneTro.Contracts.Printer;

/// <summary>
/// How the customer on the other end of this order settled, as far as the register needs to record it.
/// </summary>
public enum MarketplaceFiscalPaymentForm
{
    /// <summary>The marketplace operator settles; the register records a deferred payment.</summary>
    Deferred = 0,

    /// <summary>The customer paid by card. Distinct from <see cref="Deferred"/> because the register's
    /// payment form, and the totals report over it, genuinely differ.</summary>
    Card = 1
}
