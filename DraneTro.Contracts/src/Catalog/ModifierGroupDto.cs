/*
 * Read model for a modifier group within an organization, carrying its optional tax as both id and
 * object, its modifiers, and linked offer item ids.
 */
using System.Collections.Generic;
using System;

namespace DraneTro.Contracts.Catalog
{
    public record ModifierGroupDto(
        Guid Id,
        Guid OrganizationId,
        string Name,
        Guid? TaxId,
        TaxDto? Tax,
        bool IsRequired,
        int MinSelection,
        int? MaxSelection,
        bool IsInternalUsage,
        IReadOnlyList<ModifierDto> Modifiers,
        IReadOnlyList<Guid> OfferItemIds);
}
