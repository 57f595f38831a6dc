/*
 * Builds the manage-modifiers dialog in code as DataTemplates rather than XAML, with every view
 * binding by property name to whatever BindingContext the template's root receives. The dialog
 * template stacks a header with a close button, a scrolling body and a footer with a Done button.
 * The body holds the applied chips, the groups, the item modifiers, a search box and the full
 * modifier list. Each list is a BindableLayout whose per-item template comes from the other Create
 * methods, so item views bind to the item's own properties (Name, Price, ToggleCommand and so on).
 * The helpers at the end resolve styles, light/dark theme resources and localized text bindings
 * that every template shares.
 */
#pragma warning disable
using System.Collections.Generic;
using global::Microsoft.Maui;
using global::Microsoft.Maui.Controls;
using global::Microsoft.Maui.Controls.Shapes;
using global::Microsoft.Maui.Controls.Xaml;
using global::Microsoft.Maui.Graphics;
using global::Microsoft.Maui.Layouts;
using global::DraneTro.Mobile.Controls;
using global::DraneTro.Mobile.Controls.TintedImage;
using global::DraneTro.Mobile.Localization;
namespace DraneTro.Mobile.Views.Shell.OrderEntry;
public partial class OrderEntryView: global::DraneTro.Mobile.Views.Base.BaseShellView<global::DraneTro.Mobile.ViewModels.Shell.OrderEntry.OrderEntryHostViewModel>, global::DraneTro.Mobile.Views.Shell.OrderEntry.IOrderEntryView, global::DraneTro.Mobile.Views.Base.IBaseShellView, global::System.IDisposable {

