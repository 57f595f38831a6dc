/*
 * Intent fixed at initialization, carrying a PinLoginMode and an optional, nullable StaffId.
 */
using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.ViewModels.Auth.PinLogin
{
    public class PinLoginIntent : BaseIntent
    {
        public PinLoginMode Mode { get; init; }

        public string? StaffId { get; init; }
    }
}
