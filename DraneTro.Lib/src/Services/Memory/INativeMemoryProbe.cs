/*
 * Platform-specific byte counts for native, process and available memory.
 */
namespace DraneTro.Lib.Services.Memory;

public interface INativeMemoryProbe
{
    string PlatformName { get; }
    long NativeBytes { get; }
    long ProcessBytes { get; }
    long AvailableBytes { get; }
}
