/*
 * Exposes the service provider through static methods so code without constructor injection can
 * resolve services. Initialize must run first; until then every lookup runs against a null
 * provider. GetService resolves by type, optionally by key, logs any failure through TrackError
 * and rethrows it. GetServiceWithScope opens a new scope per call and hands it back, so the caller
 * must dispose it. TryGetService turns any failure into default, and the ref overload caches the
 * result in a caller's field.
 */
using DraneTro.Core.Utilities.Tracker;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.DependencyInjection;
using DraneTro.Lib.Extensions;

namespace DraneTro.Core;

public static class DependencyResolver
{
    private static IServiceProvider _serviceProvider = null!;

    public static void Initialize(IServiceProvider services)
    {
        _serviceProvider = services;
    }

    [return: NotNull]
    public static T GetService<T>(string? contract = null)
    {
        return (T)GetService(typeof(T), contract);
    }

    [return: NotNull]
    public static object GetService(Type type, string? contract = null)
    {
        try
        {
            // A non-empty contract selects the keyed registration; null or empty uses the unkeyed
            // one.
            var result = contract.IsNotEmpty()
                ? _serviceProvider.GetRequiredKeyedService(type, contract)
                : _serviceProvider.GetRequiredService(type);

            if (result == null)
            {
                throw new ServiceNotAvailableException(type.ExpandTypeName() ?? type.Name);
            }

            return result;
        }
        catch (Exception e)
        {
            // The failure is logged here, then rethrown with its original stack trace.
            e.TrackError("Failed to resolve service " + type.ExpandTypeName());
            throw;
        }
    }

    [return: NotNull]
    public static (T, IServiceScope) GetServiceWithScope<T>(string? contract = null)
    {
        var finalTuple = GetServiceWithScope(typeof(T), contract);
        return ((T)finalTuple.Item1, finalTuple.Item2);
    }

    [return: NotNull]
    public static (object, IServiceScope) GetServiceWithScope(Type type, string? contract = null)
    {
        try
        {
            // The scope lives on after this method returns and owns any scoped or disposable
            // services it resolves.
            var scope = _serviceProvider.CreateScope();
            var result = contract.IsNotEmpty()
                ? scope.ServiceProvider.GetRequiredKeyedService(type, contract)
                : scope.ServiceProvider.GetRequiredService(type);

            if (result == null)
            {
                throw new ServiceNotAvailableException(type.ExpandTypeName() ?? type.Name);
            }
            return (result, scope);
        }
        catch (Exception e)
        {
            e.TrackError("Failed to resolve service " + type.ExpandTypeName());
            throw;
        }
    }

    /// <summary>
    /// Any exception, including one from a provider that was never initialized, yields default
    /// instead of propagating.
    /// </summary>
    public static T? TryGetService<T>()
    {
        try
        {
            return _serviceProvider.GetService<T>();
        }
        catch
        {
            return default;
        }
    }

    [return: NotNull]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static T GetService<T>(ref T? storage, string? contract = null)
    {
        // Resolves only when the caller's field is null and writes the result back, so later calls
        // reuse the cached instance.
        var service = storage;

        if (service is null)
        {
            return storage = GetService<T>(contract);
        }

        return service;
    }
}

public class ServiceNotAvailableException(string name) : Exception($"Service {name} not available");
