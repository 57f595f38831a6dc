namespace DraneTro.Core.ViewModels.OrderEntry;

using DraneTro.Api.Core;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.CRM;
using DraneTro.Contracts.Order;
using DraneTro.Core.Formatting;
using DraneTro.Core.ViewModels.Crm;

using CommunityToolkit.Mvvm.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

/// <summary>
/// The cart screen's client picker (find an existing client or attach a new one),
/// its order type selector, and the order fields: table, pager, guests, ready-by time
/// and check-wide modifiers.
/// </summary>
public partial class OrderEntryViewModel
{
    /// <summary>
    /// Stages the chosen client and opens their address list. The address is a second,
    /// deliberate step: staging an owner must never silently open a house they didn't
    /// name, and taking the pre-checked default is one tap, not a required scroll.
    /// </summary>
    internal async Task SelectClientAsync(ClientListItemDto row)
    {
        await _clientPicker.SelectAsync(row);

        // Marshal: off a continuation, WPF's Window binds null (its source has
        // no dispatcher affinity) while iOS binds in place.
        _ui.BeginInvoke(() =>
        {
            RebuildClientAddresses();
            NotifyStagedClient();
        });
    }

    /// <summary>Marks the picked address on the staged client and refreshes the list.</summary>
    internal void SelectClientAddress(Guid addressId)
    {
        _clientPicker.SelectAddress(addressId);
        RebuildClientAddresses();
        NotifyStagedClient();
    }

    private void RebuildClientResults()
    {
        ClientResults.Clear();
        foreach (ClientListItemDto row in _clientPicker.Results) ClientResults.Add(new ClientResultRow(row, this));

        OnPropertyChanged(nameof(HasClientResults));
        OnPropertyChanged(nameof(ClientNotFound));
        OnPropertyChanged(nameof(IsClientSearching));
        OnPropertyChanged(nameof(ShowClientHint));
        OnPropertyChanged(nameof(HasClientSearchError));
        OnPropertyChanged(nameof(ClientSearchError));
    }

    private void RebuildClientAddresses()
    {
        ClientAddresses.Clear();
        OrderClientSelection? current = _clientPicker.Current;
        if (current == null) return;

        foreach (ClientAddressDto address in current.Addresses) ClientAddresses.Add(new ClientAddressRow(address, this) { IsSelected = address.Id == current.AddressId });
    }

    private void NotifyStagedClient()
    {
        OnPropertyChanged(nameof(StagedClient));
        OnPropertyChanged(nameof(HasStagedClient));
        OnPropertyChanged(nameof(StagedClientName));
        OnPropertyChanged(nameof(StagedClientPhone));
        OnPropertyChanged(nameof(StagedClientHasCard));
        OnPropertyChanged(nameof(IsAddressListVisible));
        OnPropertyChanged(nameof(HasNoAddresses));
        OnPropertyChanged(nameof(CanConfirmClient));
        OnPropertyChanged(nameof(HasClientResults));
        OnPropertyChanged(nameof(ClientNotFound));
        NotifyClientPickerState();
    }

    [RelayCommand]
    private void ConfirmClient()
    {
        // Only the staged client is applied; a null staged client detaches the tab's client and
        // drops its card.
        ApplyClient(_clientPicker.Current);
        ClientPickerOpen = false;
    }

    [RelayCommand]
    private void DetachClient()
    {
        // Resetting the picker clears the search, so the results, address list, staged-client
        // fields and search text are all refreshed from the emptied state.
        _clientPicker.Reset(null);
        RebuildClientResults();
        RebuildClientAddresses();
        NotifyStagedClient();
        OnPropertyChanged(nameof(ClientSearchText));
    }

    internal string OrganizationCountryCode => _modules.CountryCode;

    /// <summary>Whether the client column is adding rather than searching or editing.</summary>
    public bool IsClientCreateMode => _clientPicker.IsCreateMode;

    public bool IsClientAddressMode => _clientPicker.IsAddressMode;
    private bool IsClientFormMode => IsClientCreateMode || IsClientAddressMode;
    public bool IsClientFindMode => !IsClientFormMode && !HasStagedClient;
    public bool IsClientAttachedMode => !IsClientFormMode && HasStagedClient;

