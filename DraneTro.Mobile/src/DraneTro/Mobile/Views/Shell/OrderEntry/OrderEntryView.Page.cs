/*
 * Builds in code the order entry page's parts that its XAML does not define: the narrow header,
 * the catalog's badge, tag and row templates, the check panel's rows and totals, the pay sheet and
 * three small dialogs (manual price, remove line, rename check). SetupBindings does most of this
 * in one pass: it binds each dialog host's visibility to its view-model flag, stores templates in
 * Resources and then builds the selectors that read them. OnInflated runs later, once a host's
 * content exists. It fills the check panel, and it gives a dialog's scrim the dismiss command
 * listed for it in DialogHosts. Most parts are bound by property name to OrderEntryViewModel, and
 * check rows to OrderCheckLine.
 */
using CommunityToolkit.Maui.Behaviors;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Mobile.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

/// <summary>
/// The page's parts that its XAML leaves to code: the narrow header, the catalog's templates, the check's rows
/// and totals, the pay sheet, the small dialogs (manual price, remove a line, rename a check), and each dialog
/// host shown while its flag is set, its scrim dismissing it.
/// </summary>
public partial class OrderEntryView
{
    /// <summary>
    /// Each dialog host with the flag it is shown by, in the binding mode the sheets had (TwoWay where a
    /// dismissal may write the flag back), and the command its scrim's dismiss runs.
    /// </summary>
    private (ContentView Host, string Flag, BindingMode Mode, string Dismiss)[] DialogHosts =>
    [
        (NoteDialogHost, nameof(OrderEntryViewModel.IsNoteDialogOpen), BindingMode.OneWay, nameof(OrderEntryViewModel.CancelNoteCommand)),
        (ManageModsHost, nameof(OrderEntryViewModel.ManageModsShown), BindingMode.OneWay, nameof(OrderEntryViewModel.DismissManageModifiersCommand)),
        (CustomizerHost, nameof(OrderEntryViewModel.CustomizerVisible), BindingMode.TwoWay, nameof(OrderEntryViewModel.CancelCustomizerCommand)),
        (OrderTypePickerHost, nameof(OrderEntryViewModel.IsOrderTypeSheetOpen), BindingMode.OneWay, nameof(OrderEntryViewModel.CloseOrderTypePickerCommand)),
        (CourierTenderPickerHost, nameof(OrderEntryViewModel.CourierTenderPickerOpen), BindingMode.TwoWay, nameof(OrderEntryViewModel.CloseCourierTenderPickerCommand)),
        (TablePickerHost, nameof(OrderEntryViewModel.IsTableSheetOpen), BindingMode.OneWay, nameof(OrderEntryViewModel.CloseTablePickerCommand)),
        (CheckModPickerHost, nameof(OrderEntryViewModel.CheckModPickerOpen), BindingMode.TwoWay, nameof(OrderEntryViewModel.CloseCheckModPickerCommand)),
        (DiscountPickerHost, nameof(OrderEntryViewModel.DiscountPickerOpen), BindingMode.TwoWay, nameof(OrderEntryViewModel.CloseDiscountCommand)),
        (ClientPickerHost, nameof(OrderEntryViewModel.ClientPickerOpen), BindingMode.TwoWay, nameof(OrderEntryViewModel.DismissClientPickerCommand)),
    ];

