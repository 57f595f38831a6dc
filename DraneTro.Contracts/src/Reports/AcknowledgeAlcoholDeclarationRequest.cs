namespace DraneTro.Contracts.Reports;

/// <summary>
/// Records the reviewer's verdict on a declaration, with an optional note.
/// </summary>
public record AcknowledgeAlcoholDeclarationRequest(
    AlcoholAcknowledgementKind Kind,
    string? Note);
