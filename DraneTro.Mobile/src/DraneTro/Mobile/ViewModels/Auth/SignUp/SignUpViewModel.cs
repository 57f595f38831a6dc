/*
 * Holds the two-step sign-up form, and its derived flags CanContinueFromOrganization and
 * CanSubmitAccount gate NextStep and SignUpAsync. Each kind of server call (the address check, the
 * user check, the submit) owns one CancellationTokenSource. Restart cancels the previous source
 * before a call starts. After each await, a cancelled token makes the method return without
 * writing any property, so only the newest call of each kind changes the form. The tokens are not
 * passed to the services; they only decide whether a result is kept.
 */
using System.Text.RegularExpressions;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;

namespace DraneTro.Mobile.ViewModels.Auth.SignUp;

/// <summary>
/// The sign-up form behind the sign-up page: step 1 is the organisation (name, address, country,
/// demo data), step 2 the account (user name, names, email, password, a sum to answer, the terms).
/// The address, the user name and the email are checked with the server as they are typed and
/// again when their field is left; a newer check cancels the one still running.
/// </summary>
public partial class SignUpViewModel(AuthService auth, OrganizationService organizations) : ObservableObject
{
    /// <summary>
    /// The limits apply to the trimmed text, inclusive: "cafe" (4 characters) gets the too-short
    /// key and is never sent to the server.
    /// </summary>
    private const int SlugMinLength = 5;
    private const int SlugMaxLength = 56;

    // The sum a person answers before signing up, drawn for each form.
    private readonly int _captchaA = Random.Shared.Next(1, 10);
    /// <summary>
    /// Random.Next excludes its upper bound, so each operand is 1 to 9 and the answer 2 to 18. Both
    /// are fixed for the life of this instance.
    /// </summary>
    private readonly int _captchaB = Random.Shared.Next(1, 10);
    /// <summary>
    /// The user name and the email share _userCheck because one request answers for both.
    /// </summary>
    private CancellationTokenSource? _slugCheck;
    private CancellationTokenSource? _userCheck;
    private CancellationTokenSource? _submit;

