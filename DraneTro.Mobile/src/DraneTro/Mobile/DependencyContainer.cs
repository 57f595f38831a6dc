using Microsoft.Extensions.DependencyInjection;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services;
using DraneTro.Core.Services.Catalog;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Services.Notifications;
using DraneTro.Core.Services.Sync;
using DraneTro.Core.ViewModels;
using DraneTro.Core.ViewModels.Crm;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Core.ViewModels.Settings;
using DraneTro.Lib.Services.Memory;
using DraneTro.Mobile.Services;
using DraneTro.Mobile.Services.Auth;
using DraneTro.Mobile.Services.Biometrics;
using DraneTro.Mobile.Services.Config;
using DraneTro.Mobile.Services.Memory;
using DraneTro.Mobile.Services.Navigation;
using DraneTro.Mobile.Services.Theme;
using DraneTro.Mobile.ViewModels.Auth.PinLogin;
using DraneTro.Mobile.ViewModels.Auth.SignUp;
using DraneTro.Mobile.ViewModels.Auth.SlugLogin;
using DraneTro.Mobile.ViewModels.Auth.Welcome;
using DraneTro.Mobile.ViewModels.Launch;
using DraneTro.Mobile.ViewModels.Login;
using DraneTro.Mobile.ViewModels.Main;
using DraneTro.Mobile.ViewModels.Shell.Kds;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.ViewModels.Shell.OrderHistory;
using DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration;
using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.ViewModels.Shell.VirtualRegister;
using DraneTro.Mobile.ViewModels.Shell.Workspace;
using DraneTro.Mobile.Views.Auth.Login;
using DraneTro.Mobile.Views.Auth.PinLogin;
using DraneTro.Mobile.Views.Auth.SignUp;
using DraneTro.Mobile.Views.Auth.SlugLogin;
using DraneTro.Mobile.Views.Auth.Welcome;
using DraneTro.Mobile.Views.Launch;
using DraneTro.Mobile.Views.Main;
using DraneTro.Mobile.Views.Shell.Kds;
using DraneTro.Mobile.Views.Shell.OrderEntry;
using DraneTro.Mobile.Views.Shell.OrderHistory;
using DraneTro.Mobile.Views.Shell.RegisterConfiguration;
using DraneTro.Mobile.Views.Shell.Settings;
using DraneTro.Mobile.Views.Shell.VirtualRegister;
using DraneTro.Mobile.Views.Shell.Workspace;

namespace DraneTro.Mobile;

public static class DependencyContainer
{
    /// <summary>
    /// The mobile composition root's MAUI service collection, captured by
    /// <see cref="Initialize"/>.
    /// </summary>
    private static IServiceCollection? _builderServices;

