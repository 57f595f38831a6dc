using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Catalog;

/// <param name="Assign">true = sätt bit på valda artiklar, false = ta bort</param>
public record SetAttributeAssignmentRequest(
    long Attribute,
    bool Assign,
    [Required] IReadOnlyList<Guid> OfferItemIds,
    IReadOnlyList<Guid>? CategoryIds = null);
