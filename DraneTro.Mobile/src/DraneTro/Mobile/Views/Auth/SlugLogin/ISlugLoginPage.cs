using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Auth.SlugLogin;

/// <summary>The organisation (slug) login page.</summary>
public interface ISlugLoginPage : IBasePage;
