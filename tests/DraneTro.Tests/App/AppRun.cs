using System.Reflection;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Core;
using DraneTro.Devices;
using DraneTro.Host;
using DraneTro.Mobile;
using DraneTro.Mobile.Localization;
using DraneTro.Mobile.ViewModels.Login;
using DraneTro.Mobile.ViewModels.Main;
using DraneTro.ServerStandIn;
using Microsoft.AspNetCore.Builder;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;

namespace DraneTro.Tests.App;

/// <summary>
/// The app started as its OS starts it sets the process's dispatcher, Application.Current and the app's service
/// locator, and its server address is fixed at port 5000: the app's tests run one at a time, after the rest.
/// </summary>
[CollectionDefinition(nameof(AppRun), DisableParallelization = true)]
public sealed class AppRunCollection;

/// <summary>
/// One run of the app: the server stand-in on 127.0.0.1:5000 (where dranetro.example points) with its seed, the
/// printers of the seed (ESC/POS on 9100, Posnet on 6666) and an Elzab peer on a free port, then the host's start
/// (MauiProgram.CreateMauiApp and the window) with its data in a fresh folder. Tests drive what it shows.
/// </summary>
public sealed class AppRun : IAsyncDisposable
{
    public const string ServerUrl = "http://127.0.0.1:5000";
    static readonly TimeSpan Patience = TimeSpan.FromSeconds(30);

    readonly List<Page> _shown = [];

    AppRun(string dataFolder, WebApplication server, EscPosSink escPos, PosnetPeer posnet, ElzabPeer elzab)
    {
        DataFolder = dataFolder;
        Server = server;
        EscPos = escPos;
        Posnet = posnet;
        Elzab = elzab;
    }

    public string DataFolder { get; }
    public WebApplication? Server { get; private set; }
    public EscPosSink EscPos { get; }
    public PosnetPeer Posnet { get; }
    public ElzabPeer Elzab { get; }
    public Window Window { get; private set; } = null!;
    IDispatcher Ui => Window.Dispatcher;

    /// <summary>The pages the app has shown, in order.</summary>
    public IReadOnlyList<Page> Shown { get { lock (_shown) return _shown.ToList(); } }

    /// <summary>Starts the app; <paramref name="preferences"/> are what the device remembers from before (key, value).</summary>
    public static async Task<AppRun> StartAsync(params (string Key, string Value)[] preferences)
    {
        var data = Directory.CreateTempSubdirectory("dranetro-app").FullName;
        if (preferences.Length > 0)
            File.WriteAllText(Path.Combine(data, "preferences.json"),
                System.Text.Json.JsonSerializer.Serialize(preferences.ToDictionary(p => p.Key, p => p.Value)));
        var output = Path.Combine(data, "devices");
        var run = new AppRun(data, await StandIn.StartAsync(ServerUrl),
            new EscPosSink(9100, Path.Combine(output, "escpos")), new PosnetPeer(6666, Path.Combine(output, "posnet")),
            new ElzabPeer(0, Path.Combine(output, "elzab")));
        FreshCoordinator();
        run.Window = await AppStart.StartAsync(data, page => { lock (run._shown) run._shown.Add(page); });
        return run;
    }

    /// <summary>Saves the organization as a device that signed in to it before does.</summary>
    public static Task<AppRun> StartWithOrganizationAsync(string slug = "demo") => StartAsync(("organization_slug", slug));

    // ---- What the app shows ----------------------------------------------------------------------

    /// <summary>The page on top: the top modal, else the top of the navigation stack.</summary>
    public Task<Page?> CurrentPageAsync() => OnUi(CurrentPage);

    Page? CurrentPage()
    {
        var navigation = DraneTroApp.Navigation;
        if (navigation is null) return null;
        return navigation.ModalStack.LastOrDefault() ?? navigation.NavigationStack.LastOrDefault();
    }

    /// <summary>Waits until a page of type T is on top.</summary>
    public async Task<T> WaitForPageAsync<T>() where T : Page =>
        (T)(await WaitForAsync(() => CurrentPage() as T, typeof(T).Name))!;

    /// <summary>
    /// Waits until the page on top, or a section shown inside it (the main shell's content), has a view model of
    /// type TVm, and returns it.
    /// </summary>
    public Task<TVm> ViewModelAsync<TVm>() where TVm : class => WaitForAsync(() =>
    {
        if (CurrentPage() is not { } page) return null;
        if (page.BindingContext is TVm vm) return vm;
        return page.GetVisualTreeDescendants().OfType<VisualElement>()
            .Where(e => e.IsVisible && e is DraneTro.Mobile.Views.Base.IBaseShellView)
            .Select(e => e.BindingContext).OfType<TVm>().FirstOrDefault();
    }, typeof(TVm).Name)!;

    /// <summary>Waits until <paramref name="value"/>, read on the UI thread, is not null (or false).</summary>
    public async Task<T> WaitForAsync<T>(Func<T?> value, string what = "the condition")
    {
        var deadline = DateTime.UtcNow + Patience;
        while (true)
        {
            var current = await OnUi(value).WaitAsync(Patience);
            if (current is not null && current is not false) return current;
            if (DateTime.UtcNow > deadline)
                throw new TimeoutException($"Waited {Patience.TotalSeconds}s for {what}; on top: {(await CurrentPageAsync())?.GetType().Name}");
            await Task.Delay(50);
        }
    }

    public Task WaitUntilAsync(Func<bool> condition, string what = "the condition") => WaitForAsync(condition, what);

