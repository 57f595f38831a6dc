namespace DraneTro.Contracts.OnlineOrdering;

using System.ComponentModel.DataAnnotations;

/// <summary>Prüfung des Lieferorts.</summary>
public record DeliveryCheckRequest(
    [MaxLength(200)] string Street,
    [MaxLength(20)] string HouseNumber,
    [MaxLength(16)] string PostalCode,
    [MaxLength(100)] string City);
