// The OS's part of the start, and no more: a UI thread (dispatcher), the device services, then the
// app's own MauiProgram.CreateMauiApp and IApplication.CreateWindow, with the window's Created and
// Activated as a platform reports them, and the window's MauiContext given to the application through
// its handler, so that animations find their animation manager; its ticker fires on the UI thread. Each
// WebView that joins the window gets the web view stand-in (HostWebView) as its handler.
// Everything past that is the app's own code.
using DraneTro.Mobile;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Animations;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;

namespace DraneTro.Host;

public static class AppStart
{
    /// <summary>Starts the app with its data under <paramref name="dataFolder"/>; each page that appears goes to <paramref name="pageShown"/>.</summary>
    public static Task<Window> StartAsync(string dataFolder, Action<Page> pageShown)
    {
        var ui = new HostDispatcher();
        DispatcherProvider.SetCurrent(ui);
        DeviceStandIns.Install(dataFolder, typeof(MauiProgram).Assembly);
        return ui.DispatchAsync(() =>
        {
            var app = MauiProgram.CreateMauiApp();
            var application = app.Services.GetRequiredService<IApplication>();
            ((Application)application).PageAppearing += (_, page) =>
            {
                if (page is not NavigationPage) pageShown(page);
            };
            var context = new MauiContext(app.Services);
            var ticker = context.Services.GetRequiredService<IAnimationManager>().Ticker;
            var fire = ticker.Fire;
            ticker.Fire = () => ui.Dispatch(fire!);
            var handler = new HostApplicationHandler();
            handler.SetMauiContext(context);
            application.Handler = handler;
            var window = application.CreateWindow(new ActivationState(context));
            ((Window)window).DescendantAdded += (_, e) =>
            {
                if (e.Element is WebView { Handler: null } web) web.Handler = new HostWebView(context);
            };
            window.Created();
            window.Activated();
            return (Window)window;
        });
    }
}

// The application's handler: no platform application behind it, only the window's MauiContext.
internal sealed class HostApplicationHandler : ApplicationHandler
{
    protected override object CreatePlatformElement() => new();
}
