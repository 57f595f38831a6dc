using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DraneTro.Mobile.Controls;

/// <summary>
/// Scrolling container that overlays gradient strips at its top and bottom edges
/// to indicate that content is scrolled out of view in that direction.
/// The gradients blend into <see cref="FadeColor"/>.
/// </summary>
/// <remarks>
/// A strip is shown only when the content is taller than the viewport and can
/// still be scrolled towards that edge. The strips are input transparent.
/// </remarks>
[ContentProperty("Body")]
public class EdgeFadeScrollView : Microsoft.Maui.Controls.Grid
{
    private const double FadeHeight = 28;

    private readonly ScrollView _scroll;
    private readonly BoxView _top;
    private readonly BoxView _bottom;

    public static readonly BindableProperty BodyProperty = BindableProperty.Create(
        nameof(Body), typeof(View), typeof(EdgeFadeScrollView), null,
        propertyChanged: (b, _, n) => ((EdgeFadeScrollView)b)._scroll.Content = (View?)n);

    public static readonly BindableProperty FadeColorProperty = BindableProperty.Create(
        nameof(FadeColor), typeof(Color), typeof(EdgeFadeScrollView), Colors.White,
        propertyChanged: (b, _, _) => ((EdgeFadeScrollView)b).PaintFades());

    public EdgeFadeScrollView()
    {
        _scroll = new ScrollView();
        _top = new BoxView { HeightRequest = FadeHeight, VerticalOptions = LayoutOptions.Start, InputTransparent = true, Opacity = 0 };
        _bottom = new BoxView { HeightRequest = FadeHeight, VerticalOptions = LayoutOptions.End, InputTransparent = true, Opacity = 0 };

        Children.Add(_scroll);
        Children.Add(_top);
        Children.Add(_bottom);
        // Paints with the default FadeColor, since propertyChanged does not fire for the default
        // value.
        PaintFades();

        _scroll.Scrolled += (_, _) => UpdateFades();
        _scroll.SizeChanged += (_, _) => UpdateFades();
        // Content growing or shrinking changes the scroll range without a Scrolled event, so
        // ContentSize changes re-evaluate the strips too.
        _scroll.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(ScrollView.ContentSize)) UpdateFades(); };
    }

    /// <summary>The scrolled content.</summary>
    public Microsoft.Maui.Controls.View? Body
    {
        get => (Microsoft.Maui.Controls.View?)GetValue(BodyProperty);
        set => SetValue(BodyProperty, value);
    }

    /// <summary>Fill color of both gradients (the container background).</summary>
    /// <remarks>
    /// Each strip runs from this color to the same color with zero alpha, so the
    /// content appears to fade into the background at the edge.
    /// </remarks>
    public Color FadeColor
    {
        get => (Color)GetValue(FadeColorProperty);
        set => SetValue(FadeColorProperty, value);
    }

    private void PaintFades()
    {
        var c = FadeColor;
        var clear = c.WithAlpha(0);

        _top.Background = new LinearGradientBrush(
            [new GradientStop(c, 0f), new GradientStop(clear, 1f)],
            new Point(0, 0), new Point(0, 1));
        // Reversed stops: transparent at the top, solid at the bottom edge.
        _bottom.Background = new LinearGradientBrush(
            [new GradientStop(clear, 0f), new GradientStop(c, 1f)],
            new Point(0, 0), new Point(0, 1));
    }

    private void UpdateFades()
    {
        // Maximum scroll offset; zero or negative when the content fits the viewport.
        var max = _scroll.ContentSize.Height - _scroll.Height;

        // The 1 unit margins keep a strip hidden at rest against an edge despite sub-pixel
        // offsets; e.g. max = 200 shows the top strip only when ScrollY > 1.
        _top.Opacity = max > 1 && _scroll.ScrollY > 1 ? 1 : 0;
        // Bottom strip shows while ScrollY is below max - 1, e.g. below 199 for max = 200.
        _bottom.Opacity = max > 1 && _scroll.ScrollY < max - 1 ? 1 : 0;
    }
}
