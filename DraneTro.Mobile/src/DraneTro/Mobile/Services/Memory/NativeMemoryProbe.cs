/*
 * Reports memory figures for the current process from System.Diagnostics, with available memory
 * fixed at zero.
 */
using System.Diagnostics;
using DraneTro.Lib.Services.Memory;

namespace DraneTro.Mobile.Services.Memory;

public sealed class NativeMemoryProbe : INativeMemoryProbe
{
    public string PlatformName => "Windows";

    public long NativeBytes => Read(static process => process.PrivateMemorySize64);

    public long ProcessBytes => Read(static process => process.WorkingSet64);

    public long AvailableBytes => 0;

    /// <summary>
    /// Each read opens and disposes a Process handle, and any exception gives 0.
    /// </summary>
    private static long Read(Func<Process, long> read)
    {
        try
        {
            using Process process = Process.GetCurrentProcess();
            return read(process);
        }
        catch
        {
            return 0;
        }
    }
}