    private void SetupBindings()
    {
        // Only the host, flag and mode are used here; the fourth field, the dismiss command's
        // name, is read later by OnInflated. With TwoWay, a host hidden from the view writes false
        // back to its flag.
        foreach (var (host, flag, mode, _) in DialogHosts)
            host.SetBinding(IsVisibleProperty, new Binding(flag, mode));

        // The cast throws if the resource is not an IValueConverter. The same converter formats
        // the header's amounts.
        var price = (IValueConverter)LookupResource("PriceConverter");
        OrderHeaderHost.Content = CreateNarrowHeader(price);

        // The three badge templates made in code go into Resources before the selector below is
        // built, because its lookups read these same keys.
        Resources["ItemBadgeFavorite"] = CreateStarBadgeTemplate();
        Resources["ItemBadgeAgeRestricted"] = CreateAgeBadgeTemplate();
        Resources["ItemBadgeOutOfStock"] = CreateAlertBadgeTemplate();
        // The selector gets one template per badge kind; the casts to DataTemplate? allow a lookup
        // that finds nothing to leave that slot null.
        Resources["ItemBadgeTemplates"] = new CatalogItemBadgeTemplateSelector
        {
            Spicy1 = (DataTemplate?)FindStaticResource("ItemBadgeSpicy1"),
            Spicy2 = (DataTemplate?)FindStaticResource("ItemBadgeSpicy2"),
            Spicy3 = (DataTemplate?)FindStaticResource("ItemBadgeSpicy3"),
            Vegan = (DataTemplate?)FindStaticResource("ItemBadgeVegan"),
            Favorite = (DataTemplate?)FindStaticResource("ItemBadgeFavorite"),
            AgeRestricted = (DataTemplate?)FindStaticResource("ItemBadgeAgeRestricted"),
            OutOfStock = (DataTemplate?)FindStaticResource("ItemBadgeOutOfStock"),
        };
        // The tag templates are stored before the tag selector is made, in the same order as the
        // badges above.
        Resources["ItemTagVariants"] = CreateItemTagVariantsTemplate();
        Resources["ItemTagModifiers"] = CreateItemTagModifiersTemplate();
        Resources["ItemTagTemplates"] = CreateItemTagSelector();
        // Each list gets its own template object from a separate call, so ItemList and SearchList
        // share no template instance.
        ItemList.ItemTemplate = CreateItemRowTemplate();
        SearchList.ItemTemplate = CreateItemRowTemplate();
        ItemGrid.ItemTemplate = CreateCatalogItemTemplate();
        // Build is passed as the template's factory, so each category card in the ribbon is built
        // by a fresh call to it.
        BindableLayout.SetItemTemplate(CategoryRibbon, new DataTemplate(new CategoryCardTemplate(this).Build));

        // A plain path binding, so the host follows ManualPriceOpen one way only; nothing here
        // writes the flag back.
        ManualPriceHost.SetBinding(IsVisibleProperty, new Binding(nameof(OrderEntryViewModel.ManualPriceOpen)));
        // The entry uses the numeric keyboard, and the confirm button is enabled only while
        // CanConfirmManualPrice allows it.
        ManualPriceHost.Content = CreateDialog(Title(ManualPriceTitleBinding()), Field(ManualPriceTextBinding(BindingMode.TwoWay), Keyboard.Numeric),
            CancelManualPriceCommandBinding, ConfirmManualPriceCommandBinding(), CanConfirmManualPriceBinding(), "orders.manualPrice.add");
        RemoveLineConfirmHost.SetBinding(IsVisibleProperty, IsRemoveLineConfirmOpenBinding());
        var removeName = Title(RemoveLineNameBinding());
        // This dialog has no field and no can-confirm binding, so its confirm button is never
        // disabled; the title slot holds a stack with the fixed message above the line's name.
        RemoveLineConfirmHost.Content = CreateDialog(new VerticalStackLayout { Spacing = 8, Children = { Title(Tr("ordersActive.removeItem.message")), removeName } },
            null, CancelRemoveLineCommandBinding, ConfirmRemoveLineCommandBinding(), null, "ordersActive.removeItem.confirm");
        TabRenameHost.SetBinding(IsVisibleProperty, TabRenameOpenBinding());
        // Rename works like manual price: a two-way text field, with confirm gated by
        // CanConfirmTabRename.
        TabRenameHost.Content = CreateDialog(Title(Tr("orders.tab.rename")), Field(TabRenameTextBinding(BindingMode.TwoWay), Keyboard.Default),
            CancelTabRenameCommandBinding, ConfirmTabRenameCommandBinding(), CanConfirmTabRenameBinding(), "orders.receipt.save");

        // The pay sheet is shown while any of its panes is open, as PaySheetIsAnyOpenBinding
        // reports.
        PaySheetHost.SetBinding(IsVisibleProperty, PaySheetIsAnyOpenBinding());
        // The template's content is made right away and kept, so this host is filled once here and
        // not through OnInflated.
        PaySheetHost.Content = (View)CreatePaySheetTemplate().CreateContent();
    }

