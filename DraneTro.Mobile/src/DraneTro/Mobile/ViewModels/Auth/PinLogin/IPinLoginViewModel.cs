using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.ViewModels.Auth.PinLogin;

/// <summary>The PIN login view model.</summary>
public interface IPinLoginViewModel : IBaseViewModel;
