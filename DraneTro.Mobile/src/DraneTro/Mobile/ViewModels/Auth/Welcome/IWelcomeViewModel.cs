using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.ViewModels.Auth.Welcome;

/// <summary>The welcome view model.</summary>
public interface IWelcomeViewModel : IBaseViewModel;
