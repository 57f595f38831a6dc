using System.Text.Json;
using DraneTro.Core.Services.WebHandoff;
using DraneTro.Host;
using DraneTro.Lib.Services;
using DraneTro.Mobile.Controls.SelectDropdown;
using DraneTro.Mobile.ViewModels.Main;
using DraneTro.Mobile.ViewModels.Main.Toasts;
using DraneTro.Mobile.ViewModels.Shell.Kds;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.ViewModels.Shell.OrderHistory;
using DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration;
using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.Views.Main;
using ShellSection = DraneTro.Mobile.ViewModels.Main.ShellSection;

namespace DraneTro.Tests.App;

/// <summary>The main shell as the host runs it: the drawer's animations and the kitchen board's web view.</summary>
[Collection(nameof(AppRun))]
public class ShellTests
{
    /// <summary>
    /// The drawer slides open, keeps its backdrop when reopened while it closes, and a section tapped in it opens once
    /// it has closed; opened again, it switches to the settings list and back and closes. No animation throws on the
    /// UI thread, the backdrop ends hidden and the main list ends shown and taking input.
    /// </summary>
    [Fact]
    public async Task The_drawer_animates_open_and_closed_and_between_its_lists()
    {
        await using var app = await AppRun.StartWithOrganizationAsync();
        var main = await app.SignInAsync();
        var page = await app.WaitForPageAsync<MainPage>();
        var uiFaults = new StringWriter();
        var console = Console.Error;
        Console.SetError(uiFaults);
        try
        {
            await ToggleDrawerAsync(app, main, page);
            // Reopened while it closes, the drawer keeps its backdrop.
            await app.RunAsync(main.ToggleSidebarCommand);
            await ToggleDrawerAsync(app, main, page);
            Assert.True(await app.OnUi(() => page.FindByName<VisualElement>("SidebarBackdrop").IsVisible));
            await app.GoToAsync<OrderHistoryViewModel>(ShellSection.OrderHistory);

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

    /// <summary>
    /// The KDS section loads the seed page on the web app's origin, hands the session over into its localStorage and
    /// loads the board, and is ready. A navigation to another origin is cancelled; the board's not-authenticated host
    /// event makes it hand the session over again and load the board anew.
    /// </summary>
    [Fact]
    public async Task The_kds_section_hands_the_session_over_and_shows_the_board()
    {
        await using var app = await AppRun.StartWithOrganizationAsync();
        var main = await app.SignInAsync();
        await ToggleDrawerAsync(app, main, await app.WaitForPageAsync<MainPage>());
        var kds = await app.GoToAsync<KdsViewModel>(ShellSection.Kds);
        await app.WaitUntilAsync(() => kds.State == KdsPageState.Ready, "the board");

        var web = await app.WaitForAsync(() => app.Window.GetVisualTreeDescendants().OfType<WebView>().SingleOrDefault());
        var storage = await app.OnUi(() => HostWebView.LocalStorage["https://dranetro.example"]);
        var session = await app.OnUi(() => JsonDocument.Parse(storage[WebSessionHandoff.SessionKey]).RootElement);
        Assert.Equal(("anna", app.Resolve<ITokenProvider>().GetAccessToken()),
            (session.GetProperty("user").GetProperty("userName").GetString(), session.GetProperty("token").GetString()));
        Assert.Equal(("light", "en"), await app.OnUi(() => (storage[WebSessionHandoff.ThemeKey], storage[WebSessionHandoff.LanguageKey])));
        var board = await app.OnUi(() => ((UrlWebViewSource)web.Source).Url);
        Assert.StartsWith("https://dranetro.example/kds?shell=", board);

        var navigating = new List<(string Url, bool Cancel)>();
        var navigated = new List<string>();
        await app.OnUi(() =>
        {
            web.Navigating += (_, e) => navigating.Add((e.Url, e.Cancel));
            web.Navigated += (_, e) => navigated.Add(e.Url);
            web.Source = "https://elsewhere.example/";
        });
        await app.WaitUntilAsync(() => navigating.Count == 1, "the navigation elsewhere");
        Assert.Equal([("https://elsewhere.example/", true)], await app.OnUi(() => navigating.ToList()));

        await app.OnUi(() =>
        {
            storage.Clear();
            web.Source = WebEmbedding.HostEventUrl(HostEvent.NotAuthenticated);
        });
        var reloaded = await app.WaitForAsync(() => navigated.SingleOrDefault(), "the board anew");
        Assert.StartsWith("https://dranetro.example/kds?shell=", reloaded);
        Assert.NotEqual(board, reloaded);
        Assert.True(await app.OnUi(() => storage.ContainsKey(WebSessionHandoff.SessionKey)));
    }

    /// <summary>
    /// Through the main page: the toast that a save in Order settings raises shows, and its dismiss takes it
    /// away; with an unsent line in a new order, History tapped in the drawer asks first: No stays on the order, Leave
    /// goes. A waiter signed in next sees his name in the header, and his drawer's register list hides Order settings.
    /// </summary>
    [Fact]
    public async Task The_main_page_shows_toasts_asks_before_leaving_an_unsent_order_and_gates_the_drawer()
    {
        await using var app = await AppRun.StartWithOrganizationAsync();
        var main = await app.SignInAsync();
        var page = await app.WaitForPageAsync<MainPage>();
        async Task TapAsync(string text) => await app.TapAsync(await app.ShownAsync<Button>(page, b => b.Text == text, text));

        await ToggleDrawerAsync(app, main, page);
        await TapAsync("Order settings");
        var config = (await app.ViewModelAsync<RegisterConfigurationViewModel>()).Config;
        await app.WaitUntilAsync(() => config.HasPrintSettings, "the print settings");
        await app.RunAsync(config.OpenFooterEditorCommand);
        await app.RunAsync(config.AddFooterBlockCommand);
        await app.SetAsync(() => config.FooterEditRows[0].Text = "Thank you");
        await app.RunAsync(config.SaveFooterBlocksCommand);
        var toast = await app.ShownAsync<Label>(page, l => l is { Text: "Saved", BindingContext: ToastRow }, "the toast");
        await app.RunAsync(await app.OnUi(() => ((Grid)toast.Parent).Children.OfType<Button>().Single().Command));
        Assert.Null(await app.OnUi(() => AppRun.ShownIn<Label>(page).FirstOrDefault(l => l is { Text: "Saved", BindingContext: ToastRow })));

        await ToggleDrawerAsync(app, main, page);
        await TapAsync("New order");
        var order = (await app.ViewModelAsync<OrderEntryHostViewModel>()).Order;
        await app.WaitUntilAsync(() => order.Sections.Any(s => s.Name == "Mains"), "the menu");
        await app.RunAsync(order.Sections.Single(s => s.Name == "Mains").SelectCommand);
        await app.RunAsync((await app.WaitForAsync(() => order.Items.SingleOrDefault(r => r.Item.Name == "Pierogi"), "Pierogi")).AddCommand);
        await ToggleDrawerAsync(app, main, page);
        await TapAsync("History");
        await TapAsync("No");
        Assert.Equal((ShellSection.NewOrder, false, 1), await app.OnUi(() => (main.CurrentSection, main.IsLeaveConfirmVisible, order.Lines.Count)));
        await ToggleDrawerAsync(app, main, page);
        await TapAsync("History");
        await TapAsync("Leave");
        await app.ViewModelAsync<OrderHistoryViewModel>();
        Assert.Equal(ShellSection.OrderHistory, main.CurrentSection);

        await app.RunAsync(main.ShowLogoutConfirmCommand);
        await app.RunAsync(main.ConfirmLogoutCommand);
        main = await LaunchAndSignInTests.SignInAsync(app, "2", "2222");
        page = await app.WaitForPageAsync<MainPage>();
        await app.ShownAsync<Label>(page, l => l.Text == "Jan Kowalski", "the waiter's name in the header");
        await ToggleDrawerAsync(app, main, page);
        await app.WaitUntilAsync(() => page.FindByName<VisualElement>("RegisterMenuList").IsVisible, "the register list");
        Assert.False(await app.OnUi(() => page.GetVisualTreeDescendants().OfType<Button>().Single(b => b.Text == "Order settings").IsVisible));
    }

    /// <summary>
    /// Through the main page: opened on Workspace, the drawer shows the register list with Workspace
    /// marked, and the mark moves to History when it is tapped there; with Settings ▸ General's theme list open, a tap
    /// on the section lands on the shell's dropdown guard, which closes the list; on a narrow screen with the server
    /// down, the banner under the header says so.
    /// </summary>
    [Fact]
    public async Task The_main_page_guards_the_section_marks_the_open_section_and_shows_the_offline_banner()
    {
        await using var app = await AppRun.StartWithOrganizationAsync();
        var main = await app.SignInAsync();
        var page = await app.WaitForPageAsync<MainPage>();
        Task<string[]> MarkedAsync() => app.OnUi(() => AppRun.ShownIn<Button>(page.FindByName<Grid>("MenuLists"))
            .Where(b => b.BackgroundColor == Colors.DodgerBlue).Select(b => b.Text).ToArray());
        await ToggleDrawerAsync(app, main, page);
        Assert.True(await app.OnUi(() => page.FindByName<VisualElement>("RegisterMenuList").IsVisible));
        Assert.Equal(["Workspace"], await MarkedAsync());
        await app.TapAsync(await app.ShownAsync<Button>(page, b => b.Text == "History", "History"));
        await app.ViewModelAsync<OrderHistoryViewModel>();
        Assert.Equal(["History"], await MarkedAsync());

        var general = await app.GoToAsync<SettingsViewModel>(ShellSection.SettingsGeneral);
        await app.WaitUntilAsync(() => general.IsGeneralPage, "the general page");

        var themes = await app.OnUi(() => page.GetVisualTreeDescendants().OfType<SelectDropdown>().Single(d => d.ItemsSource is IReadOnlyList<ThemeOption>));
        await app.OnUi(() => themes.GetVisualTreeDescendants().OfType<Button>().Single().SendClicked());
        await app.WaitUntilAsync(() => main.IsDropdownGuardVisible, "the theme list open");
        // A tap on the section reaches the topmost element shown over the section's row.
        var guard = await app.OnUi(() =>
        {
            var row = Grid.GetRow(page.FindByName<View>("ShellHost"));
            return page.FindByName<Grid>("SectionColumn").Children.OfType<View>()
                .Last(v => v.IsVisible && !v.InputTransparent && Grid.GetRow(v) <= row && row < Grid.GetRow(v) + Grid.GetRowSpan(v));
        });
        await app.RunAsync(Assert.IsType<TapGestureRecognizer>(Assert.Single(guard.GestureRecognizers)).Command);
        // The list, closed, says so to the shell, whose guard then goes.
        Assert.False(await app.OnUi(() => main.IsControlDropdownOpen || main.IsDropdownGuardVisible));

        await app.OnUi(() => ((IView)page).Arrange(new Rect(0, 0, 390, 800)));
        await app.ServerDownAsync();
        await app.GoToAsync<OrderHistoryViewModel>(ShellSection.OrderHistory);
        await app.ShownAsync<Label>(page, l => l.Text == "You are offline", "the offline banner");
    }

    /// <summary>Taps the drawer's toggle and waits until its slide has settled.</summary>
    static async Task ToggleDrawerAsync(AppRun app, MainViewModel main, MainPage page)
    {
        await app.RunAsync(main.ToggleSidebarCommand);
        await (await app.OnUi(page.WhenSidebarSettledAsync)).WaitAsync(TimeSpan.FromSeconds(30));
    }
}
