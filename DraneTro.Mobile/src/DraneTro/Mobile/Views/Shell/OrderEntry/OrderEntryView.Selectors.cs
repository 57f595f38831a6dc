/*
 * Builds in code the order's selectors and two of its sheets. The selectors template holds the
 * table control and the preview header, and the drop-down overlay sits over them. The discount
 * sheet covers a discount card search and selection, coupon entry and the discount total. The
 * client sheet switches between find, attached, create and address modes. Small helpers
 * (BoundLabel, BoundEntry, BoundButton, Section, BoundList, LabelOf, Row) bind controls by
 * property path and reuse named styles. CreateSheet wraps content on a scrim whose dismiss button
 * has no command yet. OnInflated in the sibling part gives it one from DialogHosts once the
 * sheet's host is filled.
 */
using DraneTro.Core.ViewModels.OrderEntry;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

/// <summary>
/// The order's selectors and the sheets they open, built in code as the view's other dialogs are: the selectors
/// part with its split-layout dropdowns, the discount sheet and the client sheet.
/// </summary>
public partial class OrderEntryView
{
    /// <summary>
    /// The table picker or number and the preview header, with the dropdowns the split layout opens over them.
    /// A control template, so the check panel's XAML places it and its content takes the panel's binding context.
    /// </summary>
    private ControlTemplate CreateOrderSelectorsTemplate() => new(() =>
    {
        // The casts depend on CreateOrderSelectorsPart's layout: the preview header is child 0,
        // and child 1 is the selectors bar whose first child is the table control.
        var part = (VerticalStackLayout)CreateOrderSelectorsPart();
        // The preview header leads the part, the selectors bar with the table control follows it.
        ((View)part.Children[0]).SetBinding(IsVisibleProperty, nameof(OrderEntryViewModel.IsPreviewMode));
        var tableControl = (Grid)((VerticalStackLayout)part.Children[1]).Children[0];
        // The overlay is added after the part, so it draws over the part in the same cell,
        // anchored to the table control it is given.
        return new Grid { Children = { part, CreateSelectDropdownOverlay(tableControl) } };
    });

    /// <summary>
    /// The label's text comes from the path, and it uses the MutedText style unless told otherwise.
    /// </summary>
    private Label BoundLabel(string textPath, string? visiblePath = null, string style = "MutedText") =>
        LabelOf(new Binding(textPath), style, visiblePath);

    /// <summary>
    /// The text is two-way; the placeholder is a translated key and is set only when a key is
    /// given.
    /// </summary>
    private static Entry BoundEntry(string textPath, string? placeholderKey = null)
    {
        var entry = new Entry();
        entry.SetBinding(Entry.TextProperty, new Binding(textPath, BindingMode.TwoWay));
        if (placeholderKey is not null) entry.SetBinding(Entry.PlaceholderProperty, Tr(placeholderKey));
        return entry;
    }

    /// <summary>
    /// Buttons default to the ActionChip style, and their command is bound by path to the current
    /// binding context.
    /// </summary>
    private Button BoundButton(string commandPath, string textKey, string style = "ActionChip")
    {
        var button = new Button { Style = StyleResource(style) };
        button.SetBinding(Button.TextProperty, Tr(textKey));
        button.SetBinding(Button.CommandProperty, commandPath);
        return button;
    }

    /// <summary>
    /// A section shows or hides all its views together by one boolean path, and the views keep the
    /// order given.
    /// </summary>
    private static VerticalStackLayout Section(string visiblePath, params View[] views)
    {
        var section = new VerticalStackLayout { Spacing = 8 };
        section.SetBinding(IsVisibleProperty, visiblePath);
        foreach (var view in views) section.Children.Add(view);
        return section;
    }

    /// <summary>
    /// The item factory is called once for each item in the bound collection.
    /// </summary>
    private static VerticalStackLayout BoundList(string itemsPath, Func<object> item)
    {
        var list = new VerticalStackLayout { Spacing = 6 };
        list.SetBinding(BindableLayout.ItemsSourceProperty, itemsPath);
        BindableLayout.SetItemTemplate(list, new DataTemplate(item));
        return list;
    }

