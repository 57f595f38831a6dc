/*
 * A card view whose bindable properties push their values straight into named XAML elements
 * through property-changed callbacks, with IsExpanded driving Render. Tapping the header flips
 * IsExpanded, and the TwoWay mode sends that change back to a bound source. The constructor builds
 * the elements before any callback or render touches them.
 */
namespace DraneTro.Mobile.Controls.CollapsibleCard;

// Expandable ("chevron") card: a TintedImage icon in an accent-tinted container
// + title + one-line description header that toggles the reveal of CardContent.
// The chevron turns and the body slides open.
[ContentProperty(nameof(CardContent))]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CollapsibleCard : ContentView
{
    public static readonly BindableProperty TitleProperty =
        BindableProperty.Create(nameof(Title), typeof(string), typeof(CollapsibleCard), string.Empty,
            propertyChanged: (b, _, v) => ((CollapsibleCard)b).TitleLabel.Text = (string)v);

    public static readonly BindableProperty DescriptionProperty =
        BindableProperty.Create(nameof(Description), typeof(string), typeof(CollapsibleCard), string.Empty,
            propertyChanged: (b, _, v) => ((CollapsibleCard)b).ApplyDescription((string)v));

    public static readonly BindableProperty IconProperty =
        BindableProperty.Create(nameof(Icon), typeof(ImageSource), typeof(CollapsibleCard), null,
            propertyChanged: (b, _, v) => ((CollapsibleCard)b).IconImage.Source = (ImageSource)v);

    public static readonly BindableProperty CardContentProperty =
        BindableProperty.Create(nameof(CardContent), typeof(View), typeof(CollapsibleCard), null,
            propertyChanged: (b, _, v) => ((CollapsibleCard)b).Body.Content = (View)v);

    /// <summary>
    /// The callback ignores the old and new values because Render reads IsExpanded itself; it fires
    /// only on a real change, so setting the same value leaves the card alone.
    /// </summary>
    public static readonly BindableProperty IsExpandedProperty =
        BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(CollapsibleCard), false,
            BindingMode.TwoWay,
            propertyChanged: (b, _, _) => ((CollapsibleCard)b).Render(true));

    public string? Title { get => (string?)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
    public string? Description { get => (string?)GetValue(DescriptionProperty); set => SetValue(DescriptionProperty, value); }
    public ImageSource? Icon { get => (ImageSource?)GetValue(IconProperty); set => SetValue(IconProperty, value); }
    public View? CardContent { get => (View?)GetValue(CardContentProperty); set => SetValue(CardContentProperty, value); }
    public bool IsExpanded { get => (bool)GetValue(IsExpandedProperty); set => SetValue(IsExpandedProperty, value); }

    public CollapsibleCard()
    {
        InitializeComponent();
        // Default values raise no property-changed callback, so the label's visibility is set
        // here; with the empty default it starts hidden.
        ApplyDescription(Description);
        // The first render skips animation so the card appears directly in its resting state.
        Render(animate: false);
    }

    /// <summary>
    /// Setting the property rather than the elements lets the binding and Render both see the
    /// toggle.
    /// </summary>
    private void OnHeaderClicked(object? sender, EventArgs e) => IsExpanded = !IsExpanded;

    // The description is hidden entirely when empty.
    private void ApplyDescription(string? text)
    {
        DescriptionLabel.Text = text;
        DescriptionLabel.IsVisible = !string.IsNullOrEmpty(text);
    }

    private void Render(bool animate)
    {
        var expanded = IsExpanded;
        animate &= IsLoaded; // don't animate before the view is loaded
        // Both elements get the same state and flag, keeping the turn and the slide in step.
        Collapse.Turn(Chevron, expanded, animate);
        Collapse.Slide(BodyClip, expanded, animate);
    }
}
