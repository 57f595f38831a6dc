namespace DraneTro.Contracts.Identity;

/// <summary>
/// Phone number entry in organization creation request.
/// </summary>
public record PhoneEntryRequest(
    string Number,
    string Description
);
