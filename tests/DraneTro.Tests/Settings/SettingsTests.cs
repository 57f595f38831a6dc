using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Order;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.ViewModels.Settings;
using DraneTro.Lib.Services;
using DraneTro.Tests.Inventory;

namespace DraneTro.Tests.Settings;

/// <summary>The settings screens: each view model built from Core's container, saved to the server stand-in and read back as the app reads it.</summary>
public class SettingsTests
{
    /// <summary>
    /// Calls ReloadAsync so the module values come from a fresh read of the settings after the
    /// save, not from whatever the service held before.
    /// </summary>
    static async Task<ModuleService> ReloadedModulesAsync(BackOffice office)
    {
        var modules = office.Get<ModuleService>();
        await modules.ReloadAsync(office.Get<SettingsService>());
        return modules;
    }

    [Fact]
    public async Task An_order_type_turned_off_stays_off_after_the_settings_are_read_again()
    {
        await using var office = await BackOffice.StartAsync();
        var types = office.Create<OrderTypesSettingViewModel>();
        // Begin opens the edit before any Toggle is applied.
        types.Begin();
        types.Toggle(OrderType.TakeOut);

        var saved = await types.SaveAsync();

        Assert.True(saved);
        // EnabledOrderTypes must exist and still hold DineIn, so only TakeOut was turned off.
        var enabled = (await ReloadedModulesAsync(office)).EnabledOrderTypes;
        Assert.NotNull(enabled);
        Assert.DoesNotContain(OrderType.TakeOut, enabled);
        Assert.Contains(OrderType.DineIn, enabled);
    }

    [Fact]
    public async Task The_last_order_type_offered_cannot_be_turned_off()
    {
        await using var office = await BackOffice.StartAsync();
        var types = office.Create<OrderTypesSettingViewModel>();
        types.Begin();
        // Turns off every chosen type except DineIn, leaving DineIn as the only type offered, so
        // the toggle below tries to remove the last one.
        foreach (var type in types.Types.Where(t => t != OrderType.DineIn)) if (types.IsChosen(type)) types.Toggle(type);

        types.Toggle(OrderType.DineIn);

        // The toggle is refused: DineIn stays chosen and is reported as locked.
        Assert.True(types.IsChosen(OrderType.DineIn));
        Assert.True(types.IsLocked(OrderType.DineIn));
    }

    [Fact]
    public async Task The_adult_age_chosen_is_the_organizations()
    {
        await using var office = await BackOffice.StartAsync();
        var age = office.Create<AdultAgeSettingViewModel>();

        var saved = await age.SelectAsync(21);

        Assert.True(saved);
        // The age is read back from the organization record through GetMeAsync, not from the
        // settings.
        Assert.Equal(21, (await office.Get<OrganizationService>().GetMeAsync()).Data!.AdultAge);
    }

    [Fact]
    public async Task Alcohol_strength_in_the_catalog_is_kept_in_the_organizations_settings()
    {
        await using var office = await BackOffice.StartAsync();
        var strength = office.Create<AlcoholStrengthSettingViewModel>();
        var was = strength.IsOn;

        var saved = await strength.SetAsync(!was);

        Assert.True(saved);
        Assert.Equal(!was, (await ReloadedModulesAsync(office)).AlcoholStrengthInCatalogSetting);
    }

    [Fact]
    public async Task Adult_items_hidden_from_the_qr_menu_stay_hidden()
    {
        await using var office = await BackOffice.StartAsync();
        var adult = office.Create<QrMenuAdultItemsSettingViewModel>();

        var saved = await adult.SetAsync(false);

        Assert.True(saved);
        Assert.False((await ReloadedModulesAsync(office)).QrMenuShowAdultItems);
    }

    [Fact]
    public async Task A_setting_save_whose_request_throws_is_undone_and_does_not_block_the_next()
    {
        await using var office = await BackOffice.StartAsync();
        // A client without the server's address: its request throws rather than returning a failure.
        var client = new ApiClient(new HttpClient(), office.Get<IToastService>());
        // Each view model gets services built over the throwing client, passed to Create in place
        // of the container's.
        var adult = office.Create<QrMenuAdultItemsSettingViewModel>(new SettingsService(client));
        var strength = office.Create<AlcoholStrengthSettingViewModel>(new SettingsService(client));
        var age = office.Create<AdultAgeSettingViewModel>(new OrganizationService(client));
        // The values from before the failing saves, to check that each one is restored.
        var (adultWas, strengthWas, ageWas) = (adult.IsOn, strength.IsOn, age.Selected);

        Assert.False(await adult.SetAsync(!adultWas));
        Assert.False(await strength.SetAsync(!strengthWas));
        Assert.False(await age.SelectAsync(21));

        // Each failed save puts its value back, and the later saves still ran and failed on their
        // own after an earlier one threw.
        Assert.Equal((adultWas, strengthWas, ageWas), (adult.IsOn, strength.IsOn, age.Selected));
        Assert.False(adult.IsSaving || strength.IsSaving || age.IsSaving);
        Assert.All(new[] { adult.Error, strength.Error, age.Error }, Assert.NotNull);
    }

    [Fact]
    public async Task A_notification_turned_off_is_off_when_the_grid_is_opened_again()
    {
        await using var office = await BackOffice.StartAsync();
        var grid = office.Create<NotificationSettingsViewModel>();
        await grid.LoadAsync();
        // Turning off both channels on an enabled row should make the reopened grid show that row
        // as disabled.
        var row = grid.Rows.First(r => r.IsEnabled);
        row.InApp = false;
        row.Push = false;

        var saved = await grid.SaveAsync();
        var reopened = office.Create<NotificationSettingsViewModel>();
        await reopened.LoadAsync();

        Assert.True(saved && grid.SavedRecently);
        Assert.False(reopened.Rows.Single(r => r.Event == row.Event).IsEnabled);
        // Other rows are still enabled, so the save did not switch every notification off.
        Assert.Contains(reopened.Rows, r => r.IsEnabled);
    }

    [Fact]
    public async Task The_receipt_printer_chosen_is_the_one_shown_next_time()
    {
        await using var office = await BackOffice.StartAsync();
        var config = office.Create<OrdersConfigurationViewModel>(office.Create<OrderTypesSettingViewModel>());
        await config.LoadAsync();
        // Choosing a printer saves with no explicit save call; the test waits up to ten seconds
        // for ReceiptPrinterSummary to change and takes that as the save finishing.
        var saved = new TaskCompletionSource();
        config.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(config.ReceiptPrinterSummary)) saved.TrySetResult(); };

        config.SelectedReceiptPrinter = config.PrinterOptions.Single(o => o.Label == "Fiscal printer");
        await saved.Task.WaitAsync(TimeSpan.FromSeconds(10));
        // A new view model with its own order types loads from the server, so its summary reflects
        // what was stored.
        var reopened = office.Create<OrdersConfigurationViewModel>(office.Create<OrderTypesSettingViewModel>());
        await reopened.LoadAsync();

        Assert.Equal("Fiscal printer", reopened.ReceiptPrinterSummary);
    }
}
