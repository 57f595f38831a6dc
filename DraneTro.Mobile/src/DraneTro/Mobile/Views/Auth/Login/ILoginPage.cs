using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Auth.Login;

/// <summary>The organisation login page.</summary>
public interface ILoginPage : IBasePage;