    public string ClientPickerTitle => _localization[IsClientAddressMode ? "crm.form.addAddress" : IsClientCreateMode ? "crm.form.addTitle" : "orders.client.title"];

    public bool CanCreateClient => _clientPicker.CanCreate;
    public bool CanAddClientAddress => CanCreateClient && IsAddressListVisible;
    public bool ShowNewClientButton => IsClientFindMode && CanCreateClient;
    public bool ShowDetachSave => IsClientFindMode && _clientPickerOpenedWithClient;
    public string? StagedClientCardName => StagedClient?.Card is { } card ? PaymentViewModel.CardNameDisplay(card) : null;

    public string? StagedClientPhoneDisplay => string.IsNullOrWhiteSpace(StagedClient?.Phone) ? null : PhoneInput.Format(StagedClient.Phone, _modules.CountryCode);
    public bool HasStagedClientPhone => StagedClientPhoneDisplay != null;

    // Country-prefix hint shown in the empty phone box.
    public string ClientPhonePlaceholder => PhoneInput.Placeholder(_modules.CountryCode);

    public string NewClientPhone
    {
        get => _clientPicker.FormPhone;
        set
        {
            string phone = PhoneInput.Sanitize(value);
            // The setter also raises when the typed text differs from its sanitized form, so the
            // box is redrawn with the cleaned value even when the stored phone did not change.
            if (_clientPicker.FormPhone == phone && value == phone) return;

            _clientPicker.FormPhone = phone;
            OnPropertyChanged(nameof(NewClientPhone));
        }
    }

    [RelayCommand]
    private void ApplyClientPhoneDialCode()
    {
        // A null result from WithDialCode becomes an empty string, so FormPhone is never null.
        _clientPicker.FormPhone = PhoneInput.WithDialCode(_clientPicker.FormPhone, _modules.CountryCode) ?? string.Empty;
        OnPropertyChanged(nameof(NewClientPhone));
    }

    /// <summary>
    /// The hint appears only once something is typed and no contact is given, so an untouched form
    /// shows no hint.
    /// </summary>
    public bool ShowClientContactHint => !_clientPicker.HasContact && (_clientPicker.FormPhone.Length > 0 || _clientPicker.FormEmail.Length > 0 || _clientPicker.HasName);
    public bool HasClientEmailError => _clientPicker.EmailError != null;

    /// <summary>
    /// The percent is printed with up to two decimals, e.g. 7.50 shows as "7.5"; at zero the
    /// message without a percent is used.
    /// </summary>
    public string? NewClientCardHint => _clientPicker.FormIssueCard
        ? _clientPicker.FormCardDiscountPercent > 0m ? _localization.Format("orders.client.willIssueCardAt", _clientPicker.FormCardDiscountPercent.ToString("0.##")) : _localization["orders.client.willIssueCard"]
        : null;

    public bool HasNewClientCardHint => NewClientCardHint != null;

    /// <summary>The warning left by the last save; an empty one means the card could not be issued.</summary>
    public string? ClientSaveWarning => _clientPicker.SaveWarning is not { } warning ? null
        : warning.Length > 0 ? warning : _localization["orders.client.cardIssueFailed"];

    public bool HasClientSaveWarning => IsClientAttachedMode && ClientSaveWarning != null;

    [RelayCommand]
    private void BeginNewClient()
    {
        _clientPicker.BeginCreate();
        OnPropertyChanged(nameof(NewClientPhone));
        NotifyClientPickerState();
    }

    [RelayCommand]
    private void CancelNewClient()
    {
        _clientPicker.CancelCreate();
        NotifyClientPickerState();
    }

    [RelayCommand]
    private async Task SaveNewClient()
    {
        // The dial code is applied before saving, so the client is stored with a full
        // international number.
        ApplyClientPhoneDialCode();
        await _clientPicker.CreateAsync();

        // The save is awaited off the UI thread, so the list rebuild and notifications are
        // marshalled back onto it.
        _ui.BeginInvoke(() =>
        {
            RebuildClientAddresses();
            NotifyStagedClient();
        });
    }

    [RelayCommand]
    private void BeginAddClientAddress()
    {
        _clientPicker.BeginAddress();
        NotifyClientPickerState();
    }

    [RelayCommand]
    private void CancelAddClientAddress()
    {
        _clientPicker.CancelAddress();
        NotifyClientPickerState();
    }

