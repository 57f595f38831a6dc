using System;
using System.Diagnostics.CodeAnalysis;
using DraneTro.Lib.Services.Memory;

namespace DraneTro.Lib.Extensions;

public static class MemoryTrackingExtensions
{
    /// <summary>
    /// Units are binary multiples, so 1536 bytes formats as "1.50 KB" rather than using 1000-based
    /// steps.
    /// </summary>
    private const long Kilobyte = 1024;
    private const long Megabyte = Kilobyte * 1024;
    private const long Gigabyte = Megabyte * 1024;

    /// <summary>
    /// Formats byte count into human-readable string (B, KB, MB, GB)
    /// </summary>
    public static string ToMemorySize(this long bytes, string zeroText = "n/a")
    {
        // Zero never reaches the unit switch; callers get zeroText, which defaults to "n/a".
        if (bytes == 0)
        {
            return zeroText;
        }

        // The unit is picked from the magnitude but the signed value is divided, so -2048 gives
        // "-2.00 KB".
        var absBytes = Math.Abs(bytes);

        // Invariant culture keeps the decimal point a dot whatever the machine locale.
        string Format(double value, string unit) => $"{value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)} {unit}";

        return absBytes switch
        {
            >= Gigabyte => Format(bytes / (double)Gigabyte, "GB"),
            >= Megabyte => Format(bytes / (double)Megabyte, "MB"),
            >= Kilobyte => Format(bytes / (double)Kilobyte, "KB"),
            _ => $"{bytes} B"
        };
    }

    /// <summary>
    /// Formats byte count delta with sign (+ or -)
    /// </summary>
    public static string ToMemoryDelta(this long bytes)
    {
        // Negative values are passed on as their absolute size so the sign comes out once; zero
        // yields "±0" instead of the zero text.
        return bytes switch
        {
            > 0 => $"+{bytes.ToMemorySize()}",
            < 0 => $"-{Math.Abs(bytes).ToMemorySize()}",
            _ => "±0"
        };
    }

    /// <summary>
    /// Formats collection count with optional delta indicator
    /// </summary>
    public static string ToCollectionCount(this int total, int delta)
    {
        // The format "+#;-#;0" prints an explicit sign, so total 10 with delta -3 gives "10 (-3)".
        return delta == 0 ? total.ToString(System.Globalization.CultureInfo.InvariantCulture) : string.Create(System.Globalization.CultureInfo.InvariantCulture, $"{total} ({delta:+#;-#;0})");
    }

    /// <summary>
    /// Watches an object for memory leaks by tracking GC collection
    /// </summary>
    public static void WatchForLeak(this object source, string? name = null)
    {
        // Without a name, the readable type name is used as the watch label.
        MemoryReporter.Watch(source, name ?? source.GetTypeName());
    }

    /// <summary>
    /// Tracks instance count for a specific object type
    /// </summary>
    public static void TrackInstance(this object source, MemoryObjectKind kind)
    {
        MemoryReporter.TrackInstance(source, kind);
    }
}
