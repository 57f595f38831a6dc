/*
 * Holds one acknowledgement of an alcohol declaration as a positional record.
 */
namespace DraneTro.Contracts.Reports;

/// <summary>
/// Record equality compares all five values, and ById and Note may be null.
/// </summary>
public record AlcoholDeclarationAcknowledgementDto(
    AlcoholAcknowledgementKind Kind,
    Guid? ById,
    DateTime At,
    string? Note,
    bool Current);
