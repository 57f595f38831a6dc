using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Auth.Welcome;

/// <summary>The welcome page.</summary>
public interface IWelcomePage : IBasePage;
