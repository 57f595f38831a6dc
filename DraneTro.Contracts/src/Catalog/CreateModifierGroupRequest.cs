/*
 * Request for creating a modifier group: Name must be present under DataAnnotations validation;
 * omitted fields mean optional, zero minimum, no maximum.
 */
using System.ComponentModel.DataAnnotations;
using System;

namespace DraneTro.Contracts.Catalog
{
    public record CreateModifierGroupRequest(
        [Required] string Name,
        Guid? TaxId = null,
        bool IsRequired = false,
        int MinSelection = 0,
        int? MaxSelection = null,
        bool IsInternalUsage = false);
}
