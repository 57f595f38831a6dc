namespace DraneTro.Contracts.Reports;

// One row of a declaration's event timeline; `Detail` is nullable (NFR-027) so the W-070 view shows
// "no detail", never noise when there is none.
public record AlcoholDeclarationEventDto(
    AlcoholDeclarationEventKind Kind,
    DateTime At,
    Guid? ById,
    string? Detail);
