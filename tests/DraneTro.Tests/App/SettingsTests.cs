using System.Diagnostics;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using DraneTro.Api.Services;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Notifications;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Printer;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Services.Offline;
using DraneTro.Devices;
using DraneTro.Mobile;
using DraneTro.Mobile.Controls.SelectDropdown;
using DraneTro.Mobile.Infrastructure.Services.Printing;
using DraneTro.Mobile.ViewModels.Auth.PinLogin;
using DraneTro.Mobile.ViewModels.Main;
using DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration;
using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.Views.Main;
using DraneTro.ServerStandIn;
using DraneTro.Tests.PrintAgent;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using ShellSection = DraneTro.Mobile.ViewModels.Main.ShellSection;

namespace DraneTro.Tests.App;

[Collection(nameof(AppRun))]
public class SettingsTests
{
    const string PrinterNamespace = "DRANETRO_TEST_PRINTER_NETNS";

    /// <summary>
    /// Job 11: the owner picks the dark theme and German, sends an order left unsent on this till, and, where network
    /// namespaces can be made, finds the ESC/POS stand-in on the till's network, adds it and test-prints on it.
    /// </summary>
    [Fact]
    public async Task Settings_switch_theme_and_language_drain_the_unsent_orders_and_find_add_and_test_a_printer()
    {
        var printerNamespace = Environment.GetEnvironmentVariable(PrinterNamespace)?.Split(' ');
        if (printerNamespace is null && await RanInNamespacesAsync()) return;
        await using var app = await SignedInAsync();
        var general = await OpenAsync<SettingsViewModel>(app, ShellSection.SettingsGeneral, s => s.IsGeneralPage);

        var shell = await app.ViewModelAsync<MainViewModel>();
        await app.SetAsync(() => general.SelectedThemeOption = general.ThemeOptions.Single(o => o.Theme == AppTheme.Dark));
        await app.SetAsync(() => general.SelectedLanguage = general.Languages.Single(l => l.Code == "de"));

        // The new language rebuilds the shell.
        await app.WaitUntilAsync(() => DraneTroApp.Navigation?.NavigationStack.LastOrDefault()?.BindingContext is MainViewModel m && m != shell, "the shell in German");
        Assert.Equal("de", app.Resolve<ILocalizationService>().CurrentLanguage);
        Assert.Equal(AppTheme.Dark, await app.OnUi(() => Application.Current!.UserAppTheme));

        await app.Resolve<IOrderOutbox>().EnqueueAsync(new CreateOrderRequest(OrderType.DineIn, null, "7", null, null, "Taken offline", null,
            [new(Guid.Parse("00000000-0000-4000-8000-000000000051"), "Burger", 32m, 1, "Kitchen", [])]), "L-1", LocallyPrintedDocuments.None);
        var unsent = await OpenAsync<SettingsViewModel>(app, ShellSection.SettingsUnsentOrders, s => s.IsUnsentOrdersPage && s.IsOutboxVisible);
        await app.RunAsync(unsent.DrainOutboxCommand);

        Assert.True(await app.OnUi(() => unsent.IsOutboxEmpty));
        Assert.Contains(ServerOrg(app).Orders, o => o.CheckName == "Taken offline");

        if (printerNamespace is not [var name, var address]) return;
        EscPosSink printer = null!;
        LanDiscoveryTests.InNamespace(name, () => printer = new EscPosSink(9100, null, IPAddress.Parse(address)));
        await using var _ = printer;
        var printers = await OpenAsync<SettingsViewModel>(app, ShellSection.SettingsPrinters, s => s.IsPrintersPage);
        await app.RunAsync(printers.ScanForPrintersCommand);
        var found = Assert.Single(printers.DiscoveredPrinters);
        await app.RunAsync(printers.AddDiscoveredPrinterCommand, found);
        var added = printers.Printers.Single(p => p.Target.Host == address);
        await app.RunAsync(printers.TestPrintCommand, added);

        Assert.Equal(app.Resolve<ILocalizationService>().Format("mobile.settings.printing.test.ok"), added.TestResult);
        await app.WaitUntilAsync(() => printer.Jobs.Any(job => job.Length > 0), "the test page printed");
    }

