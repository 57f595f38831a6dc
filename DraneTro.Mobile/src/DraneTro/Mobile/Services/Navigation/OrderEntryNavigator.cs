using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Mobile.Services.Payment;
using DraneTro.Mobile.ViewModels.Main;

namespace DraneTro.Mobile.Services.Navigation;

/// <summary>
/// The screen's way around, for the Shell it is one section of: the parent is
/// the destination, and payment goes through the order-aware presenter.
/// </summary>
public sealed class OrderEntryNavigator : IOrderEntryNavigator
{
    private IShellNavigator shellNavigator;
    private IOrderPaymentPresenter orderPaymentPresenter;

    /// <summary>
    /// Parameter names differ from the fields; both are kept as given.
    /// </summary>
    public OrderEntryNavigator(IShellNavigator shell, IOrderPaymentPresenter presenter)
    {
        shellNavigator = shell;
        orderPaymentPresenter = presenter;
    }

    public Task CloseAsync()
    {
        // Closing goes back to the VirtualRegister section rather than popping a page.
        shellNavigator.RequestSection(ShellSection.VirtualRegister);
        return Task.CompletedTask;
    }

    public Task StartOverAsync()
    {
        shellNavigator.RequestRestart(ShellSection.NewOrder);
        return Task.CompletedTask;
    }

    /// <summary>
    /// With no Present handler set, payment counts as not done and returns false.
    /// </summary>
    public Task<bool> PayAsync(Guid orderId) =>
        orderPaymentPresenter.Present?.Invoke(orderId) ?? Task.FromResult(false);
}
