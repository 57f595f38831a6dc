namespace DraneTro.Core.ViewModels.OnlineOrdering;

/// <summary>A prep-time slot, carried in both bases:
/// <see cref="Utc"/> and <see cref="VenueLocal"/>.</summary>
public sealed record CheckoutSlot(System.DateTime Utc, System.DateTime VenueLocal);
