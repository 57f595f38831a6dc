using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.ViewModels.Auth.SlugLogin;

/// <summary>The organisation (slug) login view model.</summary>
public interface ISlugLoginViewModel : IBaseViewModel;
