/*
 * Builds the virtual-register check body in code from bindings on the current binding context: an
 * offline-queue notice, an empty-list hint, the item rows and a totals summary.
 * InitializeComponent assembles the tree once and assigns it to Content. Item rows, coupon rows
 * and tax rows come from DataTemplates that run once for each bound element and bind against that
 * element. Styles, converters and theme colours all come through LookupResource, so any missing
 * key throws while the view is being built.
 */
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using DraneTro.Mobile.Controls.IconActionButton;
using DraneTro.Mobile.Controls.TintedImage;
using DraneTro.Mobile.Localization;
using DraneTro.Mobile.Resources.Styles;

namespace DraneTro.Mobile.Views.Shell.VirtualRegister
{
    public partial class CheckBodyView : ContentView
    {
        /// <summary>
        /// The empty hint and the summary both read HasNoItems, the summary through
        /// InverseBoolConverter, so they act as alternatives. Card discount and coupon amounts are
        /// built with CreateNegativeAmount, while tax amounts show plain PriceConverter text. In
        /// the guests row, the minus and plus buttons share the CanEditGuests flag and sit on
        /// either side of the Guests value.
        /// </summary>
        private void InitializeComponent()
        {
            var root = new VerticalStackLayout();

            // Offline queue notice
            var queuedPanel = new VerticalStackLayout();
            queuedPanel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsQueued"));
            queuedPanel.Children.Add(new BoxView { Style = GetStyle("OaDivider") });
            var queuedStatus = new Label
            {
                Style = GetStyle("OaStrong"),
                FontSize = 13d,
                Padding = new Thickness(0, 8, 0, 0)
            };
            queuedStatus.SetBinding(Label.TextProperty, new Binding("QueuedStatus"));
            queuedStatus.SetBinding(Label.TextColorProperty, ThemeBinding.For(LookupResource("LpWarningLight"), LookupResource("LpWarningDark")));
            queuedPanel.Children.Add(queuedStatus);
            var offlineHint = new Label
            {
                Style = GetStyle("OaMeta"),
                FontSize = 12d,
                Padding = new Thickness(0, 2, 0, 8)
            };
            offlineHint.SetBinding(Label.TextProperty, Translate("ordersActive.offline.hint"));
            queuedPanel.Children.Add(offlineHint);
            root.Children.Add(queuedPanel);

            // Empty list hint
            var emptyPanel = new VerticalStackLayout();
            emptyPanel.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasNoItems"));
            emptyPanel.Children.Add(new BoxView { Style = GetStyle("OaDivider") });
            var emptyLabel = new Label
            {
                Style = GetStyle("OaMeta"),
                FontSize = 13d,
                Padding = new Thickness(0, 10)
            };
            emptyLabel.SetBinding(Label.TextProperty, Translate("ordersActive.items.empty"));
            emptyPanel.Children.Add(emptyLabel);
            root.Children.Add(emptyPanel);

            // Items
            var itemsList = new VerticalStackLayout();
            itemsList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Items"));
            BindableLayout.SetItemTemplate(itemsList, new DataTemplate(CreateItemView));
            root.Children.Add(itemsList);

            // Summary
            var summaryPanel = new VerticalStackLayout();
            summaryPanel.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasNoItems", converter: GetConverter("InverseBoolConverter")));
            summaryPanel.Children.Add(new BoxView { Style = GetStyle("OaDivider") });

            var summary = new VerticalStackLayout
            {
                Padding = new Thickness(0, 8, 0, 10),
                Spacing = 3d
            };

            var subtotalRow = CreateTwoColumnGrid();
            var subtotalLabel = new Label { Style = GetStyle("OhSummaryRow") };
            subtotalLabel.SetBinding(Label.TextProperty, Translate("orders.receipt.summary.subtotal"));
            subtotalRow.Children.Add(subtotalLabel);
            var subtotalValue = new Label();
            Grid.SetColumn(subtotalValue, 1);
            subtotalValue.SetBinding(Label.TextProperty, new Binding("SubTotal", converter: GetConverter("PriceConverter")));
            subtotalValue.Style = GetStyle("OhSummaryRow");
            subtotalRow.Children.Add(subtotalValue);
            summary.Children.Add(subtotalRow);

            var cardDiscountRow = CreateTwoColumnGrid();
            cardDiscountRow.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasCardDiscount"));
            var cardDiscountLabel = new Label { Style = GetStyle("OhSummaryDiscount") };
            cardDiscountLabel.SetBinding(Label.TextProperty, Translate("orders.receipt.summary.cardDiscount"));
            cardDiscountRow.Children.Add(cardDiscountLabel);
            var cardDiscountValue = new Label();
            Grid.SetColumn(cardDiscountValue, 1);
            cardDiscountValue.Style = GetStyle("OhSummaryDiscount");
            cardDiscountValue.FormattedText = CreateNegativeAmount("CardDiscount");
            cardDiscountRow.Children.Add(cardDiscountValue);
            summary.Children.Add(cardDiscountRow);

            var couponLines = new VerticalStackLayout();
            couponLines.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("CouponLines"));
            couponLines.Spacing = 3d;
            BindableLayout.SetItemTemplate(couponLines, new DataTemplate(() =>
            {
                var row = CreateTwoColumnGrid();
                row.ColumnSpacing = 8d;
                var label = new Label();
                label.SetBinding(Label.TextProperty, new Binding("Label"));
                label.Style = GetStyle("OhSummaryDiscount");
                label.LineBreakMode = LineBreakMode.TailTruncation;
                label.MaxLines = 1;
                row.Children.Add(label);
                var amount = new Label();
                Grid.SetColumn(amount, 1);
                amount.Style = GetStyle("OhSummaryDiscount");
                amount.FormattedText = CreateNegativeAmount("Amount");
                row.Children.Add(amount);
                return row;
            }));
            summary.Children.Add(couponLines);

