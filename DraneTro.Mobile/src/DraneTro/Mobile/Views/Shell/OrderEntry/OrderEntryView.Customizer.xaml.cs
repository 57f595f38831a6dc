/*
 * Builds the order customizer dialog in code. The dialog is a scrim holding a bordered surface,
 * and the surface holds a three-row grid: a header with title and modifier badges, a scrolling
 * body, and a footer with step navigation. Everything binds by name to the dialog's binding
 * context. CustomizerGroupVisible switches between the variant list and the modifier group panel,
 * and the badges and modifier list rebind to CustomizerCurrentGroup. Styles, colours and
 * converters come from LookupResource, and SetThemed pairs light and dark keys. Each item template
 * places a transparent button over a card so that a tap reaches the item's command.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using DraneTro.Mobile.Controls;
using DraneTro.Mobile.Localization;
using DraneTro.Mobile.ViewModels.Shell;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;
using TintedImageView = DraneTro.Mobile.Controls.TintedImage.TintedImage;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    /// <summary>
    /// The factory lambda runs each time the template is instantiated, so every dialog gets a fresh
    /// tree and fresh calls to the Build methods below.
    /// </summary>
    private DataTemplate CreateCustomizerDialogTemplate()
    {
        return new DataTemplate(() =>
        {
            var root = new Grid { Style = (Style)LookupResource("DialogScrim") };
            // The DialogDismiss button is added before the surface, so the surface is drawn above
            // it and only taps outside the surface reach it.
            root.Children.Add(new Button { Style = (Style)LookupResource("DialogDismiss") });

            var surface = new Border
            {
                Style = (Style)LookupResource("OfferDialogSurface"),
                MaximumHeightRequest = 640
            };
            // While CustomizerGroupVisible matches "True", the surface gets a HeightFraction value
            // of 0.8; when the trigger deactivates, the setter's value is withdrawn.
            var fillTrigger = new DataTrigger(typeof(Border))
            {
                Binding = new Binding("CustomizerGroupVisible"),
                Value = "True"
            };
            fillTrigger.Setters.Add(new Setter { Property = HeightFraction.ValueProperty, Value = 0.8 });
            surface.Triggers.Add(fillTrigger);

            // The rows are Auto for the header, Star for the body and Auto for the footer. Each
            // Build method sets its own Grid.Row (0, 1, 2), so the order of the Add calls does not
            // decide placement.
            var body = new FitContentGrid
            {
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Auto)
                },
                RowSpacing = 0
            };
            // FillHeight follows the same flag as the height trigger above, so the body grid and
            // the surface switch sizing together.
            body.SetBinding(FitContentGrid.FillHeightProperty, new Binding("CustomizerGroupVisible"));

            body.Children.Add(BuildCustomizerHeader());
            body.Children.Add(BuildCustomizerBody());
            body.Children.Add(BuildCustomizerFooter());

            surface.Content = body;
            root.Children.Add(surface);
            return root;
        });
    }

    /// <summary>
    /// Returns the header stack: a title row in row 0 of the dialog grid, then a divider. The close
    /// controls sit in an Auto column at the right.
    /// </summary>
    private View BuildCustomizerHeader()
    {
        var header = new VerticalStackLayout { Spacing = 0 };
        Grid.SetRow(header, 0);

        var titleRow = new Grid
        {
            Style = (Style)LookupResource("ModalHeader"),
            Padding = new Thickness(24, 14, 14, 12),
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto)
            },
            ColumnSpacing = 8
        };

        // The title and the badge host share this wrap layout, with 10 units horizontal and 6
        // units vertical spacing.
        var titleWrap = new WrapLayout { VerticalOptions = LayoutOptions.Center };
        Grid.SetColumn(titleWrap, 0);
        titleWrap.SetValue(WrapLayout.HorizontalSpacingProperty, 10d);
        titleWrap.SetValue(WrapLayout.VerticalSpacingProperty, 6d);

        var title = new Label();
        title.SetBinding(Label.TextProperty, new Binding("CustomizerHeaderTitle"));
        title.Style = (Style)LookupResource("ConfirmDialogTitle");
        title.VerticalOptions = LayoutOptions.Center;
        // The title is limited to one line and tail-truncated, so a long name cannot push the
        // close button out of its Auto column.
        title.MaxLines = 1;
        title.LineBreakMode = LineBreakMode.TailTruncation;
        titleWrap.Children.Add(title);

        var badgeHost = new ContentView();
        // The badges appear only while a modifier group is shown; in variant mode the host is
        // hidden.
        badgeHost.SetBinding(VisualElement.IsVisibleProperty, new Binding("CustomizerGroupVisible"));

        var badges = new WrapLayout();
        badges.SetValue(WrapLayout.HorizontalSpacingProperty, 6d);
        badges.SetValue(WrapLayout.VerticalSpacingProperty, 6d);
        // Rebinding the badges' BindingContext to CustomizerCurrentGroup makes each badge's
        // visibility path, such as IsRequired, resolve against the current group instead of the
        // dialog's view model.
        badges.SetBinding(BindableObject.BindingContextProperty, new Binding("CustomizerCurrentGroup"));
        badges.Children.Add(BuildModifierBadge("IsRequired", 0.15, "LpDangerLight", "LpDangerDark",
            "orders.modifier.required", "LpDangerTextLight", "LpDangerTextDark"));
        // A null opacity leaves the fill at its default opacity. The other badges pass 0.15, 0.12
        // or 0.08 to tint their fill.
        badges.Children.Add(BuildModifierBadge("IsOptional", null, "LpBorderLight", "LpBorderDark",
            "orders.modifier.optional", "LpMutedLight", "LpMutedDark"));
        badges.Children.Add(BuildModifierBadge("IsMultiSelect", 0.12, "LpIndigoLight", "LpIndigoDark",
            "orders.modifier.multiselect", "LpIndigoLight", "LpIndigoDark"));
        badges.Children.Add(BuildModifierBadge("IsInternalUsage", 0.08, "LpInternalLight", "LpInternalDark",
            "orders.modifier.internal", "LpInternalLight", "LpInternalDark"));

        badgeHost.Content = badges;
        titleWrap.Children.Add(badgeHost);
        titleRow.Children.Add(titleWrap);

        // The icon and the button below share column 1. The button is added later, so it sits on
        // top and takes the tap; the icon's 3-unit and the button's -6-unit top margins set their
        // vertical offsets.
        var closeIcon = new TintedImageView();
        Grid.SetColumn(closeIcon, 1);
        closeIcon.Style = (Style)LookupResource("ModalCloseIcon");
        closeIcon.VerticalOptions = LayoutOptions.Start;
        closeIcon.Margin = new Thickness(0, 3, 0, 0);
        titleRow.Children.Add(closeIcon);

        var closeButton = new Button();
        Grid.SetColumn(closeButton, 1);
        closeButton.Style = (Style)LookupResource("ModalCloseHit");
        closeButton.VerticalOptions = LayoutOptions.Start;
        closeButton.Margin = new Thickness(0, -6, 0, 0);
        // The close button runs CancelCustomizerCommand from the dialog context, not from the
        // current group.
        closeButton.SetBinding(Button.CommandProperty, new Binding("CancelCustomizerCommand"));
        titleRow.Children.Add(closeButton);

        header.Children.Add(titleRow);
        header.Children.Add(CreateDivider());
        return header;
    }

    /// <summary>
    /// Stacks a themed fill border under a localized label in one grid cell. Visibility is bound to
    /// visiblePath on whatever BindingContext the badge inherits, here the current group.
    /// </summary>
    private View BuildModifierBadge(string visiblePath, double? fillOpacity, string fillLightKey, string fillDarkKey,
        string textKey, string textLightKey, string textDarkKey)
    {
        var badge = new Grid();
        badge.SetBinding(VisualElement.IsVisibleProperty, new Binding(visiblePath));

        var fill = new Border { Style = (Style)LookupResource("ModBadgeFill") };
        if (fillOpacity.HasValue)
            fill.Opacity = fillOpacity.Value;
        SetThemed(fill, VisualElement.BackgroundColorProperty, fillLightKey, fillDarkKey);
        badge.Children.Add(fill);

        var text = new Label();
        text.SetBinding(Label.TextProperty, Tr(textKey));
        text.Style = (Style)LookupResource("ModBadgeText");
        SetThemed(text, Label.TextColorProperty, textLightKey, textDarkKey);
        badge.Children.Add(text);

        return badge;
    }

    /// <summary>
    /// Returns the scrolling area for row 1. The variant list and the group panel are placed in the
    /// same cell of scrollBody, and each shows according to its own flag.
    /// </summary>
    private View BuildCustomizerBody()
    {
        var scroll = new EdgeFadeScrollView();
        Grid.SetRow(scroll, 1);
        // The fade colour uses the card background keys, so the faded edges match the dialog
        // surface in both themes.
        SetThemed(scroll, EdgeFadeScrollView.FadeColorProperty, "LpBgCardLight", "LpBgCardDark");

        var scrollBody = new Grid();

        var variants = new VerticalStackLayout { Padding = new Thickness(24, 20), Spacing = 10 };
        variants.SetBinding(VisualElement.IsVisibleProperty, new Binding("CustomizerVariantsVisible"));
        // Each item in CustomizerVariants is expected to expose Name, Price, IsSelected and
        // SelectCommand, which the variant template binds.
        variants.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("CustomizerVariants"));
        BindableLayout.SetItemTemplate(variants, CreateVariantTemplate());
        scrollBody.Children.Add(variants);

        var groupPanel = new VerticalStackLayout { Padding = new Thickness(24, 20), Spacing = 8 };
        groupPanel.SetBinding(VisualElement.IsVisibleProperty, new Binding("CustomizerGroupVisible"));

        var modifiers = new VerticalStackLayout { Spacing = 8 };
        // With this context, the Modifiers path below reads the current group's list, and each
        // modifier card binds to one of its items.
        modifiers.SetBinding(BindableObject.BindingContextProperty, new Binding("CustomizerCurrentGroup"));
        modifiers.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Modifiers"));
        BindableLayout.SetItemTemplate(modifiers, CreateModifierTemplate());
        groupPanel.Children.Add(modifiers);
        scrollBody.Children.Add(groupPanel);

        scroll.SetValue(EdgeFadeScrollView.BodyProperty, scrollBody);
        return scroll;
    }

    /// <summary>
    /// Builds one variant row: a card with the name on the left and the converted price in an Auto
    /// column on the right. A selected stroke trigger highlights the card.
    /// </summary>
    private DataTemplate CreateVariantTemplate()
    {
        return new DataTemplate(() =>
        {
            var cell = new Grid();

            var card = new Border { Style = (Style)LookupResource("OrderPickCard") };
            card.Triggers.Add(CreateSelectedStrokeTrigger());

            var content = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                },
                ColumnSpacing = 16
            };

            var name = new Label();
            Grid.SetColumn(name, 0);
            name.SetBinding(Label.TextProperty, new Binding("Name"));
            name.Style = (Style)LookupResource("OrderPickName");
            content.Children.Add(name);

            var price = new Label();
            Grid.SetColumn(price, 1);
            price.SetBinding(Label.TextProperty,
                new Binding("Price", converter: (IValueConverter)LookupResource("PriceConverter")));
            price.Style = (Style)LookupResource("OrderPickPrice");
            content.Children.Add(price);

            card.Content = content;
            cell.Children.Add(card);

            // The button is added after the card in the same cell, so it covers the whole row and
            // sends every tap to SelectCommand.
            var hit = new Button { BackgroundColor = Colors.Transparent };
            hit.SetBinding(Button.CommandProperty, new Binding("SelectCommand"));
            cell.Children.Add(hit);

            return cell;
        });
    }

    /// <summary>
    /// Builds one modifier row. Its columns are the name, the stock warning icon, an empty Star
    /// spacer that pushes the price to the right, and the price.
    /// </summary>
    private DataTemplate CreateModifierTemplate()
    {
        return new DataTemplate(() =>
        {
            var cell = new Grid();

            var card = new Border
            {
                Style = (Style)LookupResource("OrderPickCard"),
                Padding = new Thickness(0)
            };
            card.Triggers.Add(CreateSelectedStrokeTrigger());

            var layers = new Grid();

            // The selected fill sits beneath the content layer and shows only while the item's
            // IsSelected is true, together with the accent stroke from the trigger.
            var selectedFill = new Border { Style = (Style)LookupResource("OrderPickCardSelectedFill") };
            selectedFill.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSelected"));
            layers.Children.Add(selectedFill);

            var content = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                },
                ColumnSpacing = 8,
                Padding = new Thickness(16, 12)
            };

            var name = new Label();
            Grid.SetColumn(name, 0);
            name.SetBinding(Label.TextProperty, new Binding("Name"));
            name.Style = (Style)LookupResource("OrderPickName");
            content.Children.Add(name);

            var warning = new TintedImageView();
            Grid.SetColumn(warning, 1);
            warning.Style = (Style)LookupResource("ModWarnIcon");
            warning.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowStockWarning"));
            content.Children.Add(warning);

            var price = new Label();
            Grid.SetColumn(price, 3);
            price.Style = (Style)LookupResource("OrderPickPrice");
            price.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasPrice"));
            // The displayed value is built from Price and IsPercent by ModifierValueConverter, so
            // one number can be shown either as an amount or as a percentage. The label is hidden
            // when HasPrice is false.
            price.SetBinding(Label.TextProperty, new MultiBinding
            {
                Converter = (IMultiValueConverter)LookupResource("ModifierValueConverter"),
                Bindings =
                {
                    new Binding("Price"),
                    new Binding("IsPercent")
                }
            });
            content.Children.Add(price);

            layers.Children.Add(content);
            card.Content = layers;
            cell.Children.Add(card);

            var hit = new Button { BackgroundColor = Colors.Transparent };
            // The transparent hit button runs ToggleCommand; the template leaves single- versus
            // multi-select behaviour to that command.
            hit.SetBinding(Button.CommandProperty, new Binding("ToggleCommand"));
            cell.Children.Add(hit);

            return cell;
        });
    }

    /// <summary>
    /// The footer is shown only in group mode. Back and the step counter also need
    /// CustomizerIsStepped, while Next is always present, with its text and command bound.
    /// </summary>
    private View BuildCustomizerFooter()
    {
        var footer = new VerticalStackLayout { Spacing = 0 };
        Grid.SetRow(footer, 2);
        footer.SetBinding(VisualElement.IsVisibleProperty, new Binding("CustomizerGroupVisible"));

        footer.Children.Add(CreateDivider());

        var actions = new Grid
        {
            Padding = new Thickness(24, 16, 24, 20),
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto)
            },
            ColumnSpacing = 12
        };

        var back = new Button();
        Grid.SetColumn(back, 0);
        back.SetBinding(Button.TextProperty, Tr("orders.back"));
        back.Style = (Style)LookupResource("UiBtnGhost");
        back.SetBinding(Button.CommandProperty, new Binding("CustomizerBackCommand"));
        back.SetBinding(VisualElement.IsVisibleProperty, new Binding("CustomizerIsStepped"));
        actions.Children.Add(back);

        var step = new Label();
        Grid.SetColumn(step, 1);
        step.SetBinding(Label.TextProperty, new Binding("CustomizerStepLabel"));
        step.Style = (Style)LookupResource("ModStepCounter");
        step.SetBinding(VisualElement.IsVisibleProperty, new Binding("CustomizerIsStepped"));
        actions.Children.Add(step);

        var next = new Button();
        Grid.SetColumn(next, 2);
        next.SetBinding(Button.TextProperty, new Binding("CustomizerNextText"));
        next.Style = (Style)LookupResource("UiBtnAction");
        next.SetBinding(Button.CommandProperty, new Binding("CustomizerNextCommand"));
        actions.Children.Add(next);

        footer.Children.Add(actions);
        return footer;
    }

    /// <summary>
    /// Returns a 1-unit, full-width line coloured with the border keys, used under the header and
    /// above the footer actions.
    /// </summary>
    private BoxView CreateDivider()
    {
        var divider = new BoxView
        {
            HeightRequest = 1,
            HorizontalOptions = LayoutOptions.Fill
        };
        SetThemed(divider, BoxView.ColorProperty, "LpBorderLight", "LpBorderDark");
        return divider;
    }

    /// <summary>
    /// Each call returns a new trigger, one per card, that sets the Border stroke to LpAccentBrush
    /// while the item's IsSelected matches "True".
    /// </summary>
    private DataTrigger CreateSelectedStrokeTrigger()
    {
        var trigger = new DataTrigger(typeof(Border))
        {
            Binding = new Binding("IsSelected"),
            Value = "True"
        };
        trigger.Setters.Add(new Setter { Property = Border.StrokeProperty, Value = LookupResource("LpAccentBrush") });
        return trigger;
    }

    private void SetThemed(BindableObject target, BindableProperty property, string lightKey, string darkKey)
    {
        // SetAppTheme picks the light or dark value for the current app theme and switches when
        // the theme changes. A missing key supplies null for that theme.
        target.SetAppTheme<object>(property, LookupResource(lightKey), LookupResource(darkKey));
    }

    private static BindingBase Tr(string key)
    {
        // The localization extension is asked for its binding with a null service provider, and
        // the resulting binding supplies the translated text for the key.
        return ((IMarkupExtension<BindingBase>)new TrExtension { Key = key }).ProvideValue(null);
    }

    /// <summary>
    /// Looks in the view's own Resources first, then in the application's, and returns null when
    /// neither has the key. The casting callers then get a null style, brush or converter rather
    /// than an exception.
    /// </summary>
    private object LookupResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        return null;
    }
}