    /// <summary>
    /// A dismissable sheet holding <paramref name="content"/> in a scroll; its scrim's dismiss gets its command from
    /// <see cref="DialogHosts"/> once the sheet's host is filled, as the other dialogs' do.
    /// </summary>
    private Grid CreateSheet(BindingBase title, params View[] content)
    {
        // The dismiss button is added first and with no command, because OnInflated gives it the
        // command listed in DialogHosts. It must stay the scrim's first child.
        var scrim = new Grid { Style = StyleResource("DialogScrim") };
        scrim.Children.Add(new Button { Style = StyleResource("DialogDismiss") });
        var heading = new Label { Style = StyleResource("CardTitle"), FontSize = 20 };
        heading.SetBinding(Label.TextProperty, title);
        var body = new VerticalStackLayout { Spacing = 14, Children = { heading } };
        foreach (var view in content) body.Children.Add(view);
        // Content longer than 560 units scrolls inside the surface rather than growing the sheet.
        scrim.Children.Add(new Border { Style = StyleResource("DialogSurface"), Content = new ScrollView { MaximumHeightRequest = 560, Content = body } });
        return scrim;
    }

    /// <summary>The discount sheet: a discount card found by its search, the coupons typed in, and what they take off.</summary>
    private DataTemplate CreateDiscountPickerTemplate() => new(() =>
    {
        // The chosen card's row shows while a card is selected, and the search block below uses
        // the same binding through InverseBoolConverter, so exactly one of the two is visible.
        var selected = new Grid { ColumnDefinitions = { new(GridLength.Star), new(GridLength.Auto) } };
        selected.SetBinding(IsVisibleProperty, CreateCardSelectedBinding());
        var committed = new VerticalStackLayout();
        committed.Children.Add(LabelOf(CreateCommittedCardNameBinding(), "CardSubtitle"));
        committed.Children.Add(LabelOf(CreateCommittedCardOwnerBinding(), "MutedText"));
        selected.Children.Add(committed);
        var remove = new Button { Style = StyleResource("ActionChip"), Text = "✕" };
        remove.SetBinding(Button.CommandProperty, CreateRemoveCardBinding());
        Grid.SetColumn(remove, 1);
        selected.Children.Add(remove);

        var cardSearch = new Entry();
        cardSearch.SetBinding(Entry.TextProperty, CreateCardSearchInputBinding(BindingMode.TwoWay));
        cardSearch.SetBinding(Entry.PlaceholderProperty, Tr("orders.pay.discountCard.search"));
        var searchCards = new Button { Style = StyleResource("ActionChip") };
        searchCards.SetBinding(Button.TextProperty, Tr("orders.pay.search"));
        searchCards.SetBinding(Button.CommandProperty, CreateSearchCardsBinding());
        var notFound = LabelOf(Tr("orders.pay.discountCard.notFound"), "MutedText");
        notFound.SetBinding(IsVisibleProperty, CreateCardNotFoundBinding());
        var results = new VerticalStackLayout { Spacing = 6 };
        results.SetBinding(BindableLayout.ItemsSourceProperty, CreateCardResultsBinding());
        BindableLayout.SetItemTemplate(results, new DataTemplate(() =>
        {
            // Each result is a card under a transparent button. The texts and border ignore input,
            // so a tap anywhere on the card reaches the button and runs the card's select command.
            var card = new Grid();
            var texts = new VerticalStackLayout { InputTransparent = true };
            texts.Children.Add(LabelOf(CreateDiscountCardNameBinding(), "CardSubtitle"));
            texts.Children.Add(LabelOf(CreateDiscountCardOwnerBinding(), "MutedText"));
            card.Children.Add(new Border { Style = StyleResource("Card"), InputTransparent = true, Content = texts });
            var select = new Button { BackgroundColor = Colors.Transparent };
            select.SetBinding(Button.CommandProperty, CreateDiscountCardSelectBinding());
            card.Children.Add(select);
            return card;
        }));
        var search = new VerticalStackLayout { Spacing = 8 };
        search.SetBinding(IsVisibleProperty, CreateCardSelectedBinding((IValueConverter)Resource("InverseBoolConverter")));
        search.Children.Add(Row(cardSearch, searchCards));
        search.Children.Add(notFound);
        search.Children.Add(results);
        var cards = new VerticalStackLayout { Spacing = 8 };
        // The whole card block, heading included, shows only while HasDiscountCards is set.
        cards.SetBinding(IsVisibleProperty, CreateHasDiscountCardsBinding());
        cards.Children.Add(LabelOf(Tr("orders.pay.discountCard"), "SectionHeader"));
        cards.Children.Add(selected);
        cards.Children.Add(search);

        var coupon = new Entry();
        coupon.SetBinding(Entry.TextProperty, CreateCouponInputBinding(BindingMode.TwoWay));
        coupon.SetBinding(Entry.PlaceholderProperty, Tr("orders.pay.coupon.placeholder"));
        // The error text shows only while CouponError is not null or empty.
        var couponError = BoundLabel(nameof(OrderEntryViewModel.CouponError));
        couponError.SetBinding(IsVisibleProperty, new Binding(nameof(OrderEntryViewModel.CouponError),
            converter: (IValueConverter)Resource("IsNotNullOrEmptyConverter")));
        // Each coupon chip binds to its own CouponChipRow: code, name, and a remove button that
        // runs the row's command.
        var coupons = BoundList(nameof(OrderEntryViewModel.Coupons), () =>
        {
            var chip = new Grid { ColumnDefinitions = { new(GridLength.Auto), new(GridLength.Star), new(GridLength.Auto) }, ColumnSpacing = 8 };
            chip.Children.Add(BoundLabel(nameof(CouponChipRow.Code), style: "CardSubtitle"));
            var name = BoundLabel(nameof(CouponChipRow.Name));
            Grid.SetColumn(name, 1);
            chip.Children.Add(name);
            var removeCoupon = new Button { Style = StyleResource("ActionChip"), Text = "✕" };
            removeCoupon.SetBinding(Button.CommandProperty, nameof(CouponChipRow.RemoveCommand));
            Grid.SetColumn(removeCoupon, 2);
            chip.Children.Add(removeCoupon);
            return chip;
        });
        coupons.SetBinding(IsVisibleProperty, nameof(OrderEntryViewModel.HasCoupons));

        // The discount amount uses the price converter, and its row shows only while HasDiscount
        // is set.
        var amount = LabelOf(new Binding(nameof(OrderEntryViewModel.DiscountAmount), converter: (IValueConverter)Resource("PriceConverter")), "SectionHeader");
        var total = Row(LabelOf(Tr("orders.pay.discount"), "MutedText"), amount);
        total.SetBinding(IsVisibleProperty, nameof(OrderEntryViewModel.HasDiscount));

        // The apply button reuses the search caption key. Done runs CloseDiscountCommand, the same
        // command DialogHosts gives this sheet's scrim.
        return CreateSheet(Tr("orders.pay.discount"),
            cards, LabelOf(Tr("orders.pay.coupon"), "SectionHeader"),
            Row(coupon, BoundButton(nameof(OrderEntryViewModel.ApplyCouponCommand), "orders.pay.search")),
            couponError, coupons, total,
            BoundButton(nameof(OrderEntryViewModel.CloseDiscountCommand), "orders.manageMods.done", "DialogBtnPrimary"));
    });