    /// <summary>
    /// The header shown on a narrow screen: the order's total, the search and menu switches, and the check's switch
    /// beside them.
    /// </summary>
    private View CreateNarrowHeader(IValueConverter price)
    {
        // The cast and the indexing below rely on the exact layout that CreateOrderHeader returns;
        // if that layout changes, these casts throw InvalidCastException.
        var header = (VerticalStackLayout)CreateOrderHeader(price);
        // The header's second child is the search switch (its icon last), its third the menu switch (its button last).
        ((Label)((Grid)header[1])[2]).SetBinding(Label.TextProperty, Tr("orders.search"));
        ((Button)((Grid)header[2])[1]).SetBinding(Button.TextProperty, Tr("orders.menu"));
        // The check switch is added last, after the search and menu switches. It is shown only
        // while IsViewSwitchVisible is set.
        var check = new Button();
        check.SetBinding(Button.TextProperty, Tr("ordersActive.check"));
        check.SetBinding(Button.CommandProperty, static (OrderEntryViewModel order) => order.ShowCheckCommand);
        check.SetBinding(IsVisibleProperty, static (OrderEntryViewModel order) => order.IsViewSwitchVisible);
        header.Add(check);
        return header;
    }

    /// <summary>
    /// Called once a host's content is built from its template: the check panel gets its rows' templates and
    /// totals, a dialog's scrim the command that dismisses it.
    /// </summary>
    private void OnInflated(ContentView host)
    {
        // The check panel is matched first and returns early, so it is never treated as a dialog
        // host.
        if (host == CheckHost)
        {
            // Check rows take one of two templates, chosen per row by CheckRowTemplates: course
            // separators get CreateCheckRowView and every other row gets the line template.
            var rows = host.Content.FindByName<ReorderStackLayout>("CheckRowsBlock");
            BindableLayout.SetItemTemplateSelector(rows, new CheckRowTemplates(CreateCheckLineTemplate((IValueConverter)LookupResource("PriceConverter")),
                new DataTemplate(CreateCheckRowView)));
            // The totals are built in code and placed in the panel's named slot.
            host.Content.FindByName<ContentView>("CheckSummaryHost").Content = CreateCheckSummary();
            return;
        }
        // A host missing from DialogHosts yields a default tuple whose Host is null, so the
        // pattern fails and nothing is bound. The scrim's first child must be the dismiss button.
        // A command that is already set, such as one from CreateDialog, is left in place.
        if (DialogHosts.FirstOrDefault(d => d.Host == host) is { Host: not null } dialog
            && host.Content is Grid scrim && scrim.Children.FirstOrDefault() is Button dismiss && !dismiss.IsSet(Button.CommandProperty))
            dismiss.SetBinding(Button.CommandProperty, new Binding(dialog.Dismiss));
    }

    /// <summary>A check row is a line or a course divider.</summary>
    private sealed class CheckRowTemplates(DataTemplate line, DataTemplate course) : DataTemplateSelector
    {
        /// <summary>
        /// Any item that is not a CourseSeparatorRow, whatever its type, gets the line template.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container) =>
            item is CourseSeparatorRow ? course : line;
    }

    /// <summary>The check's totals: subtotal, each tax, the card and coupon discounts, and the total to pay.</summary>
    private View CreateCheckSummary()
    {
        // money carries the price converter and plain carries none; each is passed to the helper
        // that builds the binding for a line.
        var money = new BindingExtension { Converter = (IValueConverter)LookupResource("PriceConverter") };
        var plain = new BindingExtension();
        // Tax rows use the same amount-line template as the fixed lines, so all totals line up
        // alike.
        var taxes = new VerticalStackLayout();
        taxes.SetBinding(BindableLayout.ItemsSourceProperty, TaxRowsBinding(plain));
        BindableLayout.SetItemTemplate(taxes, new DataTemplate(CreateAmountLineTemplate));
        // The total is bound directly to DiscountedTotal, with the same converter as the other
        // amounts.
        var total = AmountLine("orders.receipt.summary.total", new Binding(nameof(OrderEntryViewModel.DiscountedTotal), converter: money.Converter));
        var summary = new VerticalStackLayout
        {
            Spacing = 4,
            Children =
            {
                AmountLine("orders.receipt.summary.subtotal", SubtotalBinding(money)),
                taxes,
                AmountLine("orders.receipt.summary.cardDiscount", CardDiscountBinding(money), HasCardDiscountBinding(plain)),
                AmountLine("orders.receipt.summary.couponDiscount", CouponDiscountBinding(money), HasCouponDiscountBinding(plain)),
                total,
            },
        };
        // The whole block, taxes included, is hidden while IsSummaryVisible is false.
        summary.SetBinding(IsVisibleProperty, IsSummaryVisibleBinding(plain));
        return summary;
    }

