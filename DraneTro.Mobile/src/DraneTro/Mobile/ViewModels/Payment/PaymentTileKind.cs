using Microsoft.Maui.Graphics;

namespace DraneTro.Mobile.ViewModels.Payment;

/// <summary>
/// Método de pago que un tile de la rejilla representa. <see cref="PaymentViewModel"/>
/// lo eleva a ColorScheme para que el View lo pinte — el kind es un concepto del
/// ViewModel/dominio, no presentación.
/// </summary>
public enum PaymentTileKind
{
    /// <summary>
    /// Default tile; PaymentViewModel maps each kind to a ColorScheme.
    /// </summary>
    Neutral,
    Cash,
    Wash,
    Accent,
    Danger
}
