using System;
using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.ViewModels.Main;

/// <summary>
/// Section is always set, since a ShellSection has a default; PayingOrderId is the only optional
/// request.
/// </summary>
public class MainIntent : BaseIntent
{
    /// <summary>
    /// Target shell section to activate after MainPage navigation.
    /// </summary>
    public ShellSection Section { get; init; }

    /// <summary>
    /// When set, MainViewModel navigates to PaymentPage in edit mode for this order.
    /// </summary>
    public Guid? PayingOrderId { get; init; }
}
