namespace DraneTro.Contracts.Identity;

/// <summary>One phone number of the organization, with an optional description.</summary>
public record PhoneEntryDto(string Number, string? Description);
