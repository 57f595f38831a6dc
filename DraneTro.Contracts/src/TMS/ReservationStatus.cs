namespace DraneTro.Contracts.TMS;

public enum ReservationStatus
{
    /// <summary>
    /// AutoDelayed and IsLate share one display name, so only the value tells them apart.
    /// </summary>
    Confirmed = 0,    // Potwierdzona
    Active = 1,       // Aktywna
    AutoDelayed = 2,  // Opóźniona
    IsLate = 3,       // Opóźniona
    NoShow = 4,     // Nie pojawił się
    Cancelled = 5,  // Anulowana
    Completed = 6     // Zakończona
}
