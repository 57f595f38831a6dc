/*
 * Keeps the host's service collection in a static field, set by Initialize; each later call
 * replaces it.
 */
using Microsoft.Extensions.DependencyInjection;

namespace DraneTro.Lib;

public static class DependencyContainer
{
    private static IServiceCollection? _builderServices;

    public static void Initialize(IServiceCollection builderServices)
    {
        _builderServices = builderServices;
    }
}
