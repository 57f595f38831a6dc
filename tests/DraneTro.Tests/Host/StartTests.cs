using DraneTro.Host;
using DraneTro.Mobile.Views.Auth.Login;
using DraneTro.ServerStandIn;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;

namespace DraneTro.Tests.Host;

// The start sets the process's dispatcher, Application.Current and the app's service locator: it runs alone, after the rest.
[CollectionDefinition(nameof(StartTests), DisableParallelization = true)]
public class StartCollection;

[Collection(nameof(StartTests))]
public class StartTests
{
    /// <summary>
    /// The app started as its OS starts it (the host) on a device that remembers its organization: the launch looks the
    /// organization up on the server (the stand-in at the app's own address) and shows its login page.
    /// </summary>
    [Fact]
    public async Task A_device_that_remembers_its_organization_starts_on_its_login_page()
    {
        var data = Directory.CreateTempSubdirectory("dranetro-host").FullName;
        File.WriteAllText(Path.Combine(data, "preferences.json"), """{"organization_slug":"demo"}""");
        await using var server = await StandIn.StartAsync("http://127.0.0.1:5000");

        var login = new TaskCompletionSource<Page>();
        await AppStart.StartAsync(data, page =>
        {
            if (page is LoginPage) login.TrySetResult(page);
        });

        await login.Task.WaitAsync(TimeSpan.FromSeconds(30));
        Assert.Equal("Demo Bistro", Preferences.Default.Get("organization_name", ""));
    }
}
