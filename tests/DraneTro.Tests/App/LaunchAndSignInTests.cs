using DraneTro.Mobile.Views.Auth.Login;
using DraneTro.Mobile.Views.Auth.Welcome;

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
}
