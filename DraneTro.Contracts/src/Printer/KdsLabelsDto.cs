/*
 * Immutable record holding three label strings, compared by value rather than reference.
 */
namespace DraneTro.Contracts.Printer;

public record KdsLabelsDto(string Title, string OrderPrefix, string TableLabel);
