using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Auth.PinLogin;

/// <summary>The PIN login page.</summary>
public interface IPinLoginPage : IBasePage;
