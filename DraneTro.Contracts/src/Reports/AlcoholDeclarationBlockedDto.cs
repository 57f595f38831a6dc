namespace DraneTro.Contracts.Reports;

// `Blocks` is a bare IReadOnlyList (not nullable): blocks REPLACE the declaration (“the system blocks
// the declaration from being completed”), so a blocked result always has ≥1 reason.
public record AlcoholDeclarationBlockedDto(
    IReadOnlyList<AlcoholDeclarationBlock> Blocks);
