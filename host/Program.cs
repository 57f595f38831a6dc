// The OS's part of the start, and no more: a UI thread (dispatcher), the device services, then the
// app's own MauiProgram.CreateMauiApp and IApplication.CreateWindow; each page the app shows is printed.
// The data folder: the first argument, else DRANETRO_DATA, else DraneTro under the user's local app data.
using DraneTro.Host;
using DraneTro.Mobile;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;

var dataFolder = args.FirstOrDefault() ?? Environment.GetEnvironmentVariable("DRANETRO_DATA")
    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DraneTro");

var ui = new HostDispatcher();
DispatcherProvider.SetCurrent(ui);
DeviceStandIns.Install(dataFolder, typeof(MauiProgram).Assembly);

await ui.DispatchAsync(() =>
{
    var app = MauiProgram.CreateMauiApp();
    var application = app.Services.GetRequiredService<IApplication>();
    ((Application)application).PageAppearing += (_, page) =>
    {
        if (page is not NavigationPage) Console.WriteLine($"[page] {page.GetType().FullName}");
    };
    var window = application.CreateWindow(new ActivationState(new MauiContext(app.Services)));
    window.Created();
    window.Activated();
});

var stop = new TaskCompletionSource();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.TrySetResult(); };
await stop.Task;
