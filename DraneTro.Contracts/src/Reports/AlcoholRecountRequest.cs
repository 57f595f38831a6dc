using System;

namespace DraneTro.Contracts.Reports;

/// <summary>Recount the categories of sold alcohol lines between From and To.</summary>
public record AlcoholRecountRequest(
    DateTime From,
    DateTime To,
    DateOnly? FromDay = null,
    DateOnly? ToDay = null);

/// <summary>
/// LinesUpdated counts the offer lines whose stored category the recount changed.
/// </summary>
public record AlcoholRecountResultDto(int LinesUpdated);