            var taxLines = new VerticalStackLayout();
            taxLines.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("TaxLines"));
            taxLines.Spacing = 3d;
            BindableLayout.SetItemTemplate(taxLines, new DataTemplate(() =>
            {
                var row = CreateTwoColumnGrid();
                row.ColumnSpacing = 8d;
                var label = new Label();
                label.SetBinding(Label.TextProperty, new Binding("Label"));
                label.Style = GetStyle("OhSummaryRow");
                row.Children.Add(label);
                var amount = new Label();
                Grid.SetColumn(amount, 1);
                amount.SetBinding(Label.TextProperty, new Binding("Amount", converter: GetConverter("PriceConverter")));
                amount.Style = GetStyle("OhSummaryRow");
                row.Children.Add(amount);
                return row;
            }));
            summary.Children.Add(taxLines);

            summary.Children.Add(new BoxView
            {
                Style = GetStyle("OaDivider"),
                Margin = new Thickness(0, 3)
            });

            var totalRow = CreateTwoColumnGrid();
            var totalLabel = new Label();
            totalLabel.SetBinding(Label.TextProperty, Translate("orders.receipt.summary.total"));
            totalLabel.Style = GetStyle("OhSummaryTotal");
            totalRow.Children.Add(totalLabel);
            var totalValue = new Label();
            Grid.SetColumn(totalValue, 1);
            totalValue.SetBinding(Label.TextProperty, new Binding("DisplayTotal", converter: GetConverter("PriceConverter")));
            totalValue.Style = GetStyle("OhSummaryTotal");
            totalRow.Children.Add(totalValue);
            summary.Children.Add(totalRow);

            var nipRow = CreateTwoColumnGrid();
            nipRow.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasNip"));
            var nipLabel = new Label();
            nipLabel.SetBinding(Label.TextProperty, Translate("orders.nip"));
            nipLabel.Style = GetStyle("OhSummaryRow");
            nipLabel.FontSize = 12d;
            nipRow.Children.Add(nipLabel);
            var nipValue = new Label();
            Grid.SetColumn(nipValue, 1);
            nipValue.SetBinding(Label.TextProperty, new Binding("CustomerNip"));
            nipValue.Style = GetStyle("OhSummaryRow");
            nipValue.FontSize = 12d;
            nipRow.Children.Add(nipValue);
            summary.Children.Add(nipRow);

