using System;
using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.ViewModels.Shell.VirtualRegister;

/// <summary>
/// Übergibt beim Öffnen einer virtuellen Kasse optional eine bestimmte
/// Bestellung zum direkten Kassieren.
/// </summary>
public class VirtualRegisterIntent : BaseIntent
{
    /// <summary>
    /// Null opens the register without preselecting an order to pay.
    /// </summary>
    public Guid? PayOrderId { get; init; }
}