    /// <summary>
    /// Through the settings pages' controls: the owner opens her profile's details, saves a new PIN in the
    /// change-PIN dialog and locks, and the PIN pad takes the new PIN; on the printers page she gets the printers from
    /// the server, scans the till's network, adds the ESC/POS stand-in found there, makes it the default and removes
    /// it from its row, and the server's printer is the default again.
    /// </summary>
    [Fact]
    public async Task Settings_change_the_pin_and_scan_add_make_default_and_remove_a_printer_from_its_row()
    {
        var printerNamespace = Environment.GetEnvironmentVariable(PrinterNamespace)?.Split(' ');
        if (printerNamespace is null && await RanInNamespacesAsync()) return;
        await using var app = await SignedInAsync();
        await OpenAsync<SettingsViewModel>(app, ShellSection.Settings, s => s.IsProfilePage);
        var header = await app.WaitForAsync(() => Shown<Label>(l => l.Text == "AN" && l.Parent is View { GestureRecognizers.Count: > 0 })?.Parent as View,
            "the profile's initials");
        await app.RunAsync(((TapGestureRecognizer)header.GestureRecognizers.Single()).Command);
        await TapAsync(app, "Change PIN");
        await app.OnUi(() => { foreach (var entry in Descendants<Entry>(e => e.MaxLength == 4)) entry.Text = "4321"; });
        await TapAsync(app, "Save");
        await TapAsync(app, "Try locking");
        var pinPad = await app.ViewModelAsync<PinLoginViewModel>();
        await app.WaitUntilAsync(() => !pinPad.IsBusy, "the PIN pad");
        await app.OnUi(() =>
        {
            pinPad.FocusCommand.Execute(nameof(PinLoginViewModel.StaffId));
            pinPad.TypeCommand.Execute("1");
            pinPad.FocusCommand.Execute("Pin");
            foreach (var digit in "4321") pinPad.TypeCommand.Execute(digit.ToString());
        });
        await app.WaitForPageAsync<MainPage>();

        if (printerNamespace is not [var name, var address]) return;
        EscPosSink printer = null!;
        LanDiscoveryTests.InNamespace(name, () => printer = new EscPosSink(9100, null, IPAddress.Parse(address)));
        await using var _ = printer;
        await OpenAsync<SettingsViewModel>(app, ShellSection.SettingsPrinters, s => s.IsPrintersPage);
        await TapAsync(app, "Get from server");
        await TapAsync(app, "Scan for printers");
        await TapAsync(app, "Add");
        await TapAsync(app, "Make default");
        var store = app.Resolve<IAutonomousPrintSettingsStore>();
        var chosen = store.Load();
        await TapAsync(app, "Remove", address);

        Assert.Equal(address, chosen.PrinterList.Single(p => p.Id == chosen.DefaultPrinterId).Host);
        Assert.Equal(["127.0.0.1"], store.Load().PrinterList.Select(p => p.Host));
        Assert.Equal(store.Load().PrinterList[0].Id, store.Load().DefaultPrinterId);
        await app.WaitUntilAsync(() => !Descendants<Button>(b => b.BindingContext is PrinterRow r && r.Target.Host == address).Any(), "the row removed");
    }

    /// <summary>The shown controls of type T on the page on top, those that <paramref name="match"/>.</summary>
    static IEnumerable<T> Descendants<T>(Func<T, bool> match) where T : VisualElement =>
        AppRun.ShownIn<T>(DraneTroApp.Navigation!.NavigationStack.Last()).Where(match);

    static T? Shown<T>(Func<T, bool> match) where T : VisualElement => Descendants(match).SingleOrDefault();

    /// <summary>Taps the shown, enabled button that reads <paramref name="text"/> (on the row of the printer at <paramref name="host"/>).</summary>
    static async Task TapAsync(AppRun app, string text, string? host = null)
    {
        var button = await app.WaitForAsync(() => Shown<Button>(b => b.Text == text && b.IsEnabled
            && (host is null || b.BindingContext is PrinterRow r && r.Target.Host == host)), text);
        await app.TapAsync(button);
    }

