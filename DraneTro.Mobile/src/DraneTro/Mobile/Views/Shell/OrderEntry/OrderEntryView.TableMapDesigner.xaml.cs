/*
 * Builds the order-entry shell view and wires its view-model graph, navigation callbacks,
 * table-map setup and code-built check-line template. The constructor creates the section host,
 * check panel and host view model by hand, then loads XAML, binds and initializes in a fixed
 * order. Two PropertyChanged subscriptions keep the table-map designer in line with the app theme:
 * one watches the five map background colours on the app theme, the other watches the selected
 * table-map theme. Later handlers toggle the single reorder target among check lines, give audio
 * and spoken feedback on blocked actions, and reload font and KDS colour settings from the config
 * service.
 */
namespace DraneTro.Mobile.Views.Shell.OrderEntry;

using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using DraneTro.Core.ViewModels;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Mobile.Extensions;
using DraneTro.Mobile.Services.Navigation;
using DraneTro.Mobile.Services.Session;
using DraneTro.Mobile.ViewModels.Shared;
using DraneTro.Mobile.Views.Base;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry.Sections;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry.Tabs;
using DraneTro.Mobile.Views.Shell.OrderEntry.Sections;
using DraneTro.Mobile.Views.Shell.OrderEntry.Tabs;

/// <summary>Shell view for OrderEntry (Zobrazení objednávek, F4).</summary>
public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    /// <summary>
    /// Colour entries as key, display name, hex value and a reorder flag; only the lightgreen entry
    /// has the flag set to true.
    /// </summary>
    private static readonly (string Key, string Name, string Color, bool IsReorderTarget)[] _reorderColorNames =
    [
        ("grey", "Šedá", "#E0E0E0", false),
        ("white", "Bílá", "#FFFFFF", false),
        ("red", "Červená", "#F44336", false),
        ("pink", "Růžová", "#E91E63", false),
        ("purple", "Fialová", "#9C27B0", false),
        ("blue", "Modrá", "#2196F3", false),
        ("teal", "Tyrkysová", "#009688", false),
        ("green", "Zelená", "#4CAF50", false),
        ("lightgreen", "SvětleZelenáró", "#8BC34A", true), // Keeps reorder color
        ("yellow", "Žlutá", "#FFC107", false),
        ("orange", "Oranžová", "#FF9800", false),
        ("brown", "Hnědá", "#795548", false),
        ("blackgray", "ČernoŠedá", "#212121", false),
    ];

    /// <summary>
    /// Created once in the constructor; settingsChanged reads the settings through it again on
    /// every call rather than caching them.
    /// </summary>
    private readonly ConfigService _configService;

    /// <summary>
    /// The order of steps matters: ViewModel must exist before navigation callbacks are attached to
    /// it and before it becomes the BindingContext, and Initialize runs only after the XAML is
    /// loaded and bound.
    /// </summary>
    public OrderEntryView()
    {
        _configService = new ConfigService();

        // One section host instance is passed to both the check panel and the host view model, so
        // the panel's six sections are the same objects the host exposes through SectionHost.
        var sectionHost = new OrderEntrySectionHostViewModel();
        var checkPanelVm = new OrderCheckPanelViewModel(
            sectionHost.Count, sectionHost.Actions, sectionHost.Turnover,
            sectionHost.Settle, sectionHost.Kitchen, sectionHost.Remarks);

        ViewModel = new OrderEntryHostViewModel(
            checkPanelVm, sectionHost,
            new TabMenuViewModel(),
            new TabOrderViewModel(),
            new TabTableViewModel());

        // Assigns callbacks onto ViewModel, so it has to run after ViewModel is set and before
        // anything can raise those requests.
        wireNavigation();

        InitializeComponent();

        BindingContext = ViewModel;

        // Runs after BindingContext is set, so changes made during initialization reach bindings
        // that are already attached.
        ViewModel.Initialize();

        // Runs after Initialize; if initialization already filled the areas, loadTableMapDesigner
        // returns early and leaves them unchanged.
        loadTableMapDesigner();
        ApplyDesignerBackgrounds();

        // Subscribe to color changes to refresh table map cards
        var appTheme = ((App)Microsoft.Maui.Controls.Application.Current!).AppTheme;
        // Handled by a named method, because the handler must filter by property name and repaint
        // cached cards, not only the designer backgrounds.
        appTheme.PropertyChanged += onThemePropertyChanged;

        // Subscribe to theme change to refresh designer background
        ViewModel.Theme.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(TableMapThemeViewModel.SelectedTheme))
                ApplyDesignerBackgrounds();
        };
    }

    /// <summary>
    /// Repaints nothing for other property names. For a map background change it copies all five
    /// backgrounds again, then reapplies each cached card's last recorded status, state and colour,
    /// so cards pick up the new palette without waiting for fresh data.
    /// </summary>
    private void onThemePropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Only refresh when map background colors change
        // Other colors (like Primary) are already handled by dynamic colors
        if (e.PropertyName == nameof(AppTheme.MapBackgroundDefault) ||
            e.PropertyName == nameof(AppTheme.MapBackgroundActive) ||
            e.PropertyName == nameof(AppTheme.MapBackgroundPayment) ||
            e.PropertyName == nameof(AppTheme.MapBackgroundTrans) ||
            e.PropertyName == nameof(AppTheme.MapBackgroundDelivery))
        {
            ApplyDesignerBackgrounds();

            // Force recalculate colors for all visible cards
            foreach (var card in _cachedCards.Values)
            {
                var key = getTableKey(card.ViewModel.TableRef);
                // Cards with no recorded previous state are skipped, because ApplyVisual needs all
                // three values.
                if (!_previousStates.TryGetValue(key, out var prev)) continue;

                card.ApplyVisual(prev.Status, prev.State, prev.Color);
            }
        }
    }

    protected override string ViewName => "OrderEntryView";

    /// <summary>
    /// Stops the snapshot timer before handing the exit to the view model; the null-conditional
    /// covers a timer that was never created.
    /// </summary>
    public override object? OnRequestExit()
    {
        // Stop periodic snapshot polling so the view cannot
        // resurrect TableVm on a truly torn-down ViewModel.
        _snapshotTimer?.Stop();

        return ViewModel.OnRequestExit();
    }

    #region Navigation wiring

    /// <summary>
    /// Each request callback builds a fresh overlay view model, so no overlay state carries over
    /// between openings.
    /// </summary>
    private void wireNavigation()
    {
        // Global PLU search → PluEntry overlay
        ViewModel.RequestPluEntrySearch = () =>
        {
            var pluEntryVm = new ViewModels.Overlays.PluEntry.PluEntryViewModel();
            ViewModel.OpenPluEntrySearch(pluEntryVm);
        };

        // Global barcode lookup → BarcodeLookup overlay
        ViewModel.RequestBarcodeLookup = () =>
        {
            var lookupVm = new ViewModels.Overlays.BarcodeLookup.BarcodeLookupViewModel();
            ViewModel.OpenBarcodeLookup(lookupVm);
        };

        // Global quick stats → QuickStats page
        ViewModel.RequestQuickStats = () =>
            Page?.ShellNavigation?.GoTo<QuickStatsShellPage>();

        // Cross-host navigation: restart table selection in OrderCheck
        Services.Orchestrator.Domain.Information.Operations.PrepareNewOrderMessage.RestartTableSelection =
            () => { /* cross-host: TableMap not available in current order flow */ };
    }

    #endregion

    #region Table map initialization

    /// <summary>
    /// Forwards the PLU items to the menu tab, which derives its categories from them.
    /// </summary>
    public void SetPluCatalog(IReadOnlyList<PluItemViewModel> items)
    {
        ViewModel.MenuTab.SetCategories(items);
    }

    /// <summary>
    /// Does nothing once any area exists. Otherwise it adds three fixed areas and selects the
    /// first; when the session service cannot be resolved from the handler's services, a
    /// SessionService is constructed instead, and if anything throws, the catch adds the same areas
    /// and selects the first.
    /// </summary>
    private void loadTableMapDesigner()
    {
        if (ViewModel.TableTab.TableMap.Areas.Count > 0) return;

        try
        {
            // With no handler or MauiContext attached yet, the null-conditionals yield null and
            // the fallback instance is used.
            var session = Handler?.MauiContext?.Services.GetRequiredService<ISessionService>()
                          ?? new SessionService();
            foreach (var area in new[] { "Hala", "Terasa", "Zahrada" })
                ViewModel.TableTab.TableMap.Areas.Add(area);
            if (ViewModel.TableTab.TableMap.Areas.Count > 0)
                ViewModel.TableTab.TableMap.SelectedArea = ViewModel.TableTab.TableMap.Areas[0];
        }
        catch
        {
            foreach (var area in new[] { "Hala", "Terasa", "Zahrada" })
                ViewModel.TableTab.TableMap.Areas.Add(area);
            ViewModel.TableTab.TableMap.SelectedArea = ViewModel.TableTab.TableMap.Areas[0];
        }

        // Initialize theme selector with current theme from ViewModel
        ViewModel.Theme.SelectedTheme = ViewModel.TableTab.TableMap.SelectedTheme;
    }

    /// <summary>
    /// Applies background colors to table map designer surfaces.
    /// This ensures correct colors whenever the SettingsView toggles theme,
    /// since the Shell may not be visible during SettingsView theme toggle.
    /// </summary>
    private void ApplyDesignerBackgrounds()
    {
        // Copies the five theme values one to one; MapBackgroundDefault goes into the plain
        // MapBackground property.
        var appTheme = ((App)Microsoft.Maui.Controls.Application.Current!).AppTheme;

        // Set the designer background of each of the 5 themes
        ViewModel.TableTab.TableMap.MapBackground         = appTheme.MapBackgroundDefault;
        ViewModel.TableTab.TableMap.MapBackgroundActive   = appTheme.MapBackgroundActive;
        ViewModel.TableTab.TableMap.MapBackgroundPayment  = appTheme.MapBackgroundPayment;
        ViewModel.TableTab.TableMap.MapBackgroundTrans    = appTheme.MapBackgroundTrans;
        ViewModel.TableTab.TableMap.MapBackgroundDelivery = appTheme.MapBackgroundDelivery;
    }

    #endregion

    #region Check line template

    /// <summary>
    /// The factory runs once per realized item, so each check line gets its own controls. All
    /// bindings use static lambdas typed on OrderCheckLine and resolve against the item's
    /// BindingContext. Top to bottom it stacks a course separator above, the main row, the modifier
    /// summary, the actions row and a course separator below.
    /// </summary>
    private static DataTemplate createCheckLineTemplate(IValueConverter lineTotalConverter) =>
        new(() =>
        {
            var beforeCourse = new BoxView { HeightRequest = 2 };
            // The separators are two units tall and only visible when the line marks a course
            // boundary before or after it.
            beforeCourse.SetBinding(VisualElement.IsVisibleProperty, static (OrderCheckLine line) => line.IsBeforeCourse);

            var afterCourse = new BoxView { HeightRequest = 2 };
            afterCourse.SetBinding(VisualElement.IsVisibleProperty, static (OrderCheckLine line) => line.IsAfterCourse);

            var name = new Label { VerticalOptions = LayoutOptions.Center };
            name.SetBinding(Label.TextProperty, static (OrderCheckLine line) => line.Name);

            var postponed = new Label { Text = "⏸", VerticalOptions = LayoutOptions.Center };
            postponed.SetBinding(VisualElement.IsVisibleProperty, static (OrderCheckLine line) => line.IsPostponed);

            var reorderTarget = new Label { Text = "⇅", VerticalOptions = LayoutOptions.Center };
            reorderTarget.SetBinding(VisualElement.IsVisibleProperty, static (OrderCheckLine line) => line.IsReorderTarget);

            var decrement = new Button { Text = "−" };
            decrement.SetBinding(Button.CommandProperty, static (OrderCheckLine line) => line.DecrementCommand);

            var quantity = new Label { VerticalOptions = LayoutOptions.Center };
            quantity.SetBinding(Label.TextProperty, static (OrderCheckLine line) => line.Quantity);

            var increment = new Button { Text = "+" };
            increment.SetBinding(Button.CommandProperty, static (OrderCheckLine line) => line.IncrementCommand);

            var stepper = new HorizontalStackLayout { Spacing = 4, Children = { decrement, quantity, increment } };
            stepper.SetBinding(VisualElement.IsVisibleProperty, static (OrderCheckLine line) => line.ShowStepper);

            var total = new Label { VerticalOptions = LayoutOptions.Center };
            // lineTotalConverter is applied only to the line total; no other binding in the
            // template uses a converter.
            total.SetBinding(Label.TextProperty, static (OrderCheckLine line) => line.LineTotal, converter: lineTotalConverter);

            var openActions = new Button { Text = "⋯" };
            openActions.SetBinding(Button.CommandProperty, static (OrderCheckLine line) => line.OpenActionsCommand);

            // The name column takes the remaining width with one star, and the five auto columns
            // size to their content, so long names shrink before any indicator or button does.
            var mainRow = new Grid
            {
                ColumnSpacing = 6,
                ColumnDefinitions = new ColumnDefinitionCollection(
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto)),
            };
            mainRow.Add(name, 0, 0);
            mainRow.Add(postponed, 1, 0);
            mainRow.Add(reorderTarget, 2, 0);
            mainRow.Add(stepper, 3, 0);
            mainRow.Add(total, 4, 0);
            mainRow.Add(openActions, 5, 0);

            var modifiers = new Label { FontSize = 12 };
            modifiers.SetBinding(Label.TextProperty, static (OrderCheckLine line) => line.ModifierSummary);
            modifiers.SetBinding(VisualElement.IsVisibleProperty, static (OrderCheckLine line) => line.HasModifiers);

            var moveUp = new Button { Text = "▲" };
            moveUp.SetBinding(Button.CommandProperty, static (OrderCheckLine line) => line.MoveUpCommand);

            var moveDown = new Button { Text = "▼" };
            moveDown.SetBinding(Button.CommandProperty, static (OrderCheckLine line) => line.MoveDownCommand);

            var remove = new Button { Text = "✕" };
            remove.SetBinding(Button.CommandProperty, static (OrderCheckLine line) => line.RemoveCommand);

            // Move and remove buttons only show while the line's ActionsOpen is true, which the ⋯
            // button's OpenActionsCommand is bound to drive.
            var actionsRow = new HorizontalStackLayout { Spacing = 6, Children = { moveUp, moveDown, remove } };
            actionsRow.SetBinding(VisualElement.IsVisibleProperty, static (OrderCheckLine line) => line.ActionsOpen);

            var root = new VerticalStackLayout
            {
                Children = { beforeCourse, mainRow, modifiers, actionsRow, afterCourse },
            };

            // Tap and long press are attached to the whole stacked layout, so they fire on any
            // part of the line except where a button takes the touch.
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, static (OrderCheckLine line) => line.TapCommand);
            root.GestureRecognizers.Add(tap);

            // TouchBehavior from CommunityToolkit.Maui supplies the long press, which a plain
            // TapGestureRecognizer does not offer.
            var touch = new TouchBehavior();
            touch.SetBinding(TouchBehavior.LongPressCommandProperty, static (OrderCheckLine line) => line.LongPressCommand);
            root.Behaviors.Add(touch);

            return root;
        });

    #endregion

    #region Selection mode badge

    private void updateUnderlineBadge()
    {
    }

    #endregion

    #region C2 — Projection badge with tap action

    private void updateProjectionBadge()
    {
    }

    #endregion

    #region C3 — Cross-section highlight (modifier count badges)

    private void onRemarksChanged()
    {
    }

    private void updateModifierBadges()
    {
    }

    #endregion

    #region C4 — List focus animation

    private void onListFocusChanged()
    {
    }

    private void onBackgroundPassthroughChanged()
    {
    }

    #endregion

    #region C5 — Barcode overlay

    private void onBarcodeStateChanged()
    {
    }

    #endregion

    #region C6 — QR overlay

    private void onQrStateChanged()
    {
    }

    #endregion

    #region C7 — Confirm prep actions (Send to kitchen / Recall last)

    private void onSendToKitchenRequested()
    {
    }

    private void onRecallLastOrderRequested()
    {
    }

    #endregion

    #region C8 — Orientation change

    private void onOrientationChanged()
    {
    }

    #endregion

    #region C9 — Fullscreen toggle

    private void onFullscreenChanged()
    {
        // Changing only Opacity keeps FadingBlock in the layout, so entering or leaving fullscreen
        // does not move the surrounding controls.
        if (ViewModel.IsFullscreen)
            MainContent.FadingBlock.Opacity = 0;
        else
            MainContent.FadingBlock.Opacity = 1;
    }

    #endregion

    #region C10 — Currency alternation

    /// <summary>
    /// Refreshes header and buttons first, then each check line's pricing, then every card's
    /// indicators, so all visible amounts follow the new currency mode.
    /// </summary>
    private void onCurrencyModeChanged()
    {
        updateCheckHeaderAndButtons();
        updateAllCheckLinesPricing();
        updateAllCardsForIndicatorChange();
    }

    #endregion

    #region C11 — Keyboard scroll

    private void onScrollRequested(object? sender, object? e)
    {
    }

    #endregion

    #region Tab management (TraderTab integration)

    /// <summary>
    /// Delegates to the tab strip, which decides whether the trader's tab already exists.
    /// </summary>
    public void EnsureTabExists(TraderTabViewModel trader)
    {
        ViewModel.TabStrip.EnsureTabExists(trader);
    }

    #endregion

    #region Event handlers — Reorder color picker

    /// <summary>
    /// Does nothing without a selected line. Choosing the selected line again clears the target;
    /// choosing another line moves the target to it. For example, with line A as target, selecting
    /// B sets A to false, B to true and stores B's UniqueId; selecting B a second time clears B,
    /// sets ReorderTarget to null and stores 0.
    /// </summary>
    private void onReorderTargetChanged(string target)
    {
        var selectedLine = ViewModel.SectionHost.Count.OrderCheck.SelectedLine;
        if (selectedLine is null) return;

        // ⚠️ CRITICAL GUARD: Source can NEVER become a reorder target
        if (target == "source")
        {
            // The bubble is closed but no target, flag or stored id changes, and no sound plays on
            // this path.
            ViewModel.SectionHost.Count.OrderCheck.HideColorReplaceBubble(true);
            return;
        }

        // Check if this line is currently the target
        var wasTarget = selectedLine.IsReorderTarget;

        // Clear all existing targets
        foreach (var line in ViewModel.SectionHost.Count.OrderCheck.Lines)
        {
            // Clearing every line before setting one keeps at most a single line flagged as
            // reorder target.
            line.IsReorderTarget = false;
        }

        // Toggle: if it was target, set null; otherwise set to this line
        ViewModel.SectionHost.Count.ReorderTarget = wasTarget ? null : selectedLine;
        // wasTarget was read before the clearing loop; reading it afterwards would always give
        // false, so the toggle could never clear a target.
        selectedLine.IsReorderTarget = !wasTarget;

        // ── C.5: Save reorder target line — mirroring RebuildTaskList.java reorderTarget ──
        if (!wasTarget)
        {
            // Only the id is stored here; the line object itself stays null until it is resolved
            // elsewhere.
            _reorderTargetGuid = selectedLine.UniqueId;
            _reorderTargetLine = null; // Will be resolved later from ViewModel
        }
        else
        {
            // Zero is stored as the id whenever no target is set.
            _reorderTargetGuid = 0;
            _reorderTargetLine = null;
        }

        // ALWAYS close bubble after any target change
        ViewModel.SectionHost.Count.OrderCheck.HideColorReplaceBubble(true);

        // Play "swap" voice command to announce what changed — matching Java playVoiceCommand("swap")
        ViewModel.Audio.TryPlaySound("swap_targets");
    }

    #endregion

    #region Event handlers — Item reorder

    private void onReorderTargetBlocked(string message)
    {
        // Error sound first, then the caller's message spoken at warning level.
        ViewModel.Audio.PlayError();
        ViewModel.Speech.TellWhat(message, "warning");
    }

    #endregion

    #region Event handlers — Color marking

    /// <summary>
    /// Same feedback as a blocked reorder, but with a fixed Czech warning instead of a message
    /// passed in by the caller.
    /// </summary>
    private void onColorTargetBlocked()
    {
        // ─── RESTORED: Java playVoiceCommand("not_allowed") → playError() + speech ─────────────────────
        ViewModel.Audio.PlayError();
        // The second argument gives the warning level, the same value onReorderTargetBlocked
        // passes.
        ViewModel.Speech.TellWhat("Nemůžete kolorovat aktivní nápoje. Vyberte hotový nápoj pro změnu barvy.", "warning");
    }

    #endregion

    #region Event handlers — Settings changes

    /// <summary>
    /// Serif maps to the serif family, MusticMono to monospace, and every other value, including
    /// future enum members, falls back to sans-serif. The KDS active colour is copied as loaded,
    /// and the pricing refresh that follows makes existing lines pick up both settings.
    /// </summary>
    private void settingsChanged()
    {
        // ─── RESTORED: fontTypeface + kdsActiveBackColor from saved settings ─────────────────────
        var settings = _configService.LoadSettings();

        // Font typeface
        ViewModel.SectionHost.Count.OrderCheck.FontTypeface = settings.FontTypeface switch
        {
            Core.Models.Menu.FontType.Serif => FontFamily.Serif,
            Core.Models.Menu.FontType.MusticMono => FontFamily.Monospace,
            _ => FontFamily.SansSerif,
        };

        // KDS Active Back Color (used by SetBackgroundsForTaskLine)
        ViewModel.SectionHost.Count.OrderCheck.KdsActiveBackColor = settings.KdsActiveBackColor;

        // Refresh visual backgrounds with new settings
        updateAllCheckLinesPricing();
    }

    #endregion
}
