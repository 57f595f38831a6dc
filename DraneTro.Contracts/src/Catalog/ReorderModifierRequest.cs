/*
 * Pairs one modifier's id with the display order to give it.
 */
using System;

namespace DraneTro.Contracts.Catalog
{
    public record ReorderModifierRequest(Guid ModifierId, int DisplayOrder);
}
