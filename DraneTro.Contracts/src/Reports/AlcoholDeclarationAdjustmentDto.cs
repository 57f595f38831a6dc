using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Reports;

// Value carrier for US-065’s two-line adjustment record — return/abandonment → Licença 4B, in-hours
// return after sale → Licença 2B. Carries and records quantities only (NFR-027); `Policy` is the
// freshly-evaluated cutoff verdict (so callers can see why, e.g. `NoLicenceLine`) and
// `CreatedAt` is the orchestrator-supplied Content Clock stamp for the adjustment row.
//
// US-071 adds three citedness fields, mirroring the temporal-citedness on `AlcoholDeclarationBlock`:
// `ReturnEnteredAt` is the (Content-Clock) instant the cited customer return was entered (null when the
// adjustment carries no return — a timeout / an unfinalized abandonment), `SaleCompletedAt` is the sale's
// completion stamp, and `LineDeclaredValue` is the line's `DraneTro.Contracts.Orders.ComputeLineDeclaredValue`
// figure. On an 2B in-hours return these form the SIMPLIFIED sale↔return cross-check (equal dates + the
// escalated return's value equal/below the sale line's; a mismatch is derivable from persisted data
// after selling into a fresh menu quota). On a 4B (timeout) they are the advisory audit trail the
// value-based cutoff used — NEVER in finalization's EliminationKey (the gate key is date⊕issuer⊕line⊕qty
// regardless of cause). They stay null / zero when an older orchestrator / between-versions test
// passes no citedness args.
public record AlcoholDeclarationAdjustmentDto(
    Guid Id,
    AlcoholAdjustmentKind Kind,
    Guid OrderId,
    Guid OrderItemId,
    Guid? ReturnEntryId,
    AlcoholCategory? Category,
    int Quantity,
    decimal Value,
    DateTime EventDate,
    AlcoholReturnPolicy Policy,
    DateTime CreatedAt,
    DateTime? ReturnEnteredAt = null,
    DateTime? SaleCompletedAt = null,
    decimal LineDeclaredValue = 0m,
    int PolicyVersion = 0);
