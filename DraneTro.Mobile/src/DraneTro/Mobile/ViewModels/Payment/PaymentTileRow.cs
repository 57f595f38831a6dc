namespace DraneTro.Mobile.ViewModels.Payment;

/// <summary>
/// One row of payment-method tiles. <c>HasSecond</c> and <c>HasThird</c>
/// gate visibility of the optional second and third cells.
/// </summary>
public sealed record PaymentTileRow(
    PaymentMethodOption First,
    PaymentMethodOption Second,
    PaymentMethodOption? Third = null)
{
    /// <summary>
    /// Second is declared non-nullable, so this is false only when a caller passes null anyway.
    /// </summary>
    public bool HasSecond => Second is not null;
    public bool HasThird => Third is not null;
}
