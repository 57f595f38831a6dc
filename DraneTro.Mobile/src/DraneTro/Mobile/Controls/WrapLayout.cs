/*
 * Flow layout that places visible children left to right and starts a new row when the next child
 * would overflow the width left after padding. Measure sizes each child and then runs Place
 * without an origin to get the total size. ArrangeChildren runs the same Place pass with an
 * origin, so the two passes share one line-breaking rule. Changes to either spacing value
 * invalidate the measure.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

namespace DraneTro.Mobile.Controls;

public class WrapLayout : Layout
{
    public static readonly BindableProperty HorizontalSpacingProperty =
        BindableProperty.Create(
            nameof(HorizontalSpacing),
            typeof(double),
            typeof(WrapLayout),
            4d,
            propertyChanged: (bindableObject, _, _) =>
                ((WrapLayout)bindableObject).InvalidateMeasure());

    public static readonly BindableProperty VerticalSpacingProperty =
        BindableProperty.Create(
            nameof(VerticalSpacing),
            typeof(double),
            typeof(WrapLayout),
            4d,
            propertyChanged: (bindableObject, _, _) =>
                ((WrapLayout)bindableObject).InvalidateMeasure());

    public double HorizontalSpacing
    {
        get => (double)GetValue(HorizontalSpacingProperty);
        set => SetValue(HorizontalSpacingProperty, value);
    }

    public double VerticalSpacing
    {
        get => (double)GetValue(VerticalSpacingProperty);
        set => SetValue(VerticalSpacingProperty, value);
    }

    protected override ILayoutManager CreateLayoutManager() => new WrapLayoutManager(this);

    private sealed class WrapLayoutManager(WrapLayout layout) : LayoutManager(layout)
    {
        public override Size Measure(double widthConstraint, double heightConstraint)
        {
            var padding = layout.Padding;
            // Clamped so that padding wider than the constraint gives zero rather than a negative
            // width.
            var available = Math.Max(0, widthConstraint - padding.HorizontalThickness);

            foreach (var child in layout)
            {
                if (child.Visibility == Visibility.Collapsed)
                    continue;
                // Unbounded height lets each child report its natural height, while its width
                // stays limited to one row.
                child.Measure(available, double.PositiveInfinity);
            }

            // With a null origin, Place only computes the size and arranges nothing.
            var size = Place(available, null);
            return new Size(
                size.Width + padding.HorizontalThickness,
                size.Height + padding.VerticalThickness);
        }

        public override Size ArrangeChildren(Rect bounds)
        {
            var padding = layout.Padding;
            var origin = new Point(
                bounds.X + padding.Left,
                bounds.Y + padding.Top);
            // Uses the final bounds width, so rows can break differently than they did during
            // Measure.
            Place(bounds.Width - padding.HorizontalThickness, origin);
            return bounds.Size;
        }

        private Size Place(double available, Point? origin)
        {
            // Holds the current row until it ends, because vertical centering needs the row's
            // final height.
            var line = new List<(IView View, double X, Size Size)>();
            double lineWidth = 0, lineY = 0, lineHeight = 0, usedWidth = 0;

            void EndLine()
            {
                if (origin is Point o)
                {
                    foreach (var (view, x, size) in line)
                    {
                        // Each child is centered vertically within its row, and its width is
                        // capped at the available width.
                        view.Arrange(new Rect(
                            o.X + x,
                            o.Y + lineY + (lineHeight - size.Height) / 2,
                            Math.Min(size.Width, available),
                            size.Height));
                    }
                }
                line.Clear();
            }

            foreach (var child in layout)
            {
                if (child.Visibility == Visibility.Collapsed)
                    continue;

                var size = child.DesiredSize;
                // The line.Count check keeps an oversized child alone on its row instead of
                // wrapping forever. Example: with 100 available and spacing 4, a row of width 60
                // followed by a 40-wide child gives 104, so the row breaks.
                if (line.Count > 0 && lineWidth + layout.HorizontalSpacing + size.Width > available)
                {
                    EndLine();
                    lineY += lineHeight + layout.VerticalSpacing;
                    lineWidth = 0;
                    lineHeight = 0;
                }

                if (line.Count > 0)
                    lineWidth += layout.HorizontalSpacing;

                line.Add((child, lineWidth, size));
                lineWidth += size.Width;
                // Capped so that one oversized child cannot report more width than is available.
                usedWidth = Math.Max(usedWidth, Math.Min(lineWidth, available));
                lineHeight = Math.Max(lineHeight, size.Height);
            }

            // Flushes the last row. With no visible children the size is 0 by 0.
            EndLine();
            return new Size(usedWidth, lineY + lineHeight);
        }
    }
}