    private Label LabelOf(BindingBase text, string style, string? visiblePath = null)
    {
        // The style is required and the visibility path is optional; without a path the label is
        // always shown.
        var label = new Label { Style = StyleResource(style) };
        label.SetBinding(Label.TextProperty, text);
        if (visiblePath is not null) label.SetBinding(IsVisibleProperty, visiblePath);
        return label;
    }

    /// <summary>A field that takes the row's width, with its action beside it.</summary>
    private static Grid Row(View field, View action)
    {
        // The field takes the star column, and the action goes into the auto column at index 1.
        var row = new Grid { ColumnDefinitions = { new(GridLength.Star), new(GridLength.Auto) }, ColumnSpacing = 8 };
        row.Children.Add(field);
        Grid.SetColumn(action, 1);
        row.Children.Add(action);
        return row;
    }

    /// <summary>
    /// The client sheet, one mode at a time: finding a client (search, results, a new one), the staged client with
    /// the delivery addresses, the new client's form, and the new address's form; each mode has its footer.
    /// </summary>
    private DataTemplate CreateClientPickerTemplate() => new(() =>
    {
        // The prefix makes paths such as "ClientPicker.FormFirstName" reach through the view
        // model's ClientPicker property, so the form fields bind to that object.
        const string picker = nameof(OrderEntryViewModel.ClientPicker) + ".";
        // The spinner runs and shows by the same flag, so it is visible only while a search is
        // running.
        var searching = new ActivityIndicator();
        searching.SetBinding(ActivityIndicator.IsRunningProperty, nameof(OrderEntryViewModel.IsClientSearching));
        searching.SetBinding(IsVisibleProperty, nameof(OrderEntryViewModel.IsClientSearching));
        var search = new Entry { Keyboard = Keyboard.Telephone };
        search.SetBinding(Entry.TextProperty, new Binding(nameof(OrderEntryViewModel.ClientSearchText), BindingMode.TwoWay));
        // The placeholder here is bound to a view-model property, not to a translated key as in
        // BoundEntry.
        search.SetBinding(Entry.PlaceholderProperty, nameof(OrderEntryViewModel.ClientPhonePlaceholder));
        var newClient = BoundButton(nameof(OrderEntryViewModel.BeginNewClientCommand), "crm.form.addTitle");
        newClient.SetBinding(IsVisibleProperty, nameof(OrderEntryViewModel.ShowNewClientButton));
        // Find mode holds the phone search, spinner, search error, status, results list and a
        // new-client button shown by ShowNewClientButton.
        var find = Section(nameof(OrderEntryViewModel.IsClientFindMode), search, searching,
            BoundLabel(nameof(OrderEntryViewModel.ClientSearchError), nameof(OrderEntryViewModel.HasClientSearchError)),
            CreateClientPickerStatus(), BoundList(nameof(OrderEntryViewModel.ClientResults), CreateCustomerSuggestionItem), newClient);

        var detach = new Button { Style = StyleResource("ActionChip"), Text = "✕" };
        detach.SetBinding(Button.CommandProperty, nameof(OrderEntryViewModel.DetachClientCommand));
        var addAddress = BoundButton(nameof(OrderEntryViewModel.BeginAddClientAddressCommand), "crm.form.addAddress");
        addAddress.SetBinding(IsVisibleProperty, nameof(OrderEntryViewModel.CanAddClientAddress));
        // The address list is a nested section inside attached mode. The no-addresses note and the
        // add button each keep their own visibility within it.
        var attached = Section(nameof(OrderEntryViewModel.IsClientAttachedMode),
            Row(BoundLabel(nameof(OrderEntryViewModel.StagedClientName), style: "CpName"), detach),
            BoundLabel(nameof(OrderEntryViewModel.StagedClientPhoneDisplay), nameof(OrderEntryViewModel.HasStagedClientPhone)),
            BoundLabel(nameof(OrderEntryViewModel.StagedClientCardName), nameof(OrderEntryViewModel.StagedClientHasCard)),
            BoundLabel(nameof(OrderEntryViewModel.ClientSaveWarning), nameof(OrderEntryViewModel.HasClientSaveWarning)),
            Section(nameof(OrderEntryViewModel.IsAddressListVisible),
                LabelOf(Tr("orders.client.noAddresses"), "MutedText", nameof(OrderEntryViewModel.HasNoAddresses)),
                BoundList(nameof(OrderEntryViewModel.ClientAddresses), CreateClientAddressItem), addAddress));

        var phone = new Entry { Keyboard = Keyboard.Telephone };
        phone.SetBinding(Entry.TextProperty, new Binding(nameof(OrderEntryViewModel.NewClientPhone), BindingMode.TwoWay));
        phone.SetBinding(Entry.PlaceholderProperty, nameof(OrderEntryViewModel.ClientPhonePlaceholder));
        // The "+" button runs ApplyClientPhoneDialCodeCommand next to the new client's phone
        // field.
        var dialCode = new Button { Style = StyleResource("ActionChip"), Text = "+" };
        dialCode.SetBinding(Button.CommandProperty, nameof(OrderEntryViewModel.ApplyClientPhoneDialCodeCommand));
        var create = Section(nameof(OrderEntryViewModel.IsClientCreateMode),
            BoundEntry(picker + "FormFirstName", "profile.firstName"), BoundEntry(picker + "FormLastName", "profile.lastName"),
            Row(phone, dialCode), BoundEntry(picker + "FormEmail", "signup.email"),
            LabelOf(Tr("signup.emailInvalidFormat"), "MutedText", nameof(OrderEntryViewModel.HasClientEmailError)),
            LabelOf(Tr("orders.client.contactHint"), "MutedText", nameof(OrderEntryViewModel.ShowClientContactHint)),
            BoundLabel(picker + "SubmitError"),
            BoundLabel(nameof(OrderEntryViewModel.NewClientCardHint), nameof(OrderEntryViewModel.HasNewClientCardHint)));

        // Address mode edits the new address's fields on the ClientPicker object and shows its
        // AddressError.
        var address = Section(nameof(OrderEntryViewModel.IsClientAddressMode),
            BoundEntry(picker + "FormStreet", "crm.form.street"), BoundEntry(picker + "FormHouseNumber", "crm.form.houseNumber"),
            BoundEntry(picker + "FormFlat", "crm.form.flat"), BoundEntry(picker + "FormPostalCode", "crm.form.postalCode"),
            BoundEntry(picker + "FormCity", "crm.form.city"), BoundEntry(picker + "FormAddressNotes", "crm.form.addressNotes"),
            BoundLabel(picker + "AddressError"));

        // The sheet's title follows ClientPickerTitle, and the footers built for each mode follow
        // the four sections.
        return CreateSheet(new Binding(nameof(OrderEntryViewModel.ClientPickerTitle)),
            find, attached, create, address, CreateClientPickerFooters());
    });

