/*
 * Code-behind for an order-entry screen that follows whichever order its host view model currently
 * exposes and switches between a side-by-side and a stacked layout based on its size.
 * Binding-context changes and host Order changes both go through FollowOrder, which moves the
 * property and collection subscriptions to the new order and copies the current layout flags onto
 * it. OnSizeAllocated sets those flags and the item grid's column count. Order property changes
 * build overlay hosts from resource templates on demand, line additions schedule a coalesced
 * scroll, and Dispose detaches all three subscriptions.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Lib.Extensions;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    /// <summary>
    /// The split layout needs at least 720 units of width and 380 units of remembered full height;
    /// the height is shrunk by more than 120 units counts as squeezed.
    /// </summary>
    internal const double SplitMinWidth = 720;
    internal const double SplitMinHeight = 380;
    private const double KeyboardSqueeze = 120;

    /// <summary>
    /// The order currently subscribed for property changes, and its Lines collection, which is
    /// tracked only when the order is an OrderEntryViewModel.
    /// </summary>
    private INotifyPropertyChanged? _observed;
    private ObservableCollection<OrderCheckLine>? _lines;
    /// <summary>
    /// Incremented on each line addition so that only the newest scheduled scroll runs.
    /// </summary>
    private int _scrollAsked;
    private bool _isSplit;
    private bool _isSqueezed;
    /// <summary>
    /// The width the remembered full height belongs to, and the tallest height seen at that width.
    /// </summary>
    private double _widthMeasuredFor;
    private double _fullHeight;
    private OrderEntryHostViewModel? _host;

    public OrderEntryView()
    {
        InitializeComponent();
        AddCodeBuiltTemplates();
        SetupBindings();
    }

    protected override bool KeepsInHost => true;

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        // The old host is unhooked first, so a replaced host can no longer drive this view.
        if (_host is not null)
            _host.PropertyChanged -= OnHostPropertyChanged;
        _host = BindingContext as OrderEntryHostViewModel;
        if (_host is not null)
            _host.PropertyChanged += OnHostPropertyChanged;
        // Runs even when the new context is not a host, which drops the previous order's
        // subscriptions.
        FollowOrder();
    }

    private void OnHostPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(OrderEntryHostViewModel.Order))
        {
            FollowOrder();
            ResetCategoryRibbon();
        }
    }

    // A new order starts with the category ribbon scrolled back to its beginning.
    private void ResetCategoryRibbon()
    {
        // Queued on the dispatcher instead of scrolling inside the property-change handler, and
        // skipped when the ribbon is already at the start.
        Dispatcher.Dispatch(() =>
        {
            if (CategoryRibbonScroll.ScrollX > 0)
                CategoryRibbonScroll.ScrollToAsync(0, 0, false).Forget();
        });
    }

    private void FollowOrder()
    {
        // Each handler is removed from the old source before being attached to the new one, so
        // repeated calls never subscribe twice.
        if (_observed is not null)
            _observed.PropertyChanged -= OnViewModelPropertyChanged;

        _observed = _host?.Order;

        if (_observed is not null)
            _observed.PropertyChanged += OnViewModelPropertyChanged;

        if (_lines is not null)
            _lines.CollectionChanged -= OnLinesChanged;

        _lines = (_observed as OrderEntryViewModel)?.Lines;

        if (_lines is not null)
            _lines.CollectionChanged += OnLinesChanged;

        // A newly followed order receives the current split and squeeze flags straight away,
        // before any resize happens.
        PushSplitToViewModel();
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        // Zero or negative sizes are ignored so they cannot overwrite the remembered measurements.
        if (width <= 0 || height <= 0)
            return;

        // The full height is remembered per width, so a height reduced by the keyboard
        // does not collapse the side-by-side layout.
        if (Math.Abs(width - _widthMeasuredFor) > 1)
        {
            _widthMeasuredFor = width;
            _fullHeight = height;
        }
        else if (height > _fullHeight)
        {
            _fullHeight = height;
        }

        // Example: at width 800 and height 500, the full height is 500; if the keyboard drops the
        // height to 300 at the same width, the full height stays 500 and the split remains. A
        // width change of more than 1 unit resets the full height, even to a smaller value.
        var splitPossible = width >= SplitMinWidth && _fullHeight >= SplitMinHeight;

        // The column-count check forces the layout to be applied at least once, even when the
        // split flag has not changed from its initial false.
        if (splitPossible != _isSplit || ContentGrid.ColumnDefinitions.Count != 2)
        {
            _isSplit = splitPossible;
            ApplySplitLayout(splitPossible);
            PushSplitToViewModel();
        }

        // Example: with a full height of 500, a height of 370 is squeezed (below 380), but a
        // height of 400 is not.
        var squeezed = height < _fullHeight - KeyboardSqueeze;

        if (squeezed != _isSqueezed)
        {
            _isSqueezed = squeezed;
            PushSplitToViewModel();
        }

        // Item grid follows the actual left pane: 3/5 of the width while split, full width
        // while stacked.
        UpdateItemGridSpan(width);
    }

    private void UpdateItemGridSpan(double width)
    {
        if (ItemGrid.ItemsLayout is not GridItemsLayout grid)
            return;

        // The cell width is the pane minus 24, and each column takes 240 plus 8 spacing. Split at
        // width 1000: pane 600, (576 + 8) / 248 gives span 2. Stacked: (976 + 8) / 248 gives span
        // 3. The span is never less than 1.
        var pane = _isSplit ? width * 3.0 / 5.0 : width;
        var cell = pane - 24;
        var span = Math.Max(1, (int)((cell + 8) / (240 + 8)));

        if (grid.Span != span)
            grid.Span = span;
    }

    private void ApplySplitLayout(bool split)
    {
        Grid.SetColumnSpan(LeftPane, split ? 1 : 2);
        Grid.SetColumn(CheckColumn, split ? 1 : 0);
        Grid.SetColumnSpan(CheckColumn, split ? 1 : 2);
        ContentGrid.RowSpacing = split ? 0 : 14;
        // The stacked layout keeps two columns, with the second at zero width, so the column count
        // stays 2 and both panes span the whole width, one row below the other.
        ContentGrid.ColumnDefinitions = split
            ? [new ColumnDefinition(new GridLength(3, GridUnitType.Star)),
               new ColumnDefinition(new GridLength(2, GridUnitType.Star))]
            : [new ColumnDefinition(GridLength.Star), new ColumnDefinition(new GridLength(0))];
    }

    private void PushSplitToViewModel()
    {
        // Does nothing while there is no host or no order.
        if ((BindingContext as OrderEntryHostViewModel)?.Order is { } order)
        {
            order.IsSplitLayout = _isSplit;
            order.IsHeightSqueezed = _isSqueezed;
        }
    }

    private void OnViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (sender is not OrderEntryViewModel order)
            return;

        var name = e.PropertyName;
        // A null or empty property name means every property may have changed, so each host is
        // checked.
        var refreshAll = string.IsNullOrEmpty(name);

        // Each host builds its content from its template the first time it is shown.
        if (refreshAll || name == nameof(OrderEntryViewModel.IsCheckPanelVisible))
            EnsureInflated(CheckHost, "CheckPanelTemplate", order.IsCheckPanelVisible);

        if (refreshAll || name == nameof(OrderEntryViewModel.IsNoteDialogOpen))
            EnsureInflated(NoteDialogHost, "NoteDialogTemplate", order.IsNoteDialogOpen);

        if (refreshAll || name == nameof(OrderEntryViewModel.ManageModsOpen))
            EnsureInflated(ManageModsHost, "ManageModsTemplate", order.ManageModsOpen);

        if (refreshAll || name == nameof(OrderEntryViewModel.CustomizerVisible))
            EnsureInflated(CustomizerHost, "CustomizerTemplate", order.CustomizerVisible);

        if (refreshAll || name == nameof(OrderEntryViewModel.IsOrderTypeSheetOpen))
            EnsureInflated(OrderTypePickerHost, "OrderTypePickerTemplate", order.IsOrderTypeSheetOpen);

        if (refreshAll || name == nameof(OrderEntryViewModel.CourierTenderPickerOpen))
            EnsureInflated(CourierTenderPickerHost, "CourierTenderPickerTemplate", order.CourierTenderPickerOpen);

        if (refreshAll || name == nameof(OrderEntryViewModel.IsTableSheetOpen))
            EnsureInflated(TablePickerHost, "TablePickerTemplate", order.IsTableSheetOpen);

        if (refreshAll || name == nameof(OrderEntryViewModel.CheckModPickerOpen))
            EnsureInflated(CheckModPickerHost, "CheckModPickerTemplate", order.CheckModPickerOpen);

        if (refreshAll || name == nameof(OrderEntryViewModel.DiscountPickerOpen))
            EnsureInflated(DiscountPickerHost, "DiscountPickerTemplate", order.DiscountPickerOpen);

        if (refreshAll || name == nameof(OrderEntryViewModel.ClientPickerOpen))
            EnsureInflated(ClientPickerHost, "ClientPickerTemplate", order.ClientPickerOpen);

        // When the select dropdown opens, the check lines scroll back to the top, but only if they
        // are scrolled down.
        if (name == nameof(OrderEntryViewModel.IsSelectDropdownOpen) && order.IsSelectDropdownOpen)
        {
            if (CheckHost.Content?.FindByName<ScrollView>("CheckLinesScroll") is { ScrollY: > 0 } lines)
                lines.ScrollToAsync(0, 0, false).Forget();
        }
    }

    // Consecutive additions coalesce into one delayed scroll that brings the last
    // check row into view without scrolling past the end.
    private void OnLinesChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.Action != NotifyCollectionChangedAction.Add)
            return;

        // The delayed callback compares its captured number with the counter and returns early if
        // a later addition has arrived, so only the last of closely spaced additions scrolls.
        var asked = ++_scrollAsked;

        Dispatcher.DispatchDelayed(TimeSpan.FromMilliseconds(60), async () =>
        {
            if (asked != _scrollAsked)
                return;

            if (CheckHost.Content?.FindByName<ScrollView>("CheckLinesScroll") is not { } scroll)
                return;

            // Example: content height 900 with a viewport of 400 gives a maximum offset of 500.
            var maxY = Math.Max(0, scroll.ContentSize.Height - scroll.Height);
            var target = maxY;

            if (CheckHost.Content?.FindByName<VisualElement>("CheckRowsBlock") is { Height: > 0 } rows)
            {
                // The rows block's bottom edge in scroll-content coordinates is found by adding
                // the Y offsets of the block and its ancestors up to the scroll content, then the
                // content's own Y and the top padding.
                var bottom = rows.Height + scroll.Padding.Top;

                for (Element node = rows; node is VisualElement ve && node != scroll.Content; node = node.Parent!)
                    bottom += ve.Y;

                bottom += scroll.Content?.Y ?? 0;

                // If the last row is already fully visible, no scroll happens.
                if (bottom <= scroll.ScrollY + scroll.Height)
                    return;

                // Example: a bottom edge at 700 in a 400-high viewport gives an offset of 300,
                // capped at the maximum offset.
                target = Math.Min(maxY, bottom - scroll.Height);
            }

            await scroll.ScrollToAsync(0, Math.Max(0, target), true);
        });
    }

    public override void PrepareForWarmUp()
    {
        // The check panel is built during warm-up whatever its visibility flag says.
        EnsureInflated(CheckHost, "CheckPanelTemplate", true);
    }

    private void EnsureInflated(ContentView host, string templateKey, bool show)
    {
        // A host that already has content is left alone. A missing key, or a resource that is not
        // a DataTemplate, leaves the host empty without an error.
        if (!show || host.Content is not null)
            return;

        if (Resources.TryGetValue(templateKey, out var tpl) && tpl is DataTemplate dataTemplate)
        {
            host.Content = (View)dataTemplate.CreateContent();
            OnInflated(host);
        }
    }

    protected override void Dispose(bool disposing)
    {
        // All three subscriptions are detached before base disposal, so no source keeps calling
        // into this view.
        if (_host is not null)
        {
            _host.PropertyChanged -= OnHostPropertyChanged;
            _host = null;
        }

        if (_observed is not null)
        {
            _observed.PropertyChanged -= OnViewModelPropertyChanged;
            _observed = null;
        }

        if (_lines is not null)
        {
            _lines.CollectionChanged -= OnLinesChanged;
            _lines = null;
        }

        base.Dispose(disposing);
    }
}
