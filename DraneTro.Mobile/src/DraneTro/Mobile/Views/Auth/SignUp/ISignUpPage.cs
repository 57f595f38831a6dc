using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Auth.SignUp;

/// <summary>The sign-up page.</summary>
public interface ISignUpPage : IBasePage;