    /// <summary>
    /// The drawer and the theme dropdown read in English, not as their keys; the owner picks Polski
    /// in Settings ▸ General, and the rebuilt page's lock summary and theme dropdown read in Polish.
    /// </summary>
    [Fact]
    public async Task Picking_polish_in_settings_shows_the_settings_in_polish()
    {
        await using var app = await SignedInAsync();
        var general = await OpenAsync<SettingsViewModel>(app, ShellSection.SettingsGeneral, s => s.IsGeneralPage);
        var shell = await app.ViewModelAsync<MainViewModel>();
        var page = (await app.CurrentPageAsync())!;
        var drawer = await app.OnUi(() => page.FindByName<Grid>("MenuLists").GetVisualTreeDescendants().OfType<Button>().Select(b => b.Text).ToList());
        Assert.Equal(["Kitchen", "Register", "Settings", "Sign out", "‹", "Workspace", "New order", "History", "Register", "Order settings",
            "‹", "Settings", "General", "Printers", "Offline orders"], drawer);
        Assert.Equal("System", await ThemeShownAsync(app));

        await app.SetAsync(() => general.SelectedLanguage = general.Languages.Single(l => l.NativeName == "Polski"));

        await app.WaitUntilAsync(() => DraneTroApp.Navigation?.NavigationStack.LastOrDefault()?.BindingContext is MainViewModel m && m != shell, "the shell in Polish");
        var polish = await app.ViewModelAsync<SettingsViewModel>();
        Assert.Equal("Blokada po 30 s", await app.OnUi(() => polish.LockSummary));
        Assert.Equal("Systemowy", await ThemeShownAsync(app));
    }

    /// <summary>The text that the theme dropdown of the page on top shows.</summary>
    static async Task<string> ThemeShownAsync(AppRun app)
    {
        var page = (await app.CurrentPageAsync())!;
        return await app.OnUi(() => page.GetVisualTreeDescendants().OfType<SelectDropdown>()
            .Single(d => d.ItemsSource is IReadOnlyList<ThemeOption>).FindByName<Label>("ValueLabel").Text);
    }

    /// <summary>
    /// Job 12: on a till that serves the venue's print queue, the owner picks the pre-check printer (closing the fiscal
    /// day from the same section: OrderingTests).
    /// </summary>
    [Fact]
    public async Task Register_configuration_picks_the_pre_check_printer()
    {
        await using var app = await SignedInAsync(("po_print_agent_role_v1", """{"enabled":true,"agentKey":"demo-agent-key"}"""));
        await app.WaitUntilAsync(() => ServerOrg(app).AgentSeenAt is not null, "the print agent's first poll");
        var register = await OpenAsync<RegisterConfigurationViewModel>(app, ShellSection.RegisterConfiguration,
            r => !r.Config.IsLoading && r.Config.IsFiscalCardVisible);

        var kitchen = register.Config.PrinterOptions.Single(o => o.Label == "Kitchen printer");
        await app.SetAsync(() => register.Config.SelectedPreCheckPrinter = kitchen);

        await app.WaitUntilAsync(() => ServerSetting(app, "order.precheck.printer") == kitchen.Value.ToString(), "the pre-check printer saved");
        Assert.Equal("Kitchen printer", await app.OnUi(() => register.Config.PreCheckPrinterSummary));
    }