    [RelayCommand]
    private async Task SaveClientAddress()
    {
        // Same as client creation: the rebuild after the awaited save runs on the UI thread.
        await _clientPicker.SaveAddressAsync();

        _ui.BeginInvoke(() =>
        {
            RebuildClientAddresses();
            NotifyStagedClient();
        });
    }

    [RelayCommand]
    private void DismissClientPicker()
    {
        // Dismiss backs out one level at a time: the address form first, then the create form, and
        // only then the picker itself.
        if (_clientPicker.IsAddressMode)
        {
            CancelAddClientAddress();
            return;
        }

        if (_clientPicker.IsCreateMode)
        {
            CancelNewClient();
            return;
        }

        ClientPickerOpen = false;
    }

    private void NotifyClientPickerState()
    {
        OnPropertyChanged(nameof(IsClientCreateMode));
        OnPropertyChanged(nameof(IsClientAddressMode));
        OnPropertyChanged(nameof(IsClientFindMode));
        OnPropertyChanged(nameof(IsClientAttachedMode));
        OnPropertyChanged(nameof(ClientPickerTitle));
        OnPropertyChanged(nameof(CanCreateClient));
        OnPropertyChanged(nameof(CanAddClientAddress));
        OnPropertyChanged(nameof(ShowNewClientButton));
        OnPropertyChanged(nameof(ShowDetachSave));
        OnPropertyChanged(nameof(StagedClientCardName));
        OnPropertyChanged(nameof(StagedClientPhoneDisplay));
        OnPropertyChanged(nameof(HasStagedClientPhone));
        OnPropertyChanged(nameof(ClientPhonePlaceholder));
        OnPropertyChanged(nameof(NewClientCardHint));
        OnPropertyChanged(nameof(HasNewClientCardHint));
        OnPropertyChanged(nameof(ClientSaveWarning));
        OnPropertyChanged(nameof(HasClientSaveWarning));
        OnPropertyChanged(nameof(ShowClientContactHint));
        OnPropertyChanged(nameof(HasClientEmailError));
    }

    /// <summary>
    /// Forwards the picker's own add-form changes (iOS binds the client server-side, so
    /// the mobile form lives off the main thread) jumped onto the UI thread — nothing
    /// else touches these bindings while the picker is open. Marshalled: WPF's binder
    /// follows the runtime-default source, and one from the ThreadPool binds as Null.
    /// </summary>
    private void OnClientPickerPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Events raised on the UI thread are forwarded at once so bindings update in the same
        // pass; others are queued onto it.
        if (_ui.IsMainThread)
        {
            ForwardClientPickerChange(e.PropertyName);
            return;
        }

