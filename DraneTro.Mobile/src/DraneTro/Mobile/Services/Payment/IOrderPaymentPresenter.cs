namespace DraneTro.Mobile.Services.Payment;

/// <summary>
/// El cobro de un pedido concreto: lo presenta el
/// <see cref="DraneTro.Mobile.ViewModels.Payment.PaymentViewModel"/>,
/// el único punto del app que sabe registrar pagos contra el backend. Quien solo
/// quiere pagar no cruza el shell ni toca el módulo de pago:
/// inyecta el presentador y le pide el cobro de su pedido. La navegación
/// la decide el presentador, invisible aquí.
/// <para>
/// Se inyecta SINGLETON y el shell lo asigna desde su OnAppearing: un DI
/// transitorio entregaría a todos una instancia nueva sin cablear.
/// El Task resuelve true si el pedido quedó pagado,
/// false si el usuario cerró sin pagar.
/// </para>
/// </summary>
public interface IOrderPaymentPresenter
{
    /// <summary>
    /// Set by the shell in OnAppearing; until then it is unassigned, so callers must not invoke it
    /// before the shell appears. The Guid is the order id.
    /// </summary>
    Func<Guid, Task<bool>> Present { get; set; }
}
