namespace DraneTro.Core;

/// <summary>How long a registered service lives.</summary>
public enum AppMode
{
    Singleton,
}

/// <summary>
/// Marks how a service is registered. <see cref="DependencyContainer"/> registers each service
/// itself, so this only records the lifetime and the service type next to the class.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class RegisterAttribute(AppMode mode, Type? serviceType = null) : Attribute
{
    public AppMode Mode { get; } = mode;
    public Type? ServiceType { get; } = serviceType;
}