    /// <summary>
    /// In Order settings the order types button is disabled while the order type switch is off and, the switch
    /// on, opens the order types dialog; on the printers page the fiscal printer's test button and entries read their texts,
    /// and, filled in for the Posnet stand-in, its test print is dated today.
    /// </summary>
    [Fact]
    public async Task The_order_types_button_follows_its_switch_and_the_fiscal_printer_section_reads_its_texts_and_test_prints_today()
    {
        await using var app = await SignedInAsync();
        var config = (await OpenAsync<RegisterConfigurationViewModel>(app, ShellSection.RegisterConfiguration, r => !r.Config.IsLoading)).Config;
        var orderTypes = await app.WaitForAsync(() => Shown<Button>(b => b.Text == "Order types"), "the order types button");
        Assert.False(await app.OnUi(() => orderTypes.IsEnabled));

        await app.OnUi(() =>
        {
            var caption = Shown<Label>(l => l.Text == "Order type")!;
            ((Microsoft.Maui.Controls.Switch)((Layout)caption.Parent)[((Layout)caption.Parent).IndexOf(caption) + 1]).IsToggled = true;
        });
        await TapAsync(app, "Order types");
        Assert.True(await app.OnUi(() => config.IsOrderTypesDialogOpen));

        var printers = await OpenAsync<SettingsViewModel>(app, ShellSection.SettingsPrinters, s => s.IsPrintersPage);
        var test = await app.WaitForAsync(() => Shown<Button>(b => b.Command == printers.TestFiscalPrinterCommand), "the fiscal printer's test button");
        Assert.Equal(["Test", "Fiscal printer address", "Port"],
            await app.OnUi(() => ((Layout)test.Parent).OfType<Entry>().Select(e => e.Placeholder).Prepend(test.Text).ToList()));

        // The test print on the Posnet stand-in carries the time of the test.
        await app.OnUi(() =>
        {
            var section = (Layout)test.Parent;
            var picker = section.OfType<Picker>().Single();
            picker.SelectedIndex = picker.Items.IndexOf("Posnet");
            (section.OfType<Entry>().First().Text, section.OfType<Entry>().Last().Text) = ("127.0.0.1", app.Posnet.Port.ToString());
        });
        await app.TapAsync(test);
        Assert.True(app.Posnet.Documents.TryTake(out var printed, TimeSpan.FromSeconds(30)));
        Assert.Contains(printed, line => line.Contains("DraneTro - Test Print"));
        Assert.Contains(printed, line => line.Contains($"#tx={DateTime.Now:yyyy-MM-dd} "));
    }

    /// <summary>Job 14: a notification the server sends to the organization's users shows as a toast.</summary>
    [Fact]
    public async Task A_notification_from_the_server_hub_shows_as_a_toast()
    {
        await using var app = await SignedInAsync();
        var main = await app.ViewModelAsync<MainViewModel>();
        var hub = app.Server!.Services.GetRequiredService<IHubContext<NotificationHub>>();

        await app.WaitUntilAsync(() => app.Resolve<DraneTro.Core.Services.Notifications.NotificationHubService>().IsConnected, "the hub");
        await NotificationHub.Send(hub, app.Server.Services.GetRequiredService<State>(), ServerOrg(app), "NotificationReceived",
            new NotificationDto(Guid.NewGuid(), NotificationEvent.KitchenTicketPrintFailed, NotificationCategory.Kitchen, NotificationPriority.High,
                DateTime.UtcNow, OrderNumber: 12, Detail: "paper out"));

        await app.WaitForAsync(() => main.Toasts.Items.FirstOrDefault(t => t.Message == "A kitchen ticket failed to print"), "the toast");
    }

    /// <summary>
    /// The owner switches this device to serve the venue's print queue in Settings ▸ Printers; it enrolls with
    /// the server under its name, and a kitchen ticket sent afterwards is claimed by its agent and prints.
    /// </summary>
    [Fact]
    public async Task Switching_on_the_venue_agent_enrolls_the_device_and_its_agent_prints_the_kitchen_ticket()
    {
        await using var app = await SignedInAsync();
        var printers = await OpenAsync<SettingsViewModel>(app, ShellSection.SettingsPrinters, s => s.IsPrintersPage && s.IsVenueAgentSupported);
        var role = app.Resolve<IPrintAgentRoleSettingsStore>();

        await app.SetAsync(() => printers.IsVenueAgentEnabled = true);
        await app.WaitUntilAsync(() => role.Load().IsServingQueue, "the venue agent enrolled");
        var orders = app.Resolve<OrderService>();
        var order = (await orders.CreateAsync(new CreateOrderRequest(OrderType.DineIn, null, "3", null, null, "Enrolled", null,
            [new(Guid.Parse("00000000-0000-4000-8000-000000000051"), "Burger", 32m, 1, "Kitchen", [])]))).Data!;
        await orders.SubmitAsync(order.Id);

        Assert.Equal(ServerOrg(app).AgentKey, role.Load().AgentKey);
        Assert.True(app.EscPos.Jobs.TryTake(out var ticket, TimeSpan.FromSeconds(30)));
        Assert.Contains("Burger", EscPosSink.TextOf(ticket));
        Assert.Equal(role.Load().DeviceName, ServerOrg(app).Jobs.Single().Dto.ClaimedByAgentId);
    }