        _ui.BeginInvoke(() => ForwardClientPickerChange(e.PropertyName));
    }

    private void ForwardClientPickerChange(string? propertyName)
    {
        switch (propertyName)
        {
            // Form edits change only the contact hint and email error, not the picker's mode.
            case nameof(ClientPickerViewModel.FormPhone):
            case nameof(ClientPickerViewModel.FormEmail):
            case nameof(ClientPickerViewModel.FormFirstName):
                OnPropertyChanged(nameof(ShowClientContactHint));
                OnPropertyChanged(nameof(HasClientEmailError));
                break;
            case nameof(ClientPickerViewModel.IsSearching):
            case nameof(ClientPickerViewModel.Searched):
            case nameof(ClientPickerViewModel.Error):
                OnPropertyChanged(nameof(IsClientSearching));
                OnPropertyChanged(nameof(ShowClientHint));
                OnPropertyChanged(nameof(ClientNotFound));
                OnPropertyChanged(nameof(ClientSearchError));
                OnPropertyChanged(nameof(HasClientSearchError));
                break;
            // A mode change or save warning can change almost every picker-bound flag, so the full
            // picker state is re-raised.
            case nameof(ClientPickerViewModel.IsAddressMode):
            case nameof(ClientPickerViewModel.SaveWarning):
            case nameof(ClientPickerViewModel.IsCreateMode):
                NotifyClientPickerState();
                break;
        }
    }

    /// <summary>
    /// Attaches <paramref name="selection"/> to the tab it was picked for, and applies
    /// the card it carries to the payment column — so the order's own discount card and
    /// the one the check is charged against are never two unrelated things.
    ///
    /// A null selection (the client was removed) only drops the card: the balance would
    /// otherwise come off a check nobody is paying.
    /// </summary>
    private void ApplyClient(OrderClientSelection? selection)
    {
        // The previous client is read before the tab entry is replaced, because its card is needed
        // to decide what to remove.
        OrderClientSelection? previous = SelectedClient;
        if (selection == null) _tabClients.Remove(_activeTabId);
        else _tabClients[_activeTabId] = selection;

        DiscountCardDto? old = previous?.Card;
        // The payment card is removed only when it is still the one the previous client brought; a
        // card staff chose separately stays.
        if (old != null && _discount.SelectedCardId == old.Id)
        {
            _discount.RemoveCard();
            NotifyDiscount();
        }

        DiscountCardDto? card = selection?.Card;
        // A new client's card is applied only when the picker allows it, so a client without a
        // card, or a disallowed card, leaves the payment column as the removal left it.
        if (card != null && _clientPicker.CanApplyCard) ApplyClientCard(card);
        NotifyClient();

        // Changing the client can change the delivery fee; the cart is recalculated only when the
        // fee moved.
        if (SyncDeliveryFee()) OnCartChanged();
    }

    private void ApplyClientCard(DiscountCardDto card)
    {
        // The card is added to the available list once, matched by id, so re-attaching the same
        // client does not duplicate it.
        _discount.AvailableCards ??= [];
        if (_discount.AvailableCards.All(c => c.Id != card.Id)) _discount.AvailableCards.Add(card);
        _discount.SelectCard(card.Id, PaymentViewModel.CardNameDisplay(card), PaymentViewModel.CardOwnerDisplay(card));
        NotifyDiscount();
    }

    private void NotifyClient()
    {
        OnPropertyChanged(nameof(SelectedClient));
        OnPropertyChanged(nameof(HasClient));
        OnPropertyChanged(nameof(ClientTileValue));
        OnPropertyChanged(nameof(DeliveryClientLabel));
        OnPropertyChanged(nameof(DeliveryClientAddress));
        OnPropertyChanged(nameof(HasDeliveryClientAddress));
        OnPropertyChanged(nameof(ShowDeliveryClientAddress));
        OnPropertyChanged(nameof(ClientReady));
        ApplyOrderCommand.NotifyCanExecuteChanged();
        PayCommand.NotifyCanExecuteChanged();
        OnPropertyChanged(nameof(CanApply));
        OnPropertyChanged(nameof(CanPay));
    }

    private IReadOnlyList<OrderType> OrderTypeChoices => _modules.OfferedOrderTypes;

    public bool IsOrderTypeVisible => _modules.IsOrderTypeEnabled;

    /// <summary>Every type the settings offer that can apply here, in one fixed order, each
    /// carrying its own selection marker.</summary>
    public ObservableCollection<OrderTypeOption> OrderTypes { get; } = [];

    // The closed selector carries the type's own name — already the user's language — so no
    // type needs a parameterless noun form in every resx; the open options carry theirs.
    public string SelectedOrderTypeLabel => OrderTypes.FirstOrDefault(o => o.IsSelected)?.Label ?? string.Empty;

    // The popover mounts on first open and keeps its presenter for the screen's life; an
    // unmounted popover costs nothing, so nothing is bought until somebody opens it.
    public ObservableCollection<OrderTypeOption>? ShownOrderTypes => _orderTypesShown ? OrderTypes : null;

    public ObservableCollection<TableRoomGroup>? ShownTableRooms => _tableRoomsShown ? TableRooms : null;

    [RelayCommand]
    private void OpenOrderTypePicker()
    {
        // Only one popover is open at a time; opening the type picker closes the table picker.
        TablePickerOpen = false;
        OrderTypePickerOpen = true;
    }

    [RelayCommand]
    private void CloseOrderTypePicker() => OrderTypePickerOpen = false;

    /// <summary>
    /// The split layout opens the pickers as dropdowns beside their selector; a single pane
    /// opens them as sheets.
    /// </summary>
    public bool IsOrderTypeDropdownOpen => OrderTypePickerOpen && IsSplitLayout;
    public bool IsOrderTypeSheetOpen => OrderTypePickerOpen && !IsSplitLayout;
    public bool IsTableDropdownOpen => TablePickerOpen && IsSplitLayout;
    public bool IsTableSheetOpen => TablePickerOpen && !IsSplitLayout;
    public bool IsSelectDropdownOpen => IsOrderTypeDropdownOpen || IsTableDropdownOpen;

    [RelayCommand]
    private void CloseSelectDropdowns()
    {
        OrderTypePickerOpen = false;
        TablePickerOpen = false;
    }

    private void BuildOrderTypes()
    {
        // A type that cannot serve this room, whatever the settings offer, is never the pick.
        _selectedOrderType = _modules.UsableDefaultOrderType;
        OrderTypes.Clear();

        // Labels come from the key "orderType." plus the lower-cased enum name, so each offered
        // type needs that key in the resources.
        foreach (OrderType type in OrderTypeChoices) OrderTypes.Add(new OrderTypeOption(type, _localization["orderType." + type.ToString().ToLowerInvariant()], this) { IsSelected = type == _selectedOrderType });

        OnPropertyChanged(nameof(SelectedOrderTypeLabel));
    }

    /// <summary>Realigns the picker with what the settings offer now — new types appear,
    /// ones the room has taken out go — and with what the room can serve, so a running
    /// order is never left on a type that left the list.</summary>
    public void ReconcileOrderType()
    {
        // UsableOrderType maps the current pick to one the room can serve; it may differ from the
        // pick even when the offered list is unchanged.
        OrderType chosen = _modules.UsableOrderType(_selectedOrderType);
        // The list counts as changed when the offered types differ in membership or in order,
        // since the selector keeps the settings' order.
        bool changed = !OrderTypes.Select(o => o.Type).SequenceEqual(OrderTypeChoices);

        // Nothing shifted and the chosen type is still there: nothing to do.
        if (chosen == _selectedOrderType && !changed) return;

        // BuildOrderTypes resets the pick to the default and marks that row; the next two steps
        // put the reconciled choice back and re-mark every row.
        if (changed) BuildOrderTypes();
        _selectedOrderType = chosen;

        foreach (OrderTypeOption option in OrderTypes) option.IsSelected = option.Type == chosen;
        NotifyOrderTypeChanged();
    }

    public void SelectOrderType(OrderTypeOption option)
    {
        // The draft is saved only after the rows and dependent flags reflect the new type, and the
        // popover closes before it.
        _selectedOrderType = option.Type;

        // The row objects are the binding target, not their id: the grid tracks the current
        // reference per row and does not rebind on a value change behind the same reference.
        foreach (OrderTypeOption entry in OrderTypes) entry.IsSelected = entry.Type == option.Type;

        NotifyOrderTypeChanged();
        OrderTypePickerOpen = false;
        SaveDraft();
    }

    private void NotifyOrderTypeChanged()
    {
        OnPropertyChanged(nameof(SelectedOrderTypeLabel));
        OnPropertyChanged(nameof(IsDeliveryOrder));
        OnPropertyChanged(nameof(ClientRequired));
        OnPropertyChanged(nameof(IsClientTypeOrder));
        OnPropertyChanged(nameof(IsDeliveryClientVisible));
        OnPropertyChanged(nameof(PaysInQueue));
        OnPropertyChanged(nameof(IsApplyVisible));
        OnPropertyChanged(nameof(IsPayVisible));
        OnPropertyChanged(nameof(IsPagerVisible));
        OnPropertyChanged(nameof(IsFieldsBarVisible));
        OnPropertyChanged(nameof(AsksCourierTender));
        OnPropertyChanged(nameof(IsTablePickerVisible));
        OnPropertyChanged(nameof(IsTableNumberVisible));
        OnPropertyChanged(nameof(IsTableControlVisible));
        OnPropertyChanged(nameof(IsSelectorsBarVisible));
        OnPropertyChanged(nameof(PreviewTableLabel));
        NotifyClient();
        if (SyncDeliveryFee()) OnCartChanged();
    }
    /// <summary>
    /// The plain table number is shown only when table rooms are off; with rooms on, the picker
    /// carries the table.
    /// </summary>
    public bool IsTableNumberVisible => _modules.IsOrderTableEnabled && !_modules.IsTablesEnabled && !TableIsMoot;

    public bool IsPagerVisible => _modules.IsOrderPagerEnabled && !IsPreviewMode && !PagerIsMoot;

    /// <summary>The order summary shows once there are lines and the screen has height to spare.</summary>
    public bool IsSummaryVisible => HasLines && !IsHeightSqueezed;

    // The order fields row: guests and pager.
    public bool IsFieldsBarVisible => IsGuestsVisible || IsPagerVisible;

    [RelayCommand]
    private void StepPagerUp() => PagerText = Stepped(PagerText, up: true);

    [RelayCommand]
    private void StepPagerDown() => PagerText = Stepped(PagerText, up: false);

    public bool IsGuestsVisible => !IsPreviewMode && _modules.IsOrderGuestsEnabled;

    /// <summary>
    /// Guest text parses with 1 as the fallback, so a blank or unreadable field counts as one
    /// guest.
    /// </summary>
    private int CheckGuests => GuestCount.Parse(CheckGuestsText, 1);

    /// <summary>
    /// The guest count sent with the order, or null when the field is off or was never
    /// touched — the number stays null rather than silently becoming 1.
    /// </summary>
    private int? GuestCountToSend => _modules.IsOrderGuestsEnabled && _guestsTouched ? CheckGuests : null;

    /// <summary>
    /// Seeding writes the text under _seedingGuests so the write is told apart from a staff edit;
    /// the flag is reset in finally even if the setter throws, and touched is applied only after
    /// the text is set.
    /// </summary>
    private void ShowGuests(int count, bool touched)
    {
        _seedingGuests = true;
        try
        {
            CheckGuestsText = GuestCount.Clamp(count).ToString();
        }
        finally
        {
            _seedingGuests = false;
        }

        _guestsTouched = touched;
    }

    private async Task SeedGuestsFromTableAsync(Guid? tableId)
    {
        // A count staff already entered always wins over the table's stored one.
        if (_guestsTouched) return;

        // Reset to 1 first, so a table with no open order, or a failed lookup, never shows the
        // previous table's count.
        ShowGuests(1, touched: false);
        if (tableId is not { } id) return;

        try
        {
            ApiResult<List<OrderDto>> orders = await _orderService.GetByTableAsync(id);
            // The lookup is awaited, so by the time it returns staff may have edited the field or
            // picked another table; a stale answer is dropped instead of overwriting either.
            if (_guestsTouched || _selectedTableId != id || !orders.IsSuccess) return;

            OrderDto? open = orders.Data?.FirstOrDefault(o => o.Status == OrderStatus.Created);
            // Only the first open order on the table supplies the count; an open order with no
            // count shows 1.
            if (open != null) ShowGuests(open.GuestCount ?? 1, touched: false);
        }
        catch
        {
            // The field keeps its reset value; the number matters only on a send.
        }
    }

    /// <summary>
    /// Steppers stay within 1..999, and Clamp keeps the stepped value inside the same range.
    /// </summary>
    private bool CanStepCheckGuestsDown => CheckGuests > 1;
    private bool CanStepCheckGuestsUp => CheckGuests < 999;

    [RelayCommand(CanExecute = nameof(CanStepCheckGuestsDown))]
    private void StepCheckGuestsDown() => CheckGuestsText = GuestCount.Clamp(CheckGuests - 1).ToString();

    [RelayCommand(CanExecute = nameof(CanStepCheckGuestsUp))]
    private void StepCheckGuestsUp() => CheckGuestsText = GuestCount.Clamp(CheckGuests + 1).ToString();

    [RelayCommand]
    private void StepTableNumberUp() => TableNumberText = Stepped(TableNumberText, up: true);

    [RelayCommand]
    private void StepTableNumberDown() => TableNumberText = Stepped(TableNumberText, up: false);

    // A missing or blank number counts as 0; stepping down from 1 clears it.
    private static string? Stepped(string? text, bool up)
    {
        // Anything that does not parse, or is zero or negative, starts from 0, so stepping up from
        // blank gives "1".
        int current = int.TryParse(text, out int n) && n > 0 ? n : 0;
        if (up) return (current + 1).ToString();
        // Stepping down from 1 or from blank gives null rather than "0", leaving the field empty.
        return current <= 1 ? null : (current - 1).ToString();
    }

    /// <summary>The table number shows on its own when no table room pins the table — the picker
    /// carries it otherwise, so the display shows one number once.</summary>
    public bool IsTableControlVisible => IsTablePickerVisible || IsTableNumberVisible;

    /// <summary>The selectors dock: the type selector and the table number/picker only — the pager
    /// is an order field, so it stays a tile in the order card, never the dock.</summary>
    public bool IsSelectorsBarVisible => (IsTableControlVisible || IsOrderTypeVisible) && !IsPreviewMode;

    /// <summary>Whether a ready-by time is offered at all.</summary>
    public bool IsReadyByVisible => _modules.IsOrderReadyByEnabled;

    /// <summary>The ready time for this cart, or null when it has none.</summary>
    public DateTime? ReadyByEffective => IsReadyByVisible && ReadyByEnabled
        ? ReadyByIsRelative
            ? ReadyByMinutes > 0 ? DateTime.Now.AddMinutes(ReadyByMinutes) : null
            : DateTime.Today.Add(ReadyByTime)
        : null;

    /// <summary>Absolute mode takes a time of day, relative mode takes minutes from now.</summary>
    public bool ReadyByAbsoluteVisible => ReadyByEnabled && !ReadyByIsRelative;
    public bool ReadyByRelativeVisible => ReadyByEnabled && ReadyByIsRelative;
    private void NotifyReadyByMode()
    {
        OnPropertyChanged(nameof(ReadyByAbsoluteVisible));
        OnPropertyChanged(nameof(ReadyByRelativeVisible));
    }

    /// <summary>Always true: the More control is the action door everywhere.</summary>
    public bool HasMoreActions => true;

    [RelayCommand]
    private void OpenMore() => MoreMenuOpen = !IsPreviewMode;

    [RelayCommand]
    private void CloseMore() => MoreMenuOpen = false;
    public ObservableCollection<CheckModifierRow> CheckModifiers { get; } = [];

    public bool NoCheckModResults => !CheckModPickerLoading && CheckModPickerError == null && CheckModifiers.Count == 0;

    [RelayCommand]
    private async Task OpenCheckModPicker()
    {
        // Fresh each open: the search, the error and the previous rows all reset.
        CheckModSearch = string.Empty;
        CheckModPickerError = null;
        _allCheckModifiers.Clear();
        CheckModifiers.Clear();
        CheckModPickerLoading = true;
        CheckModPickerOpen = true;
        MoreMenuOpen = false;

        // The fetch runs after the picker is already open and loading, so an empty list shows only
        // once loading ends.
        ApiResult<List<ModifierDto>> result = await _modifierService.GetAllAsync();

        void ShowModifiers()
        {
            // On failure no rows are added and the message becomes the error, so NoCheckModResults
            // stays false and the empty-state text is not shown.
            if (result.IsSuccess)
                foreach (ModifierDto modifier in result.Data ?? []) _allCheckModifiers.Add(new CheckModifierRow(modifier));
            RebuildCheckModifiers();

            CheckModPickerLoading = false;
            CheckModPickerError = result.IsSuccess ? null : result.ErrorMessage;
            OnPropertyChanged(nameof(NoCheckModResults));
        }

        if (_ui.IsMainThread) ShowModifiers();
        else _ui.BeginInvoke(ShowModifiers);
    }

    private void RebuildCheckModifiers()
    {
        // Filtering is a trimmed, case-insensitive substring match; an empty query shows every
        // row.
        string query = CheckModSearch?.Trim() ?? string.Empty;
        CheckModifiers.Clear();

        // Rows are shared with _allCheckModifiers, so selection marks survive re-filtering.
        foreach (CheckModifierRow row in _allCheckModifiers.Where(r => query.Length == 0 || r.Name.Contains(query, StringComparison.OrdinalIgnoreCase)))
            CheckModifiers.Add(row);

        OnPropertyChanged(nameof(NoCheckModResults));
    }

    [RelayCommand]
    private void CloseCheckModPicker() => CheckModPickerOpen = false;

    [RelayCommand]
    private void ConfirmCheckModPicker()
    {
        // Every chosen modifier becomes a line, then the picker closes.
        foreach (CheckModifierRow row in _allCheckModifiers.Where(r => r.IsSelected)) AddModifierLine(row.Modifier);
        CheckModPickerOpen = false;
    }
}
