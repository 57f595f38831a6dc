namespace DraneTro.Mobile.Controls;

/// <summary>
/// A horizontal dashed line across the view's width, drawn in <see cref="Color"/> and as thick as
/// the view is high.
/// </summary>
public class DashedRule : GraphicsView, IDrawable
{
    public static readonly BindableProperty ColorProperty = BindableProperty.Create(
        nameof(Color), typeof(Color), typeof(DashedRule), Colors.Gray,
        propertyChanged: (b, _, _) => ((DashedRule)b).Invalidate());

    public Color Color
    {
        get => (Color)GetValue(ColorProperty);
        set => SetValue(ColorProperty, value);
    }

    public DashedRule()
    {
        Drawable = this;
        HeightRequest = 1;
        VerticalOptions = LayoutOptions.Center;
    }

    void IDrawable.Draw(ICanvas canvas, RectF dirtyRect)
    {
        canvas.StrokeColor = Color;
        canvas.StrokeSize = Math.Max(1f, dirtyRect.Height);
        canvas.StrokeDashPattern = [4f, 3f];
        canvas.DrawLine(dirtyRect.Left, dirtyRect.Center.Y, dirtyRect.Right, dirtyRect.Center.Y);
    }
}