    public static void Initialize(IServiceCollection builderServices)
    {
        // The collection is kept for later use, so Initialize should run once per app; a second
        // call would replace the captured collection.
        _builderServices = builderServices;
        // Mobile.DependencyContainer.Initialize runs after the Lib, Api and Core containers, so a
        // registration here for a service type they also register is the one a single GetService
        // call returns.
        builderServices.AddSingleton<INavigationService, NavigationService>();
        builderServices.AddSingleton<DraneTro.Lib.Services.IConfigService, ConfigService>();
        // IWebAppConfig resolves the same singleton instance as IConfigService rather than a
        // second ConfigService. The cast throws InvalidCastException on first resolve if the
        // registered config service does not implement IWebAppConfig.
        builderServices.AddSingleton<IWebAppConfig>(sp => (IWebAppConfig)sp.GetRequiredService<DraneTro.Lib.Services.IConfigService>());
        builderServices.AddSingleton<DraneTro.Mobile.Services.Payment.IOrderPaymentPresenter, DraneTro.Mobile.Services.Payment.OrderPaymentPresenter>();
        builderServices.AddSingleton<IUiThread, UiThread>();

        builderServices.AddTransient<IOrderEntryNavigator, OrderEntryNavigator>();
        // Scoped, so it is shared within one scope and each new scope gets its own instance.
        builderServices.AddScoped<StockWarningService>();

        // Shell navigation seam.
        builderServices.AddSingleton<IShellNavigator, ShellNavigator>();

        // Process-wide re-entrancy lock for the UnAuth -> MainPage hand-off,
        // shared by every login path (email/pass, slug, sign-up) so a slow
        // or duplicate completion cannot replace MainPage a second time.
        builderServices.AddSingleton<ShellLock>();
        // The localization service is a singleton because MauiProgram configures it once at
        // startup: it adds the strings and sets the language. Every later consumer must see that
        // same configured instance.
        builderServices.AddSingleton<ILocalizationService, LocalizationService>();
        builderServices.AddSingleton<IThemeService, ThemeService>();
        builderServices.AddSingleton<IBiometricService, BiometricService>();
        // App-lock guard.
        builderServices.AddSingleton<AppLockGuard>();
        // Keeps the signed-in session fresh; watches for the app coming back
        // to the foreground.
        builderServices.AddSingleton<AuthSessionRefresher>();
        // Physical-memory capacity, for the automatic image cache cap.
        builderServices.AddSingleton<INativeMemoryProbe, NativeMemoryProbe>();
        // Login page
        builderServices.AddTransient<ILoginPage, LoginPage>();
        // Pages and their ViewModels are transient, so each navigation gets fresh state. Nothing
        // from an earlier visit carries over unless it lives in a singleton.
        builderServices.AddTransient<ILoginViewModel, DraneTro.Mobile.ViewModels.Login.LoginViewModel>();
        // Main page (pure chrome host) + ViewModel
        builderServices.AddTransient<IMainPage, MainPage>();
        // Transient pairs like this one register a view or page and its ViewModel side by side.
        // Adding a screen means adding both lines.
        builderServices.AddTransient<IMainViewModel, MainViewModel>();
        // Workspace host.
        builderServices.AddTransient<IWorkspaceView, WorkspaceView>();
        builderServices.AddTransient<IWorkspaceViewModel, WorkspaceViewModel>();
        // Virtual register.
        builderServices.AddTransient<IVirtualRegisterView, VirtualRegisterView>();
        builderServices.AddTransient<IVirtualRegisterViewModel, VirtualRegisterViewModel>();
        builderServices.AddTransient<IOrderHistoryView, OrderHistoryView>();
        builderServices.AddTransient<IOrderHistoryViewModel, OrderHistoryViewModel>();
        builderServices.AddTransient<IRegisterConfigurationView, RegisterConfigurationView>();
        builderServices.AddTransient<IRegisterConfigurationViewModel, RegisterConfigurationViewModel>();
        // These ViewModels are registered by concrete type only, so callers must resolve them by
        // class, not by interface.
        builderServices.AddTransient<OrdersConfigurationViewModel>();
        builderServices.AddTransient<OrderTypesSettingViewModel>();
        builderServices.AddTransient<ISettingsView, SettingsView>();
        builderServices.AddTransient<ISettingsViewModel, SettingsViewModel>();
        builderServices.AddTransient<IKdsView, KdsView>();
        builderServices.AddTransient<IKdsViewModel, KdsViewModel>();
        builderServices.AddTransient<OrdersActiveViewModel>();
        builderServices.AddTransient<OrdersHistoryViewModel>();
        builderServices.AddTransient<PaymentViewModel>();
        // The offline catalog mirror is scoped and bound to ICatalogProvider,
        // so every catalog-backed ViewModel below resolves the device-local
        // store. The layout and discount-card caches are scoped alongside it.
        builderServices.AddScoped<ICatalogProvider, DraneTro.Mobile.Services.Catalog.CatalogCacheService>();
        // Scoped alongside the catalog provider, so one scope sees a single layout cache.
        builderServices.AddScoped<TmsLayoutCache>();
        builderServices.AddScoped<DiscountCardCache>();
        // Transient ViewModels that take the scoped caches share those caches with every other
        // ViewModel in the same scope.
        builderServices.AddTransient<OrderEntryViewModel>();
        builderServices.AddTransient<ClientPickerViewModel>();

        // App-owned: the shell session is a DraneTro concern, not part of the
        // reusable Core library.
        builderServices.AddSingleton<IShellResumeState, ShellResumeState>();

        // Push notifications. The hub service is platform-agnostic Core; the
        // presenter and the session are the app's own, and push delivery
        // uses the null registrar.
        builderServices.AddSingleton<NotificationHubService>();
        // Singletons, so the hub, presenter and session keep one state for the whole process.
        builderServices.AddSingleton<INotificationPresenter, DraneTro.Mobile.Services.Notifications.NotificationPresenter>();
        // Swapping in a real registrar means replacing only this line. Consumers depend on
        // IPushRegistrar.
        builderServices.AddSingleton<IPushRegistrar, NullPushRegistrar>();
        builderServices.AddSingleton<DraneTro.Mobile.Services.Notifications.INotificationSession, DraneTro.Mobile.Services.Notifications.NotificationSession>();

        // Shell sections, kept alive across workspace recomposes.
        builderServices.AddSingleton<KeptShellSections>();

        // -- Order entry: the shell-hosted port of the web app's new-order page --
        builderServices.AddTransient<IOrderEntryViewModel, OrderEntryHostViewModel>();
        builderServices.AddTransient<IOrderEntryView, DraneTro.Mobile.Views.Shell.OrderEntry.OrderEntryView>();

        // -- Auth entry flow: slug-auth login, welcome, sign-up, PIN login, launch --
        builderServices.AddTransient<ISlugLoginPage, SlugLoginPage>();
        // The auth-flow pages below are transient like the shell views. Each pass through the
        // login flow builds new instances.
        builderServices.AddTransient<ISlugLoginViewModel, SlugLoginViewModel>();
        builderServices.AddTransient<IWelcomePage, WelcomePage>();
        builderServices.AddTransient<IWelcomeViewModel, WelcomeViewModel>();
        builderServices.AddTransient<SignUpViewModel>();
        builderServices.AddTransient<ProfileViewModel>();
        builderServices.AddTransient<ISignUpPage, SignUpPage>();
        builderServices.AddTransient<ISignUpHostViewModel, SignUpHostViewModel>();
        builderServices.AddTransient<IPinLoginPage, PinLoginPage>();
        builderServices.AddTransient<IPinLoginViewModel, PinLoginViewModel>();
        builderServices.AddTransient<ILaunchPage, LaunchPage>();
        builderServices.AddTransient<ILaunchViewModel, LaunchViewModel>();
    }
}