    /// <summary>
    /// The lambda runs each time the template creates content, so styles, resources and the nested
    /// item templates are resolved and built fresh for every dialog instance, not when this method
    /// is called.
    /// </summary>
    private DataTemplate CreateManageModifiersDialogTemplate()
    {
        return new DataTemplate(() =>
        {
            var title = new Label
            {
                Style = ResourceStyle("ConfirmDialogTitle"),
                VerticalOptions = LayoutOptions.Center,
                MaxLines = 1,
                LineBreakMode = LineBreakMode.TailTruncation,
            };
            // Localized returns a new binding on each call, so each label gets its own binding,
            // built by TrExtension from the key.
            title.SetBinding(Label.TextProperty, Localized("orders.manageMods.title"));

            // The icon and the close button both go in column 1; the button is added after the
            // icon, so it is drawn above it and receives the tap.
            var closeIcon = new TintedImage { Style = ResourceStyle("ModalCloseIcon") };
            Grid.SetColumn(closeIcon, 1);

            var closeButton = new Button { Style = ResourceStyle("ModalCloseHit") };
            // The path is resolved against the dialog's BindingContext; if no such property exists
            // there, the button has no command to run.
            closeButton.SetBinding(Button.CommandProperty, "DismissManageModifiersCommand");
            Grid.SetColumn(closeButton, 1);

            // The star column takes all width left over after the auto column, so a long title is
            // tail-truncated rather than pushing the close button off the header.
            var header = new Grid
            {
                Style = ResourceStyle("ModalHeader"),
                Padding = new Thickness(24, 14, 14, 12),
                ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) },
                ColumnSpacing = 8,
                Children = { title, closeIcon, closeButton },
            };

            var top = new VerticalStackLayout
            {
                Spacing = 0,
                Children = { header, CreateDivider() },
            };
            // Row 0 of the body grid is Auto, so the header keeps its natural height.
            Grid.SetRow(top, 0);

            var appliedLabel = new Label { Style = ResourceStyle("MmSectionLabel") };
            appliedLabel.SetBinding(Label.TextProperty, Localized("orders.manageMods.applied"));

            var noneLabel = new Label { Style = ResourceStyle("MmEmpty") };
            noneLabel.SetBinding(Label.TextProperty, Localized("orders.manageMods.none"));
            // This label and the chip layout below bind to two separate flags, NoManageApplied and
            // HasManageApplied, so which one shows depends entirely on how the view model sets
            // both.
            noneLabel.SetBinding(VisualElement.IsVisibleProperty, "NoManageApplied");

            // FlexLayout has no spacing property, so the gap between wrapped chips comes from each
            // chip's own right and bottom margin of 6.
            var appliedChips = new FlexLayout { Wrap = FlexWrap.Wrap };
            appliedChips.SetBinding(VisualElement.IsVisibleProperty, "HasManageApplied");
            appliedChips.SetBinding(BindableLayout.ItemsSourceProperty, "ManageApplied");
            BindableLayout.SetItemTemplate(appliedChips, CreateAppliedModifierChipTemplate());

            var groupList = new VerticalStackLayout { Spacing = 8 };
            groupList.SetBinding(BindableLayout.ItemsSourceProperty, "ManageGroups");
            BindableLayout.SetItemTemplate(groupList, CreateModifierGroupTemplate());

            var groupSection = new VerticalStackLayout
            {
                Spacing = 0,
                Children = { CreateSectionLabel("orders.manageMods.add"), groupList },
            };
            // The visibility binding sits on the section rather than on the list, so the "add"
            // heading hides together with the groups.
            groupSection.SetBinding(VisualElement.IsVisibleProperty, "HasManageGroups");

            var itemModList = new VerticalStackLayout { Spacing = 8 };
            itemModList.SetBinding(BindableLayout.ItemsSourceProperty, "ManageItemMods");
            BindableLayout.SetItemTemplate(itemModList, CreateItemModifierTemplate());

            var itemModSection = new VerticalStackLayout
            {
                Spacing = 0,
                Children = { CreateSectionLabel("orders.manageMods.itemMods"), itemModList },
            };
            // Same arrangement as the group section: HasManageItemMods hides the heading and the
            // list together.
            itemModSection.SetBinding(VisualElement.IsVisibleProperty, "HasManageItemMods");

            var search = new Entry
            {
                FontSize = 14,
                BackgroundColor = Colors.Transparent,
                VerticalOptions = LayoutOptions.Center,
                IsSpellCheckEnabled = false,
                IsTextPredictionEnabled = false,
            };
            // TwoWay lets the user's typing write back into ManageSearch, while changes made by
            // the view model also show in the box.
            search.SetBinding(Entry.TextProperty, "ManageSearch", BindingMode.TwoWay);
            search.SetBinding(Entry.PlaceholderProperty, Localized("orders.manageMods.search"));
            // Text and placeholder colours are set per theme, so they switch between the light and
            // dark resources when the app theme changes.
            SetThemeResource(search, Entry.TextColorProperty, "LpTextLight", "LpTextDark");
            SetThemeResource(search, Entry.PlaceholderColorProperty, "LpMutedLight", "LpMutedDark");

            var searchFrame = new Border
            {
                Style = ResourceStyle("PayInputFrame"),
                Margin = new Thickness(0, 0, 0, 8),
                Content = search,
            };

            var loading = new ActivityIndicator
            {
                WidthRequest = 28,
                HeightRequest = 28,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 8),
            };
            loading.SetBinding(ActivityIndicator.IsRunningProperty, "ManageModsLoading");
            // Visibility is bound as well as IsRunning, so the indicator and its 8-unit vertical
            // margins drop out of the layout while nothing is loading.
            loading.SetBinding(VisualElement.IsVisibleProperty, "ManageModsLoading");
            SetThemeResource(loading, ActivityIndicator.ColorProperty, "LpAccentLight", "LpAccentDark");