            var guestsRow = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection(
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto)),
                ColumnSpacing = 8d
            };
            guestsRow.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowGuests"));
            guestsRow.Margin = new Thickness(0, 4, 0, 0);
            var guestsLabel = new Label();
            guestsLabel.SetBinding(Label.TextProperty, Translate("orders.receipt.guests.label"));
            guestsLabel.Style = GetStyle("OhSummaryRow");
            guestsLabel.VerticalOptions = LayoutOptions.Center;
            guestsRow.Children.Add(guestsLabel);
            var guestsDown = CreateActionButton("minus_icon.png", IconActionKind.Outline, "GuestsDownCommand", "CanEditGuests");
            Grid.SetColumn(guestsDown, 1);
            guestsRow.Children.Add(guestsDown);
            var guestsValue = new Label();
            Grid.SetColumn(guestsValue, 2);
            guestsValue.SetBinding(Label.TextProperty, new Binding("Guests"));
            guestsValue.Style = GetStyle("OaStrong");
            guestsValue.VerticalOptions = LayoutOptions.Center;
            guestsValue.HorizontalTextAlignment = TextAlignment.Center;
            guestsValue.MinimumWidthRequest = 24d;
            guestsRow.Children.Add(guestsValue);
            var guestsUp = CreateActionButton("plus_icon.png", IconActionKind.Outline, "GuestsUpCommand", "CanEditGuests");
            Grid.SetColumn(guestsUp, 3);
            guestsRow.Children.Add(guestsUp);
            summary.Children.Add(guestsRow);

            summaryPanel.Children.Add(summary);
            root.Children.Add(summaryPanel);

            Content = root;
        }

        /// <summary>
        /// Runs once for each element of Items, so every binding here resolves against that item,
        /// not against the view's context.
        /// </summary>
        private View CreateItemView()
        {
            var itemPanel = new VerticalStackLayout();
            itemPanel.Children.Add(new BoxView { Style = GetStyle("OaDivider") });

            // Column 0 holds the status icon and column 1, the star column, takes the remaining
            // width for the text; columns 2 to 4 size to the quantity, prices and actions.
            var row = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection(
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto)),
                ColumnSpacing = 8d,
                Padding = new Thickness(0, 6),
                MinimumHeightRequest = 46d
            };

            var statusIcon = new TintedImage();
            Grid.SetColumn(statusIcon, 0);
            // The icon's look comes entirely from a Style chosen by the item's Status through the
            // converter.
            statusIcon.SetBinding(VisualElement.StyleProperty, new Binding("Status", converter: GetConverter("OrderItemStatusStyleConverter")));
            row.Children.Add(statusIcon);

            var details = new VerticalStackLayout { VerticalOptions = LayoutOptions.Center };
            Grid.SetColumn(details, 1);

            var name = new Label();
            name.SetBinding(Label.TextProperty, new Binding("Name"));
            name.Style = GetStyle("OaItemName");
            details.Children.Add(name);

            var course = new Label();
            course.SetBinding(Label.TextProperty, new Binding("CourseLabel"));
            course.Style = GetStyle("OaCourseTag");
            course.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasCourse"));
            // When IsCourseWaiting matches, the trigger replaces the course tag colour with the
            // theme's muted colour; once it stops matching, the styled colour returns.
            var courseWaiting = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("IsCourseWaiting"),
                Value = "True"
            };
            courseWaiting.Setters.Add(new Setter
            {
                Property = Label.TextColorProperty,
                Value = ThemeBinding.For(LookupResource("LpMutedLight"), LookupResource("LpMutedDark"))
            });
            course.Triggers.Add(courseWaiting);
            details.Children.Add(course);

            var notes = new Label();
            notes.SetBinding(Label.TextProperty, new Binding("Notes"));
            notes.Style = GetStyle("OaMeta");
            notes.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasNote"));
            details.Children.Add(notes);

            var rejection = new Label();
            rejection.SetBinding(Label.TextProperty, new Binding("RejectionText"));
            rejection.Style = GetStyle("OaMeta");
            rejection.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasRejectionNote"));
            // The theme binding picks the light or dark danger colour, as the other
            // ThemeBinding.For uses do.
            rejection.SetBinding(Label.TextColorProperty, ThemeBinding.For(LookupResource("LpDangerTextLight"), LookupResource("LpDangerTextDark")));
            details.Children.Add(rejection);
            row.Children.Add(details);

            var quantity = new Label();
            Grid.SetColumn(quantity, 2);
            quantity.SetBinding(Label.TextProperty, new Binding("Quantity"));
            quantity.Style = GetStyle("OaMeta");
            quantity.VerticalOptions = LayoutOptions.Center;
            row.Children.Add(quantity);

            var prices = new VerticalStackLayout { VerticalOptions = LayoutOptions.Center };
            Grid.SetColumn(prices, 3);

            var totalPrice = new Label();
            totalPrice.SetBinding(Label.TextProperty, new Binding("TotalPrice", converter: GetConverter("PriceConverter")));
            totalPrice.Style = GetStyle("OaStrong");
            totalPrice.HorizontalOptions = LayoutOptions.End;
            // When HasDiscount matches, the gross total is restyled as a smaller, muted,
            // struck-through line, and the discount and NetPrice lines below it become visible.
            // The reader then sees the old price, the cut, and the new price.
            var discounted = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("HasDiscount"),
                Value = "True"
            };
            discounted.Setters.Add(new Setter { Property = Label.TextDecorationsProperty, Value = TextDecorations.Strikethrough });
            discounted.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "InterRegular" });
            discounted.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 12d });
            discounted.Setters.Add(new Setter
            {
                Property = Label.TextColorProperty,
                Value = ThemeBinding.For(LookupResource("LpMutedLight"), LookupResource("LpMutedDark"))
            });
            totalPrice.Triggers.Add(discounted);
            prices.Children.Add(totalPrice);

            var discount = new Label
            {
                Style = GetStyle("OhSummaryDiscount"),
                FontSize = 11d,
                HorizontalOptions = LayoutOptions.End
            };
            discount.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasDiscount"));
            // FormattedText is built in code rather than bound, so each item gets its own "-" span
            // plus a span bound to Discount.
            discount.FormattedText = CreateNegativeAmount("Discount");
            prices.Children.Add(discount);

            var netPrice = new Label();
            netPrice.SetBinding(Label.TextProperty, new Binding("NetPrice", converter: GetConverter("PriceConverter")));
            netPrice.Style = GetStyle("OaStrong");
            netPrice.HorizontalOptions = LayoutOptions.End;
            netPrice.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasDiscount"));
            prices.Children.Add(netPrice);
            row.Children.Add(prices);

            // All four buttons share one cell with no rows or columns, so their visibility flags
            // decide which one shows; if several flags are true, the buttons overlap.
            var actions = new Grid { VerticalOptions = LayoutOptions.Center };
            Grid.SetColumn(actions, 4);
            actions.Children.Add(CreateActionButton("check_icon.png", IconActionKind.Outline, "MarkReadyCommand", "CanMarkReady"));
            // Uses the same check icon as MarkReady; the Success kind is the only visual
            // difference between the two.
            actions.Children.Add(CreateActionButton("check_icon.png", IconActionKind.Success, "DeliverCommand", "CanDeliver"));
            actions.Children.Add(CreateActionButton("chevron_right_icon.png", IconActionKind.Violet, "ResumeCommand", "CanResume"));
            actions.Children.Add(CreateActionButton("trash_icon.png", IconActionKind.Danger, "RemoveCommand", "CanRemove"));
            row.Children.Add(actions);

            itemPanel.Children.Add(row);

            var error = new Label();
            error.SetBinding(Label.TextProperty, new Binding("Error"));
            error.Style = GetStyle("ErrorText");
            error.FontSize = 12d;
            error.HorizontalTextAlignment = TextAlignment.Start;
            error.Margin = new Thickness(0, 0, 0, 6);
            // The error line shows only when the converter reports a non-empty Error, so null or
            // "" keeps it hidden.
            error.SetBinding(VisualElement.IsVisibleProperty, new Binding("Error", converter: GetConverter("IsNotNullOrEmptyConverter")));
            itemPanel.Children.Add(error);

            return itemPanel;
        }

        /// <summary>
        /// A new grid is returned on each call because a view can have only one parent. The star
        /// column takes the spare width and the auto column fits the value, which pushes amounts to
        /// the right edge.
        /// </summary>
        private static Grid CreateTwoColumnGrid()
        {
            return new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection(
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto))
            };
        }

        /// <summary>
        /// Puts a fixed "-" span before a span bound to path through PriceConverter. For an amount
        /// of 5, the label shows "-" followed by the converter's text for 5. The sign is added even
        /// if the bound value is already negative.
        /// </summary>
        private FormattedString CreateNegativeAmount(string path)
        {
            var text = new FormattedString();
            text.Spans.Add(new Span { Text = "-" });
            var amount = new Span();
            amount.SetBinding(Span.TextProperty, new Binding(path, converter: GetConverter("PriceConverter")));
            text.Spans.Add(amount);
            return text;
        }

        /// <summary>
        /// The icon and kind are set once, while the command and visibility are bound by path. Both
        /// paths resolve against whatever binding context the button inherits.
        /// </summary>
        private static IconActionButton CreateActionButton(string icon, IconActionKind kind, string commandPath, string visiblePath)
        {
            var button = new IconActionButton();
            button.SetValue(IconActionButton.IconProperty, ImageSource.FromFile(icon));
            button.SetValue(IconActionButton.KindProperty, kind);
            button.SetBinding(IconActionButton.CommandProperty, new Binding(commandPath));
            button.SetBinding(VisualElement.IsVisibleProperty, new Binding(visiblePath));
            return button;
        }

        private static BindingBase Translate(string key)
        {
            var extension = new TrExtension { Key = key };
            // Gets the binding straight from the TrExtension markup extension, as XAML would,
            // passing no service provider.
            return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
        }

        private Style GetStyle(string key) => (Style)LookupResource(key);

        private IValueConverter GetConverter(string key) => (IValueConverter)LookupResource(key);

        /// <summary>
        /// Resources declared on this view take precedence over application-level ones with the
        /// same key.
        /// </summary>
        private object LookupResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return value;
            // Application.Current is checked first, since there may be no application object when
            // the view is constructed.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // Nothing falls back to a default value, so a missing style, converter or colour key
            // stops construction with this exception.
            throw new KeyNotFoundException($"Resource '{key}' was not found.");
        }
    }
}
