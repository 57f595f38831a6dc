using DraneTro.Mobile.ViewModels.Auth.Header;

namespace DraneTro.Mobile.Controls.AuthHeader;

/// <summary>
/// Public-area header: wordmark + tagline on the left, language + theme toggle on the
/// right.
/// </summary>
public partial class AuthHeader : ContentView
{
    /// <summary>
    /// These sizes must match the XAML, where padding is 24, the mark is 36 wide and spacing is 12.
    /// </summary>
    private const double ListGap = 4;
    private const double FullPadding = 24;
    private const double CompactPadding = 16;
    private const double LogoMark = 36;
    private const double LogoSpacing = 12;
    private const double MinGap = 8;
    private const double BarHeight = 56;

    private readonly AuthHeaderViewModel _viewModel = new();

    public AuthHeader()
    {
        InitializeComponent();
        BindingContext = _viewModel;

        Loaded += OnLoaded;
        Unloaded += OnUnloaded;

        // Hiding the strip may not raise SizeChanged, so visibility changes are watched separately
        // to re-offset the body.
        OfflineStrip.PropertyChanged += OnStripVisibilityChanged;
    }

    /// <summary>
    /// Anchors the language list directly under the trigger, at least as wide as it.
    /// </summary>
    private void OnLanguageTriggerClicked(object sender, EventArgs e) => PlaceLanguageList();

    private void PlaceLanguageList()
    {
        double x = 0, y = 0;
        Element element = LanguageTrigger;
        // Offsets are summed up to this control, because LanguageList is positioned inside this
        // control's own root grid.
        while (element is VisualElement visual && element != this)
        {
            x += visual.X;
            y += visual.Y;
            element = element.Parent;
        }

        LanguageList.Margin = new Thickness(x, y + LanguageTrigger.Height + ListGap, 0, 0);
        LanguageList.MinimumWidthRequest = LanguageTrigger.Width;
    }

    /// <summary>
    /// Hides the wordmark and tightens the row padding when the title no longer fits
    /// beside the actions.
    /// </summary>
    private void OnHeaderSizeChanged(object sender, EventArgs e) => FitHeader();

    private void FitHeader()
    {
        // 0 until the tree's laid out.
        if (HeaderRow.Width <= 0 || HeaderActions.Width <= 0)
        {
            return;
        }

        double titleWidth = Math.Max(
            Wordmark.Measure(double.PositiveInfinity, double.PositiveInfinity).Width,
            Tagline.Measure(double.PositiveInfinity, double.PositiveInfinity).Width);

        // For example, 48 padding + 36 mark + 12 spacing + 120 title + 8 gap + 200 actions = 424,
        // which exceeds a 400-wide row, so the row goes compact.
        bool compact = 2 * FullPadding + LogoMark + LogoSpacing + titleWidth
            + MinGap + HeaderActions.Width > HeaderRow.Width;
        WordmarkStack.IsVisible = !compact;

        double vertical = compact ? CompactPadding : FullPadding;
        // Padding is written only when it differs, so the resulting SizeChanged does not loop back
        // here indefinitely.
        if (HeaderRow.Padding.Left != vertical)
        {
            HeaderRow.Padding = new Thickness(vertical, 0);
        }
    }

    /// <summary>
    /// Moves the sibling ScrollViews' top margin below the bar plus the offline strip's
    /// laid-out height.
    /// </summary>
    private void OnOfflineStripChanged(object sender, EventArgs e) => OffsetPageBody();

    private void OffsetPageBody()
    {
        if (Parent is not Layout body)
        {
            return;
        }

        // A hidden strip may still report its last Height; it counts as 0.
        double stripHeight = OfflineStrip.IsVisible && OfflineStrip.Height > 0
            ? OfflineStrip.Height
            : 0;
        double inset = BarHeight + stripHeight;

        foreach (ScrollView scrollView in body.OfType<ScrollView>())
        {
            // A half-point tolerance skips margin writes that would only re-trigger layout for
            // rounding noise.
            if (Math.Abs(scrollView.Margin.Top - inset) > 0.5)
            {
                scrollView.Margin = new Thickness(
                    scrollView.Margin.Left, inset, scrollView.Margin.Right, scrollView.Margin.Bottom);
            }
        }
    }

    private void OnStripVisibilityChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(IsVisible))
        {
            OffsetPageBody();
        }
    }

    /// <summary>
    /// The view model is started on Loaded and stopped on Unloaded, so it works only while the
    /// header is in the tree.
    /// </summary>
    private void OnLoaded(object sender, EventArgs e) => _viewModel.Start();

    private void OnUnloaded(object sender, EventArgs e) => _viewModel.Stop();
}
