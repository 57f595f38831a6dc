// Overview: Presentation module.
// Responsibilities: Provides types for FieldStatus.
// Boundaries: UI classes should keep Shell and navigation tokens separate from framework types.

namespace DraneTro.Mobile.ViewModels.Auth.SignUp
{
    /// <summary>
    /// Inline validation message shown beneath a field.
    /// </summary>
    public sealed record FieldStatus(string Text, FieldStatusKind Kind)
    {
        /// <summary>
        /// Shared empty status; IsVisible is false for it, so the field shows no message.
        /// </summary>
        public static readonly FieldStatus None = new FieldStatus(string.Empty, FieldStatusKind.None);

        /// <summary>
        /// Exactly one of these flags is true per Kind, except None, where all are false.
        /// </summary>
        public bool IsVisible => Kind != FieldStatusKind.None;
        public bool IsHelp => Kind == FieldStatusKind.Help;
        public bool IsError => Kind == FieldStatusKind.Error;
        public bool IsSuccess => Kind == FieldStatusKind.Success;
    }
}
