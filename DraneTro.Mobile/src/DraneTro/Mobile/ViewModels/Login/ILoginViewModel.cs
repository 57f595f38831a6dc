using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.ViewModels.Login;

/// <summary>The organisation login view model.</summary>
public interface ILoginViewModel : IBaseViewModel;
