namespace DraneTro.Contracts.Printer;

/// <summary>
/// The documents whose print job are completed by the print station and never sent to
/// the fiscal or the kitchen device. A flag set rather than these three booleans scattered
/// through every caller, so the next document that is printed locally is added in one place.
/// </summary>
[Flags]
public enum LocallyPrintedDocuments
{
    /// <summary>
    /// Members are single bits and can be combined; None means every document goes to a device.
    /// </summary>
    None = 0,

    /// <summary>The kitchen order slip.</summary>
    KitchenOrder = 1 << 0,

    /// <summary>A print-only pre-check. Carries no NIP and no payment form, so it is not a fiscal
    /// document even though it is printed on the same thermal head.</summary>
    PreCheck = 1 << 1,

    /// <summary>The fiscal receipt.</summary>
    FiscalReceipt = 1 << 2,
}
