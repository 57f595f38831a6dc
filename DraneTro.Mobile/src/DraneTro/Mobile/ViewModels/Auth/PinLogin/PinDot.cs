using CommunityToolkit.Mvvm.ComponentModel;

namespace DraneTro.Mobile.ViewModels.Auth.PinLogin;

/// <summary>View-side fill state for one PIN dot.</summary>
public partial class PinDot : ObservableObject
{
    /// <summary>
    /// Bound per dot, so one entered digit updates only its own dot.
    /// </summary>
    [ObservableProperty]
    private bool _isFilled;
}