    /// <summary>Waits until an asynchronous check, run off the UI thread, comes true.</summary>
    public async Task WaitUntilAsync(Func<Task<bool>> condition, string what)
    {
        var deadline = DateTime.UtcNow + Patience;
        while (!await condition())
        {
            if (DateTime.UtcNow > deadline) throw new TimeoutException($"Waited {Patience.TotalSeconds}s for {what}");
            await Task.Delay(50);
        }
    }

    /// <summary>Whether a person sees the element: neither it nor a layout around it is hidden.</summary>
    public static bool IsShown(Element element) => element is not VisualElement { IsVisible: false } && (element.Parent is null || IsShown(element.Parent));

    /// <summary>The elements of type T in <paramref name="root"/>'s visual tree that a person sees (read on the UI thread).</summary>
    public static IEnumerable<T> ShownIn<T>(Element root) where T : Element => root.GetVisualTreeDescendants().OfType<T>().Where(IsShown);

    /// <summary>Waits until <paramref name="root"/> shows an element of type T that matches, and returns the first such.</summary>
    public Task<T> ShownAsync<T>(Element root, Func<T, bool> match, string what) where T : Element =>
        WaitForAsync(() => ShownIn<T>(root).FirstOrDefault(match), what);

    /// <summary>A service from the running app's container (its root scope).</summary>
    public T Resolve<T>() where T : notnull => DependencyResolver.GetService<T>();

    // ---- Acting as a person would ----------------------------------------------------------------

    public Task<T> OnUi<T>(Func<T> read) => Ui.DispatchAsync(read);

    public Task OnUi(Action act) => Ui.DispatchAsync(act);

    /// <summary>Sets something the person types (a bound property) on the UI thread.</summary>
    public Task SetAsync(Action type) => OnUi(type);

    /// <summary>Runs a command as a tap does, on the UI thread, and waits for an async command to finish.</summary>
    public Task RunAsync(ICommand command, object? parameter = null) => Ui.DispatchAsync(async () =>
    {
        if (command is IAsyncRelayCommand asyncCommand) await asyncCommand.ExecuteAsync(parameter);
        else command.Execute(parameter);
    });

    /// <summary>Taps the button as a person does: its command runs with its parameter.</summary>
    public Task TapAsync(Button button) => RunAsync(button.Command, button.CommandParameter);

    // ---- The server going away and coming back ----------------------------------------------------

    /// <summary>Signs the owner in with her password on the organization's login page; the main shell opens.</summary>
    public async Task<MainViewModel> SignInAsync()
    {
        var login = await ViewModelAsync<LoginViewModel>();
        await SetAsync(() => (login.Login, login.Password) = ("anna", "demo1234"));
        await RunAsync(login.TryLoginCommand);
        var main = await ViewModelAsync<MainViewModel>();
        // The section that the shell opens at sign-in is shown before another is tapped, as a person sees it first.
        await WaitUntilAsync(() => CurrentPage()!.GetVisualTreeDescendants().Any(e => e is DraneTro.Mobile.Views.Base.IBaseShellView and VisualElement { IsVisible: true }),
            "the shell's first section");
        return main;
    }

    /// <summary>Opens a section from the drawer.</summary>
    public async Task<TVm> GoToAsync<TVm>(DraneTro.Mobile.ViewModels.Main.ShellSection section) where TVm : class
    {
        await RunAsync((await ViewModelAsync<MainViewModel>()).NavigateCommand, section.ToString());
        return await ViewModelAsync<TVm>();
    }

    /// <summary>Stops the server stand-in: the app's server address no longer answers.</summary>
    public async Task ServerDownAsync()
    {
        if (Server is null) return;
        await Server.StopAsync();
        await Server.DisposeAsync();
        Server = null;
    }

    /// <summary>Starts a fresh server stand-in from its seed (what it held before is gone).</summary>
    public async Task ServerUpAsync() => Server ??= await StandIn.StartAsync(ServerUrl);

    public async ValueTask DisposeAsync()
    {
        // The app's background loops (the server probe, the outbox drain, the inactivity timer, which would lock the
        // next run through the shared Coordinator) stop as at the app's end; its container stays, since the
        // finalizers of its pages and views still resolve from it.
        await OnUi(() =>
        {
            // The device's print agent too, so that it holds no port and takes no jobs after the run.
            Resolve<DraneTro.Mobile.Infrastructure.Services.Printing.IPrintAgentServiceHost>().Stop();
            Resolve<DraneTro.Lib.Services.IUserActivityService>().Stop();
            Resolve<DraneTro.Mobile.Infrastructure.Services.Offline.ServerProbe>().Dispose();
            Resolve<DraneTro.Mobile.Infrastructure.Services.Offline.OutboxDrainCoordinator>().Dispose();
            // Its session ends with it: a late call of the run's own then has no token that the next run's server
            // refuses, whose failed refresh would lock the next run through the shared Coordinator.
            Resolve<DraneTro.Lib.Services.ITokenProvider>().ClearTokens();
        });
        await ServerDownAsync();
        await EscPos.DisposeAsync();
        await Posnet.DisposeAsync();
        await Elzab.DisposeAsync();
        FreshCoordinator();
    }

    /// <summary>
    /// The app's Coordinator and the translated texts' source (TrSource) are one object per process that keep the
    /// services they first resolved; each run here starts a new app in the same process, so they get back the state
    /// a new process gives them (at the start, and at the end for a start that does not go through here).
    /// </summary>
    static void FreshCoordinator()
    {
        var fresh = Activator.CreateInstance(typeof(Coordinator), nonPublic: true)!;
        foreach (var field in typeof(Coordinator).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            field.SetValue(Coordinator.Instance, field.GetValue(fresh));
        typeof(TrSource).GetField("_localization", BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(TrSource.Instance, null);
    }
}
