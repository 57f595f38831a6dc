/*
 * Connects the order entry page to messenger traffic and to its client picker and coupon modal,
 * and passes each request on to the view model. Messages are registered once the page has a native
 * handler and are removed together through UnregisterAll. Five of the eight handlers read their
 * payload from MessageHandoff rather than from the message argument, and most of the work runs on
 * the main thread. While the page is visible it follows the product catalog to keep the flyout
 * badge and the load-more button current.
 */
using DraneTro.Core.ViewModels.Crm;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Mobile.Services;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.ViewModels.Shell.Search;
using DraneTro.Mobile.Enums;
using DraneTro.Mobile.Messages;
using DraneTro.Mobile.Messages.Crm;
using DraneTro.Mobile.Messages.OrderEntry;
using DraneTro.Mobile.Styles;
using DraneTro.Mobile.Views.Base;
using DraneTro.Mobile.Views.Controls.Messages;
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Mvvm.Messaging;
using DraneTro.Mobile.Services.Notifications;
using DraneTro.Mobile.Views.Shell.Search;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    /// <summary>
    /// Set when Unloaded fires, so that a later handler change cannot register the message handlers
    /// again on a page that has left the visual tree.
    /// </summary>
    bool _isUnloaded;

    public OrderEntryView()
    {
        InitializeComponent();
        Unloaded += (_, _) => _isUnloaded = true;
        // Vm is assigned as the binding context only after InitializeComponent, so the bindings
        // declared in XAML resolve against it.
        BindingContext = Vm;

        // Focusing any of these three entries scrolls the bank account field into view.
        PartnerTypeEntry.Focused += (_, _) => ScrollToBankAccount();
        PostalCodeEntry.Focused += (_, _) => ScrollToBankAccount();
        CityLabelEntry.Focused += (_, _) => ScrollToBankAccount();

        ClientPicker.Navigated += OnClientPickerNavigated;
        ClientPicker.Cancelled += OnClientPickerCancelled;
        ClientPicker.Addressed += OnClientPickerAddressed;
        CouponModal.CloseRequested += OnCouponModalCloseRequested;
        CouponModal.ApplyRequested += OnCouponModalApplyRequested;
    }

    /// <summary>
    /// Totals quantities rather than counting rows: items with quantities 2 and 3 show "5". A total
    /// of zero hides the badge. Returns early if the named elements are not yet available.
    /// </summary>
    private void UpdateFlyoutCounters(IEnumerable<DraneTro.Core.Resources.ProductCatalogItem> items)
    {
        if (HamburgerCountLabel is null || HamburgerCountBorder is null) return;
        var total = items.Sum(i => i.Quantity);
        HamburgerCountLabel.Text = total.ToString();
        HamburgerCountBorder.IsVisible = total > 0;
    }

    protected override void OnHandlerChanged()
    {
        base.OnHandlerChanged();
        // With no native handler, or after unload, nothing is registered.
        if (Handler == null || _isUnloaded) return;

        WeakReferenceMessenger.Default.Register<OrderEntryAddToOrderRequestMessage>(this, (_, _) => MainThread.InvokeOnMainThreadAsync(() =>
        {
            // The message argument is ignored and the payload is taken from the handoff. If it is
            // null, the handler completes without doing anything.
            var request = MessageHandoff.Take<OrderEntryAddToOrderRequestMessage>();
            if (request is not null)
                return Vm.AddToOrder(request.Items);
            return Task.CompletedTask;
        }).HandleWarnings());

        WeakReferenceMessenger.Default.Register<OrderEntryRemoveFromOrderRequestMessage>(this, (_, _) => MainThread.InvokeOnMainThreadAsync(() =>
        {
            var request = MessageHandoff.Take<OrderEntryRemoveFromOrderRequestMessage>();
            if (request is not null)
                return Vm.RemoveFromOrder(request.Product);
            return Task.CompletedTask;
        }).HandleWarnings());

        WeakReferenceMessenger.Default.Register<SetSearchBranchMessage>(this, (_, _) => MainThread.InvokeOnMainThreadAsync(() =>
        {
            var request = MessageHandoff.Take<SetSearchBranchMessage>();
            if (request is not null)
                return Vm.LoadProductsAsync(request.Item);
            return Task.CompletedTask;
        }).HandleWarnings());

        WeakReferenceMessenger.Default.Register<OrderEntryCloseRequestMessage>(this, (_, _) => MainThread.InvokeOnMainThreadAsync(() =>
        {
            // The close request carries no data the handler needs, so its handoff entry is taken
            // and discarded.
            MessageHandoff.Take<OrderEntryCloseRequestMessage>();
            return Vm.OnClosing();
        }).HandleWarnings());

        WeakReferenceMessenger.Default.Register<ShowClientRequestMessage>(this, (_, _) => MainThread.InvokeOnMainThreadAsync(() =>
        {
            var request = MessageHandoff.Take<ShowClientRequestMessage>();
            // A request with no Mode opens the client for viewing, and one with a Mode opens it
            // for editing in that mode. A missing request or client does nothing.
            if (request?.Client is not null && request.Mode == null)
                Vm.ViewClient(request.Client);
            else if (request?.Client is not null && request.Mode.HasValue)
                Vm.EditClient(request.Client, request.Mode.Value);
            return Task.CompletedTask;
        }).HandleWarnings());

        WeakReferenceMessenger.Default.Register<ClientAddressSubmittedMessage>(this, async (_, msg) =>
        {
            // The address is saved and the form reloaded before the picker is reset. Only the
            // reset is marshalled to the main thread, and it receives whether the reload
            // succeeded.
            await Vm.AddClientAddressAsync(msg.Address);
            var reloadSucceeded = await Vm.LoadClientFormAsync();
            await MainThread.InvokeOnMainThreadAsync(() => ClientPicker.ResetAfterSuccessfulAddress(reloadSucceeded));
        });

        // Closing is queued on the main thread without being awaited, and HandleWarnings receives
        // the resulting task.
        WeakReferenceMessenger.Default.Register<CloseClientPickerMessage>(this, (_, _) =>
            MainThread.BeginInvokeOnMainThread(() => ClosePicker().HandleWarnings()));

        WeakReferenceMessenger.Default.Register<AddNewClientRequestMessage>(this, (_, m) =>
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await Vm.AddNewClientAsync(m.CompanyName, m.DiscountPercentage);
                    await MainThread.InvokeOnMainThreadAsync(() => ClientPicker.InvokeAddNewSuccessful());
                }
                catch (DraneTro.Core.Services.Http.ApiException ex) when (ex.Code == "COMPANY_NAME_REQUIRED")
                {
                    // The COMPANY_NAME_REQUIRED code is mapped to a localized message. Any other
                    // ApiException shows its own message in the picker.
                    await MainThread.InvokeOnMainThreadAsync(() => ClientPicker.InvokeAddNewError(DraneTro.Mobile.MobileStrings.CrmErrorCompanyNameRequired));
                }
                catch (DraneTro.Core.Services.Http.ApiException ex)
                {
                    await MainThread.InvokeOnMainThreadAsync(() => ClientPicker.InvokeAddNewError(ex.Message));
                }
            }));
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // The badge is filled before subscribing, so it is correct as soon as the page appears.
        UpdateFlyoutCounters(Vm.ProductCatalog.Items);
        Vm.ProductCatalog.Items.CollectionChanged += OnCatalogItemsChanged;
        Vm.ProductCatalog.PropertyChanged += OnCatalogPropertyChanged;
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        // Mirrors the subscriptions in OnAppearing so that repeated appearances do not stack
        // handlers.
        Vm.ProductCatalog.Items.CollectionChanged -= OnCatalogItemsChanged;
        Vm.ProductCatalog.PropertyChanged -= OnCatalogPropertyChanged;
    }

    private void OnCatalogItemsChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            // The sender is the collection that raised the change, and it is recounted on the main
            // thread.
            if (sender is System.Collections.Generic.IEnumerable<DraneTro.Core.Resources.ProductCatalogItem> items)
                UpdateFlyoutCounters(items);
        });
    }

    private void OnCatalogPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Only changes to HasMoreProducts matter here; every other property change is ignored.
        if (e.PropertyName != nameof(ProductCatalogViewModel.HasMoreProducts)) return;
        MainThread.BeginInvokeOnMainThread(() =>
            BottomBar.LoadMoreProductsButton.IsVisible = Vm.ProductCatalog.HasMoreProducts);
    }

    protected override void UnhandleMessages()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
    }

    async void OnClientPickerNavigated(object? sender, BaseMessageArgs args)
    {
        // Unsuccessful results leave the picker open and the client unchanged.
        if (!args.IsSuccessful) return;

        // A selected client and an added address are handled the same way: the client is set and
        // the picker closed.
        if (args is ClientSelectedMessageArgs clientSelected)
        {
            Vm.SetClient(clientSelected.Client);
            await ClosePicker();
            return;
        }

        if (args is AddressAddedMessageArgs addressAdded)
        {
            Vm.SetClient(addressAdded.Client);
            await ClosePicker();
        }
    }

    async void OnClientPickerAddressed(object? sender, EventArgs e)
    {
        // The view model handles navigation to the add-address flow.
        await Vm.NavigateToAddClientAddressAsync();
    }

    void OnClientPickerCancelled(object? sender, BaseMessageArgs args)
    {
        // Only a successful cancel clears the client, but the picker closes in every case.
        if (args.IsSuccessful)
        {
            Vm.ClearClient();
        }
        ClosePicker().HandleWarnings();
    }

    void OnCouponModalCloseRequested(object? sender, EventArgs e) =>
        MainThread.BeginInvokeOnMainThread(() => CouponModal.Hide().HandleWarnings());

    void OnCouponModalApplyRequested(object? sender, EventArgs e) =>
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            // If the coupon is rejected, the modal stays open with its input kept. It is cleared
            // and hidden only after success.
            if (!await Vm.ApplyCouponAsync())
                return;
            CouponModal.Clear();
            await CouponModal.Hide();
        });

    void ScrollToBankAccount()
    {
        // Returns when the entry does not exist or is hidden.
        if (BankAccountNumberEntry?.IsVisible != true)
            return;

        // Scrolls to 16 units above the entry's Y position. The scroll task is discarded and not
        // awaited.
        _ = OrderScrollView.ScrollToAsync(0, BankAccountNumberEntry.Y - 16, animated: true);
    }

    async void OnBackgroundTapped(object? sender, TappedEventArgs e)
    {
        // A tap on the background dismisses the whole screen through the view model.
        await Vm.DismissScreen();
    }

}
