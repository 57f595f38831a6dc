namespace DraneTro.Core.ViewModels;

/// <summary>
/// The number of guests at a check, as the order fields and the active orders keep it: 1 to 999.
/// </summary>
public static class GuestCount
{
    public const int Min = 1;
    public const int Max = 999;

    public static int Clamp(int count) => Math.Clamp(count, Min, Max);

    /// <summary>Typed guests, kept in range; blank or unreadable text gives the fallback.</summary>
    public static int Parse(string? text, int fallback) =>
        int.TryParse(text?.Trim(), out var count) ? Clamp(count) : fallback;
}
