using DraneTro.Core;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Hosting;

namespace DraneTro.Tests.Mobile;

/// <summary>
/// The app's tests set the app-wide service locator (DependencyResolver), so they run on their own,
/// after the tests that run side by side.
/// </summary>
[CollectionDefinition(nameof(MobileApp), DisableParallelization = true)]
public sealed class MobileAppCollection;

/// <summary>
/// The app's resources and services as the pages see them: the app's own registrations
/// (DependencyContainer) with the localization they translate through, the dispatcher a platform
/// would install, and the application with its merged dictionaries.
/// </summary>
public static class MobileApp
{
    private static readonly Lazy<(IServiceCollection Services, DraneTro.Mobile.DraneTroApp App)> Instance = new(() =>
    {
        DispatcherProvider.SetCurrent(new InlineDispatcherProvider());
        // The toolkit is set up before anything inflates XAML, as MauiProgram does.
        CommunityToolkit.Maui.AppBuilderExtensions.UseMauiCommunityToolkit(MauiApp.CreateBuilder());
        // The containers in MauiProgram's order; the app's own registrations come last and win.
        var services = new ServiceCollection();
        DraneTro.Lib.DependencyContainer.Initialize(services);
        DraneTro.Api.DependencyContainer.Initialize(services, _ => { });
        DraneTro.Core.DependencyContainer.Initialize(services);
        DraneTro.Mobile.DependencyContainer.Initialize(services);
        DependencyResolver.Initialize(services.BuildServiceProvider());
        return (services, new DraneTro.Mobile.DraneTroApp());
    });

    public static IServiceCollection Services => Instance.Value.Services;

    public static DraneTro.Mobile.DraneTroApp App => Instance.Value.App;

    private sealed class InlineDispatcherProvider : IDispatcherProvider
    {
        private readonly InlineDispatcher _dispatcher = new();

        public IDispatcher GetForCurrentThread() => _dispatcher;
    }

    private sealed class InlineDispatcher : IDispatcher
    {
        public bool IsDispatchRequired => false;

        public bool Dispatch(Action action)
        {
            action();
            return true;
        }

        public bool DispatchDelayed(TimeSpan delay, Action action)
        {
            _ = Task.Delay(delay).ContinueWith(_ => action());
            return true;
        }

        public IDispatcherTimer CreateTimer() => throw new NotSupportedException();
    }
}
