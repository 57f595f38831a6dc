using System.Linq;
using System.Text;
using CommunityToolkit.Maui;
using Microsoft.Maui.Controls.Hosting;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.LifecycleEvents;
using DraneTro.Api.Core.Handlers;
using DraneTro.Mobile.Controls;
#if WINDOWS
using DraneTro.Mobile.Handlers;
#endif
using DraneTro.Mobile.Infrastructure.Services.Offline;
using DraneTro.Mobile.Infrastructure.Services.Printing;
using DraneTro.Mobile.Services.Auth;
using DraneTro.Mobile.Services.Idle;
using DraneTro.Mobile.Services.Printing;
using DraneTro.PrintAgent.Printers;

namespace DraneTro.Mobile;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        // Pin the app's UI language before any resources load: fall back to
        // English unless the host OS has one of the supported languages.
        string[] supportedLanguages = { "en", "ru", "pl", "de", "it", "uk" };
        // TwoLetterISOLanguageName gives a lowercase code such as "de" for "de-CH". The invariant
        // culture yields "iv", which is not in the list, so it takes the English path.
        string osLanguage = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        if (!supportedLanguages.Contains(osLanguage))
        {
            // Both the UI and the formatting culture are replaced, but only for unsupported
            // languages. A supported OS language keeps the user's regional formatting culture.
            // This runs before the builder exists, so every later culture read sees "en".
            System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("en");
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en");
        }

        // Make the legacy code-page encodings available.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

        var builder = MauiApp.CreateBuilder();
        builder
            .UseMauiApp<DraneTroApp>()
            .UseMauiCommunityToolkit()
            .ConfigureFonts(fonts =>
            {
                // The second argument is the alias that XAML FontFamily values refer to. Renaming
                // it breaks every style that uses it.
                fonts.AddFont("Inter-Regular.ttf", "InterRegular");
                fonts.AddFont("Inter-Medium.ttf", "InterMedium");
                fonts.AddFont("Inter-SemiBold.ttf", "InterSemiBold");
                fonts.AddFont("Inter-Bold.ttf", "InterBold");
                fonts.AddFont("Inter-ExtraBold.ttf", "InterExtraBold");
            });

        var builderServices = builder.Services;

        // Register lib services, API services, services, viewmodels etc.
        DraneTro.Lib.DependencyContainer.Initialize(builderServices);
        // With AddHttpMessageHandler, the first handler added wraps the later ones. Among these
        // three, MemoryHandler is outermost and ActivityHandler sits next to whatever follows.
        DraneTro.Api.DependencyContainer.Initialize(builderServices, api =>
        {
            // Guards and counters run innermost, directly around the
            // transport, so retries and redirects each pass through them.
            api.AddHttpMessageHandler<MemoryHandler>()         // every response body passes the cap
               .AddHttpMessageHandler<ReachabilityHandler>()   // a dead server never reaches the sockets
               .AddHttpMessageHandler<ActivityHandler>();      // counts calls FROM the user
        });
        DraneTro.Core.DependencyContainer.Initialize(builderServices);
        // This comes last of the containers, so its registrations win over earlier ones for the
        // same service type.
        global::DraneTro.Mobile.DependencyContainer.Initialize(builderServices);

        // Mobile pieces of the shared local print agent. Registered here (not in
        // Mobile.DependencyContainer) because the transport and discovery need
        // the app package's Windows printer APIs.
        builderServices.AddSingleton<IPrinterTransport, WindowsInstalledPrinterTransport>();
        // These stay registered even when the device does not serve the print queue. Only starting
        // the host depends on the role.
        builderServices.AddSingleton<IPrinterDiscoverySource, WindowsInstalledPrinterDiscoverySource>();
        // One composition seam for every printer kind.
        builderServices.AddSingleton<PrinterFactory, MobileAgentPrinterFactory>();
        builderServices.AddSingleton<IPrintAgentServiceHost, WindowsPrintAgentServiceHost>();

#if WINDOWS
        // Platform handler overrides.
        builder.ConfigureMauiHandlers(handlers =>
        {
            // Handler mappings must be added before Build. Afterwards the handler registry no
            // longer changes.
            handlers.AddHandler(typeof(DraneTro.Mobile.Controls.TintedImage.TintedImage), typeof(TintedImageHandler));
            handlers.AddHandler(typeof(ReorderStackLayout), typeof(ReorderStackHandler));
        });

        // Uniform text-entry chrome for every Entry/Editor in the app.
        EntryChrome.Apply();
