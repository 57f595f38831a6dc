using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DraneTro.Mobile.Controls.SelectDropdown;

using DraneTro.Mobile.Controls.TintedImage;

/// <summary>
/// The one dropdown in the app: ItemsSource, SelectedItem, DisplayMemberPath, same names as MAUI's Picker.
/// <see cref="ItemsSource"/> accepts anything: plain text, or records shown through DisplayMemberPath.
/// Items that implement <see cref="IToggleOption"/> toggle in place, so the list can also serve as a multi-select.
///
/// The list opens as an overlay on the outermost grid of the page, and every colour comes from app resources.
/// </summary>
public partial class SelectDropdown : ContentView
{
    /// <summary>Gap between the trigger and the list, device-independent pixels.</summary>
    private const double Gap = 4;

    /// <summary>Breathing room kept between the list and the screen edges.</summary>
    private const double EdgeGap = 8;

    /// <summary>Each row's height in device-independent pixels.</summary>
    private const double RowHeight = 40;

    /// <summary>Beyond this the rows scroll, in device-independent pixels.</summary>
    private const double MaxListHeight = 320;

    /// <summary>A scrolling list is at least this wide, in device-independent pixels.</summary>
    private const double MinScrollingListWidth = 240;

    private Grid? _overlay;
    private Grid? _host;
    private static WeakReference<SelectDropdown>? _openOne;

    /// <summary>Whether a list is open anywhere, so the tabs can ride with it.</summary>
    public static event Action<bool>? OpenChanged;

    /// <summary>Closes whichever list is open, if any.</summary>
    public static void CloseOpen()
    {
        OpenOne?.Close();
    }

    /// <summary>
    /// One per open list, in row order: the record behind the row, its mark, and its word, so
    /// <see cref="Paint"/> can repaint every row at once after a toggle.
    /// </summary>
    private readonly List<(object? Item, TintedImage Check, Label Label)> _rows = new();

    /// <summary>
    /// One per row, its grid and its hit button, so <see cref="WidenRows"/> can stretch them across the list.
    /// </summary>
    private readonly List<(Grid Row, global::Microsoft.Maui.Controls.Button Hit)> _rowHits = new();

    /// <summary>Text shown on the trigger in place of the selected item's, when set.</summary>
    public string? Text
    {
        get => (string?)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    /// <summary>What the list is built from: entity records, strings, or anything not null.</summary>
    public IEnumerable? ItemsSource
    {
        get => (IEnumerable?)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    /// <summary>The chosen record, or null while nothing is.</summary>
    public object? SelectedItem
    {
        get => GetValue(SelectedItemProperty);
        set => SetValue(SelectedItemProperty, value);
    }

    /// <summary>Which member of a record the row and the trigger show, as in <c>Picker.DisplayMemberPath</c>.</summary>
    public string? DisplayMemberPath
    {
        get => (string?)GetValue(DisplayMemberPathProperty);
        set => SetValue(DisplayMemberPathProperty, value);
    }

    public static readonly BindableProperty ItemsSourceProperty =
        BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SelectDropdown), null,
            BindingMode.OneWay, null, (b, _, _) => ((SelectDropdown)b).RenderValue());