    /// <summary>One of the staged client's addresses, marked while it is the chosen one; a tap chooses it.</summary>
    private object CreateClientAddressItem()
    {
        // The result is returned as object so it can serve as a DataTemplate factory. The "as
        // Style" casts leave a style null if the resource is of another type.
        var card = new Border
        {
            Style = LookupResource("CpAddr") as Style
        };

        // While the item's IsSelected matches the trigger's value, the card takes the accent
        // stroke and the second card background.
        var selectedTrigger = new DataTrigger(typeof(Border))
        {
            Binding = new Binding("IsSelected"),
            Value = "True"
        };
        selectedTrigger.Setters.Add(new Setter { Property = Border.StrokeProperty, Value = LookupResource("LpAccentBrush") });
        selectedTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundProperty, Value = LookupResource("LpBgCard2Brush") });
        card.Triggers.Add(selectedTrigger);

        var content = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(16d, GridUnitType.Absolute)),
                new ColumnDefinition(GridLength.Star)
            },
            ColumnSpacing = 8d
        };

        // The check icon sits in the fixed 16-unit column and is visible only for the selected
        // address.
        var checkIcon = new Controls.TintedImage.TintedImage();
        Grid.SetColumn(checkIcon, 0);
        checkIcon.Source = ImageSource.FromFile("check_icon.png");
        checkIcon.Style = LookupResource("CpAccentIcon") as Style;
        checkIcon.VerticalOptions = LayoutOptions.Start;
        checkIcon.Margin = new Thickness(0d, 2d, 0d, 0d);
        checkIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSelected"));
        content.Children.Add(checkIcon);

        var texts = new VerticalStackLayout
        {
            Spacing = 1d
        };
        Grid.SetColumn(texts, 1);

        var textLabel = new Label
        {
            FontSize = 14d
        };
        textLabel.SetBinding(Label.TextProperty, new Binding("Text"));
        // The text color follows the app theme, with one resource for light and one for dark.
        textLabel.SetAppTheme(Label.TextColorProperty, LookupResource("LpTextLight"), LookupResource("LpTextDark"));
        texts.Children.Add(textLabel);

        var notesLabel = new Label();
        notesLabel.SetBinding(Label.TextProperty, new Binding("Notes"));
        notesLabel.Style = LookupResource("CpMeta") as Style;
        notesLabel.FontSize = 12.5;
        // Notes show only while the address has them.
        notesLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasNotes"));
        texts.Children.Add(notesLabel);

        content.Children.Add(texts);
        card.Content = content;

        var root = new Grid();
        root.Children.Add(card);

        // A transparent button laid over the card takes the tap and runs the item's SelectCommand.
        var selectButton = new Button
        {
            BackgroundColor = Colors.Transparent
        };
        selectButton.SetBinding(Button.CommandProperty, new Binding("SelectCommand"));
        root.Children.Add(selectButton);

        return root;
    }
}
