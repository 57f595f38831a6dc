using DraneTro.Api.Services;
using DraneTro.Contracts.CRM;
using DraneTro.Contracts.Identity;
using DraneTro.Core.ViewModels;
using DraneTro.Core.ViewModels.ClientManager;
using DraneTro.Core.ViewModels.Crm;
using DraneTro.Tests.Inventory;
using DraneTro.Tests.OrderEntry;
using DraneTro.Tests.Server;
using Microsoft.Extensions.DependencyInjection;

namespace DraneTro.Tests.Settings;

/// <summary>The clients ledger and their cards, the till's client picker, the app downloads list and the signed-in user's profile, against the server stand-in.</summary>
public class ClientsTests
{
    /// <summary>
    /// Creates a client with surname Nowak and one primary phone through the CRM service, and
    /// assumes the call succeeds.
    /// </summary>
    static async Task<ClientDto> ClientAsync(BackOffice office, string name, string phone) =>
        (await office.Get<CrmClientService>().CreateAsync(new CreateClientRequest(name, "Nowak", Phones: [new ClientPhoneRequest(phone, IsPrimary: true)]))).Data!;

    [Fact]
    public async Task A_client_is_added_with_a_phone_and_one_without_a_name_is_refused()
    {
        await using var office = await BackOffice.StartAsync();
        var clients = office.Create<ClientsViewModel>();
        await clients.LoadAsync();
        clients.BeginCreate();
        clients.AddPhone();
        clients.FormPhones[^1].Number = "600 100 200";

        // The form has a phone but no first name, so the submit is refused and returns false.
        var nameless = await clients.SubmitAsync();
        clients.FormFirstName = " Anna ";
        var saved = await clients.SubmitAsync();
        // A fresh view model reloads from the server. Its single client shows that the refused
        // submit stored nothing and that the name was trimmed.
        var reopened = office.Create<ClientsViewModel>();
        await reopened.LoadAsync();

        Assert.False(nameless);
        Assert.True(saved);
        var anna = Assert.Single(reopened.SortedClients);
        Assert.Equal(("Anna", "600 100 200", true), (anna.FirstName, anna.PrimaryPhone, anna.IsActive));
    }

    [Fact]
    public async Task Save_pressed_again_while_the_list_reloads_adds_no_second_client()
    {
        await using var office = await BackOffice.StartAsync();
        var clients = office.Create<ClientsViewModel>();
        await clients.LoadAsync();
        clients.BeginCreate();
        (clients.FormFirstName, clients.FormEmail) = ("Anna", "anna@example.com");
        Task<bool>? again = null;
        clients.PropertyChanged += (_, e) =>
        {
            // Starts a second submit at the moment the first submit's reload sets IsLoading, and
            // ??= keeps it to one. That second submit must return false and add nothing.
            if (e.PropertyName == nameof(clients.IsLoading) && clients.IsLoading) again ??= clients.SubmitAsync();
        };

        await clients.SubmitAsync();

        // If IsLoading never turned true, again stays null and this line throws.
        Assert.False(await again!);
        await clients.ReloadAsync();
        Assert.Single(clients.SortedClients);
    }

    [Fact]
    public async Task The_picker_finds_a_client_by_phone_and_attaches_them()
    {
        await using var office = await BackOffice.StartAsync();
        var ola = await ClientAsync(office, "Ola", "700 200 300");
        await ClientAsync(office, "Piotr", "800 300 400");
        var picker = office.Create<ClientPickerViewModel>();
        // The partial number matches Ola's 700 200 300 but not Piotr's 800 300 400.
        picker.SearchQuery = "700 200";

        await picker.SearchAsync();
        var selection = await picker.SelectAsync(Assert.Single(picker.Results));

        Assert.NotNull(selection);
        Assert.Equal((ola.Id, "700 200 300"), (selection.ClientId, selection.Phone));
    }

    [Fact]
    public async Task A_clients_new_card_is_found_and_takes_its_discount_off_the_order_at_the_till()
    {
        await using var till = await Till.StartAsync();
        // Built from the till's own service provider, so the client and card live on the same
        // server as the till's order.
        var clients = ActivatorUtilities.CreateInstance<ClientsViewModel>(till.Get<IServiceProvider>());
        await clients.LoadAsync();
        clients.BeginCreate();
        (clients.FormFirstName, clients.FormIssueCard, clients.FormCardDiscountPercent) = ("Ewa", true, 10m);
        clients.AddPhone();
        clients.FormPhones[^1].Number = "600 700 800";
        await clients.SubmitAsync();
        await clients.OpenCardAsync(Assert.Single(clients.SortedClients));
        // Pierogi makes the order total 28. The 10% card discount is 2.8, which leaves 25.2.
        OrderEntryTests.Pick(till, "Mains", "Pierogi");

        till.Order.OpenClientPickerCommand.Execute(null);
        till.Order.ClientSearchText = "600 700";
        // The order's client search completes asynchronously, so the test waits for results before
        // selecting one.
        await Till.UntilAsync(() => till.Order.ClientResults.Count > 0);
        await Assert.Single(till.Order.ClientResults).SelectCommand.ExecuteAsync(null);
        till.Order.ConfirmClientCommand.Execute(null);

        Assert.Equal((1, true), (clients.CardForClient!.CardNumber, clients.CardForClient.IsActive));
        Assert.Equal(2.8m, till.Order.CardDiscount);
        Assert.Equal(28m - 2.8m, till.Order.DiscountedTotal);
    }

    [Fact]
    public async Task A_download_recorded_is_listed_with_its_organization()
    {
        await using var office = await BackOffice.StartAsync();
        await office.Get<AppDownloadTrackingService>().RecordAsync(new RecordAppDownloadRequest("2.4.0", 240, AppDownloadSource.Profile, DraneTro.Contracts.Identity.DevicePlatform.Android));
        var downloads = office.Create<AppDownloadsViewModel>();

        await downloads.LoadAsync();

        var row = Assert.Single(downloads.FilteredRows);
        // The download is expected to count under an organization rather than as anonymous: one
        // organization and zero anonymous.
        Assert.Equal(("2.4.0", 1, 0), (row.Version, downloads.OrganizationCount, downloads.AnonymousCount));
    }

    [Fact]
    public async Task A_new_name_and_pin_from_the_profile_are_the_users_next_sign_in()
    {
        await using var office = await BackOffice.StartAsync();
        var profile = office.Create<ProfileViewModel>();
        profile.LoadFromState();
        profile.PrepareEdit();
        profile.EditFirstName = "Olga";
        profile.PreparePin();
        (profile.Pin, profile.PinConfirm) = ("4321", "4312");

        var mismatch = await profile.SavePinAsync();
        var error = profile.PinErrorKey;
        profile.PinConfirm = "4321";
        // The PIN is saved only if the profile save succeeded, because && stops at the first
        // false.
        var saved = await profile.SaveProfileAsync() && await profile.SavePinAsync();
        // Signing in as staff 1 with the new PIN, and reading the name back from the server, shows
        // that both changes were stored.
        var signIn = await office.Get<AuthService>().PinLoginAsync(new PinLoginRequest(SignedInDevice.Slug, "1", "4321"));

        Assert.False(mismatch);
        Assert.Equal("profile.pinMismatch", error);
        Assert.True(saved);
        Assert.Equal("Olga", profile.FirstName);
        Assert.Equal("Olga", signIn.Data!.User.FirstName);
    }
}
