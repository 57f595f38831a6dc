namespace DraneTro.Contracts.OnlineOrdering;

using System.ComponentModel.DataAnnotations;

/// <summary>Adresse zum Geokodieren.</summary>
public record GeocodeAddressRequest(
    [MaxLength(200)] string Street,
    [MaxLength(20)] string HouseNumber,
    [MaxLength(16)] string PostalCode,
    [MaxLength(100)] string City,
    [MaxLength(200)] string? Text = null);
