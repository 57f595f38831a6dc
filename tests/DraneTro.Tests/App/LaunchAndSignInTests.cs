using DraneTro.Core.Services.Auth;
using DraneTro.Core.Services.Settings;
using DraneTro.Mobile.ViewModels.Auth.PinLogin;
using DraneTro.Mobile.ViewModels.Auth.SignUp;
using DraneTro.Mobile.ViewModels.Auth.SlugLogin;
using DraneTro.Mobile.ViewModels.Auth.Welcome;
using DraneTro.Mobile.ViewModels.Login;
using DraneTro.Mobile.ViewModels.Main;
using DraneTro.Mobile.ViewModels.Shell.OrderHistory;
using DraneTro.Mobile.ViewModels.Shell.Workspace;
using DraneTro.Mobile.Views.Auth.Login;
using DraneTro.Mobile.Views.Auth.PinLogin;
using DraneTro.Mobile.Views.Auth.SlugLogin;
using DraneTro.Mobile.Views.Auth.Welcome;
using DraneTro.Mobile.Views.Main;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using ShellSection = DraneTro.Mobile.ViewModels.Main.ShellSection;

namespace DraneTro.Tests.App;

[Collection(nameof(AppRun))]
public class LaunchAndSignInTests
{
    /// <summary>Job 1: a new device opens the welcome page; one that remembers its organization opens its login.</summary>
    [Fact]
    public async Task Launch_opens_welcome_on_a_new_device_and_the_login_of_a_remembered_organization()
    {
        await using (var app = await AppRun.StartAsync())
            await app.WaitForPageAsync<WelcomePage>();

        await using (var app = await AppRun.StartWithOrganizationAsync())
            await app.WaitForPageAsync<LoginPage>();
    }

    /// <summary>Job 2: an unknown organization is refused, the page showing its not-found panel in place of the form;
    /// "demo" opens the organization's login.</summary>
    [Fact]
    public async Task Organization_login_by_slug_refuses_an_unknown_one_and_opens_demo()
    {
        await using var app = await AppRun.StartAsync();
        await app.RunAsync((await app.ViewModelAsync<WelcomeViewModel>()).LogInCommand);
        var slugLogin = await app.ViewModelAsync<SlugLoginViewModel>();
        var page = await app.WaitForPageAsync<SlugLoginPage>();
        // The card's three panels, in the page's order: the form, the network error, not found.
        var panels = await app.OnUi(() => ((Grid)page.GetVisualTreeDescendants().OfType<Border>().First().Content!).Children.Cast<VisualElement>().ToList());

        await app.SetAsync(() => slugLogin.Slug = "no-such-venue");
        await app.RunAsync(slugLogin.OpenSlugLoginCommand);
        Assert.Equal((false, true), await app.OnUi(() => (panels[0].IsVisible, panels[2].IsVisible)));

        await app.SetAsync(() => slugLogin.Slug = "demo");
        await app.RunAsync(slugLogin.OpenSlugLoginCommand);
        var login = await app.ViewModelAsync<LoginViewModel>();
        Assert.Equal("Demo Bistro", await app.OnUi(() => login.OrganizationName));
    }

    /// <summary>A refused password shows the server's reason under the password; tapped again with the server gone, the
    /// same field shows the network error in its place.</summary>
    [Fact]
    public async Task Password_login_shows_the_reason_of_the_latest_refusal()
    {
        await using var app = await AppRun.StartWithOrganizationAsync();
        var login = await app.ViewModelAsync<LoginViewModel>();
        var page = await app.WaitForPageAsync<LoginPage>();
        var error = await app.OnUi(() => page.FindByName<VisualElement>("PasswordField").FindByName<Label>("ErrorLabel"));

        await app.SetAsync(() => (login.Login, login.Password) = ("anna", "wrong"));
        await app.RunAsync(login.TryLoginCommand);
        Assert.Equal("Wrong login or password.", await app.OnUi(() => error.Text));

        await app.ServerDownAsync();
        await app.RunAsync(login.TryLoginCommand);
        var network = app.Resolve<DraneTro.Core.Services.Localization.ILocalizationService>()["orgLogin.networkErrorDesc"];
        Assert.Equal((network, true), await app.OnUi(() => (error.Text, error.IsVisible)));
    }

