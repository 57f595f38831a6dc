/*
 * Sets up the API layer in a dependency-injection service collection: two HTTP clients whose base
 * address comes from IConfigService.BaseUrl, plus a set of scoped service classes. The typed
 * IApiClient client sends each request through any handlers the caller supplies, then AuthHandler,
 * then LoggerHandler. The named "public" client uses only LoggerHandler. Initialize has to run
 * while the collection is still being configured, before the service provider is built.
 */
using Microsoft.Extensions.DependencyInjection;
using DraneTro.Api.Core.Handlers;
using DraneTro.Api.Services;
using DraneTro.Lib.Services;
using DraneTro.Api.Core;

namespace DraneTro.Api;

public static class DependencyContainer
{
  /// <summary>
  /// Holds the collection from the latest Initialize call; each call replaces it.
  /// </summary>
  static IServiceCollection? _builderServices;

  public static void Initialize(
    IServiceCollection builderServices,
    Action<IHttpClientBuilder>? addOuterHandlers = null
  )
  {
    _builderServices = builderServices;

    // The client factory resolves each handler type given to AddHttpMessageHandler from the
    // container and builds a new instance for every pipeline it creates, so the handlers must be
    // registered, and as transient.
    builderServices.AddTransient<AuthHandler>();
    builderServices.AddTransient<LoggerHandler>();

    var authClient = builderServices
      .AddHttpClient<IApiClient, ApiClient>((sp, client) =>
      {
        // The config service is resolved inside the callback, so BaseUrl is read each time a
        // client is configured, not at registration. A BaseUrl that is not an absolute URI makes
        // new Uri throw at that point.
        var cfg = sp.GetRequiredService<IConfigService>();
        client.BaseAddress = new Uri(cfg.BaseUrl);
      });

    // The client factory nests handlers in the order they are added, with the first outermost, so
    // handlers added here wrap AuthHandler and LoggerHandler. Moving this call below the
    // AddHttpMessageHandler chain would put them innermost instead.
    if (addOuterHandlers != null)
      addOuterHandlers(authClient);

    // With this order, LoggerHandler sees each request only after AuthHandler has handled it.
    authClient
      .AddHttpMessageHandler<AuthHandler>()
      .AddHttpMessageHandler<LoggerHandler>();

    // This named client has no AuthHandler, so its requests go out without whatever AuthHandler
    // adds. Callers get it from IHttpClientFactory by the name "public".
    builderServices
      .AddHttpClient("public", (sp, client) =>
      {
        var cfg = sp.GetRequiredService<IConfigService>();
        client.BaseAddress = new Uri(cfg.BaseUrl);
      })
      .AddHttpMessageHandler<LoggerHandler>();

    // Scoped services live for one DI scope. Those that take IApiClient, such as AllergenService,
    // get the typed client registered above, which the factory supplies as a transient.
    builderServices.AddScoped<AuthService>();
    builderServices.AddScoped<UserService>();
    builderServices.AddScoped<OrganizationService>();
    builderServices.AddScoped<DeviceService>();
    builderServices.AddScoped<CategoryService>();
    builderServices.AddScoped<CatalogVersionService>();
    builderServices.AddScoped<SubcategoryService>();
    builderServices.AddScoped<OfferItemService>();
    builderServices.AddScoped<OfferItemVariantService>();
    builderServices.AddScoped<ModifierService>();
    builderServices.AddScoped<ModifierGroupService>();
    builderServices.AddScoped<OrderService>();
    builderServices.AddScoped<KitchenService>();
    builderServices.AddScoped<RoleService>();
    builderServices.AddScoped<WorkShiftService>();
    builderServices.AddScoped<ShiftPlanningService>();
    builderServices.AddScoped<PayrollService>();
    builderServices.AddScoped<SettingsService>();
    builderServices.AddScoped<MeasurementUnitService>();
    builderServices.AddScoped<AllergenService>();
    builderServices.AddScoped<AttributeService>();
    builderServices.AddScoped<TmsService>();
    builderServices.AddScoped<ReservationService>();
    builderServices.AddScoped<DiscountService>();
    builderServices.AddScoped<DiscountCardService>();
    builderServices.AddScoped<CrmClientService>();
    builderServices.AddScoped<DeliveryService>();
    builderServices.AddScoped<OnlineOrderService>();
    builderServices.AddScoped<PublicOnlineOrderService>();
    builderServices.AddScoped<ReceiptService>();
    builderServices.AddScoped<VoucherService>();
    builderServices.AddScoped<FeedbackService>();
    builderServices.AddScoped<AppDownloadTrackingService>();
    builderServices.AddScoped<StationService>();
    builderServices.AddScoped<TaxService>();
    builderServices.AddScoped<SubscriptionService>();
    builderServices.AddScoped<CatalogTranslationService>();
    builderServices.AddScoped<DisplayBoardService>();
    builderServices.AddScoped<PublicMenuService>();
    builderServices.AddScoped<NotificationService>();
    builderServices.AddScoped<NotificationSettingsService>();
    builderServices.AddScoped<PushService>();
    builderServices.AddScoped<PrinterService>();
    builderServices.AddScoped<ReportService>();
    builderServices.AddScoped<SupplierService>();
    builderServices.AddScoped<SalesInvoiceService>();
    builderServices.AddScoped<ProductCategoryService>();
    builderServices.AddScoped<SupplierItemService>();
    builderServices.AddScoped<InvoiceService>();
    builderServices.AddScoped<InventorySettingsService>();
    builderServices.AddScoped<RecipeService>();
    builderServices.AddScoped<InventoryReportService>();
    builderServices.AddScoped<SupplyPlanService>();
    builderServices.AddScoped<ProductService>();
    builderServices.AddScoped<StockService>();
    builderServices.AddScoped<StocktakeService>();
  }
}
