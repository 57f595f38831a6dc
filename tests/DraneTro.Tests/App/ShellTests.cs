using DraneTro.Mobile.ViewModels.Login;
using DraneTro.Mobile.ViewModels.Main;
using DraneTro.Mobile.ViewModels.Shell.OrderHistory;
using DraneTro.Mobile.Views.Main;
using ShellSection = DraneTro.Mobile.ViewModels.Main.ShellSection;

namespace DraneTro.Tests.App;

/// <summary>The main shell as the host runs it: the drawer's animations.</summary>
[Collection(nameof(AppRun))]
public class ShellTests
{
    /// <summary>
    /// The drawer slides open and a section tapped in it opens once it has closed; opened again, it switches to the
    /// settings list and back and closes. No animation throws on the UI thread, the backdrop ends hidden and the main
    /// list ends shown and taking input.
    /// </summary>
    [Fact]
    public async Task The_drawer_animates_open_and_closed_and_between_its_lists()
    {
        await using var app = await AppRun.StartWithOrganizationAsync();
        var main = await SignInAsync(app);
        var page = await app.WaitForPageAsync<MainPage>();
        var uiFaults = new StringWriter();
        var console = Console.Error;
        Console.SetError(uiFaults);
        try
        {
            await ToggleDrawerAsync(app, main, page);
            await app.RunAsync(main.NavigateCommand, nameof(ShellSection.OrderHistory));
            await app.ViewModelAsync<OrderHistoryViewModel>();

            await ToggleDrawerAsync(app, main, page);
            await app.RunAsync(main.OpenSettingsMenuCommand);
            await app.WaitUntilAsync(() => page.FindByName<VisualElement>("SettingsMenuList") is { IsVisible: true, InputTransparent: false },
                "the settings list");
            await app.RunAsync(main.CloseSubmenuCommand);
            await ToggleDrawerAsync(app, main, page);
        }
        finally { Console.SetError(console); }

        Assert.Equal("", uiFaults.ToString());
        Assert.False(await app.OnUi(() => page.FindByName<VisualElement>("SidebarBackdrop").IsVisible));
        await app.WaitUntilAsync(() => page.FindByName<VisualElement>("MainMenuList") is { IsVisible: true, InputTransparent: false }
            && !page.FindByName<VisualElement>("SettingsMenuList").IsVisible, "the main list");
    }

    /// <summary>Signs the owner in with her password.</summary>
    static async Task<MainViewModel> SignInAsync(AppRun app)
    {
        var login = await app.ViewModelAsync<LoginViewModel>();
        await app.SetAsync(() => (login.Login, login.Password) = ("anna", "demo1234"));
        await app.RunAsync(login.TryLoginCommand);
        return await app.ViewModelAsync<MainViewModel>();
    }

    /// <summary>Taps the drawer's toggle and waits until its slide has settled.</summary>
    static async Task ToggleDrawerAsync(AppRun app, MainViewModel main, MainPage page)
    {
        await app.RunAsync(main.ToggleSidebarCommand);
        await (await app.OnUi(page.WhenSidebarSettledAsync)).WaitAsync(TimeSpan.FromSeconds(30));
    }
}