            var error = new Label
            {
                Style = ResourceStyle("MutedText"),
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 8),
            };
            error.SetBinding(Label.TextProperty, "ManageModsError");
            SetThemeResource(error, Label.TextColorProperty, "LpDangerLight", "LpDangerDark");
            // Visibility runs ManageModsError through the resource registered as
            // IsNotNullOrEmptyConverter; the cast throws if that resource is not an
            // IValueConverter.
            error.SetBinding(VisualElement.IsVisibleProperty, new Binding("ManageModsError", converter: (IValueConverter)LookupResource("IsNotNullOrEmptyConverter")));

            var allModList = new VerticalStackLayout { Spacing = 2 };
            allModList.SetBinding(BindableLayout.ItemsSourceProperty, "ManageAllMods");
            BindableLayout.SetItemTemplate(allModList, CreateAllModifierTemplate());

            // The order of these children is the order the sections appear on screen, top to
            // bottom; Spacing is 0, so the gaps come from each child's style and margin.
            var scroll = new ScrollView
            {
                Content = new VerticalStackLayout
                {
                    Padding = new Thickness(20, 16),
                    Spacing = 0,
                    Children =
                    {
                        appliedLabel,
                        noneLabel,
                        appliedChips,
                        groupSection,
                        itemModSection,
                        CreateSectionLabel("orders.manageMods.allMods"),
                        searchFrame,
                        loading,
                        error,
                        allModList,
                    },
                },
            };
            // Row 1 is the star row, so the scroll view gets whatever height the header and footer
            // leave and scrolls any content that does not fit.
            Grid.SetRow(scroll, 1);

            var doneButton = new Button { Style = ResourceStyle("UiBtnAction") };
            doneButton.SetBinding(Button.TextProperty, Localized("orders.manageMods.done"));
            doneButton.SetBinding(Button.CommandProperty, "DoneManageModifiersCommand");
            // The empty star column 0 takes the free width, which pushes the Done button against
            // the right edge in the auto column.
            Grid.SetColumn(doneButton, 1);

            var footer = new VerticalStackLayout
            {
                Spacing = 0,
                Children =
                {
                    CreateDivider(),
                    new Grid
                    {
                        Padding = new Thickness(24, 16, 24, 20),
                        ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) },
                        Children = { doneButton },
                    },
                },
            };
            Grid.SetRow(footer, 2);

            // The row order matches the children: top in row 0, scroll in row 1 and footer in row
            // 2, each set through Grid.SetRow above.
            var body = new FitContentGrid
            {
                RowDefinitions = { new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Star), new RowDefinition(GridLength.Auto) },
                RowSpacing = 0,
                Children = { top, scroll, footer },
            };

            // These caps limit the dialog surface to at most 520 wide and 640 high, whatever the
            // screen size.
            var surface = new Border
            {
                Style = ResourceStyle("OfferDialogSurface"),
                MaximumWidthRequest = 520,
                MaximumHeightRequest = 640,
                Content = body,
            };

            // The dismiss button is the first child, so it sits beneath the surface in z-order and
            // fills the scrim area around it.
            return new Grid
            {
                Style = ResourceStyle("DialogScrim"),
                Children =
                {
                    new Button { Style = ResourceStyle("DialogDismiss") },
                    surface,
                },
            };
        });
    }

    /// <summary>
    /// Builds one chip per applied modifier, binding Name, HasPrice, Price, IsPercent,
    /// RemoveCommand, CanRemove and IsLocked on the item.
    /// </summary>
    private DataTemplate CreateAppliedModifierChipTemplate()
    {
        return new DataTemplate(() =>
        {
            var name = new Label { Style = ResourceStyle("MmChipName") };
            name.SetBinding(Label.TextProperty, "Name");

            // The margin of -8 lets the button spill out of its 22x22 cell by 8 on every side, so
            // the touch area is about 38x38 while the icon stays 22 wide.
            var removeButton = new Button
            {
                BackgroundColor = Colors.Transparent,
                Padding = new Thickness(0),
                Margin = new Thickness(-8),
            };
            removeButton.SetBinding(Button.CommandProperty, "RemoveCommand");

            var remove = new Grid
            {
                WidthRequest = 22,
                HeightRequest = 22,
                VerticalOptions = LayoutOptions.Center,
                Children = { new TintedImage { Style = ResourceStyle("MmChipDelIcon") }, removeButton },
            };
            // CanRemove hides the whole remove cell, icon and button together, so a chip that
            // can't be removed has nothing to tap.
            remove.SetBinding(VisualElement.IsVisibleProperty, "CanRemove");

            // The locked badge reuses the "required" text and danger colours, but it is shown by
            // the item's IsLocked flag.
            var locked = CreateBadge("IsLocked", 0.15, "LpDangerLight", "LpDangerDark", "orders.modifier.required", "LpDangerTextLight", "LpDangerTextDark");

            // The 6-unit right and bottom margins supply the spacing between chips inside the
            // wrapping FlexLayout.
            return new Border
            {
                Style = ResourceStyle("MmChip"),
                Margin = new Thickness(0, 0, 6, 6),
                Content = new HorizontalStackLayout
                {
                    Spacing = 6,
                    Children = { name, CreatePriceLabel("MmChipPrice"), remove, locked },
                },
            };
        });
    }

    /// <summary>
    /// Builds one tappable row per modifier group: the name in the star column, then up to three
    /// flag badges and an arrow in auto columns.
    /// </summary>
    private DataTemplate CreateModifierGroupTemplate()
    {
        return new DataTemplate(() =>
        {
            var name = new Label { Style = ResourceStyle("OrderPickName") };
            name.SetBinding(Label.TextProperty, "Name");

            // Each badge is switched by its own item flag and uses a different fill opacity: 0.15
            // for required, 0.12 for multi-select and 0.08 for internal.
            var required = CreateBadge("IsRequired", 0.15, "LpDangerLight", "LpDangerDark", "orders.modifier.required", "LpDangerTextLight", "LpDangerTextDark");
            Grid.SetColumn(required, 1);

            var multiSelect = CreateBadge("IsMultiSelect", 0.12, "LpIndigoLight", "LpIndigoDark", "orders.modifier.multiselect", "LpIndigoLight", "LpIndigoDark");
            Grid.SetColumn(multiSelect, 2);

            var internalUsage = CreateBadge("IsInternalUsage", 0.08, "LpInternalLight", "LpInternalDark", "orders.modifier.internal", "LpInternalLight", "LpInternalDark");
            Grid.SetColumn(internalUsage, 3);

            var arrow = new TintedImage { Style = ResourceStyle("MmGroupArrow") };
            Grid.SetColumn(arrow, 4);

            // The open button is added after the bordered row in the outer grid, so it overlays
            // the whole row and any tap on it runs OpenCommand.
            var openButton = new Button { BackgroundColor = Colors.Transparent };
            openButton.SetBinding(Button.CommandProperty, "OpenCommand");

            return new Grid
            {
                Children =
                {
                    new Border
                    {
                        Style = ResourceStyle("MmGroupBtn"),
                        Content = new Grid
                        {
                            ColumnDefinitions =
                            {
                                new ColumnDefinition(GridLength.Star),
                                new ColumnDefinition(GridLength.Auto),
                                new ColumnDefinition(GridLength.Auto),
                                new ColumnDefinition(GridLength.Auto),
                                new ColumnDefinition(GridLength.Auto),
                            },
                            ColumnSpacing = 8,
                            Children = { name, required, multiSelect, internalUsage, arrow },
                        },
                    },
                    openButton,
                },
            };
        });
    }

    /// <summary>
    /// Builds one card per item modifier whose look follows IsApplied and whose whole surface runs
    /// ToggleCommand.
    /// </summary>
    private DataTemplate CreateItemModifierTemplate()
    {
        return new DataTemplate(() =>
        {
            var card = new Border
            {
                Style = ResourceStyle("OrderPickCard"),
                Padding = new Thickness(0),
            };
            // While IsApplied matches the trigger value, the setter swaps the card's stroke to the
            // accent brush; when it stops matching, the style's stroke comes back.
            var appliedTrigger = new DataTrigger(typeof(Border))
            {
                Binding = new Binding("IsApplied"),
                Value = "True",
            };
            appliedTrigger.Setters.Add(new Setter { Property = Border.StrokeProperty, Value = LookupResource("LpAccentBrush") });
            card.Triggers.Add(appliedTrigger);

            // The fill is added before the content row in the card's grid, so it is drawn behind
            // the name and price and shows only while IsApplied is true.
            var selectedFill = new Border { Style = ResourceStyle("OrderPickCardSelectedFill") };
            selectedFill.SetBinding(VisualElement.IsVisibleProperty, "IsApplied");

            var name = new Label { Style = ResourceStyle("OrderPickName") };
            name.SetBinding(Label.TextProperty, "Name");

            var warning = new TintedImage { Style = ResourceStyle("ModWarnIcon") };
            warning.SetBinding(VisualElement.IsVisibleProperty, "ShowStockWarning");
            Grid.SetColumn(warning, 1);

            var price = CreatePriceLabel("OrderPickPrice");
            // Column 2 is an empty star column that takes the spare width, so the name and warning
            // stay left and the price sits at the right edge.
            Grid.SetColumn(price, 3);

            var row = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto),
                },
                ColumnSpacing = 8,
                Padding = new Thickness(16, 12),
                Children = { name, warning, price },
            };

            card.Content = new Grid { Children = { selectedFill, row } };

            // Added last to the outer grid, the transparent button lies over the card and takes
            // every tap on it.
            var toggleButton = new Button { BackgroundColor = Colors.Transparent };
            toggleButton.SetBinding(Button.CommandProperty, "ToggleCommand");

            return new Grid { Children = { card, toggleButton } };
        });
    }

    /// <summary>
    /// Builds one row of the full modifier list with an add or remove control chosen by the item's
    /// applied state.
    /// </summary>
    private DataTemplate CreateAllModifierTemplate()
    {
        return new DataTemplate(() =>
        {
            var name = new Label { Style = ResourceStyle("MmAllName") };
            name.SetBinding(Label.TextProperty, "Name");

            var warning = new TintedImage { Style = ResourceStyle("ModWarnIcon") };
            warning.SetBinding(VisualElement.IsVisibleProperty, "ShowStockWarning");
            Grid.SetColumn(warning, 1);

            var price = CreatePriceLabel("MmAllPrice");
            Grid.SetColumn(price, 2);

            var addIcon = new TintedImage
            {
                Source = ImageSource.FromFile("plus_icon.png"),
                Style = ResourceStyle("MmAllBtnIcon"),
            };
            SetThemeResource(addIcon, TintedImage.TintColorProperty, "LpTextLight", "LpTextDark");

            var add = new Border
            {
                Style = ResourceStyle("MmAllBtn"),
                Content = addIcon,
            };
            // The add control follows IsNotApplied and the remove group follows IsApplied; both
            // sit in the same cell, so what shows depends on the item keeping the two flags
            // opposite.
            add.SetBinding(VisualElement.IsVisibleProperty, "IsNotApplied");

            // Opacity 0.06 applies only to this fill layer, so the remove icon drawn above it in
            // the same cell stays fully opaque while the background is faintly tinted.
            var removeFill = new Border
            {
                Style = ResourceStyle("MmAllBtnRemove"),
                StrokeThickness = 0,
                Opacity = 0.06,
            };
            removeFill.SetValue(VisualElement.BackgroundProperty, LookupResource("LpDangerBrush"));

            var removeIcon = new TintedImage
            {
                Source = ImageSource.FromFile("minus_icon.png"),
                Style = ResourceStyle("MmAllBtnIcon"),
            };
            SetThemeResource(removeIcon, TintedImage.TintColorProperty, "LpDangerLight", "LpDangerDark");

            var remove = new Border
            {
                Style = ResourceStyle("MmAllBtnRemove"),
                Content = removeIcon,
            };

            var removeGroup = new Grid { Children = { removeFill, remove } };
            removeGroup.SetBinding(VisualElement.IsVisibleProperty, "IsApplied");

            // As in the chip template, the -8 margin makes the touch area larger than the icon;
            // being the last child, it lies above both the add and remove visuals.
            var toggleButton = new Button
            {
                BackgroundColor = Colors.Transparent,
                Padding = new Thickness(0),
                Margin = new Thickness(-8),
            };
            toggleButton.SetBinding(Button.CommandProperty, "ToggleCommand");

            var actions = new Grid
            {
                VerticalOptions = LayoutOptions.Center,
                Children = { add, removeGroup, toggleButton },
            };
            // The actions cell is the last auto column, after the star name column, the warning
            // and the price.
            Grid.SetColumn(actions, 3);

            return new Grid
            {
                Style = ResourceStyle("MmAllRow"),
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                },
                Children = { name, warning, price, actions },
            };
        });
    }

    /// <summary>
    /// The fill and the text share one grid cell, so the opacity applies only to the fill and the
    /// text keeps full strength. For example, CreateBadge("IsRequired", 0.15, ...) gives a
    /// 15%-opaque danger fill that is shown only while the item's IsRequired is true.
    /// </summary>
    private Grid CreateBadge(string visibilityPath, double fillOpacity, string fillLightKey, string fillDarkKey, string textKey, string textLightKey, string textDarkKey)
    {
        var fill = new Border
        {
            Style = ResourceStyle("ModBadgeFill"),
            Opacity = fillOpacity,
        };
        SetThemeResource(fill, VisualElement.BackgroundColorProperty, fillLightKey, fillDarkKey);

        var text = new Label { Style = ResourceStyle("ModBadgeText") };
        text.SetBinding(Label.TextProperty, Localized(textKey));
        SetThemeResource(text, Label.TextColorProperty, textLightKey, textDarkKey);

        var badge = new Grid
        {
            VerticalOptions = LayoutOptions.Center,
            Children = { fill, text },
        };
        // The visibility path is resolved against the badge's BindingContext, so it names a
        // property of the list item, not of the dialog.
        badge.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
        return badge;
    }

    /// <summary>
    /// Each caller gives its own style key; the visibility and text bindings are the same for every
    /// price label.
    /// </summary>
    private Label CreatePriceLabel(string styleKey)
    {
        var price = new Label { Style = ResourceStyle(styleKey) };
        price.SetBinding(VisualElement.IsVisibleProperty, "HasPrice");
        // The converter receives the values in binding order, Price then IsPercent, and turns that
        // pair into the displayed text.
        price.SetBinding(Label.TextProperty, new MultiBinding
        {
            Converter = (IMultiValueConverter)LookupResource("ModifierValueConverter"),
            Bindings = { new Binding("Price"), new Binding("IsPercent") },
        });
        return price;
    }

    /// <summary>
    /// Used for headings in the scrolling body; its text comes from a localized binding for the
    /// given key.
    /// </summary>
    private Label CreateSectionLabel(string textKey)
    {
        var label = new Label { Style = ResourceStyle("MmSectionLabelTop") };
        label.SetBinding(Label.TextProperty, Localized(textKey));
        return label;
    }

    private void SetThemeResource(BindableObject target, BindableProperty property, string lightKey, string darkKey)
    {
        // Both resources are looked up once, when this is called; SetAppTheme then picks one of
        // the two values from the current app theme and switches when the theme changes.
        target.SetAppTheme(property, LookupResource(lightKey), LookupResource(darkKey));
    }

    private static BindingBase Localized(string key)
    {
        // The cast calls TrExtension through its IMarkupExtension<BindingBase> interface, so the
        // result is a binding and not a plain string.
        return ((IMarkupExtension<BindingBase>)new TrExtension { Key = key }).ProvideValue(null);
    }

    private Style ResourceStyle(string key)
    {
        // The result is cast straight to Style, so a resource of any other type throws
        // InvalidCastException here.
        return (Style)LookupResource(key);
    }

}
