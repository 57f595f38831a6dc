using DraneTro.Api.Services;
using DraneTro.Contracts.Identity;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Devices;
using DraneTro.Mobile.ViewModels.Login;
using DraneTro.Mobile.ViewModels.Main;
using DraneTro.Mobile.ViewModels.Payment;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.ViewModels.Shell.VirtualRegister;
using ShellSection = DraneTro.Mobile.ViewModels.Main.ShellSection;

namespace DraneTro.Tests.App;

/// <summary>Jobs 7-10 and 13: ordering, paying and the kitchen, on a device that serves the venue's print queue.</summary>
[Collection(nameof(AppRun))]
public class OrderingTests
{
    /// <summary>A device enrolled as the venue's print agent (the seed's agent key) that remembers its organization.</summary>
    static Task<AppRun> StartAgentDeviceAsync() => AppRun.StartAsync(("organization_slug", "demo"),
        ("po_print_agent_role_v1", """{"enabled":true,"agentKey":"demo-agent-key","deviceName":"Kitchen PC"}"""));

    /// <summary>Signs the owner in with her password and opens a section from the drawer.</summary>
    static async Task<TVm> OpenAsync<TVm>(AppRun app, ShellSection section) where TVm : class
    {
        var login = await app.ViewModelAsync<LoginViewModel>();
        await app.SetAsync(() => (login.Login, login.Password) = ("anna", "demo1234"));
        await app.RunAsync(login.TryLoginCommand);
        var main = await app.ViewModelAsync<MainViewModel>();
        await app.RunAsync(main.NavigateCommand, section.ToString());
        return await app.ViewModelAsync<TVm>();
    }

    static async Task PickAsync(AppRun app, OrderEntryViewModel order, string section, string item)
    {
        await app.WaitUntilAsync(() => order.Sections.Any(s => s.Name == section), "the menu");
        await app.RunAsync(order.Sections.Single(s => s.Name == section).SelectCommand);
        await app.RunAsync((await app.WaitForAsync(() => order.Items.SingleOrDefault(r => r.Item.Name == item), item)).AddCommand);
    }

    /// <summary>Job 7: a burger with bacon and a lemonade on the check, its total, sent; the kitchen ticket prints.</summary>
    [Fact]
    public async Task A_new_order_with_a_modifier_is_sent_and_its_kitchen_ticket_prints()
    {
        await using var app = await StartAgentDeviceAsync();
        var order = (await OpenAsync<OrderEntryHostViewModel>(app, ShellSection.NewOrder)).Order;

        await PickAsync(app, order, "Mains", "Burger");
        await app.RunAsync(order.CustomizerGroups.SelectMany(g => g.Modifiers).Single(m => m.Modifier.Name == "Bacon").ToggleCommand);
        await app.RunAsync(order.ConfirmCustomizerCommand);
        await PickAsync(app, order, "Drinks", "Lemonade");
        var total = await app.OnUi(() => order.Total);
        await app.RunAsync(order.ApplyOrderCommand);

        Assert.Equal(32m + 6m + 12m, total);
        Assert.Null(order.SubmitError);
        Assert.True(app.EscPos.Jobs.TryTake(out var ticket, TimeSpan.FromSeconds(30)));
        Assert.Contains("Burger", EscPosSink.TextOf(ticket));
        Assert.Contains("Bacon", EscPosSink.TextOf(ticket));
    }

    /// <summary>Takes pierogi and a lemonade (40.00) in a new order and sends it.</summary>
    static async Task SendOrderAsync(AppRun app)
    {
        var order = (await OpenAsync<OrderEntryHostViewModel>(app, ShellSection.NewOrder)).Order;
        await PickAsync(app, order, "Mains", "Pierogi");
        await PickAsync(app, order, "Drinks", "Lemonade");
        await app.RunAsync(order.ApplyOrderCommand);
        Assert.Null(order.SubmitError);
    }

    static async Task TapAsync(AppRun app, PaymentSheetViewModel sheet, Func<PaymentMethodOption, bool> tile, params string[] keys)
    {
        foreach (var key in keys) await app.RunAsync(sheet.PressKeyCommand, key);
        await app.RunAsync(sheet.SideTiles.Single(tile).ChooseCommand);
        await app.RunAsync(sheet.ConfirmPayCommand);
    }

    /// <summary>Job 8: the open check in the register, paid in two parts, 15.00 by card and the rest in cash; the fiscal receipt prints.</summary>
    [Fact]
    public async Task The_register_splits_an_open_check_between_card_and_cash_and_its_fiscal_receipt_prints()
    {
        await using var app = await StartAgentDeviceAsync();
        await SendOrderAsync(app);
        await app.Resolve<SettingsService>().UpsertOrganizationSettingsAsync([new UpsertSettingRequest("order.splitreceipt.enabled", "true")]);
        var main = await app.ViewModelAsync<MainViewModel>();
        await app.RunAsync(main.NavigateCommand, ShellSection.VirtualRegister.ToString());
        var register = await app.ViewModelAsync<VirtualRegisterViewModel>();

        var check = await app.WaitForAsync(() => register.Groups.SingleOrDefault(), "the open check");
        await app.RunAsync(check.ToggleCommand);
        await app.RunAsync(check.Single.PayCommand);
        var sheet = register.PaySheet;
        await app.WaitUntilAsync(() => sheet.IsOpen && sheet.SplitMode, "the payment sheet in split mode");
        await TapAsync(app, sheet, t => t.IsWash, "1", "5", "0", "0");
        var left = await app.OnUi(() => sheet.Remaining);
        await TapAsync(app, sheet, t => t.IsCash);

        Assert.Equal(25m, left);
        Assert.True(app.Posnet.Documents.TryTake(out var receipt, TimeSpan.FromSeconds(30)));
        Assert.Contains(receipt, c => c.Contains("Pierogi"));
    }
}
