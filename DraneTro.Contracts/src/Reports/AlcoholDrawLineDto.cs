using System;
using System.Collections.Generic;

namespace DraneTro.Contracts.Reports;

/// <summary>A PRODUCED order line together with its alcohol-draw rows (one per drink it
/// holds). The report aggregates as many of these as it is given.</summary>
public record AlcoholDrawLineDto(Guid OrderItemId, IReadOnlyList<AlcoholDrawPartDto> Parts);