    /// <summary>
    /// Job 3: a new organization signs up in two steps and then opens its own login, the owner's name filled in; the e-mail
    /// field shows no error before an address is typed and flags a malformed one.
    /// </summary>
    [Fact]
    public async Task Sign_up_creates_an_organization_and_opens_its_login()
    {
        await using var app = await AppRun.StartAsync();
        await app.RunAsync((await app.ViewModelAsync<WelcomeViewModel>()).SignUpCommand);
        var signUp = await app.ViewModelAsync<SignUpHostViewModel>();
        var form = signUp.Form;

        await app.SetAsync(() => { form.OrganizationName = "Green Fork"; form.OrganizationSlug = "green-fork"; });
        await app.WaitUntilAsync(() => form.SlugAvailable == true, "the address to be free");
        await app.RunAsync(signUp.NextCommand);
        Assert.False(await app.OnUi(() => signUp.EmailStatus.IsVisible));
        await app.SetAsync(() => form.Email = "eva@green-fork");
        Assert.Equal("Invalid email", await app.OnUi(() => signUp.EmailStatus.Text));
        await app.SetAsync(() =>
        {
            form.UserName = "eva"; form.FirstName = "Eva"; form.LastName = "Green"; form.Email = "eva@green-fork.example";
            form.Password = form.ConfirmPassword = "fork1234"; form.TermsAccepted = true;
            var sum = form.CaptchaQuestion.Split(" + ").Sum(int.Parse);
            form.CaptchaAnswer = sum.ToString();
        });
        await app.WaitUntilAsync(() => form.CanSubmitAccount, "the account form to be complete");
        await app.RunAsync(signUp.SubmitCommand);
        Assert.True(signUp.IsSuccessStep, form.ErrorMessage);

        await app.RunAsync(signUp.GoToLoginCommand);
        var login = await app.ViewModelAsync<LoginViewModel>();
        Assert.Equal(("Green Fork", "eva"), await app.OnUi(() => (login.OrganizationName, login.Login)));
    }

    /// <summary>
    /// Job 4: a wrong PIN is refused with the server's message, the right one opens the main shell; with the server gone,
    /// the lock's PIN pad checks the staff list kept on the device: a wrong PIN says how many attempts are left, the
    /// right one signs in offline.
    /// </summary>
    [Fact]
    public async Task Pin_login_refuses_a_wrong_pin_and_signs_in_online_and_offline_from_the_staff_list()
    {
        await using var app = await AppRun.StartWithOrganizationAsync();
        await app.RunAsync((await app.ViewModelAsync<LoginViewModel>()).OpenPinLoginCommand);
        var pinPad = await EnterPinAsync(app, "1", "9999");
        Assert.Equal("Wrong staff number or PIN.", await app.WaitForAsync(() => pinPad.ErrorMessage.Length > 0 ? pinPad.ErrorMessage : null));
        await EnterPinAsync(app, "1", "1111");
        var main = await app.ViewModelAsync<MainViewModel>();
        await app.WaitUntilAsync(async () => (await app.Resolve<OfflineStaffList>().GetLiveUsersAsync(DateTime.UtcNow, "demo")).Count == 2,
            "the staff list to reach the device");

        await app.ServerDownAsync();
        await app.RunAsync(main.LockCommand);
        pinPad = await EnterPinAsync(app, "1", "9999");
        var refused = await app.WaitForAsync(() => pinPad.ErrorMessage.Length > 0 ? pinPad.ErrorMessage : null);
        Assert.Equal(app.Resolve<DraneTro.Core.Services.Localization.ILocalizationService>().Format("mobile.pin.offline.wrong", 4), refused);
        await EnterPinAsync(app, "1", "1111");
        await app.WaitForPageAsync<MainPage>();
    }

