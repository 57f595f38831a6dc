using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Request body for <c>patchLines</c> (TDD §16.2): set the quantity of one
/// staff-update-time line. <c>quantity = 0</c> marks the line cancelled
/// (the line stops counting in the total, the §16.2 pin), <c>quantity ≥ 1</c>
/// rewrites the quantity and reprices the line. Only <c>AddedAfter=true</c>
/// lines may change; non-staff-update items of the same order are refused
/// (409 <b>order_mutation_beyond_update</b>).
/// </summary>
/// <param name="ItemId">The staff-update-time line (one quantity edit per request).</param>
/// <param name="Quantity">0 cancels the staff-update-time line, 1+ rewrites its quantity.</param>
public record OnlineLineQuantityChange(
    Guid ItemId,
    [Range(0, 99)] int Quantity);