#endif
        // Uniform button tap feedback.
        TapFeedback.EnableForAllButtons();
        // Counts text typed as user activity.
        TextInputActivity.Enable();

#if WINDOWS
        // Capture user activity on every created window.
        builder.ConfigureLifecycleEvents(events =>
        {
            // Attach runs for each window as it is created. Windows opened later get capture too,
            // not only the first.
            events.AddWindows(windows => windows.OnWindowCreated(WindowActivityCapture.Attach));
        });
#endif

        // After Build, no further services can be registered. Everything below only resolves.
        var mauiApp = builder.Build();

        // Stash the service provider so static code (Core.DependencyResolver)
        // can resolve typed services after the host has built.
        DraneTro.Core.DependencyResolver.Initialize(mauiApp.Services);

        // Establish the localization context first: MobileStringSupplement
        // registers the app's own keys into the context's table before anything
        // reads a string.
        DraneTro.Core.Services.Localization.ILocalizationService earlyLocalization =
            DraneTro.Core.DependencyResolver.GetService<DraneTro.Core.Services.Localization.ILocalizationService>();
        // The supplement must add its keys before the fallback or the persisted language is
        // applied, so that the language switch sees the full table.
        DraneTro.Mobile.Infrastructure.Localization.MobileStringSupplement.Apply(earlyLocalization);
        // Fallback default: when the OS language is none of the available
        // languages, use Polish as the app language.
        ApplyUnknownLanguageFallback(earlyLocalization);

        // Re-apply the persisted language preference, so the user's choice
        // wins over the fallback above.
        string persistedLanguage = DraneTro.Core.DependencyResolver
            .GetService<DraneTro.Core.Services.Settings.IDeviceSettingsService>().Language;
        if (!string.IsNullOrEmpty(persistedLanguage))
        {
            // A null or empty stored language means no saved choice, and the fallback language
            // stays in effect.
            earlyLocalization.SetLanguage(persistedLanguage);
        }

        // Resolve the session refresher up front so its constructor runs even
        // though no view has yet pulled it.
        _ = DraneTro.Core.DependencyResolver.GetService<AuthSessionRefresher>();

        // Kick off the background outbox drain loop.
        DraneTro.Core.DependencyResolver.GetService<OutboxDrainCoordinator>().Start();
        // Server-reachability probe, started beside the drain.
        DraneTro.Core.DependencyResolver.GetService<ServerProbe>().Start();

        // Start the printing surface only for a device whose configured role is
        // serving the queue.
        if (DraneTro.Core.DependencyResolver.GetService<IPrintAgentRoleSettingsStore>().Load().IsServingQueue)
        {
            // Start runs only for the serving role. A non-serving device never starts the host,
            // even though it is registered.
            DraneTro.Core.DependencyResolver.GetService<IPrintAgentServiceHost>().Start();
        }

        // Wire user-activity reporting.
        DraneTro.Lib.Services.UserActivityReporter.Service =
            DraneTro.Core.DependencyResolver.GetService<DraneTro.Lib.Services.IUserActivityService>();

        // Wire memory self-reporting.
        DraneTro.Lib.Services.Memory.MemoryReporter.Service =
            DraneTro.Core.DependencyResolver.GetService<DraneTro.Lib.Services.Memory.IMemoryService>();

        // Reporters and services are wired before the app is returned, so the app can report from
        // its first page.
        return mauiApp;
    }

    /// <summary>
    /// Switches the app language to Polish unless the device language is one
    /// of the available app languages.
    /// </summary>
    private static void ApplyUnknownLanguageFallback(DraneTro.Core.Services.Localization.ILocalizationService localization)
    {
        // The culture is read after CreateMauiApp may have already pinned it to "en". For an
        // unsupported OS language, this method sees "en", not the OS value.
        string osLanguage = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLowerInvariant();
        // Ukrainian: the OS reports 'uk', the app uses 'ua'.
        if (osLanguage == "uk")
            osLanguage = "ua";
        // The match is exact on Code. The value here is already lowercased, so it only matches
        // lowercase codes.
        if (localization.AvailableLanguages.Any(l => l.Code == osLanguage))
            return;

        localization.SetLanguage("pl");
    }
}
