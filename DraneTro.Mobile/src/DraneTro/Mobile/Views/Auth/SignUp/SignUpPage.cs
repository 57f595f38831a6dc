/*
 * Runs a multi-step sign-up page, subscribing to whichever SignUpHostViewModel is bound so each
 * step change scrolls the form to the top, and sending Android back presses to the view model's
 * back command while it handles back.
 */
namespace DraneTro.Mobile.Views.Auth.SignUp;

using DraneTro.Mobile.ViewModels.Auth.SignUp;
using DraneTro.Mobile.Views.Base;

public partial class SignUpPage : BasePage<SignUpHostViewModel>, ISignUpPage
{
    private SignUpHostViewModel? _watched;

    public SignUpPage()
    {
        InitializeComponent();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        // Detach from the previous view model first, so a rebind never leaves duplicate or stale
        // handlers.
        if (_watched != null)
            _watched.StepChanged -= OnStepChanged;
        _watched = BindingContext as SignUpHostViewModel;
        if (_watched != null)
            _watched.StepChanged += OnStepChanged;
    }

    protected override bool OnBackButtonPressed()
    {
        // Step navigation lives inside this page — Android back walks the
        // flow before falling through to app navigation.
        if (_watched is { HandlesBack: true } vm)
        {
            vm.BackCommand.Execute(null);
            return true;
        }
        return base.OnBackButtonPressed();
    }

    private void OnStepChanged()
    {
        // Queued on the dispatcher so the scroll runs on the UI thread.
        Dispatcher.Dispatch(async () => await FormScroll.ScrollToAsync(0, 0, animated: false));
    }
}