    public static readonly BindableProperty SelectedItemProperty =
        BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SelectDropdown), null,
            BindingMode.TwoWay, null, (b, _, _) => ((SelectDropdown)b).RenderValue());

    public static readonly BindableProperty DisplayMemberPathProperty =
        BindableProperty.Create(nameof(DisplayMemberPath), typeof(string), typeof(SelectDropdown), null,
            BindingMode.OneWay, null, (b, _, _) => ((SelectDropdown)b).RenderValue());

    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(SelectDropdown), null,
            BindingMode.OneWay, null, (b, _, _) => ((SelectDropdown)b).RenderValue());

    /// <summary>Drops the list if the page holding it goes away (leaving the screen) while it's open.</summary>
    public SelectDropdown()
    {
        InitializeComponent();
        Unloaded += (_, _) => Close();
    }

    private void OnTriggerClicked(object? sender, EventArgs e)
    {
        // A second tap on the trigger closes the list. This relies on the scrim's ZIndex letting
        // the trigger's tap through only while no overlay sits above it.
        if (_overlay != null) Close();
        else Open();
    }

    /// <summary>
    /// When Text is set, it takes the place of the selected item's text on the trigger.
    /// </summary>
    private void RenderValue() => ValueLabel.Text = Text ?? TextOf(SelectedItem);

    private string TextOf(object? item)
    {
        if (item is null) return string.Empty;
        if (item is IToggleOption option) return option.Label;
        // When no DisplayMemberPath is set, the item's own ToString is shown. When the path names
        // no property, the row shows empty text.
        if (string.IsNullOrEmpty(DisplayMemberPath)) return item.ToString() ?? string.Empty;

        var property = item.GetType().GetProperty(DisplayMemberPath!);
        return property?.GetValue(item)?.ToString() ?? string.Empty;
    }

    private void Open()
    {
        // Does nothing when there are no items or no grid to host the list. The source is copied
        // to a list so it is enumerated only once.
        if (ItemsSource?.Cast<object>().ToList() is not { Count: > 0 } items || FindHost() is not { } host) return;

        var (hostX, fieldTop) = PositionIn(host);
        // The extra 2 allows for the border around the rows. Example: 3 rows give 122, and 10 rows
        // give 402, capped at 320.
        var height = Math.Min(MaxListHeight, items.Count * RowHeight + 2);
        var below = fieldTop + Height + Gap;
        // Opens below unless the list would run past the host's bottom and there is room above; if
        // it fits neither way it still opens below. Example: fieldTop 500, Height 44, list 162,
        // host 600 → below is 548, 548 + 162 > 600 and 500 - 4 - 162 ≥ 0, so top is 334.
        var fits = below + height <= host.Height || fieldTop - Gap - height < 0;
        var top = fits ? below : fieldTop - Gap - height;

        var column = new VerticalStackLayout();
        _rows.Clear();
        _rowHits.Clear();
        foreach (var item in items) column.Add(BuildRow(item));
        // Compared without the border's 2, so a list exactly at the cap stays unscrolled and is
        // not wrapped in a ScrollView.
        var scrolls = items.Count * RowHeight > MaxListHeight;
        View rows = scrolls ? new ScrollView { Content = column, HeightRequest = MaxListHeight } : column;
        var list = new Border
        {
            Style = Resource<Style>("UiSelectDropdown"),
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Start,
            MinimumWidthRequest = Width,
            MaximumWidthRequest = Math.Max(Width, host.Width - EdgeGap * 2),
            Margin = new Thickness(0, top, 0, 0),
            TranslationX = hostX,
            Content = rows,
        };
        if (scrolls)
        {
            // A scrolling list gets a fixed width up front, at least the trigger's width and 240,
            // but never wider than the host less both edge gaps.
            list.WidthRequest = Math.Min(Math.Max(Width, MinScrollingListWidth), host.Width - EdgeGap * 2);
            WidenRows();
        }

        list.SizeChanged += (_, _) =>
        {
            if (list.Width <= 0) return;
            // A list that does not scroll has no width request yet, so its first measured width is
            // frozen here; the rows can only be stretched once that width is known.
            if (list.WidthRequest < 0)
            {
                list.WidthRequest = list.Width;
                WidenRows();
            }
            // Keeps the list inside the host with EdgeGap on both sides, preferring to line up
            // with the trigger. Example: hostX 300, host 390, list 240 → 390 - 240 - 8 = 142, so
            // the list sits at 142.
            list.TranslationX = Math.Max(EdgeGap, Math.Min(hostX, host.Width - list.Width - EdgeGap));
        };

        var scrim = new global::Microsoft.Maui.Controls.Button { BackgroundColor = Colors.Transparent, BorderWidth = 0 };
        TapFeedback.SetIsOn(scrim, false);
        scrim.Clicked += (_, _) => Close();
        _overlay = new Grid { ZIndex = 1000, Children = { scrim, list } };
        // Spans every row and column of the host, so the scrim covers the whole grid and a tap
        // anywhere outside the list closes it.
        Grid.SetRowSpan(_overlay, Math.Max(1, host.RowDefinitions.Count));
        Grid.SetColumnSpan(_overlay, Math.Max(1, host.ColumnDefinitions.Count));
        _host = host;
        host.Add(_overlay);

        Trigger.Stroke = Resource<Brush>("LpAccentBrush");
        Chevron.Rotation = 180;
        // The new list is in place before the other one closes. Close only clears the shared
        // reference and raises OpenChanged(false) when the closing control is the one recorded, so
        // this order means listeners never see a false between two lists.
        if (OpenOne is { } other && other != this) other.Close();
        // Held weakly so a dropdown that has left the page can still be collected while recorded
        // as the open one.
        _openOne = new WeakReference<SelectDropdown>(this);
        OpenChanged?.Invoke(true);
    }

    private static SelectDropdown? OpenOne => _openOne is not null && _openOne.TryGetTarget(out var one) ? one : null;

    /// <summary>
    /// Once the list's width is fixed, truncates long words and stretches each row and its hit area across it.
    /// </summary>
    private void WidenRows()
    {
        foreach (var (_, _, label) in _rows)
        {
            label.LineBreakMode = LineBreakMode.TailTruncation;
        }

        foreach (var (row, hit) in _rowHits)
        {
            // Adds a third, star column so the row fills the list's width. The hit button then
            // spans all three columns, the full row.
            row.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            Grid.SetColumnSpan(hit, 3);
            row.HorizontalOptions = LayoutOptions.Fill;
        }
    }

    private bool IsSelected(object? item) =>
        item is IToggleOption option ? option.IsSelected : Equals(item, SelectedItem);

    /// <summary>
    /// Sets a row's mark and word to what it says now: on → accent word and visible check, off → the plain
    /// text colour with the check hidden.
    /// </summary>
    private static void Paint(TintedImage check, Label label, bool selected)
    {
        check.IsVisible = selected;
        if (selected)
        {
            label.SetAppThemeColor(Label.TextColorProperty, Resource<Color>("LpAccentLight"), Resource<Color>("LpAccentDark"));
        }
        else
        {
            label.SetAppThemeColor(Label.TextColorProperty, Resource<Color>("LpTextLight"), Resource<Color>("LpTextDark"));
        }
    }

    private View BuildRow(object? item)
    {
        var selected = IsSelected(item);
        var check = new TintedImage
        {
            Source = "check_icon.png",
            WidthRequest = 14,
            HeightRequest = 14,
            VerticalOptions = LayoutOptions.Center,
            InputTransparent = true,
            IsVisible = selected,
        };
        check.SetAppThemeColor(TintedImage.TintColorProperty, Resource<Color>("LpAccentLight"), Resource<Color>("LpAccentDark"));

        var label = new Label
        {
            Text = TextOf(item),
            FontFamily = "InterRegular",
            FontSize = 14,
            VerticalOptions = LayoutOptions.Center,
            LineBreakMode = LineBreakMode.NoWrap,
            MaxLines = 1,
            InputTransparent = true,
        };
        Paint(check, label, selected);
        _rows.Add((item, check, label));

        // Reaches into the row's padding, so the whole row takes the tap.
        var hit = new global::Microsoft.Maui.Controls.Button
        {
            BackgroundColor = Colors.Transparent,
            BorderWidth = 0,
            Margin = new Thickness(-14, 0),
        };
        hit.Clicked += (_, _) =>
        {
            if (item is IToggleOption option)
            {
                option.Toggle();

                // Closes only when the option decides it ends the choice.
                if (option.ClosesList)
                {
                    Close();
                    return;
                }

                // The list stays open, so only the rows' own marks and words change, not the trigger's value.
                foreach (var (other, mark, text) in _rows)
                {
                    // Every row is repainted, not just this one, because toggling one option may
                    // change others.
                    Paint(mark, text, IsSelected(other));
                }

                return;
            }

            Close();
            // Close runs first, so any change handler on SelectedItem sees the list already shut.
            // Re-picking the current item does not set the property again.
            if (!Equals(item, SelectedItem)) SelectedItem = item;
        };

        var row = new Grid
        {
            Style = Resource<Style>("UiSelectOption"),
            HeightRequest = RowHeight,
            Padding = new Thickness(14, 0),
            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition(14),
                new ColumnDefinition(GridLength.Auto)
            },
            HorizontalOptions = LayoutOptions.Start,
        };
        row.Add(check, 0);
        row.Add(label, 1);
        row.Add(hit);

        Grid.SetColumnSpan(hit, 2);
        _rowHits.Add((row, hit));
        return row;
    }

    private void Close()
    {
        if (_overlay == null) return;

        // The row lists are cleared along with the overlay, so no rows from this list are still
        // held after it closes.
        _host?.Remove(_overlay);
        _overlay = null;
        _rows.Clear();
        _rowHits.Clear();
        _host = null;
        Trigger.ClearValue(Border.StrokeProperty);
        Chevron.Rotation = 0;
        if (OpenOne == this)
        {
            _openOne = null;
            OpenChanged?.Invoke(false);
        }
    }

    /// <summary>The outermost grid between this control and its page, which the list is laid over.</summary>
    private Grid? FindHost()
    {
        Grid? found = null;

        // The search stops at the Page and keeps the last Grid it met, so the overlay lands on the
        // outermost grid rather than the nearest one.
        for (Element? element = Parent; element is not null and not Page; element = element.Parent)
        {
            if (element is Grid grid) found = grid;
        }

        return found;
    }

    /// <summary>The trigger's place in <paramref name="host"/>, added up walking out through the parents, taking off scroll offsets and the host's padding.</summary>
    private (double X, double Y) PositionIn(Grid host)
    {
        // The host's padding is taken off up front, because the overlay's Margin and TranslationX
        // are measured from inside that padding.
        var x = -host.Padding.Left;
        var y = -host.Padding.Top;

        for (Element? element = this; element is not null && element != host; element = element.Parent)
        {
            if (element is VisualElement visual)
            {
                x += visual.X + visual.TranslationX;
                y += visual.Y + visual.TranslationY;
            }

            // When a parent is a ScrollView, its offset is taken off, so the list appears where
            // the trigger is on screen and not where it would be unscrolled.
            if (element.Parent is ScrollView scroller)
            {
                x -= scroller.ScrollX;
                y -= scroller.ScrollY;
            }
        }

        return (x, y);
    }

    /// <summary>Every colour here comes from the app's resources, and a missing one is a bug to surface, not a black to paper over.</summary>
    private static T Resource<T>(string key)
    {
        // Both a missing key and a value of the wrong type throw here. Application.Current must
        // already exist.
        if (Application.Current!.Resources.TryGetValue(key, out var value) && value is T found) return found;

        throw new InvalidOperationException($"Resource '{key}' is missing.");
    }
}
