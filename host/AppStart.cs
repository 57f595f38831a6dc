// The OS's part of the start, and no more: a UI thread (dispatcher), the device services, then the
// app's own MauiProgram.CreateMauiApp and IApplication.CreateWindow, with the window's Created and
// Activated as a platform reports them. Everything past that is the app's own code.
using DraneTro.Mobile;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;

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
            var window = application.CreateWindow(new ActivationState(new MauiContext(app.Services)));
            window.Created();
            window.Activated();
            return (Window)window;
        });
    }
}
