// Overview: Presentation module.
// Responsibilities: Provides types for CountryRow.
// Boundaries: UI classes should keep Shell and navigation tokens separate from framework types.

namespace DraneTro.Mobile.ViewModels.Auth.SignUp
{
    /// <summary>
    /// Code identifies the country; Label is the text shown in the picker.
    /// </summary>
    public sealed record CountryRow(string Code, string Label);
}
