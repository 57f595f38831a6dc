/*
 * Builds, in code, the item views for the register's order list. Each order group becomes a
 * bordered card with a tappable header (chevron, status markers, total, action buttons) and an
 * optional body. A group with several checks expands into a nested list of check rows built the
 * same way. The controls take all their state from bindings and data triggers against the item's
 * binding context, so the builders never read view-model values themselves. Optional parts sit in
 * DeferredView instances whose IsActive is bound to a flag and whose content comes from a template
 * factory. Styles, brushes and converters are found by key, first in the view's resources and then
 * in the application's.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using DraneTro.Mobile.Controls;
using DraneTro.Mobile.Localization;
using DraneTro.Mobile.ViewModels.Shell.VirtualRegister;
using DraneTro.Mobile.Views.Base;
using IconActionButton = DraneTro.Mobile.Controls.IconActionButton.IconActionButton;
using IconActionKind = DraneTro.Mobile.Controls.IconActionButton.IconActionKind;
using TintedImage = DraneTro.Mobile.Controls.TintedImage.TintedImage;

namespace DraneTro.Mobile.Views.Shell.VirtualRegister
{
    public partial class VirtualRegisterView : BaseShellView<VirtualRegisterViewModel>, IVirtualRegisterView, IBaseShellView, IDisposable
    {
        // Item template of the order list: one card per order group.
        private object CreateOrderGroupItemView()
        {
            // The card's stroke and opacity are driven only by triggers on the group's flags; its
            // base look comes from the OaGroup style.
            var card = new Border();
            ApplyResourceStyle(card, "OaGroup");
            card.Margin = new Thickness(0, 0, 0, 8);
            // IsSelected and IsPaying both set the stroke, to the accent brush and the danger
            // brush respectively.
            card.Triggers.Add(CreateDataTrigger<Border>("IsSelected", Border.StrokeProperty, LookupResource("LpAccentBrush")));
            card.Triggers.Add(CreateDataTrigger<Border>("IsPaying", Border.StrokeProperty, LookupResource("LpDangerBrush")));
            card.Triggers.Add(CreateDataTrigger<Border>("IsDimmed", VisualElement.OpacityProperty, 0.55d));

            // Children stack in this order: header, single-check body, multi-check list, pay
            // error.
            var content = new VerticalStackLayout();

            // The star column holds the tappable toggle area and the auto column holds the total
            // and the action buttons, so the actions keep their width and the summary gets the
            // rest.
            var header = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto)),
                ColumnSpacing = 8,
                Padding = new Thickness(12, 10)
            };

            // The summary and the transparent toggle button share this one cell, so the button
            // covers the whole summary. Clipping keeps the button inside the cell.
            var toggleArea = new Grid { IsClippedToBounds = true };
            Grid.SetColumn(toggleArea, 0);

            // With input transparency cascading to its children, no label or icon in the summary
            // takes a tap; taps reach the toggle button.
            var summary = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star)),
                ColumnSpacing = 10,
                InputTransparent = true,
                CascadeInputTransparent = true
            };

            // At -90 degrees the down chevron points sideways while the group is collapsed. The
            // IsSelected trigger turns it back to 0 so it points down.
            var chevron = new TintedImage
            {
                Source = ImageSource.FromFile("chevron_down_icon.png"),
                WidthRequest = 12,
                HeightRequest = 12,
                Rotation = -90,
                VerticalOptions = LayoutOptions.Center
            };
            // The tint follows the app theme: light-theme key first, dark-theme key second.
            ApplyThemeResource(chevron, TintedImage.TintColorProperty, "LpMutedLight", "LpMutedDark");
            chevron.Triggers.Add(CreateDataTrigger<TintedImage>("IsSelected", VisualElement.RotationProperty, 0d));
            summary.Children.Add(chevron);

            var titleStack = new VerticalStackLayout { Spacing = 2, VerticalOptions = LayoutOptions.Center };
            Grid.SetColumn(titleStack, 1);

            var markers = new HorizontalStackLayout { Spacing = 5 };
            // Marker icons are deferred so their images are only built while the group's flag is
            // set.
            markers.Children.Add(CreateDeferredView("IsTable", () => CreateStatusIcon("table_manager_icon.png", "LpAccentLight", "LpAccentDark")));
            markers.Children.Add(CreateDeferredView("IsPager", () => CreateStatusIcon("pager_icon.png", "LpAccentLight", "LpAccentDark")));

            var identity = new Label();
            identity.SetBinding(Label.TextProperty, new Binding("Label"));
            ApplyResourceStyle(identity, "OaGroupLabelId");
            // Capped at 120 so a long label cannot push the remaining markers out of the row.
            identity.MaximumWidthRequest = 120;
            identity.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasIdentity"));
            markers.Children.Add(identity);

            markers.Children.Add(CreateDeferredView("IsSingle", () => CreateStatusIcon("receipt_text_icon.png", "LpTextLight", "LpTextDark")));

            var orderNumber = new Label();
            orderNumber.SetBinding(Label.TextProperty, new Binding("OrderNumber"));
            ApplyResourceStyle(orderNumber, "OaStrong");
            // The order number shares the IsSingle flag with the receipt icon before it, so both
            // appear only for a one-check group.
            orderNumber.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSingle"));
            markers.Children.Add(orderNumber);

            // These status icons take their image and tint entirely from the named styles.
            markers.Children.Add(CreateDeferredView("HasPostponed", () => CreateStyledIcon("OiStatusPostponed")));
            markers.Children.Add(CreateDeferredView("HasRejected", () => CreateStyledIcon("OiStatusRejected")));
            markers.Children.Add(CreateDeferredView("HasReadyToServe", () => CreateStyledIcon("OiStatusDelivering")));
            markers.Children.Add(CreateDeferredView("IsAllCompleted", () => CreateStyledIcon("OiStatusCompleted")));
            markers.Children.Add(CreateDeferredView("HasQueued", () => CreateStatusIcon("wifi_off_icon.png", "LpWarningLight", "LpWarningDark")));

            // The QR badge text is a fixed literal, unlike the refund and paid badges, which use
            // translation keys.
            var qrText = CreateBadgeText("LpCyanLight", "LpCyanDark");
            qrText.Text = "QR";
            qrText.Padding = new Thickness(5, 1);
            markers.Children.Add(CreateBadge("IsQr", "LpCyanBrush", qrText));

            titleStack.Children.Add(markers);

            var description = new Label();
            description.SetBinding(Label.TextProperty, new Binding("Description"));
            ApplyResourceStyle(description, "OaMeta");
            titleStack.Children.Add(description);

            summary.Children.Add(titleStack);
            toggleArea.Children.Add(summary);

            // Added after the summary, so it is drawn on top of it. Being transparent and
            // borderless, it turns the whole area into a tap target for the group's ToggleCommand.
            var toggleButton = new Button { BackgroundColor = Colors.Transparent, BorderWidth = 0 };
            toggleButton.SetBinding(Button.CommandProperty, new Binding("ToggleCommand"));
            toggleArea.Children.Add(toggleButton);

            header.Children.Add(toggleArea);

            var actions = new HorizontalStackLayout { Spacing = 6, VerticalOptions = LayoutOptions.Center };
            Grid.SetColumn(actions, 1);

            var total = new Label();
            // If the PriceConverter resource is missing, the lookup returns null and the binding
            // runs with no converter.
            total.SetBinding(Label.TextProperty, new Binding("Total", converter: (IValueConverter)LookupResource("PriceConverter")));
            ApplyResourceStyle(total, "OaStrong");
            total.Margin = new Thickness(0, 0, 4, 0);
            total.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowTotal"));
            actions.Children.Add(total);

            var refundText = CreateBadgeText("LpPurpleLight", "LpPurpleDark");
            // Translate yields a binding, so the text follows the translation for the key rather
            // than a fixed string.
            refundText.SetBinding(Label.TextProperty, Translate("ordersActive.type.refund"));
            actions.Children.Add(CreateBadge("IsRefundOrder", "LpPurpleBrush", refundText));

            // These paths go through the group's Single object, so each button runs the command of
            // the group's one check. Each is only built while its Show flag is set.
            actions.Children.Add(CreateDeferredView("ShowSingleCloseRefund", () => CreateActionButton("check_icon.png", IconActionKind.Purple, "Single.CloseRefundCommand")));
            actions.Children.Add(CreateDeferredView("ShowSingleNextCourse", () => CreateActionButton("play_icon.png", IconActionKind.Outline, "Single.StartNextCourseCommand")));
            actions.Children.Add(CreateDeferredView("ShowSinglePay", () => CreateActionButton("credit_card_icon.png", IconActionKind.Accent, "Single.PayCommand")));
            actions.Children.Add(CreateDeferredView("ShowSingleComplete", () => CreateActionButton("check_icon.png", IconActionKind.Outline, "Single.CompleteCommand")));

            var paidText = CreateBadgeText("LpSuccessTextLight", "LpSuccessTextDark");
            paidText.SetBinding(Label.TextProperty, Translate("ordersActive.badge.paid"));
            actions.Children.Add(CreateBadge("ShowSinglePaid", "LpSuccessBrush", paidText));

            actions.Children.Add(CreateDeferredView("ShowSingleRefund", () => CreateActionButton("rotate_ccw_icon.png", IconActionKind.Outline, "Single.RefundCommand")));
            actions.Children.Add(CreateDeferredView("ShowSingleOpenActions", () => CreateActionButton("close_icon.png", IconActionKind.Outline, "Single.CancelCommand")));

            header.Children.Add(actions);
            content.Children.Add(header);

            // The body's binding context is set to Single, so CheckBodyView binds against the
            // check itself rather than the group.
            content.Children.Add(CreateDeferredView("ShowSingleBody", () =>
            {
                var body = new CheckBodyView();
                body.SetBinding(BindableObject.BindingContextProperty, new Binding("Single"));
                body.Padding = new Thickness(12, 0);
                return body;
            }, animated: true));

            // The method group is passed as the factory, so the nested check list is only built
            // once ShowMultiBody is set.
            content.Children.Add(CreateDeferredView("ShowMultiBody", CreateCheckList, animated: true));

            // The group card reports the pay error of its single check.
            content.Children.Add(CreatePayErrorLabel("Single.PayError"));

            card.Content = content;
            return card;
        }

        /// <summary>
        /// Repeats one CreateCheckRow view per item of the group's Checks collection through
        /// BindableLayout.
        /// </summary>
        private object CreateCheckList()
        {
            var checks = new VerticalStackLayout();
            checks.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Checks"));
            checks.SetValue(BindableLayout.ItemTemplateProperty, new DataTemplate(CreateCheckRow));
            return checks;
        }

        /// <summary>
        /// Builds one check row, bound to a check item. It mirrors the group card header, with a 24
        /// unit left indent to nest it under the group. Unlike the card, its action buttons are
        /// always created and only hidden through Can* bindings.
        /// </summary>
        private object CreateCheckRow()
        {
            var row = new VerticalStackLayout();

            var divider = new BoxView();
            ApplyResourceStyle(divider, "OaDivider");
            row.Children.Add(divider);

            var header = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto)),
                ColumnSpacing = 8,
                Padding = new Thickness(24, 8, 12, 8)
            };
            // The header background is theme-dependent so rows stand apart from the card in both
            // themes.
            ApplyThemeResource(header, VisualElement.BackgroundColorProperty, "LpBgCard2Light", "LpBgCard2Dark");

            var toggleArea = new Grid { IsClippedToBounds = true };
            Grid.SetColumn(toggleArea, 0);

            // Columns are chevron, title and time, then markers and total on the right.
            var summary = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto)),
                ColumnSpacing = 8,
                InputTransparent = true,
                CascadeInputTransparent = true
            };

            var chevron = new TintedImage
            {
                Source = ImageSource.FromFile("chevron_down_icon.png"),
                WidthRequest = 11,
                HeightRequest = 11,
                Rotation = -90,
                VerticalOptions = LayoutOptions.Center
            };
            ApplyThemeResource(chevron, TintedImage.TintColorProperty, "LpMutedLight", "LpMutedDark");
            // Rotates to point down while the row is expanded, like the group chevron does for
            // IsSelected.
            chevron.Triggers.Add(CreateDataTrigger<TintedImage>("IsExpanded", VisualElement.RotationProperty, 0d));
            summary.Children.Add(chevron);

            var titleStack = new VerticalStackLayout { VerticalOptions = LayoutOptions.Center };
            Grid.SetColumn(titleStack, 1);

            var title = new Label();
            title.SetBinding(Label.TextProperty, new Binding("Label"));
            ApplyResourceStyle(title, "OaStrong");
            title.FontSize = 13;
            titleStack.Children.Add(title);

            var time = new Label();
            time.SetBinding(Label.TextProperty, new Binding("Time"));
            ApplyResourceStyle(time, "OaMeta");
            time.FontSize = 11;
            titleStack.Children.Add(time);

            summary.Children.Add(titleStack);

            var markers = new HorizontalStackLayout { Spacing = 6, VerticalOptions = LayoutOptions.Center };
            Grid.SetColumn(markers, 2);

            // The postponed badge shows the count itself, not just a flag.
            var postponedText = CreateBadgeText("LpVioletLight", "LpVioletDark");
            postponedText.SetBinding(Label.TextProperty, new Binding("PostponedCount"));
            postponedText.Padding = new Thickness(6, 1);
            markers.Children.Add(CreateBadge("HasPostponed", "LpVioletBrush", postponedText));

            var readyIcon = new TintedImage();
            ApplyResourceStyle(readyIcon, "OiStatusCompleted");
            readyIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasReady"));
            markers.Children.Add(readyIcon);

            var total = new Label();
            // Rows show DisplayTotal, where the group card uses Total.
            total.SetBinding(Label.TextProperty, new Binding("DisplayTotal", converter: (IValueConverter)LookupResource("PriceConverter")));
            ApplyResourceStyle(total, "OaStrong");
            total.FontSize = 13;
            total.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowTotal"));
            markers.Children.Add(total);

            summary.Children.Add(markers);
            toggleArea.Children.Add(summary);

            var toggleButton = new Button { BackgroundColor = Colors.Transparent, BorderWidth = 0 };
            toggleButton.SetBinding(Button.CommandProperty, new Binding("ToggleExpandCommand"));
            toggleArea.Children.Add(toggleButton);

            header.Children.Add(toggleArea);

            var actions = new HorizontalStackLayout { Spacing = 6, VerticalOptions = LayoutOptions.Center };
            // Column 1 is the auto column, so the buttons sit to the right of the toggle area.
            Grid.SetColumn(actions, 1);

            var paidText = CreateBadgeText("LpSuccessTextLight", "LpSuccessTextDark");
            paidText.SetBinding(Label.TextProperty, Translate("ordersActive.badge.paid"));
            actions.Children.Add(CreateBadge("ShowPaidBadge", "LpSuccessBrush", paidText));

            // Each button stays in the tree; its visiblePath hides it when its Can flag is false.
            actions.Children.Add(CreateActionButton("rotate_ccw_icon.png", IconActionKind.Outline, "RefundCommand", "CanRefund"));
            actions.Children.Add(CreateActionButton("play_icon.png", IconActionKind.Outline, "StartNextCourseCommand", "CanStartNextCourse"));
            actions.Children.Add(CreateActionButton("credit_card_icon.png", IconActionKind.Accent, "PayCommand", "CanPay"));
            actions.Children.Add(CreateActionButton("check_icon.png", IconActionKind.Outline, "CompleteCommand", "CanComplete"));
            actions.Children.Add(CreateActionButton("close_icon.png", IconActionKind.Outline, "CancelCommand", "CanCancel"));

            header.Children.Add(actions);
            row.Children.Add(header);

            // No binding context is set here, so the body inherits the check row's context, which
            // is already the check.
            row.Children.Add(CreateDeferredView("IsExpanded", () => new CheckBodyView { Padding = new Thickness(24, 0, 12, 0) }, animated: true));

            row.Children.Add(CreatePayErrorLabel("PayError"));

            return row;
        }

        /// <summary>
        /// Both the text and the visibility bind to the same path. For example, with "PayError" an
        /// empty or null message hides the label through IsNotNullOrEmptyConverter, and any text
        /// shows it.
        /// </summary>
        private Label CreatePayErrorLabel(string errorPath)
        {
            var error = new Label();
            error.SetBinding(Label.TextProperty, new Binding(errorPath));
            ApplyResourceStyle(error, "ErrorText");
            error.Margin = new Thickness(12, 0, 12, 8);
            error.SetBinding(VisualElement.IsVisibleProperty, new Binding(errorPath, converter: (IValueConverter)LookupResource("IsNotNullOrEmptyConverter")));
            return error;
        }

        /// <summary>
        /// Shared OiStatus style with a per-call image and a theme-specific tint.
        /// </summary>
        private TintedImage CreateStatusIcon(string source, string tintLightKey, string tintDarkKey)
        {
            var icon = new TintedImage { Source = ImageSource.FromFile(source) };
            ApplyResourceStyle(icon, "OiStatus");
            ApplyThemeResource(icon, TintedImage.TintColorProperty, tintLightKey, tintDarkKey);
            return icon;
        }

        private TintedImage CreateStyledIcon(string styleKey)
        {
            var icon = new TintedImage();
            ApplyResourceStyle(icon, styleKey);
            return icon;
        }

        /// <summary>
        /// The fill and the text share one grid cell, so the text is drawn over the fill because it
        /// is added second. The whole badge shows or hides through visiblePath.
        /// </summary>
        private Grid CreateBadge(string visiblePath, string fillBrushKey, Label text)
        {
            var badge = new Grid { VerticalOptions = LayoutOptions.Center };
            badge.SetBinding(VisualElement.IsVisibleProperty, new Binding(visiblePath));

            var fill = new Border();
            ApplyResourceStyle(fill, "OaBadgeFill");
            // Set after the style is applied; a value set directly takes precedence over the
            // style's Background.
            fill.SetValue(VisualElement.BackgroundProperty, LookupResource(fillBrushKey));
            badge.Children.Add(fill);

            badge.Children.Add(text);
            return badge;
        }

        /// <summary>
        /// Returns only the label; callers set its text or binding and pass it to CreateBadge.
        /// </summary>
        private Label CreateBadgeText(string colorLightKey, string colorDarkKey)
        {
            var text = new Label();
            ApplyResourceStyle(text, "OaBadgeText");
            ApplyThemeResource(text, Label.TextColorProperty, colorLightKey, colorDarkKey);
            return text;
        }

        /// <summary>
        /// When visiblePath is null, no visibility binding is made and the button stays at the
        /// default visibility.
        /// </summary>
        private static IconActionButton CreateActionButton(string icon, IconActionKind kind, string commandPath, string visiblePath = null)
        {
            var button = new IconActionButton();
            button.SetValue(IconActionButton.IconProperty, ImageSource.FromFile(icon));
            button.SetValue(IconActionButton.KindProperty, kind);
            button.SetBinding(IconActionButton.CommandProperty, new Binding(commandPath));
            if (visiblePath != null)
                button.SetBinding(VisualElement.IsVisibleProperty, new Binding(visiblePath));
            return button;
        }

        /// <summary>
        /// The template wraps loadTemplate, so the factory runs when DeferredView uses its
        /// template. Animated is only set when requested and otherwise keeps DeferredView's
        /// default.
        /// </summary>
        private static DeferredView CreateDeferredView(string activePath, Func<object> loadTemplate, bool animated = false)
        {
            var view = new DeferredView();
            view.SetBinding(DeferredView.IsActiveProperty, new Binding(activePath));
            if (animated)
                view.SetValue(DeferredView.AnimatedProperty, true);
            view.SetValue(DeferredView.TemplateProperty, new DataTemplate(loadTemplate));
            return view;
        }

        /// <summary>
        /// The trigger fires when the bound path matches the value "True" and applies the single
        /// setter; the target type must match the element that receives the trigger.
        /// </summary>
        private static DataTrigger CreateDataTrigger<TTarget>(string path, BindableProperty property, object value)
        {
            var trigger = new DataTrigger(typeof(TTarget)) { Binding = new Binding(path), Value = "True" };
            trigger.Setters.Add(new Setter { Property = property, Value = value });
            return trigger;
        }

        /// <summary>
        /// Calls the markup extension's ProvideValue directly with a null service provider, so the
        /// translation binding can be made outside XAML.
        /// </summary>
        private static BindingBase Translate(string key)
        {
            return ((IMarkupExtension<BindingBase>)new TrExtension { Key = key }).ProvideValue(null);
        }

        /// <summary>
        /// A missing key makes the lookup return null, which sets the element's Style to null.
        /// </summary>
        private void ApplyResourceStyle(VisualElement element, string styleKey)
        {
            element.SetValue(VisualElement.StyleProperty, LookupResource(styleKey));
        }

        /// <summary>
        /// Both keys are resolved once, at build time, and the property then switches between the
        /// two values as the app theme changes.
        /// </summary>
        private void ApplyThemeResource(BindableObject target, BindableProperty property, string lightKey, string darkKey)
        {
            target.SetAppTheme<object>(property, LookupResource(lightKey), LookupResource(darkKey));
        }

        /// <summary>
        /// The view's own resources win over the application's: a key defined in both returns the
        /// view's value. A key in neither returns null, and the callers pass that on unchecked.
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
}
