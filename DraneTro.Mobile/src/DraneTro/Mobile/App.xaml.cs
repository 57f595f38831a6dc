/*
 * Builds the app's only window: it initializes the theme service, takes the start page from the
 * coordinator's launch result, and wraps it in a navigation page that disposes popped pages. It
 * then attaches AppLockGuard to the window. Navigation exposes the first window's navigation
 * stack.
 */
using DraneTro.Core;
using DraneTro.Mobile.Services.Auth;
using DraneTro.Mobile.Services.Theme;
using DraneTro.Mobile.Views;
using DraneTro.Mobile.Views.Base;
using AndroidSpecific = Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;

namespace DraneTro.Mobile;

public partial class DraneTroApp : Application {
    /// <summary>
    /// Null when there is no current app or window, or the first window's page is not a
    /// NavigationPage.
    /// </summary>
    public static INavigation? Navigation {
        get => (Current?.Windows.FirstOrDefault()?.Page as NavigationPage)?.Navigation;
    }

    public DraneTroApp() {
        InitializeComponent();

        // Resize the window when the keyboard opens.
        AndroidSpecific.Application.SetWindowSoftInputModeAdjust(this, AndroidSpecific.WindowSoftInputModeAdjust.Resize);
    }

    protected override Window CreateWindow(IActivationState? activationState) {
        DependencyResolver
            .GetService<IThemeService>()
            .Initialize();

        var coordinator = Coordinator.Instance;

        IBasePage? page;
        // The page is reached through TryGetTarget; if no target is present, startup throws below.
        if (coordinator.Launch()?.Page?.TryGetTarget(out page) == true) {
            var rootPage = new NavigationPage(page as ContentPage ?? new ContentPage());

            // Pages popped off the stack are disposed, so they must not be pushed again.
            rootPage.Popped += (_, e) => (e.Page as IBasePage)?.Dispose();

            var window = new Window(rootPage);
            DependencyResolver
                .GetService<AppLockGuard>()
                .Attach(window);
            return window;
        }

        throw new InvalidOperationException(
            "Coordinator.Launch() produced no start page — cannot create the first window."
        );
    }
}