    /// <summary>Starts the app on a device that remembers the demo organization and signs the owner in with her password.</summary>
    static async Task<AppRun> SignedInAsync(params (string Key, string Value)[] preferences)
    {
        var app = await AppRun.StartAsync([("organization_slug", "demo"), .. preferences]);
        try
        {
            await app.SignInAsync();
            return app;
        }
        catch
        {
            await app.DisposeAsync();
            throw;
        }
    }

    /// <summary>Opens a section from the drawer and waits for its view model to be ready.</summary>
    static async Task<TVm> OpenAsync<TVm>(AppRun app, ShellSection section, Func<TVm, bool> ready) where TVm : class
    {
        var vm = await app.GoToAsync<TVm>(section);
        await app.WaitUntilAsync(() => ready(vm), section.ToString());
        return vm;
    }

    /// <summary>
    /// Makes two network namespaces joined by a veth pair and runs the calling test again inside the first, with the
    /// second (where the printer will listen) named: every socket of that run, the printer sweep's too, stays in
    /// namespaces made here. False where namespaces can't be made (not Linux, not permitted).
    /// </summary>
    static async Task<bool> RanInNamespacesAsync([CallerMemberName] string test = "")
    {
        var tag = Convert.ToHexString(RandomNumberGenerator.GetBytes(3)).ToLowerInvariant();
        string till = $"dt-till-{tag}", printer = $"dt-prn-{tag}", subnet = $"10.232.{RandomNumberGenerator.GetInt32(256)}";
        if (!OperatingSystem.IsLinux() || !LanDiscoveryTests.Ip($"netns add {till}")) return false;
        try
        {
            foreach (var step in new[]
            {
                $"netns add {printer}", $"link add dtt{tag} type veth peer name dtp{tag}",
                $"link set dtt{tag} netns {till}", $"link set dtp{tag} netns {printer}", $"-n {till} link set lo up",
                $"-n {till} addr add {subnet}.1/24 dev dtt{tag}", $"-n {till} link set dtt{tag} up",
                $"-n {printer} addr add {subnet}.2/24 dev dtp{tag}", $"-n {printer} link set dtp{tag} up",
            })
                Assert.True(LanDiscoveryTests.Ip(step), "ip " + step);
            var run = new ProcessStartInfo("ip", ["netns", "exec", till, "dotnet", "test", typeof(SettingsTests).Assembly.Location,
                "--filter", $"FullyQualifiedName={typeof(SettingsTests).FullName}.{test}"])
            { RedirectStandardOutput = true, RedirectStandardError = true };
            run.Environment[PrinterNamespace] = $"{printer} {subnet}.2";
            using var child = Process.Start(run)!;
            var output = child.StandardOutput.ReadToEndAsync();
            var errors = child.StandardError.ReadToEndAsync();
            await child.WaitForExitAsync();
            Assert.True(child.ExitCode == 0, await output + await errors);
            return true;
        }
        finally
        {
            LanDiscoveryTests.Ip($"netns del {printer}");
            LanDiscoveryTests.Ip($"netns del {till}");
        }
    }

    internal static string? ServerSetting(AppRun app, string key)
    {
        var state = app.Server!.Services.GetRequiredService<State>();
        lock (state.Gate)
            return state.List<SettingDto>(ServerOrg(app), "/api/settings/organization").FirstOrDefault(s => s.Key == key)?.Value;
    }

    static Org ServerOrg(AppRun app) => app.Server!.Services.GetRequiredService<State>().OrgBySlug("demo")!;
}
