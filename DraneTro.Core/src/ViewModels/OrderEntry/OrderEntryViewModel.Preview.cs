using System.Collections.ObjectModel;

using CommunityToolkit.Mvvm.Input;

using DraneTro.Contracts.Order;
using DraneTro.Core.Ordering;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class OrderEntryViewModel
{
    public ObservableCollection<PreviewItemRow> PreviewItems
    {
        get => _previewItems;
        private set
        {
            _previewItems = value;
            OnPropertyChanged();
        }
    }

    public bool IsLineListVisible => !IsPreviewMode;

    /// <summary>
    /// In preview the table and order-type selectors move from the menu bar to a
    /// compact row above the item list.
    /// </summary>
    public bool IsPreviewSelectorsVisible => IsPreviewMode && (IsTableControlVisible || IsOrderTypeVisible);

    /// <summary>
    /// What the info row shows where there is nothing to pick from: a typed table
    /// number, or the placeholder when the order has no table at all.
    /// </summary>
    public string PreviewTableLabel
    {
        get
        {
            var label = IsTablePickerVisible ? _selectedTableName : TableNumberText;
            // An empty table name or number shows as a dash rather than a blank cell.
            return string.IsNullOrEmpty(label) ? "—" : label;
        }
    }

    public string PreviewPagerLabel =>
        string.IsNullOrWhiteSpace(PagerText) ? "—" : PagerText;

    public bool IsPreviewPagerBarVisible => IsPreviewMode && _modules.IsOrderPagerEnabled && IsSplitLayout;

    public bool HasPreviewPager => IsPreviewMode && _modules.IsOrderPagerEnabled && !IsSplitLayout
        && !string.IsNullOrWhiteSpace(PagerText);

    public bool IsTabAddVisible => !IsPreviewMode;

    public bool IsMoreVisible => HasMoreActions && !IsPreviewMode;

    /// <summary>
    /// With more than one tab the button moves on to the next check. With a single check it starts
    /// a new bill.
    /// </summary>
    public string PreviewExitLabel => _localization[Tabs.Count > 1 ? "orders.preview.nextCheck" : "orders.preview.newBill"];

    /// <summary>
    /// Shows the bill of a sent check. Only the ACTIVE check starts the preview; a
    /// background check that was sent is finished without swapping the screen.
    /// </summary>
    private Task ShowSentCheckAsync(Guid tabId, Guid? orderId)
    {
        // A detached device never shows or finishes a tab: only the sent check is
        // dropped from the draft.
        if (_detached)
        {
            return ForgetSentCheckAsync(tabId);
        }
        // The check is sent: its precheck hold is no longer needed.
        DropPrecheckHold(tabId);

        // A background check is finished without touching the screen. Only the active check enters
        // preview.
        if (tabId != _activeTabId)
        {
            // Because of the Multi-Check condition, a check without a tab in single-check mode
            // still goes to FinishCheckAsync.
            if (IsMultiCheckVisible && Tabs.All(t => t.Id != tabId))
            {
                // The tab is already gone: only the draft needs saving.
                SaveDraft();
                return Task.CompletedTask;
            }
            return FinishCheckAsync(tabId, startOver: false);
        }

        SettleLineDialogs();
        foreach (var line in Lines)
        {
            line.ActionsOpen = false;
        }

        // The fetched order from an earlier preview is cleared, so delivery actions cannot hit it
        // before the refetch arrives.
        _previewOrder = null;
        _previewOrderId = orderId;
        // Generation bumped BEFORE the rows, so a refresh started for an earlier
        // preview does not land on this one.
        var preview = ++_previewGeneration;

        // The preview first shows the check as it went out.
        PreviewItems = new ObservableCollection<PreviewItemRow>(
            Lines.Select(l => new PreviewItemRow(
                this,
                null,
                l.Name,
                l.Note,
                ModifierAwareTotal(l),
                l.Quantity,
                null)));
        _previewTabId = tabId;
        // The preview flags are set before SaveDraft, so CaptureDraft leaves this check out.
        IsPreviewMode = true;
        View = OrderEntryView.Check;
        // The previewed check leaves the draft.
        SaveDraft();

        // Without an order id the preview keeps showing the lines as sent, and no refresh is made.
        if (orderId is { } previewOrderId)
        {
            _ = RefreshPreviewOrderAsync(previewOrderId, preview);
        }
        return Task.CompletedTask;
    }

    /// <summary>
    /// A modifier line's customer-side price — its own recorded price, or for a change
    /// marker the difference it charges to this line's menu price.
    /// </summary>
    private decimal ModifierAwareTotal(OrderCheckLine line)
    {
        if (!line.IsModifierLine)
        {
            return line.LineTotal;
        }
        // A modifier line is priced against the other lines of this cart, not taken from its own
        // LineTotal.
        return ReceiptCalculator.ModifierLinePrice(line, Lines, decimal.Zero);
    }

    private async Task RefreshPreviewOrderAsync(Guid orderId, int preview)
    {
        DraneTro.Api.Core.ApiResult<OrderDto> result;
        try
        {
            result = await _orderService.GetByIdAsync(orderId);
        }
        catch (Exception)
        {
            // Transient (offline): the preview keeps its rows.
            return;
        }

        if (!result.IsSuccess || result.Data is not { } order)
        {
            return;
        }

        // Rows are replaced only on the UI thread, so results from a background continuation are
        // marshalled over.
        if (_ui.IsMainThread)
        {
            DeliverOrder();
        }
        else
        {
            _ui.BeginInvoke(DeliverOrder);
        }

        void DeliverOrder() => ShowPreviewOrder(preview, order);
    }

    /// <summary>
    /// Marks the row's item as delivered and re-reads the bill.
    /// </summary>
    internal async Task DeliverPreviewItemAsync(PreviewItemRow row)
    {
        // Items cannot be delivered before the server order has loaded, and a second tap is
        // ignored while one call is still in flight.
        if (_previewOrder is not { } order || row.ItemId is not { } itemId || _deliveringPreviewItem)
        {
            return;
        }
        _deliveringPreviewItem = true;
        // Captured before the status call: the refresh applies only while this
        // preview is still the one on screen.
        var preview = _previewGeneration;
        try
        {
            SubmitError = null;
            var result = await _orderService.SetItemStatusAsync(order.Id, itemId, OrderItemStatus.Completed);
            if (result.IsSuccess)
            {
                await RefreshPreviewOrderAsync(order.Id, preview);
            }
            else
            {
                SubmitError = result.ErrorMessage;
            }
        }
        finally
        {
            _deliveringPreviewItem = false;
        }
    }

    /// <summary>
    /// Completes a paid, served order when none of its items went to a kitchen station.
    /// </summary>
    private async Task CompleteIfFinishedAsync(Guid orderId)
    {
        try
        {
            var result = await _orderService.GetByIdAsync(orderId);
            // All four conditions must hold: the order was read, it is paid, it is served, and no
            // item has a station. Any other state leaves the order open.
            if (result is { IsSuccess: true, Data: { } order }
                && order.PaymentStatus == PaymentStatus.Paid
                && order.Status == OrderStatus.Ready
                && order.Items.All(i => string.IsNullOrWhiteSpace(i.Station)))
            {
                await _orderService.CompleteAsync(order.Id);
            }
        }
        catch (Exception)
        {
            // Best effort; the order stays open on the server.
        }
    }

    /// <summary>
    /// Leaves a workspace that is running elsewhere untouched: its work draft stays
    /// the owner's. Called by the hub when it swaps the visible screen. A detached
    /// instance stays off the drafts.
    /// </summary>
    public void Detach()
    {
        // Set before the release, so SaveDraft and ClearDraftAsync stop writing from this point
        // on.
        _detached = true;
        // Another instance owns this table now: only its drafts may speak for it.
        if (_draftOwner is { } owner)
        {
            _draftStore.ReleaseLive(owner, this);
        }
    }

    internal bool IsDetached => _detached;

    [RelayCommand]
    private async Task ExitPreview()
    {
        // Guards against a double tap. _exitingPreview stays set until FinishCheckAsync completes.
        if (!IsPreviewMode || _exitingPreview)
        {
            return;
        }
        _exitingPreview = true;
        try
        {
            await ExitPreviewCoreAsync();
        }
        finally
        {
            _exitingPreview = false;
        }
    }

    private async Task ExitPreviewCoreAsync()
    {
        // A refresh still in flight must not land after the preview is gone.
        _previewGeneration++;
        if (_previewOrderId is { } orderId)
        {
            // When the bill is unknown, because it was never fetched or failed to load, completion
            // is still tried. The server-side checks in CompleteIfFinishedAsync decide.
            if (_previewOrder is not { } order || order.PaymentStatus == PaymentStatus.Paid)
            {
                _ = CompleteIfFinishedAsync(orderId);
            }
        }

        // Preview is switched off here only when other tabs remain to return to. With a single
        // check that is left to FinishCheckAsync.
        if (IsMultiCheckVisible && Tabs.Count > 1)
        {
            IsPreviewMode = false;
        }
        await FinishCheckAsync(_previewTabId, startOver: true);
    }
}