    /// <summary>
    /// Changed only by NextStep and PreviousStep, so it stays 1 or 2.
    /// </summary>
    [ObservableProperty] public partial int CurrentStep { get; set; } = 1;
    [ObservableProperty] public partial bool IsSuccess { get; set; }

    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanSubmitAccount))]
    public partial bool IsLoading { get; set; }

    [ObservableProperty] public partial string? ErrorMessage { get; set; }

    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanContinueFromOrganization))]
    public partial string OrganizationName { get; set; } = string.Empty;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanContinueFromOrganization))]
    public partial string OrganizationSlug { get; set; } = string.Empty;

    [ObservableProperty] public partial string Country { get; set; } = string.Empty;
    [ObservableProperty] public partial DemoOrgPreset? DemoPreset { get; set; }
    [ObservableProperty] public partial bool SeedDemoData { get; set; }

    /// <summary>
    /// Null means not known: not checked yet, a check running, or a failed check. Continuing needs
    /// a true answer from the server.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanContinueFromOrganization))]
    public partial bool? SlugAvailable { get; set; }

    /// <summary>
    /// Like SlugFormatError, this holds a localization key, not display text.
    /// </summary>
    [ObservableProperty] public partial string? SlugError { get; set; }

    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanContinueFromOrganization))]
    public partial string? SlugFormatError { get; set; }

    [ObservableProperty] public partial bool IsCheckingSlug { get; set; }

    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanSubmitAccount))]
    public partial string UserName { get; set; } = string.Empty;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanSubmitAccount))]
    public partial string FirstName { get; set; } = string.Empty;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanSubmitAccount))]
    public partial string LastName { get; set; } = string.Empty;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanSubmitAccount), nameof(EmailFormatValid))]
    public partial string Email { get; set; } = string.Empty;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanSubmitAccount), nameof(PasswordsMatch))]
    public partial string Password { get; set; } = string.Empty;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanSubmitAccount), nameof(PasswordsMatch))]
    public partial string ConfirmPassword { get; set; } = string.Empty;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanSubmitAccount), nameof(IsCaptchaValid))]
    public partial string CaptchaAnswer { get; set; } = string.Empty;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanSubmitAccount))]
    public partial bool TermsAccepted { get; set; }

    /// <summary>
    /// Unlike the address, a null here does not block submitting; only a false from the server
    /// does.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanSubmitAccount))]
    public partial bool? UserNameAvailable { get; set; }

    [ObservableProperty] public partial bool UserNameCheckFailed { get; set; }
    [ObservableProperty] public partial bool IsCheckingUserName { get; set; }

    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanSubmitAccount))]
    public partial bool? EmailAvailable { get; set; }

    [ObservableProperty] public partial bool EmailCheckFailed { get; set; }
    [ObservableProperty] public partial bool IsCheckingEmail { get; set; }

    public string CaptchaQuestion => $"{_captchaA} + {_captchaB}";

    /// <summary>
    /// The answer is trimmed, so " 7 " parses; text that is not a number is never valid.
    /// </summary>
    public bool IsCaptchaValid => int.TryParse(CaptchaAnswer.Trim(), out var answer) && answer == _captchaA + _captchaB;

    public bool? EmailFormatValid => Email.Trim() is { Length: > 0 } email ? EmailPattern().IsMatch(email) : null;

    /// <summary>
    /// Two empty fields match, which is why CanSubmitAccount also requires Password.Length &gt; 0.
    /// </summary>
    public bool PasswordsMatch => Password == ConfirmPassword;

    /// <summary>Step 1 is done once the organisation has a name and a free address.</summary>
    public bool CanContinueFromOrganization =>
        !string.IsNullOrWhiteSpace(OrganizationName) && SlugFormatError is null && SlugAvailable == true;

    /// <summary>Nothing the server already refused, and every account field filled and consistent.</summary>
    public bool CanSubmitAccount =>
        !IsLoading && !string.IsNullOrWhiteSpace(UserName) && UserNameAvailable != false
        && !string.IsNullOrWhiteSpace(FirstName) && !string.IsNullOrWhiteSpace(LastName)
        && EmailFormatValid == true && EmailAvailable != false
        && Password.Length > 0 && PasswordsMatch && IsCaptchaValid && TermsAccepted;

    public void NextStep()
    {
        // Does nothing on step 2 or while step 1 is incomplete.
        if (CurrentStep == 1 && CanContinueFromOrganization)
            CurrentStep = 2;
    }

    public void PreviousStep()
    {
        if (CurrentStep > 1)
            CurrentStep--;
    }

    /// <summary>Stops the checks and the sign-up still running; their results are dropped.</summary>
    public void Cancel()
    {
        _slugCheck?.Cancel();
        _userCheck?.Cancel();
        _submit?.Cancel();
    }

    /// <summary>
    /// A too short or too long address is refused here; any other is free when the server knows no
    /// organisation under it.
    /// </summary>
    public async Task CheckSlugAsync()
    {
        // Trimmed before the length check and the request, so "  abcde " counts as 5 characters.
        var slug = OrganizationSlug.Trim();
        // The restart comes first, so an older check still awaiting finds its token cancelled and
        // does not overwrite the fields cleared below.
        var token = Restart(ref _slugCheck);
        SlugAvailable = null;
        SlugError = null;
        // A 4-character address gives slugTooShort and a 57-character one slugTooLong.
        // SlugAvailable stays null, so Continue stays blocked.
        SlugFormatError = slug.Length < SlugMinLength ? "signup.slugTooShort"
            : slug.Length > SlugMaxLength ? "signup.slugTooLong" : null;
        if (SlugFormatError is not null)
        {
            // A cancelled earlier check may have left the busy flag on.
            IsCheckingSlug = false;
            return;
        }

        IsCheckingSlug = true;
        var result = await organizations.GetPublicInfoBySlugAsync(slug);
        if (token.IsCancellationRequested)
            return;
        IsCheckingSlug = false;
        // A found organisation means the address is taken, and NotFound or OrganizationNotFound
        // means it is free. Any other error leaves availability null and shows checkFailed.
        if (result.IsSuccess)
            SlugAvailable = false;
        else if (result.ErrorCode is ErrorCode.NotFound or ErrorCode.OrganizationNotFound)
            SlugAvailable = true;
        else
            SlugError = "signup.checkFailed";
    }

    /// <summary>
    /// Runs only when there is no answer and no check running, so leaving an already checked field
    /// sends nothing.
    /// </summary>
    public Task CheckSlugOnBlurAsync() =>
        SlugAvailable is null && !IsCheckingSlug ? CheckSlugAsync() : Task.CompletedTask;

    /// <summary>
    /// The user name and the email go through one method, so typing in either rechecks both.
    /// </summary>
    public Task CheckUserNameAsync() => CheckUserUniqueAsync();

    public Task CheckUserNameOnBlurAsync() =>
        UserNameAvailable is null && !IsCheckingUserName ? CheckUserUniqueAsync() : Task.CompletedTask;

    public Task CheckEmailAsync() => CheckUserUniqueAsync();

    public Task CheckEmailOnBlurAsync() =>
        EmailAvailable is null && !IsCheckingEmail ? CheckUserUniqueAsync() : Task.CompletedTask;

    /// <summary>One server check answers for both the user name and the email.</summary>
    private async Task CheckUserUniqueAsync()
    {
        var userName = UserName.Trim();
        var email = Email.Trim();
        var token = Restart(ref _userCheck);
        UserNameAvailable = null;
        EmailAvailable = null;
        UserNameCheckFailed = EmailCheckFailed = false;
        // The user name is checked when it is non-empty after trimming, the email only when its
        // format is valid. With neither, nothing is sent and both stay null.
        var checkUser = userName.Length > 0;
        var checkEmail = EmailFormatValid == true;
        if (!checkUser && !checkEmail)
            return;

        IsCheckingUserName = checkUser;
        IsCheckingEmail = checkEmail;
        // An email that is not being checked is sent as empty text, and its answer is ignored
        // below.
        var result = await auth.CheckUserUniqueAsync(new CheckUserUniqueRequest(userName, checkEmail ? email : string.Empty));
        if (token.IsCancellationRequested)
            return;
        IsCheckingUserName = IsCheckingEmail = false;
        // A failed call or a missing body marks failure only on the fields that were asked about.
        // Their availability stays null, which CanSubmitAccount allows.
        if (!result.IsSuccess || result.Data is not { } unique)
        {
            UserNameCheckFailed = checkUser;
            EmailCheckFailed = checkEmail;
            return;
        }

        if (checkUser) UserNameAvailable = unique.UserNameAvailable;
        if (checkEmail) EmailAvailable = unique.EmailAvailable;
    }

    /// <summary>Creates the organisation and its first account; success ends the form.</summary>
    public async Task SignUpAsync()
    {
        // Repeats the check the view binds to, so a call while loading or with invalid fields does
        // nothing.
        if (!CanSubmitAccount)
            return;

        var token = Restart(ref _submit);
        IsLoading = true;
        ErrorMessage = null;
        // An empty Country is sent as null. The names and addresses are trimmed, but the password
        // is sent exactly as typed.
        var result = await auth.SignUpAsync(new SignUpRequest(
            OrganizationName.Trim(), OrganizationSlug.Trim(), Email.Trim(),
            CountryCode: string.IsNullOrEmpty(Country) ? null : Country,
            SeedDemoData: SeedDemoData, DemoPreset: DemoPreset,
            Password: Password, UserName: UserName.Trim(), FirstName: FirstName.Trim(), LastName: LastName.Trim()));
        if (token.IsCancellationRequested)
            return;
        IsLoading = false;
        // Only this line sets IsSuccess, and nothing resets it.
        if (result.IsSuccess)
            IsSuccess = true;
        else
            ErrorMessage = result.ErrorMessage;
    }

    /// <summary>
    /// Passing the field by ref lets one helper cancel and replace whichever of the three sources
    /// it is given.
    /// </summary>
    private static CancellationToken Restart(ref CancellationTokenSource? source)
    {
        source?.Cancel();
        source = new CancellationTokenSource();
        return source.Token;
    }

    /// <summary>
    /// Non-whitespace text without @, then @, then a domain that holds at least one dot followed by
    /// more characters.
    /// </summary>
    [GeneratedRegex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$")]
    private static partial Regex EmailPattern();
}
