/*
 * Update request for a modifier group: unlike creation, only IsInternalUsage has a default, so
 * other fields must be supplied.
 */
using System.ComponentModel.DataAnnotations;
using System;

namespace DraneTro.Contracts.Catalog
{
    public record UpdateModifierGroupRequest(
        [Required] string Name,
        Guid? TaxId,
        bool IsRequired,
        int MinSelection,
        int? MaxSelection,
        bool IsInternalUsage = false);
}
