namespace DraneTro.Core.Ordering;

/// <summary>
/// What to do about the receipt when a failed payment is tried again; <see cref="ReceiptId"/> is the
/// receipt to reuse, <see cref="Error"/> why the order could not be read.
/// </summary>
public sealed record RetryReceipt(RetryReceiptKind Kind, Guid? ReceiptId = null, string? Error = null);
