using System;
using System.Collections.Generic;

namespace DraneTro.Contracts.Reports;

// ═══════════ Workspace zprávy ═══════════

/// <summary>Zpráva (s author name) pro UI zobrazení v comment thread.</summary>
public record AlcoholDeclarationCommentRow(
    Guid Id, string AuthorUserName, DateTime PostedAtUtc, string Text);

/// <summary>Řádek per-user "read all co je po LastReadAt".</summary>
public record MarkCommentsReadResponse(Guid DeclarationId, int Marked);

/// <summary>Team operator picker (CZ FÚ team příjemci).</summary>
public record FuOperatorSummary(Guid Id, string UserName, string DisplayName, bool IsPrimary);

// ═══════════ Registry (SPRÁVCE) ═══════════

public record AdjustmentRegistryResponse(
    IReadOnlyList<AlcoholDeclarationAdjustmentDto> Items,
    int Total, int Skip, int Take);

// ═══════════ FÚ team management ═══════════

public record FuOperatorListResponse(IReadOnlyList<FuOperatorSummary> Items);
/// <summary>
/// The value may be either a user name or an email address; one field carries both forms, so the
/// receiving side must work out which form was given.
/// </summary>
public record AddFuOperatorRequest(string UserNameOrEmail);
/// <summary>
/// Identifies the operator by user id rather than by name.
/// </summary>
public record SetPrimaryFuOperatorRequest(Guid UserId);
