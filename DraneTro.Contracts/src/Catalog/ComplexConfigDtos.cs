using System;
using System.Collections.Generic;
using System.Linq;

namespace DraneTro.Contracts.Catalog
{
    /// <summary>Per-group modifier defaults for one child of a complex item.</summary>
    public record ComplexComponentGroupDto(
        // The child offer line this per-group default belongs to.
        Guid ChildOfferItemId,
        // The child's own modifier group.
        Guid GroupId,
        ComponentModifierMode Mode,
        // Modifiers preselected for this group.
        IReadOnlyList<Guid> DefaultModifierIds,
        bool AllowOverride
    );

    /// <summary>Price and component modifier settings for an offer item
    /// with IsComplex = true. Component groups reference their child by OfferItemId.</summary>
    public record ComplexConfigDto(
        ComplexPriceMode Mode,
        decimal? PriceValue,
        // Whether component availability is inherited from the combo; default true.
        bool InheritComponentAvailability = true,
        IReadOnlyList<ComplexComponentGroupDto>? ComponentGroups = null,
        // Whether component modifiers add to the price; default false.
        bool AddComponentModifierPrices = false
    )
    {
        /// <summary>
        /// Matches the constructor defaults, with no price mode and no price value.
        /// </summary>
        public static ComplexConfigDto Default() =>
            new(ComplexPriceMode.None, null, true, null, false);
    }

    /// <summary>Allocates a target revenue across weighted children so the parts
    /// always sum EXACTLY to the target. Largest-remainder method: every part is
    /// floored to the cent, then the leftover cents go to the largest fractional
    /// remainders (ties broken by the lower index). If the weights do not sum to a
    /// positive total, the whole target goes to the first part.</summary>
    public static class ComplexPriceAllocation
    {
        public static decimal[] AllocateProportional(IReadOnlyList<decimal> weights, decimal target)
        {
            int n = weights.Count;
            var parts = new decimal[n];
            if (n == 0) return parts;

            decimal total = 0;
            for (int i = 0; i < n; i++) total += weights[i];

            // A zero or negative weight total cannot be divided by, so the target is returned
            // unrounded in the first part.
            if (total <= decimal.Zero)
            {
                parts[0] = target;
                return parts;
            }

            // Work in whole cents, so the parts sum exactly to the target rounded to two decimals,
            // midpoints away from zero.
            long targetCents = (long)Math.Round(target * 100m,
                MidpointRounding.AwayFromZero);
            var base_ = new long[n];
            var rem = new (int Idx, decimal Frac)[n];
            long baseSum = 0;
            for (int i = 0; i < n; i++)
            {
                decimal exact = (decimal)targetCents * weights[i] / total;
                // Flooring loses less than one cent per part, so at most n cents are left over and
                // left is never negative.
                long f = (long)Math.Floor(exact);
                base_[i] = f;
                baseSum += f;
                rem[i] = (i, exact - (decimal)f);
            }
            long left = targetCents - baseSum;
            // Example: weights 1, 1, 1 with target 1.00 gives 100 cents, 33.33 each, floors
            // summing to 99, and the spare cent goes to index 0: 0.34, 0.33, 0.33.
            foreach (var x in rem.OrderByDescending(x => x.Frac)
                                  .ThenBy(x => x.Idx))
            {
                if (left <= 0) break;
                base_[x.Idx] += 1;
                left -= 1;
            }
            for (int i = 0; i < n; i++) parts[i] = (decimal)base_[i] / 100m;
            return parts;
        }
    }
}
