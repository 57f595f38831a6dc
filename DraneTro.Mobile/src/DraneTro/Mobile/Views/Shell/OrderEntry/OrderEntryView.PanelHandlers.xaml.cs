/*
 * Event handlers and code-built views for the order entry screen. Most handlers pass work to the
 * shared _controller or _viewModel, so the view mostly relays events, slides and fades the filter
 * panel, and wires bindings. The manage-modifiers panel is built in code, with each binding given
 * as a property name looked up at run time, so renaming a view-model property breaks that binding
 * without a build error. Finishing an order validates first, then creates an order from each of
 * the modal's two amount groups that has records and prints receipts when their records agree.
 * Only after all that does it reload live orders, return to the View state and dispose the finish
 * modal.
 */
using System.Text.Json;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Views;
using Microsoft.Extensions.DependencyInjection;
using DraneTro.Api.Search;
using DraneTro.Contracts.Sales;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Lib.Constants.Session;
using DraneTro.Lib.Services;
using DraneTro.Menu.Contracts.Catalog;
using DraneTro.Menu.Contracts.Ordering;
using DraneTro.Menu.Contracts.Orders.Create;
using DraneTro.Menu.Contracts.Orders.Queries;
using DraneTro.Menu.Contracts.Scheduling;
using DraneTro.Mobile.Infrastructure.Authentication;
using DraneTro.Mobile.Infrastructure.Navigation;
using DraneTro.Mobile.Services;
using DraneTro.Mobile.ViewModels.Modals;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;
using DraneTro.Mobile.Views.Modals;
using DraneTro.Mobile.Mapping;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    #region Order Entry

    /// <summary>Triggered when search field is submitted → itemsSearch</summary>
    private async void OnSearchItemSubmit(object? sender, EventArgs e)
    {
        // call API to search for searchItem (and render to ItemCardsCollectionView)
        await _controller.OnFetchItemCards();
    }// end void

    #endregion Order Entry

    #region Manage Modals

    internal async Task OnEditItemRequested(Item item)
    {
        // Opens the item details modal and waits for it to close; the caller resumes only after
        // the user finishes with it.
        var itemDetailsModalResult = await NewItemVC.DisplayModal(item);
        // Only a Success result carries an item, which is taken apart here and handed to the view
        // model; cancel and any other result leave the order unchanged.
        if (itemDetailsModalResult is PickerResult.Success(var selectedItem)) _viewModel.UpdateItem(selectedItem);
    }// end void

    #endregion Manage Modals

    #region Manage Items

    /// <summary>Triggered when search field is submitted → named: itemsSearch</summary>
    private async void OnSearchManageItemSubmit(object sender, EventArgs e)
    {
        // call API to search for searchItem (and render to ItemCardsCollectionView)
        await _controller.OnFetchManageItemCards();
    }// end void

    /// <summary>Triggered when Manage helper session(s) are changed (using the dropdown/picker, allStationsPicker)</summary>
    private async void OnChangeManageHelperSession(object sender, EventArgs e)
    {
        // The picker's new selection is not read here; the controller reads it itself.
        await _controller.OnChangeManageHelperSession();
    }// end void

    /// <summary>Triggered when Filter Manage Item Container is tapped → filterManageItemContainer</summary>
    private async void OnExpandManageItemFilter(object sender, EventArgs e)
    {
        // Expanding the manage-item filter is left to the controller, unlike the order filter
        // panel below, which this view animates itself.
        await _controller.OnExpandManageItemFilter();
    }// end void
    
    /// <summary>Triggered when Filter Container is tapped (opens filter panel)</summary>
    private async void OnExpandFilterPanel(object sender, EventArgs e)
    {
        // The flag is set before the animation, so bound UI reacts at once instead of waiting the
        // 220 ms the slide takes.
        _viewModel.IsFilterExpanded = true;
        // Slides the panel to its rest position (offset 0,0); the shadow fade only starts after
        // this slide completes, since the two calls are awaited in turn.
        await filterContainer.TranslateToAsync(0, 0, 220, Easing.CubicOut);
        await overFilterShadow.FadeToAsync(0.5, 220, Easing.CubicOut);
    }// end void

    /// <summary>Triggered when shadow/overlay is tapped (closes filter panel) → overFilterShadow</summary>
    private async void OnCollapseFilterPanel(object sender, EventArgs e)
    {
        // Cleared first so the view model sees the panel as closed while it is still animating
        // out.
        _viewModel.IsFilterExpanded = false;
        // Moves the panel 64 units down from its rest position over 200 ms; OnSubmitFilter uses
        // the same offset and timing, so both ways of closing look the same.
        await filterContainer.TranslateToAsync(0, 64, 200, Easing.CubicIn);
        await overFilterShadow.FadeToAsync(0, 200, Easing.CubicOut);
    }// end void

    // ── Filter Panel ─────────────────────────────────────────────────────────────

    /// <summary>Triggered when pull-down refreshing the page → named: manageRefreshView</summary>
    private async void OnRefreshManageCategories(object sender, EventArgs e)
    {
        // Reloads categories through the view model before the pull-to-refresh spinner is cleared.
        await _viewModel.LoadManageCategoriesAsync();
        // RefreshView keeps spinning until IsRefreshing is set back to false, so this reset must
        // follow the load.
        manageRefreshView.IsRefreshing = false;
    }// end void

    /// <summary>Triggered when category card item is tapped → named: manageCategoryCard</summary>
    private async void OnManageCategoryCardSelect(object sender, EventArgs e)
    {
        // The tapped card's BindingContext is its row; if it is not a ManageCategoryRow, `as`
        // yields null and the controller gets null.
        await _controller.OnManageCategoryCardSelect(((Element)sender).BindingContext as  ManageCategoryRow);
    }// end void

    /// <summary>Triggered when itemContainer is tapped - just the surface of itemContainer (not buttons)</summary>
    private async void OnEditManageItemRequested(object sender, EventArgs e)
    {
        // The tapped container's BindingContext is the bound ManageItem for that row.
        var manageItem = ((Element)sender).BindingContext as ManageItem;
        // Only the id and name are copied into a new Item for the modal; ItemId must be a valid
        // GUID string or the Guid constructor throws.
        Task<PickerResult> itemDetailsModalResult = NewItemVC.DisplayModal(new Item
        {
            ItemId = new Guid(manageItem.ItemId!),
            Name = manageItem.ItemName
        });

        // The modal task is started above and awaited here; nothing else runs between.
        var result = await itemDetailsModalResult;
        if (result is PickerResult.Success)
        {
            // Any successful edit reloads the manage item cards so the list shows the saved
            // change.
            await _controller.OnFetchManageItemCards();
        }
    }// end void

    /// <summary>Triggered when submit button (filterSubmitButton) is tapped</summary>
    private void OnSubmitFilter(object sender, EventArgs e)
    {
        // Submitting closes the panel the same way tapping the shadow does; the filters are
        // already on the view model from the picker handlers.
        _viewModel.IsFilterExpanded = false;
        // Fade and slide filter back up/away
        Dispatcher.Dispatch(async () =>
        {
            // Runs on the dispatcher because this handler is synchronous and cannot await the
            // animation itself.
            await filterContainer.TranslateToAsync(0, 64, 200, Easing.CubicIn);
            await overFilterShadow.FadeToAsync(0, 200, Easing.CubicOut);
        });
    }// end void

    /// <summary>Triggered when Filter Status (using dropdown) is changed → named: filterStatusPicker</summary>
    private void OnStatusFilterChanged(object sender, EventArgs e)
    {
        // A null or non-string selection falls back to "All".
        _viewModel.SelectedStatusFilter = filterStatusPicker.SelectedItem as string ?? "All";
    }// end void

    /// <summary>Triggered when Filter Category (using dropdown) is changed → named: filterCategoryPicker</summary>
    private void OnCategoryFilterChanged(object sender, EventArgs e)
    {
        // Example: picking "All Categories" stores null rather than the label; any other name is
        // stored as is.
        var selectedCategory = filterCategoryPicker.SelectedItem as string;
        _viewModel.SelectedCategoryFilter =
            selectedCategory == "All Categories" ? null : selectedCategory;
    }// end void

    #endregion Manage Items

    #region Manage Modifiers

    /// <summary>Builds the manage-modifiers panel: search, loading and error state, modifier list and actions.</summary>
    internal View BuildManageModifiersPanel()
    {
        // Two-way, so typing writes ManageSearch back to the view model.
        var searchBar = new SearchBar();
        searchBar.SetBinding(SearchBar.TextProperty, nameof(OrderEntryViewModel.ManageSearch), BindingMode.TwoWay);

        // Running and visible are both bound to ManageModsLoading, so the spinner shows and spins
        // only while loading.
        var loadingIndicator = new ActivityIndicator();
        loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(OrderEntryViewModel.ManageModsLoading));
        loadingIndicator.SetBinding(VisualElement.IsVisibleProperty, nameof(OrderEntryViewModel.ManageModsLoading));

        var errorLabel = new Label();
        // The converter shows the label only for a non-empty ManageModsError, so a null or ""
        // message hides it.
        errorLabel.SetBinding(Label.TextProperty, nameof(OrderEntryViewModel.ManageModsError));
        errorLabel.SetBinding(VisualElement.IsVisibleProperty,
            new Binding(nameof(OrderEntryViewModel.ManageModsError), converter: new IsStringNotNullOrEmptyConverter()));

        // The DataTemplate calls CreateManageModifierRowView once per realised row, giving each
        // row its own controls.
        var modifiersList = new CollectionView { ItemTemplate = new DataTemplate(CreateManageModifierRowView) };
        // Rows come from ManageAllMods; each row's BindingContext becomes one item of that
        // collection.
        modifiersList.SetBinding(ItemsView.ItemsSourceProperty, nameof(OrderEntryViewModel.ManageAllMods));

        var doneButton = new Button { Text = "Done" };
        // Both buttons bind commands by name, so the panel's BindingContext must expose these
        // commands.
        doneButton.SetBinding(Button.CommandProperty, nameof(OrderEntryViewModel.DoneManageModifiersCommand));

        var cancelButton = new Button { Text = "Cancel" };
        cancelButton.SetBinding(Button.CommandProperty, nameof(OrderEntryViewModel.CancelNoteCommand));

        return new VerticalStackLayout
        {
            Children =
            {
                searchBar,
                loadingIndicator,
                errorLabel,
                modifiersList,
                new HorizontalStackLayout { Children = { doneButton, cancelButton } }
            }
        };
    }// end method

    /// <summary>Creates one row of the manage-modifiers list, bound to a <see cref="ManageModifierRow"/>.</summary>
    private static View CreateManageModifierRowView()
    {
        // All bindings in this row resolve against one ManageModifierRow item.
        var nameLabel = new Label();
        nameLabel.SetBinding(Label.TextProperty, nameof(ManageModifierRow.Name));

        // The warning glyph shows only while ShowStockWarning is true.
        var stockWarningLabel = new Label { Text = "⚠" };
        stockWarningLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(ManageModifierRow.ShowStockWarning));

        var priceLabel = new Label();
        priceLabel.SetBinding(Label.TextProperty, nameof(ManageModifierRow.Price));

        // The "%" suffix shows only when IsPercent is true, marking the price as a percentage.
        var percentLabel = new Label { Text = "%" };
        percentLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(ManageModifierRow.IsPercent));

        // The price and its suffix sit in one container, so HasPrice hides both together.
        var priceContainer = new HorizontalStackLayout { Children = { priceLabel, percentLabel } };
        priceContainer.SetBinding(VisualElement.IsVisibleProperty, nameof(ManageModifierRow.HasPrice));

        var notAppliedLabel = new Label { Text = "+" };
        // The "+" marker is shown while IsNotApplied is true.
        notAppliedLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(ManageModifierRow.IsNotApplied));

        var appliedCheckBox = new CheckBox();
        // Two-way, so ticking the box writes IsApplied back to the row.
        appliedCheckBox.SetBinding(CheckBox.IsCheckedProperty, nameof(ManageModifierRow.IsApplied), BindingMode.TwoWay);

        var row = new HorizontalStackLayout
        {
            Children = { nameLabel, stockWarningLabel, priceContainer, notAppliedLabel, appliedCheckBox }
        };

        // A tap anywhere on the row runs the row's ToggleCommand as well as the checkbox binding.
        var toggleTap = new TapGestureRecognizer();
        toggleTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ManageModifierRow.ToggleCommand));
        row.GestureRecognizers.Add(toggleTap);

        return row;
    }// end method

    #endregion Manage Modifiers

    #region Orders Queue

    /// <summary>Triggered when Orders History header is tapped (toggles expand/collapse)</summary>
    private void OnToggleOrdersPanel(object? sender, EventArgs e)
    {
        // The expand and collapse state lives in the view model; this handler only relays the tap.
        _viewModel.ToggleOrdersPanel();
    }// end void

    /// <summary>Triggered when Search field text changes (real-time filtering)</summary>
    private void OnOrdersSearchChanged(object? sender, EventArgs e)
    {
        // The handler may be wired to touch behaviours and buttons too; events from those senders
        // are ignored, so only text changes trigger a load.
        if (sender is CommunityToolkit.Maui.Behaviors.TouchBehavior || sender is Button) return;
        // Null text is stored as an empty string.
        _viewModel.OrdersSearchText = ordersSearchEntry.Text ?? string.Empty;
        var acct = _viewModel.OrdersSearchText;
        // The text is sent as the account; the call is not awaited, so typing
        // never blocks and a later keystroke can start a new load before the earlier one finishes.
        _ = LoadOrdersHistoryAsync(cashSessionId: _viewModel.SelectedSessionId, account: acct);
    }// end void

    /// <summary>Triggered when Browse (opens manual workflow)</summary>
    private void OnBrowseOrdersPanel(object? sender, EventArgs e)
    {
        // Browsing just collapses the orders panel through the view model.
        _viewModel.CollapseOrdersPanel();
    }// end void

    /// <summary>Triggered when Orders session picker changes</summary>
    private async void OnOrdersSessionChanged(object? sender, EventArgs e)
    {
        // A selection that is not a LiveSessionItem stores null; the session is assigned before
        // the reload starts.
        _viewModel.SelectedSession = ordersSessionPicker.SelectedItem as LiveSessionItem;
        await _viewModel.LoadLiveOrdersAsync();
    }// end void

    /// <summary>Triggered when Refresh button is tapped</summary>
    private async void OnRefreshLiveOrders(object? sender, EventArgs e)
    {
        await _viewModel.LoadLiveOrdersAsync();
    }// end void

    /// <summary>Triggered when an order card is tapped</summary>
    private async void OnSelectOrder(object? sender, EventArgs e)
    {
        // Only taps on a view bound to a LiveOrder reach the controller, which gets just the order
        // id.
        if (sender is View { BindingContext: LiveOrder order })
            await _controller.OnSelectOrder(order.OrderId);
    }// end void

    #endregion Orders Queue

    #region Finish order modal

    internal async Task OnTakeout(FinishOrderModal modal)
    {
        try
        {
            // Validation runs first; its result is used only for the AmountDeyna request below.
            var (result, _) = ValidateAndComposeRequest();
            // Only the manager part of the resolved pair is kept, as requestedBy.
            var (_, requestedBy) = _validationService.ResolveCurrentStationAndManager();

            // Set to 1 here and to 2 in OnCheckout before any order is created.
            length = 1;
            // Each amount group creates its order only if CheckRecords passes, so zero, one or two
            // orders may be created; the change group is created before the Deyna group.
            if (modal.AmountChange.CheckRecords())
            {
                await OnCreateOrderHandlerAsync(
                    modal.AmountChange.ToOrderCreateRequest(CurrentStation, requestedBy, OrderType.TakeOut),
                    modal.AmountChange.CreatedOrderId);
            }
            if (modal.AmountDeyna.CheckRecords())
            {
                await OnCreateOrderHandlerAsync(
                    modal.AmountDeyna.ToOrderCreateRequest(CurrentStation, requestedBy, OrderType.TakeOut, result),
                    modal.AmountDeyna.CreatedOrderId);
            }

            // Pairs each Records value with the cash entries in turn; the receipt prints when
            // every pair is a Create with matching order types. If either sequence is empty, Zip
            // yields nothing and All returns true, so the print still runs.
            if (modal.AmountChange.Records.Values.Zip(modal.AmountChange.Records[Method.Cash].Values,
                    (v, rr) => v.Record.Action == RecordAction.Create && rr.Record.Action == RecordAction.Create &&
                               v.Record.OrderType == rr.Record.OrderType).All(b => b == true))
                _receiptService.PrintAsync(PrintContext.Order(modal.AmountChange.CreatedOrderId!.Value),
                    CancellationToken.None);

            if (modal.AmountDeyna.Records.Values.Zip(modal.AmountDeyna.Records[Method.Cash].Values,
                    (v, rr) => v.Record.Action == RecordAction.Create && rr.Record.Action == RecordAction.Create &&
                               v.Record.OrderType == rr.Record.OrderType).All(b => b == true))
                _receiptService.PrintAsync(PrintContext.Order(modal.AmountDeyna.CreatedOrderId!.Value),
                    CancellationToken.None);

            // Once the orders are placed the queue is reloaded, and only then is the state reset
            // and the modal disposed.
            await LoadLiveOrdersAsync();
            _viewModel.SetState(OrderEntryState.View);
            _viewModel.DisposeFinishModal();
        }
        catch (Exception ex)
        {
            // Any exception skips the rest of the try block, so the state stays as it was and the
            // modal is not disposed; the message is logged and a generic error is shown.
            Console.WriteLine("Unexpected exception in OnTakeout");
            Console.WriteLine(ex.Message);
            await ShowUnexpectedErrorAsync();
        }
    }// end void

    /// <summary>
    /// Same steps as OnTakeout, except that length is 2 and both requests use OrderType.DineIn.
    /// </summary>
    internal async Task OnCheckout(FinishOrderModal modal)
    {
        try
        {
            var (result, _) = ValidateAndComposeRequest();
            var (_, requestedBy) = _validationService.ResolveCurrentStationAndManager();

            length = 2;
            if (modal.AmountChange.CheckRecords())
            {
                await OnCreateOrderHandlerAsync(
                    modal.AmountChange.ToOrderCreateRequest(CurrentStation, requestedBy, OrderType.DineIn),
                    modal.AmountChange.CreatedOrderId);
            }
            if (modal.AmountDeyna.CheckRecords())
            {
                await OnCreateOrderHandlerAsync(
                    modal.AmountDeyna.ToOrderCreateRequest(CurrentStation, requestedBy, OrderType.DineIn, result),
                    modal.AmountDeyna.CreatedOrderId);
            }

            // The same pairing check as in OnTakeout decides whether the change group's receipt
            // prints.
            if (modal.AmountChange.Records.Values.Zip(modal.AmountChange.Records[Method.Cash].Values,
                    (v, rr) => v.Record.Action == RecordAction.Create && rr.Record.Action == RecordAction.Create &&
                               v.Record.OrderType == rr.Record.OrderType).All(b => b == true))
                _receiptService.PrintAsync(PrintContext.Order(modal.AmountChange.CreatedOrderId!.Value),
                    CancellationToken.None);

            if (modal.AmountDeyna.Records.Values.Zip(modal.AmountDeyna.Records[Method.Cash].Values,
                    (v, rr) => v.Record.Action == RecordAction.Create && rr.Record.Action == RecordAction.Create &&
                               v.Record.OrderType == rr.Record.OrderType).All(b => b == true))
                _receiptService.PrintAsync(PrintContext.Order(modal.AmountDeyna.CreatedOrderId!.Value),
                    CancellationToken.None);

            await LoadLiveOrdersAsync();
            _viewModel.SetState(OrderEntryState.View);
            _viewModel.DisposeFinishModal();
        }
        catch (Exception ex)
        {
            // As in OnTakeout, a failure leaves the state and modal in place and shows the generic
            // error.
            Console.WriteLine("Unexpected exception in OnCheckout");
            Console.WriteLine(ex.Message);
            await ShowUnexpectedErrorAsync();
        }
    }// end void

    #endregion

    /// <summary>Maps the view-model's orders-panel state to the TouchBehavior color and press-down flag.</summary>
    internal async Task OnSetOrdersPanelButtonAppearance(Color fillColor, bool isPressDown)
    {
        // A null colour picks a default from the panel state: OrangeRed when expanded, ForestGreen
        // when collapsed; a given colour is used unchanged.
        switch (fillColor)
        {
            case null when _viewModel.IsOrdersPanelExpanded:
                fillColor = Colors.OrangeRed.ToColor();
                break;
            case null:
                fillColor = Colors.ForestGreen.ToColor();
                break;
        }
        // One base colour drives four alphas: 0.12 for the background, 0.11 for the border, 0.7
        // for the icon and 0.36 for the placeholder.
        ordersSearchGlass.BackgroundColor = fillColor.WithAlpha(0.12f);
        ordersSearchGlass.BorderColor = fillColor.WithAlpha(0.11f);
        ordersSearchIcon.TextColor = fillColor.WithAlpha(0.7f);
        ordersSearchEntry.PlaceholderColor = fillColor.WithAlpha(0.36f);
        // Detaching before attaching keeps exactly one Completed handler, however often this
        // method runs.
        ordersSearchEntry.Completed -= OnOrdersSearchCompleted!;
        ordersSearchEntry.Completed += OnOrdersSearchCompleted!;
    }// end void

    #region Search History

    /// <summary>Submit filter — fires <see cref="LoadOrdersHistoryAsync"/> when the user presses ⏎ on the orders history search entry.</summary>
    private void OnOrdersSearchCompleted(object? sender, EventArgs e)
    {
        // Ignores events whose sender is not an Entry.
        if (sender is not Entry entry) return;
        // Example: "  A12 " is trimmed to "A12"; blank or whitespace-only input stops here and
        // loads nothing.
        var text = entry.Text?.Trim();
        if (string.IsNullOrEmpty(text)) return;

        _viewModel.OrdersSearchText = text;

        // The same text is sent as account, member name and tag, within the selected session; the
        // load is not awaited, so the handler returns at once.
        _ = LoadOrdersHistoryAsync(
            account: text,
            memberName: text,
            tag: text,
            cashSessionId: _viewModel.SelectedSessionId
        );
    }// end void

    #endregion Search History
}// end class
