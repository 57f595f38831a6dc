using Microsoft.Maui.Controls;

namespace DraneTro.Mobile.Services.Gestures
{
    /// <summary>
    /// Contrato de una página que reacciona a un swipe horizontal dentro de su
    /// misma sección: el `HorizontalSwipeCoordinator` hace hit-test de cada
    /// gesto y sólo avisa a la página bajo el dedo — así dos secciones vivas en
    /// DOM (la actual + el fondo del reveal) nunca se swipean a la vez.
    /// <para>
    /// <see cref="OnHorizontalSwipe"/> sigue libre de implementar lo que la
    /// página quiera (Pedidos → cambiar estado; Ventas → mes anterior / Hoy;
    /// Tienda → secciones del catálogo) pero el coordinador ya garantiza la
    /// precondición de que la página bajo el dedo es el objetivo intencionado.
    /// </para>
    /// </summary>
    public interface IHorizontalSwipeTarget
    {
        /// <summary>
        /// The element the coordinator hit-tests; a gesture outside it never reaches this page.
        /// </summary>
        VisualElement SwipeArea { get; }
        /// <summary>
        /// toLeft is true for a right-to-left swipe; each page decides what that means.
        /// </summary>
        void OnHorizontalSwipe(bool toLeft);
    }
}
