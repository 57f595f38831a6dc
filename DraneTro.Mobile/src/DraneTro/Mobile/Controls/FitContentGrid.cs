using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;

namespace DraneTro.Mobile.Controls;

/// <summary>
/// A <see cref="Grid"/> that is measured at its content's natural height instead
/// of filling all available height.
/// </summary>
/// <remarks>
/// With star (*) rows, a <see cref="Grid"/> measured against a bounded height takes
/// all of that height. This grid first measures its content unbounded and uses that
/// height when it fits within the constraint.
/// </remarks>
public class FitContentGrid : Grid
{
    /// <summary>
    /// Whether to be measured against the given height like a regular grid.
    /// </summary>
    public bool FillHeight
    {
        get => (bool)GetValue(FillHeightProperty);
        set => SetValue(FillHeightProperty, value);
    }

    public static readonly BindableProperty FillHeightProperty = BindableProperty.Create(
        nameof(FillHeight), typeof(bool), typeof(FitContentGrid), false,
        propertyChanged: (b, _, _) => ((FitContentGrid)b).InvalidateMeasure());

    /// <summary>
    /// Replaces the grid's layout manager so that measurement goes through
    /// FitContentGridLayoutManager.
    /// </summary>
    protected override ILayoutManager CreateLayoutManager() => new FitContentGridLayoutManager(this);

    private sealed class FitContentGridLayoutManager(FitContentGrid grid) : GridLayoutManager(grid)
    {
        public override Size Measure(double widthConstraint, double heightConstraint)
        {
            if (grid.FillHeight)
            {
                return base.Measure(widthConstraint, heightConstraint);
            }

            // Natural height (unbounded measurement), unless it exceeds
            // the given height constraint.
            var natural = base.Measure(widthConstraint, double.PositiveInfinity);

            // Natural height is used when it fits; e.g. content needing 120 in a 400 constraint
            // measures 120 instead of 400.
            if (double.IsInfinity(heightConstraint) || natural.Height <= heightConstraint)
            {
                return natural;
            }

            // Content too tall for the constraint is measured again against it, so star rows share
            // the bounded height as in a plain grid.
            return base.Measure(widthConstraint, heightConstraint);
        }
    }
}
