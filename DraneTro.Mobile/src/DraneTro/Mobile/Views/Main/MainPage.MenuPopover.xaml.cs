/*
 * Keeps the main page's top bar and its submenu popover in step with the view model. The
 * constructor subscribes to PropertyChanged and MenuStateChanged. Changes to the active group,
 * new-order, KDS or label flags recompute the bar's flex widths in ApplySpace9Layout and show or
 * hide the drawers through SetRowState. Opening the history or settings group animates that
 * drawer's column width from 0. Each animation frame re-runs the layout and re-clips the shell to
 * the drawer with a bottom-rounded rectangle. Toggling nav labels animates each visible nav
 * button's ScaleX, and overlay taps or drawer dismissals close the submenu through
 * CloseSubmenuCommand.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using DraneTro.Mobile.Services.Localization;
using DraneTro.Mobile.Services.Gestures;
using DraneTro.Mobile.Services.Navigation;
using DraneTro.Mobile.Services.Settings;
using DraneTro.Mobile.Services.Sales;
using DraneTro.Mobile.ViewModels.Main;
using DraneTro.Mobile.ViewModels.Shell.Navigation;
using DraneTro.Mobile.ViewModels.Shell.Workspace;
using DraneTro.Mobile.Views.Base;
using DraneTro.Mobile.Services.Printing;
using MenuPopoverCore = DraneTro.Core.Localizations.MenuPopover.core;

namespace DraneTro.Mobile.Views.Main;

public partial class MainPage : BasePage<MainViewModel>, IMainPage, IShellHost, IHorizontalSwipeTarget
{
    /// <summary>
    /// Final column widths the drawer animation runs to: the history drawer opens to 230 and the
    /// settings drawer to 180.
    /// </summary>
    private const double HistoryMenuWidth = 230;
    private const double SettingsMenuWidth = 180;
    private const double MenuPopoverWidth = 230;
    private const uint PopoverAnimationLength = 130;
    /// <summary>
    /// Animation handle on this page; committing again under the same name replaces a drawer
    /// animation that is still running.
    /// </summary>
    private const string SubmenuDrawerName = "SubmenuDrawer";
    /// <summary>
    /// Mask insets: the left inset applies only in submenu mode with a non-transparent chrome
    /// background, and the right inset in submenu mode only.
    /// </summary>
    private const double MenuPopoverPaddingLeft = 24;
    private const double MenuPopoverPaddingRight = 6;

    /// <summary>
    /// LocalizationDictionarySource hands the menu popover resource name to the base page.
    /// </summary>
    private readonly SettingsService _settingsService;        protected override string? LocalizationDictionarySource => MenuPopoverCore.ResourceName;
    /// <summary>
    /// Holds settingsMenu or submenuDrawer while a group is open, and null once both groups are
    /// closed.
    /// </summary>
    private VisualElement? _activeDrawer;

    public View MenuButtonView => menuWarpseedButton;

    public MainPage(
        MainViewModel viewModel,
        ShellRegions regions,
        SettingsService settingsService,
        LocalizationService localizationService,
        GestureHandlerFallback gestureHandler)
        : base(viewModel, regions, localizationService, gestureHandler)
    {
        _settingsService = settingsService;
        // Named XAML elements exist only after InitializeComponent, so every call below that
        // touches them must come after it.
        InitializeComponent();
        InitializePopoverBindings();
        // Replays the label animation on each appearance so button scale matches the current
        // ShowNavLabels value.
        Appearing += (_, _) => AnimateNavLabels(ViewModel.ShowNavLabels);
        RegisterSubmenuDrawer(submenuDrawer);
        RegisterSubmenuDrawer(cancelOrderMenu);
        ViewModel.PropertyChanged += OnViewModelPropertyChanged;
    }

    protected void OnOverlayTapped(object? sender, EventArgs e)
    {
        ViewModel.CloseSubmenuCommand.Execute(null);
    }

    /// <summary>
    /// The mask is built from measured bounds, so it has to be recomputed whenever the popover is
    /// resized.
    /// </summary>
    protected void OnMenuPopoverSizeChanged(object? sender, EventArgs e)
    {
        UpdateMenuPopoverMask();
        ApplySpace9Layout();
    }

    protected void OnSubmenuOpenItemTapped(object? sender, EventArgs e)
    {
        // Only taps on labels bound to a CancelOrderMenuItemViewModel select an item; any other
        // sender is ignored.
        if (sender is not Label { BindingContext: CancelOrderMenuItemViewModel item })
        {
            return;
        }

        ViewModel.SelectMenuItemCommand.Execute(item);
    }

    /// <summary>
    /// Brings drawer visibility and slot widths up to the view model's current state before
    /// listening for MenuStateChanged.
    /// </summary>
    private void InitializePopoverBindings()
    {
        SetRowState(submenuDrawer, ViewModel.IsHistoryGroupActive);
        SetRowState(settingsMenu, ViewModel.IsSettingsGroupActive);
        ApplySpace9Layout();
        ViewModel.MenuStateChanged += OnMenuStateChanged;
        InvalidateMeasure();
    }

    private void OnViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Returns early because AnimateNavLabels already runs ApplySpace9Layout.
        if (e.PropertyName == nameof(MainViewModel.ShowNavLabels))
        {
            AnimateNavLabels(ViewModel.ShowNavLabels);
            return;
        }

        if (e.PropertyName != nameof(MainViewModel.IsHistoryGroupActive) &&
            e.PropertyName != nameof(MainViewModel.IsSettingsGroupActive) &&
            e.PropertyName != nameof(MainViewModel.IsNewOrderActive) &&
            e.PropertyName != nameof(MainViewModel.IsKdsActive))
        {
            return;
        }

        // All four flags change slot widths, but only the two group flags change drawer
        // visibility.
        ApplySpace9Layout();
        if (e.PropertyName == nameof(MainViewModel.IsHistoryGroupActive))
        {
            SetRowState(submenuDrawer, ViewModel.IsHistoryGroupActive);
        }
        else if (e.PropertyName == nameof(MainViewModel.IsSettingsGroupActive))
        {
            SetRowState(settingsMenu, ViewModel.IsSettingsGroupActive);
        }

        InvalidateMeasure();
    }

    /// <summary>
    /// Sets a flex basis for each bar slot and publishes the total requested width and the safe
    /// width to the view model. With no flags set, the request is 140+140+540+140+140+5×10 = 1150.
    /// In KDS mode it is 1010, because the cancel slot drops to 0 and the action slot to 140.
    /// </summary>
    private void ApplySpace9Layout()
    {
        const double gap = 10;
        const double navWarpseedWidth = 140;
        const double allCategoryCellWidth = 140;
        const double searchFieldWidth = 540;
        const double iconButtonWidth = 140;
        const double settingsMenuDisplayWidth = 180;

        var isKdsActive = ViewModel.IsKdsActive;
        var marginWidth = 20;
        var cancelWidth = ViewModel.IsSettingsGroupActive ? settingsMenuDisplayWidth : iconButtonWidth;
        var actionWarpseedWidth = ViewModel.IsNewOrderActive ? 180d : 140d;

        // In KDS mode: no cancel button, narrower action button, nav button fills space
        if (isKdsActive)
        {
            cancelWidth = 0;
            actionWarpseedWidth = 140d;
        }

        var page = Content as VisualElement;
        var pageWidth = page?.Width ?? 0;
        // Safe width is the page width minus a 20-point margin on each side, and stays 0 until the
        // page has been measured.
        var safeWidth = pageWidth > 0 ? Math.Max(0, pageWidth - marginWidth * 2) : 0;

        ViewModel.PopoverHorizontalPaddingRequest =
            navWarpseedWidth + allCategoryCellWidth + searchFieldWidth + actionWarpseedWidth + cancelWidth + gap * 5;
        ViewModel.PopoverSafeAreaWidthRequest = safeWidth;

        // In KDS mode: nav button takes remaining space (flex: 1)
        double navWidth;
        if (isKdsActive && safeWidth > 0)
        {
            // KDS example: a 1200-wide page gives a safe width of 1160, so the nav slot gets
            // 1160−140−540−140−40 = 300.
            navWidth = Math.Max(0, safeWidth - allCategoryCellWidth - searchFieldWidth - actionWarpseedWidth - gap * 4);
        }
        else
        {
            navWidth = navWarpseedWidth;
        }

        ApplyFlexSlot(navList, navWidth);
        ApplyFlexSlot(allCategoryCell, allCategoryCellWidth);
        ApplyFlexSlot(searchField, searchFieldWidth);
        ApplyFlexSlot(cancelOrderSlot, cancelWidth);
        ApplyFlexSlot(actionButtonSlot, actionWarpseedWidth);

        navList.Margin = new Thickness(0);
        allCategoryCell.Margin = new Thickness(0);
        searchFieldStack.Margin = new Thickness(0);
        cancelOrderSlot.IsVisible = cancelWidth > 0;

        if (ViewModel.ShowNavLabels)
        {
            navList.Padding = new Thickness(0);
        }
        else
        {
            var sideCount = (double)Math.Max(ViewModel.NavItemCount, 1);
            // Centres icon-only nav items in the slot, counting each item as 230 wide with
            // 10-point gaps. One item in a 300-wide slot gives (300−230)/2 = 35 per side. Two
            // items need 470, so the padding clamps to 0.
            var sidePadding = Math.Max(0, (navWidth - (sideCount * (230 + gap) - gap)) / 2);
            navList.Padding = new Thickness(sidePadding, 0);
        }

        page?.InvalidateMeasure();
    }

    /// <summary>
    /// The basis is a fixed width clamped to at least 0. Each slot may shrink when space runs short
    /// but never grows past its basis.
    /// </summary>
    private static void ApplyFlexSlot(VisualElement column, double width)
    {
        FlexLayout.SetBasis(column, new FlexBasis((float)Math.Max(0, width)));
        FlexLayout.SetShrink(column, 1);
        FlexLayout.SetGrow(column, 0);
    }

    private void SetRowState(VisualElement column, bool isActive)
    {
        // cancelOrderMenu takes its visibility and opacity straight from the flag. The other
        // drawers are shown and made opaque, or made transparent and then hidden.
        var fadeVisuals = column != cancelOrderMenu;

        if (!fadeVisuals)
        {
            column.IsVisible = isActive;
            column.Opacity = isActive ? 1d : 0d;
            return;
        }

        if (isActive)
        {
            column.IsVisible = true;
            column.Opacity = 1;
            return;
        }

        column.Opacity = 0;
        column.IsVisible = false;
    }

    private void UpdateMenuPopoverMask()
    {
        // Does nothing until all three elements exist.
        if (submenuShell is null || submenuDrawer is null || submenuChrome is null)
        {
            return;
        }

        var shellBounds = submenuShell.Bounds;
        var drawerBounds = submenuDrawer.Bounds;

        // With no measured size, the clip is removed instead of leaving a stale or empty mask.
        if (shellBounds.Width <= 0 || shellBounds.Height <= 0 || drawerBounds.Width <= 0)
        {
            submenuShell.Clip = null;
            return;
        }

        // A chrome background that matches the fixed color in RGB counts as transparent, which
        // drops the left inset.
        var normalizedBackgroundColor = NormalizeNavListBackgroundColor(submenuChrome.BackgroundColor);
        var fillPaddingLeft = normalizedBackgroundColor == Colors.Transparent
            ? 0
            : MenuPopoverPaddingLeft;

        // For small buttons, mask tightly at button edges (no extra padding)
        // For submenu mode, add gap between popover and submenu buttons
        var isInSubmenuMode = ViewModel.IsHistoryGroupActive || ViewModel.IsSettingsGroupActive;
        var paddingLeft = isInSubmenuMode ? fillPaddingLeft : 0;
        var paddingRight = isInSubmenuMode ? MenuPopoverPaddingRight : 0;

        // Example in submenu mode with an opaque chrome: a drawer at X 100 and 230 wide gives a
        // clip at X 124 that is 230−24−6 = 200 wide.
        var bounds = new Rect(
            drawerBounds.X + paddingLeft,
            drawerBounds.Y,
            Math.Max(0, drawerBounds.Width - paddingLeft - paddingRight),
            Math.Max(0, drawerBounds.Height));

        submenuShell.Clip = new RoundRectangleGeometry
        {
            CornerRadius = new CornerRadius(0, 0, 16, 16),
            Rect = bounds
        };
        var page = submenuShell.Parent as VisualElement;
        page?.InvalidateMeasure();
    }

    /// <summary>
    /// Runs the open or close transition first, then re-lays out the bar for the new state.
    /// </summary>
    private void OnMenuStateChanged()
    {
        AnimateMenuPopoverOpen();
        ApplySpace9Layout();
    }

    private void AnimateMenuPopoverOpen()
    {
        // Animate the opening or closing submenu right edge, keeping the submenu parent hidden
        // until a concrete drawer is chosen.
        //
        // Also update the Grid column widths in sync with the rect animation, so the submenu
        // slides open visually (slide-in effect) instead of jumping into place with only the
        // re-clip animating.
        if (ViewModel.IsHistoryGroupActive || ViewModel.IsSettingsGroupActive)
        {
            // Settings takes priority when both group flags are set.
            _activeDrawer = ViewModel.IsSettingsGroupActive ? settingsMenu : submenuDrawer;
            SetRowState(submenuDrawer, ViewModel.IsHistoryGroupActive);
            SetRowState(settingsMenu, ViewModel.IsSettingsGroupActive);
            // The cancel-order menu is hidden while a history or settings drawer is open.
            SetRowState(cancelOrderMenu, false);

            // The local copy keeps each frame writing to the drawer chosen when the animation
            // started, even if _activeDrawer changes mid-animation.
            var captured = _activeDrawer;
            var targetWidth = captured == submenuDrawer ? HistoryMenuWidth : SettingsMenuWidth;
            // Interpolate: from 0 width (footprint only) → width (full open)
            var animation = new Animation((value) =>
            {
                // Update column width → Grid relayout → popover resizes by that delta
                if (captured == submenuDrawer)
                {
                    submenuDrawerColumn.WidthRequest = value;
                }
                else
                {
                    settingsMenuColumn.WidthRequest = value;
                }

                // Re-position and re-clip the shell
                publicClippingAndPositioning();
            }, 0, targetWidth);

            // Runs about 130 ms at a 16 ms frame interval with CubicInOut easing, from width 0 to
            // the target width.
            animation.Commit(this, SubmenuDrawerName, 16, 130, Easing.CubicInOut, null);
        }
        else
        {
            // Closing is immediate, with no animation; the cancel-order menu reappears only if its
            // own group is active.
            _activeDrawer = null;
            SetRowState(submenuDrawer, false);
            SetRowState(settingsMenu, false);
            SetRowState(cancelOrderMenu, ViewModel.IsCancelOrderGroupActive);
        }

        void publicClippingAndPositioning()
        {
            ApplySpace9Layout();
            UpdateMenuPopoverMask();
        }
    }

    private void RegisterSubmenuDrawer(VisualElement drawer)
    {
        // A null drawer is skipped, not registered.
        if (drawer is null)
        {
            return;
        }

        driver.Register(drawer, () =>
        {
            // Dismissing a registered drawer closes the submenu through the view model; the
            // callback returns false.
            ViewModel.CloseSubmenuCommand.Execute(null);
            return false;
        });
    }

    private void AnimateNavLabels(bool showLabels)
    {
        // Runs on all four nav lists, then re-lays out because icon-only padding depends on
        // ShowNavLabels.
        AnimateNavLabelList(newOrderNavList, showLabels);
        AnimateNavLabelList(historyNavList, showLabels);
        AnimateNavLabelList(reportingsNavList, showLabels);
        AnimateNavLabelList(kdsNavList, showLabels);
        ApplySpace9Layout();
    }

    private static void AnimateNavLabelList(CollectionView collection, bool showLabels)
    {
        // Only buttons visible when the call starts are collected, so buttons hidden at that
        // moment keep their current scale.
        var visibleButtons = collection.GetVisualTreeDescendants()
            .OfType<Button>()
            .Where(button => button.IsVisible)
            .ToArray();

        foreach (var button in visibleButtons)
        {
            button.IsVisible = true;
            button.ScaleX = showLabels ? 1 : 0;
        }

        // Use an explicit overshoot so the expanding labels visibly "zoop" a bit before
        // settling. The value is kept small so labels do not move far outside their cells.
        var animation = new Animation((value) =>
        {
            // Each frame re-checks visibility and scales only buttons that are still shown, then
            // asks the collection's parent to re-measure.
            foreach (var button in visibleButtons.Where(button => button.IsVisible))
            {
                button.ScaleX = value;
            }

            var page = collection.Parent as VisualElement;
            page?.InvalidateMeasure();
        }, showLabels ? 0 : 1, showLabels ? 1 : 0, Easing.SpringOut);

        // Attached to the collection under its own handle, so a new toggle replaces the running
        // one; it runs about 230 ms at 16 ms per frame.
        animation.Commit(collection, "NavLabelButtonSlide", 16, 230, null, null);
    }

    private static Color? NormalizeNavListBackgroundColor(Color? color)
    {
        // A null color stays null rather than being mapped to a color.
        if (color is null)
        {
            return null;
        }

        return ColorsMatch(color, Color.FromArgb("#81C592D6")) ? Colors.Transparent : color;
    }

    private static bool ColorsMatch(Color? left, Color? right)
    {
        if (left is null || right is null)
        {
            return false;
        }

        // Compares the red, green and blue channels only, so colors that differ only in alpha
        // still match; a null on either side never matches.
        return left.Red == right.Red && left.Green == right.Green && left.Blue == right.Blue;
    }
}
