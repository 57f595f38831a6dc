namespace DraneTro.Core.ViewModels.Invoicing;

/// <summary>Why a supplier's correction invoice cannot be applied.</summary>
public enum SupplierCorrectionIssue
{
    None,
    Unavailable,
    NotACorrection,
    AlreadyHandled,
    OriginalNotInRegister,
    OriginalNotReceived,
    DeliveryUnavailable,
}