    /// <summary>A line of the totals as a tax line looks: its caption translated, its amount bound.</summary>
    private Grid AmountLine(string captionKey, BindingBase amount, BindingBase? shown = null)
    {
        // Child 0 of the template is the caption and child 1 the amount; the casts depend on that
        // order.
        var line = CreateAmountLineTemplate();
        ((Label)line[0]).SetBinding(Label.TextProperty, Tr(captionKey));
        ((Label)line[1]).SetBinding(Label.TextProperty, amount);
        // With no shown binding the line is always visible; the card and coupon discounts pass
        // one, so each shows only while it applies.
        if (shown is not null)
            line.SetBinding(IsVisibleProperty, shown);
        return line;
    }

    /// <summary>
    /// A check line: its stepper, total, modifiers and note, and its actions (move, note, modifiers, postpone,
    /// remove) behind the "⋯" button.
    /// </summary>
    private static DataTemplate CreateCheckLineTemplate(IValueConverter lineTotalConverter) =>
        new(() =>
        {
            // Two thin bars, one above and one below the row, each visible by its own flag, mark
            // where the line sits next to a course divider.
            var beforeCourse = new BoxView { HeightRequest = 2 };
            beforeCourse.SetBinding(VisualElement.IsVisibleProperty, static (OrderCheckLine line) => line.IsBeforeCourse);

            var afterCourse = new BoxView { HeightRequest = 2 };
            afterCourse.SetBinding(VisualElement.IsVisibleProperty, static (OrderCheckLine line) => line.IsAfterCourse);

            var name = new Label { VerticalOptions = LayoutOptions.Center };
            name.SetBinding(Label.TextProperty, static (OrderCheckLine line) => line.Name);

            // A pause mark shows beside the name while the line is postponed.
            var postponed = new Label { Text = "⏸", VerticalOptions = LayoutOptions.Center };
            postponed.SetBinding(VisualElement.IsVisibleProperty, static (OrderCheckLine line) => line.IsPostponed);

            // A reorder mark shows while the line is the target of a reorder.
            var reorderTarget = new Label { Text = "⇅", VerticalOptions = LayoutOptions.Center };
            reorderTarget.SetBinding(VisualElement.IsVisibleProperty, static (OrderCheckLine line) => line.IsReorderTarget);

            var decrement = new Button { Text = "−" };
            decrement.SetBinding(Button.CommandProperty, static (OrderCheckLine line) => line.DecrementCommand);

            // The quantity is bound straight into the label's text; the binding turns the number
            // into a string.
            var quantity = new Label { VerticalOptions = LayoutOptions.Center };
            quantity.SetBinding(Label.TextProperty, static (OrderCheckLine line) => line.Quantity);

            var increment = new Button { Text = "+" };
            increment.SetBinding(Button.CommandProperty, static (OrderCheckLine line) => line.IncrementCommand);

            // The stepper hides as a whole while ShowStepper is false, taking both buttons and the
            // quantity with it.
            var stepper = new HorizontalStackLayout { Spacing = 4, Children = { decrement, quantity, increment } };
            stepper.SetBinding(VisualElement.IsVisibleProperty, static (OrderCheckLine line) => line.ShowStepper);

            var total = new Label { VerticalOptions = LayoutOptions.Center };
            // The line total uses the converter passed in, so the template has no need of page
            // resources.
            total.SetBinding(Label.TextProperty, static (OrderCheckLine line) => line.LineTotal, converter: lineTotalConverter);

            var openActions = new Button { Text = "⋯" };
            openActions.SetBinding(Button.CommandProperty, static (OrderCheckLine line) => line.OpenActionsCommand);

            // The name takes the star column, and the five marks, stepper, total and action button
            // each take an auto column.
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

            // The modifier summary and the note each appear only while the line has one.
            var modifiers = new Label { FontSize = 12 };
            modifiers.SetBinding(Label.TextProperty, static (OrderCheckLine line) => line.ModifierSummary);
            modifiers.SetBinding(VisualElement.IsVisibleProperty, static (OrderCheckLine line) => line.HasModifiers);

            var note = new Label { FontSize = 12 };
            note.SetBinding(Label.TextProperty, static (OrderCheckLine line) => line.Note);
            note.SetBinding(VisualElement.IsVisibleProperty, static (OrderCheckLine line) => line.HasNote);

            // The action buttons below sit in one row, shown only while ActionsOpen is set;
            // managing modifiers and postponing also hide per line through their own flags.
            var moveUp = new Button { Text = "▲" };
            moveUp.SetBinding(Button.CommandProperty, static (OrderCheckLine line) => line.MoveUpCommand);

            var moveDown = new Button { Text = "▼" };
            moveDown.SetBinding(Button.CommandProperty, static (OrderCheckLine line) => line.MoveDownCommand);

            var editNote = new Button();
            editNote.SetBinding(Button.TextProperty, Tr("orders.receipt.line.note"));
            editNote.SetBinding(Button.CommandProperty, static (OrderCheckLine line) => line.EditNoteCommand);

            var manageModifiers = new Button();
            manageModifiers.SetBinding(Button.TextProperty, Tr("orders.manageMods.title"));
            manageModifiers.SetBinding(Button.CommandProperty, static (OrderCheckLine line) => line.ManageModifiersCommand);
            manageModifiers.SetBinding(VisualElement.IsVisibleProperty, static (OrderCheckLine line) => line.CanManageModifiers);

            var postpone = new Button { Text = "⏸" };
            postpone.SetBinding(Button.CommandProperty, static (OrderCheckLine line) => line.TogglePostponeCommand);
            postpone.SetBinding(VisualElement.IsVisibleProperty, static (OrderCheckLine line) => line.CanPostpone);

            var remove = new Button { Text = "✕" };
            remove.SetBinding(Button.CommandProperty, static (OrderCheckLine line) => line.RemoveCommand);

            var actionsRow = new HorizontalStackLayout { Spacing = 6, Children = { moveUp, moveDown, editNote, manageModifiers, postpone, remove } };
            actionsRow.SetBinding(VisualElement.IsVisibleProperty, static (OrderCheckLine line) => line.ActionsOpen);

            var root = new VerticalStackLayout
            {
                Children = { beforeCourse, mainRow, modifiers, note, actionsRow, afterCourse },
            };

            // A tap runs the line's TapCommand, and TouchBehavior from CommunityToolkit.Maui adds
            // a long press that runs LongPressCommand.
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, static (OrderCheckLine line) => line.TapCommand);
            root.GestureRecognizers.Add(tap);

            var touch = new TouchBehavior();
            touch.SetBinding(TouchBehavior.LongPressCommandProperty, static (OrderCheckLine line) => line.LongPressCommand);
            root.Behaviors.Add(touch);

            return root;
        });

    /// <summary>
    /// Every dialog title uses the ConfirmDialogTitle style.
    /// </summary>
    private Label Title(BindingBase text) => LabelOf(text, "ConfirmDialogTitle");

    private static Entry Field(BindingBase text, Keyboard keyboard)
    {
        // The caller passes a TwoWay binding, so typing writes straight back to the view model.
        var field = new Entry { Keyboard = keyboard };
        field.SetBinding(Entry.TextProperty, text);
        return field;
    }

    /// <summary>
    /// A small dialog on the scrim: its title, an optional field, Cancel and a confirm button. The scrim and Cancel
    /// run the cancel command, each with a binding of its own.
    /// </summary>
    private Grid CreateDialog(View title, View? field, Func<BindingBase> cancel, BindingBase confirm, BindingBase? canConfirm, string confirmKey)
    {
        // The dismiss button is the scrim's first child and covers it, and the surface added after
        // it draws above. A tap outside the surface therefore runs cancel.
        var dismiss = new Button { Style = (Style)LookupResource("DialogDismiss") };
        dismiss.SetBinding(Button.CommandProperty, cancel());
        var cancelButton = new Button { Style = (Style)LookupResource("UiBtnGhost") };
        cancelButton.SetBinding(Button.TextProperty, Tr("orders.receipt.cancel"));
        cancelButton.SetBinding(Button.CommandProperty, cancel());
        var confirmButton = new Button { Style = (Style)LookupResource("UiBtnAction") };
        confirmButton.SetBinding(Button.TextProperty, Tr(confirmKey));
        confirmButton.SetBinding(Button.CommandProperty, confirm);
        // With no canConfirm, confirm stays enabled whatever the input.
        if (canConfirm is not null)
            confirmButton.SetBinding(IsEnabledProperty, canConfirm);
        var body = new VerticalStackLayout { Padding = new Thickness(24, 20), Spacing = 16, Children = { title } };
        if (field is not null)
            body.Add(field);
        // The buttons are right-aligned, with Cancel before confirm.
        body.Add(new HorizontalStackLayout { Spacing = 12, HorizontalOptions = LayoutOptions.End, Children = { cancelButton, confirmButton } });
        return new Grid
        {
            Style = (Style)LookupResource("DialogScrim"),
            Children = { dismiss, new Border { Style = (Style)LookupResource("OfferDialogSurface"), Content = body } },
        };
    }
}