    /// <summary>Job 5: left alone past the device's lock window the shell locks; the PIN unlocks it on the same section;
    /// signing out goes back to the organization's login.</summary>
    [Fact]
    public async Task The_shell_locks_after_inactivity_unlocks_where_it_was_and_signs_out_to_the_login()
    {
        await using var app = await AppRun.StartWithOrganizationAsync();
        var main = await SignInAsync(app, "1", "1111");
        await app.RunAsync(main.NavigateCommand, nameof(ShellSection.OrderHistory));
        await app.ViewModelAsync<OrderHistoryViewModel>();
        await app.OnUi(() =>
        {
            var device = app.Resolve<IDeviceSettingsService>();
            device.AutoLockMode = DeviceAutoLockMode.Custom;
            device.AutoLockTimeoutSeconds = DeviceSettingsService.MinimumTimeoutSeconds;
        });

        await app.WaitForPageAsync<PinLoginPage>();
        await EnterPinAsync(app, "1", "1111");
        await app.WaitForPageAsync<MainPage>();
        await app.ViewModelAsync<OrderHistoryViewModel>();
        Assert.Equal(ShellSection.OrderHistory, main.CurrentSection);

        await app.RunAsync(main.ShowLogoutConfirmCommand);
        await app.RunAsync(main.ConfirmLogoutCommand);
        await app.WaitForPageAsync<LoginPage>();
    }

    /// <summary>Job 6: a waiter's drawer opens the sections the role allows and sends a settings-only one back to the
    /// workspace, whose lists show the open order.</summary>
    [Fact]
    public async Task The_drawer_opens_what_the_permissions_allow_and_the_workspace_lists_open_orders()
    {
        await using var app = await AppRun.StartWithOrganizationAsync();
        var main = await SignInAsync(app, "2", "2222");
        await app.ViewModelAsync<WorkspaceViewModel>();
        await app.RunAsync(main.ToggleSidebarCommand);
        Assert.True(main.IsSidebarOpen);
        await app.RunAsync(main.CloseSidebarCommand);
        Assert.Equal((true, true, false), (main.CanCreateOrder, main.CanViewOrders, main.CanConfigureRegister));

        await app.RunAsync(main.NavigateCommand, nameof(ShellSection.OrderHistory));
        await app.ViewModelAsync<OrderHistoryViewModel>();
        await app.RunAsync(main.NavigateCommand, nameof(ShellSection.RegisterConfiguration));
        var workspace = await app.ViewModelAsync<WorkspaceViewModel>();
        Assert.Equal(ShellSection.Workspace, main.CurrentSection);
        await app.WaitUntilAsync(() => workspace.HasLoaded, "the workspace lists");
    }

    internal static async Task<MainViewModel> SignInAsync(AppRun app, string staffId, string pin)
    {
        await app.RunAsync((await app.ViewModelAsync<LoginViewModel>()).OpenPinLoginCommand);
        await EnterPinAsync(app, staffId, pin);
        return await app.ViewModelAsync<MainViewModel>();
    }

    /// <summary>Taps the staff number and the PIN on the pad; the fourth digit sends it.</summary>
    static async Task<PinLoginViewModel> EnterPinAsync(AppRun app, string staffId, string pin)
    {
        var pinPad = await app.ViewModelAsync<PinLoginViewModel>();
        await app.WaitUntilAsync(() => !pinPad.IsBusy, "the PIN pad");
        await app.OnUi(() =>
        {
            pinPad.FocusCommand.Execute(nameof(PinLoginViewModel.StaffId));
            foreach (var digit in staffId) pinPad.TypeCommand.Execute(digit.ToString());
            pinPad.FocusCommand.Execute("Pin");
            foreach (var digit in pin) pinPad.TypeCommand.Execute(digit.ToString());
        });
        return pinPad;
    }
}
