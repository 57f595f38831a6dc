/*
 * Registers the app's services into the collection it is handed at startup, almost all as
 * singletons, with a few scoped and transient entries. Most entries map an interface or concrete
 * type directly, but some use factories: the fiscal journal and order outbox also receive the app
 * data directory, and the outbox receives delegates that read the current staff id and
 * organization slug. AutonomousPrintService is registered once as a concrete type, and two
 * interfaces forward to it, so both resolve to that same instance. Only registrations are made
 * here; building the provider and handing it to DependencyResolver happens elsewhere.
 */
using Microsoft.Extensions.DependencyInjection;
using DraneTro.Api.Services;
using DraneTro.Api.Core.Handlers;
using DraneTro.Core.Services.Activity;
using DraneTro.Core.Services.App;
using DraneTro.Core.Services.Auth;
using DraneTro.Core.Services.Device;
using DraneTro.Core.Services.Memory;
using DraneTro.Core.Services.OnlineOrdering;
using DraneTro.Core.Services.Printing;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.Services.Settings;
using DraneTro.Core.Services.Storage;
using DraneTro.Core.Services.Sync;
using DraneTro.Core.Services.Toast;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Offline;
using DraneTro.Core.Utilities.Tracker;
using DraneTro.Lib.Services;
using DraneTro.Lib.Services.Memory;
using DraneTro.Mobile.Infrastructure.Services.Offline;
using DraneTro.Mobile.Infrastructure.Services.Printing;
using Microsoft.Maui.Storage;

namespace DraneTro.Core;

public static class DependencyContainer
{
    /// <summary>
    /// Assigned in Initialize; until then it holds null despite the null-forgiving initializer.
    /// </summary>
    private static IServiceCollection _builderServices = null!;

