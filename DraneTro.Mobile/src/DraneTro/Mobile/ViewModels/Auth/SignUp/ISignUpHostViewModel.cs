using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.ViewModels.Auth.SignUp;

/// <summary>The sign-up view model.</summary>
public interface ISignUpHostViewModel : IBaseViewModel;