    public static void Initialize(IServiceCollection builderServices)
    {
        _builderServices = builderServices;
        
        builderServices.AddSingleton<IAppService, AppService>();
        builderServices.AddSingleton<IStorageService, StorageService>();
        builderServices.AddSingleton<ILocalCacheStore, DeviceLocalCacheStore>();
        builderServices.AddSingleton<IDeviceIdProvider, DeviceIdProvider>();
        builderServices.AddSingleton<IPageOriginProvider, PageOriginProvider>();
        builderServices.AddSingleton<ITokenProvider, TokenProvider>();
        builderServices.AddSingleton<ISessionVault, SessionVault>();
        builderServices.AddSingleton<IOfflinePinVerifier, OfflinePinVerifier>();
        builderServices.AddSingleton<IOfflineStaffListStorage, SecureOfflineStaffListStorage>();
        // Built by a factory so OfflineStaffList gets only the staff-list storage resolved from
        // the container.
        builderServices.AddSingleton(sp => new OfflineStaffList(
            sp.GetRequiredService<IOfflineStaffListStorage>()));
        builderServices.AddSingleton<OfflineReauthentication>();
        builderServices.AddSingleton<OfflineStaffListSync>();
        builderServices.AddSingleton<IAgentPinConnectionStorage, SecureAgentPinConnectionStorage>();
        builderServices.AddSingleton<AgentPinConnection>();
        builderServices.AddSingleton<AgentPinCheck>();
        builderServices.AddSingleton<IAuthenticationService, AuthenticationService>();
        builderServices.AddSingleton<ITrackerService, TrackerService>();
        builderServices.AddSingleton<IProfileService, ProfileService>();
        builderServices.AddSingleton<IModuleSettingsCache, ModuleSettingsCache>();
        builderServices.AddSingleton<ModuleService>();
        builderServices.AddSingleton<OnlineOrderingAccess>();
        builderServices.AddSingleton<OnlineOrderBadge>();
        builderServices.AddSingleton<OnlineOrderCounter>();
        builderServices.AddSingleton<GuestStorage>();
        // Scoped services get one instance per IServiceScope, so each
        // DependencyResolver.GetServiceWithScope call yields a fresh one.
        builderServices.AddScoped<VenueCity>();
        // Back-office helpers the inventory and invoicing view models take; scoped like the Api services they call.
        builderServices.AddScoped<DraneTro.Core.Inventory.RecipeAlcoholIndex>();
        builderServices.AddScoped<InvoicePrinter>();
        builderServices.AddSingleton<IUserActivityService, UserActivityService>();
        builderServices.AddSingleton<IDeviceSettingsService, DeviceSettingsService>();
        builderServices.AddSingleton<IToastService, ToastService>();
        builderServices.AddSingleton<IMemoryService, MemoryService>();
        builderServices.AddSingleton<IAutonomousPrintSettingsStore, AutonomousPrintSettingsStore>();
        builderServices.AddSingleton<IPrinterTransportFactory, PrinterTransportFactory>();
        builderServices.AddSingleton<IFiscalPrinterFactory, FiscalPrinterFactory>();
        // Constructed by hand because the journal also needs a folder path;
        // FileSystem.AppDataDirectory is read when the journal is first resolved, not at
        // registration.
        builderServices.AddSingleton<IFiscalJournal>(sp =>
            new SqliteFiscalJournal(
                sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<SqliteFiscalJournal>>(),
                FileSystem.AppDataDirectory));
        builderServices.AddSingleton<AutonomousPrintService>();
        // Forwarding factories make IAutonomousPrintService and ILocalPrintService return the one
        // AutonomousPrintService singleton; mapping each interface to the class directly would
        // create separate instances with separate state.
        builderServices.AddSingleton<IAutonomousPrintService>(sp =>
            sp.GetRequiredService<AutonomousPrintService>());
        builderServices.AddSingleton<ILocalPrintService>(sp =>
            sp.GetRequiredService<AutonomousPrintService>());
        builderServices.AddSingleton<IVenueAgentPrint, VenueAgentPrint>();
        builderServices.AddSingleton<IServerWaitBudget, ServerWaitBudget>();
        builderServices.AddSingleton<IPrinterTransport, TcpPrinterTransport>();
        builderServices.AddSingleton<IPrintTargetSeeder, PrintTargetSeeder>();
        builderServices.AddSingleton<IPrintLayoutSource, PrintLayoutSource>();
        builderServices.AddSingleton<IPrinterDiscoveryService, PrinterDiscoveryService>();
        builderServices.AddSingleton<IPrinterDiscoverySource, NetworkPrinterDiscoverySource>();
        builderServices.AddSingleton<IPrintAgentRoleSettingsStore, PrintAgentRoleSettingsStore>();
        builderServices.AddSingleton<PrintAgent.Services.IConfigStore, MobileAgentConfigStore>();
        builderServices.AddSingleton<PrintAgent.Services.IPrinterDiscovery, MobileAgentPrinterDiscovery>();
        // AddHttpClient registers AgentApiClient as a typed client, so each resolution gets a
        // client whose HttpClient times out after 15 seconds.
        builderServices.AddHttpClient<PrintAgent.Services.AgentApiClient>(c => c.Timeout = TimeSpan.FromSeconds(15));
        builderServices.AddSingleton<PrintAgent.Services.AgentStats>();
        builderServices.AddSingleton<IPrintAgentServiceHost, UnsupportedPrintAgentServiceHost>();
        builderServices.AddSingleton<IPrintAgentPermissions, NoPrintAgentPermissionsRequired>();
        builderServices.AddSingleton<ILocalOrderNumbers, LocalOrderNumbers>();
        // The two lambdas run each time the outbox invokes them, so they see the profile at that
        // moment; a null CurrentUser gives a null staff id.
        builderServices.AddSingleton<IOrderOutbox>(sp => new OrderOutbox(
            sp.GetRequiredService<OrderService>(),
            sp.GetRequiredService<Microsoft.Extensions.Logging.ILogger<OrderOutbox>>(),
            FileSystem.AppDataDirectory,
            () => sp.GetRequiredService<IProfileService>().CurrentUser?.StaffId,
            () => sp.GetRequiredService<IProfileService>().OrganizationSlug));
        builderServices.AddSingleton<OutboxDrainCoordinator>();
        builderServices.AddSingleton<IOrderDraftStore, OrderDraftStore>();
        // Transient handlers give a new instance on every resolution.
        builderServices.AddTransient<MemoryHandler>();
        builderServices.AddTransient<ReachabilityHandler>();
        builderServices.AddTransient<ActivityHandler>();
        builderServices.AddSingleton<IServerReachability, ServerReachability>();
        builderServices.AddSingleton<ServerProbe>();
    }
}
