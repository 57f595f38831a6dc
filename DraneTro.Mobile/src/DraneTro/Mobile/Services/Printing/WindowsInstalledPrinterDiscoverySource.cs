/*
 * Reports the Windows printer queues, local and connected, as discovered installed printers, using
 * each queue name both as the printer name and as the default station name. Names come from two
 * EnumPrintersW calls: the first sizes a buffer and the second fills it with PRINTER_INFO_4
 * records that are read one by one. Any exception turns into an empty list with an
 * information-level log, and the result completes synchronously without consulting the
 * cancellation token.
 */
using System.Runtime.InteropServices;
using Microsoft.Extensions.Logging;
using DraneTro.Mobile.Infrastructure.Services.Printing;

namespace DraneTro.Mobile.Services.Printing;

/// <summary>
/// Lists the printer queues installed in Windows (Settings → Printers) via
/// <c>EnumPrintersW</c> level 4. Virtual queues (Microsoft Print to PDF / XPS, OneNote, Fax)
/// are filtered out. Each row carries the queue name only.
/// </summary>
public sealed class WindowsInstalledPrinterDiscoverySource : IPrinterDiscoverySource
{
    private readonly ILogger<WindowsInstalledPrinterDiscoverySource> _logger;

    public PrinterTransportKind Kind => PrinterTransportKind.Installed;

    private static readonly string[] VirtualQueues =
        ["Microsoft Print to PDF", "Microsoft XPS Document Writer", "OneNote", "Fax"];

    public WindowsInstalledPrinterDiscoverySource(ILogger<WindowsInstalledPrinterDiscoverySource> logger)
        => _logger = logger;

    public Task<IReadOnlyList<DiscoveredPrinter>> DiscoverAsync(CancellationToken ct)
    {
        try
        {
            // Filtering is by prefix, so a queue whose name merely begins with "OneNote" or "Fax"
            // in any casing is dropped as well, not only an exact match.
            var queues = EnumerateQueues()
                .Where(name => !VirtualQueues.Any(v => name.StartsWith(v, StringComparison.OrdinalIgnoreCase)))
                .Select(name => new DiscoveredPrinter(
                    Name: name, Kind: PrinterTransportKind.Installed, Address: null, Port: null,
                    DefaultStationName: name, Model: null))
                .ToList();
            return Task.FromResult<IReadOnlyList<DiscoveredPrinter>>(queues);
        }
        catch (Exception ex)
        {
            _logger.LogInformation("Windows printer enumeration failed: {Message}", ex.Message);
            return Task.FromResult<IReadOnlyList<DiscoveredPrinter>>(Array.Empty<DiscoveredPrinter>());
        }
    }

    // ───────── winspool.drv EnumPrintersW level 4 ─────────

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct PrinterInfo4
    {
        /// <summary>
        /// Field order and types must follow the Win32 PRINTER_INFO_4 layout, since PtrToStructure
        /// reads the fields sequentially from each record.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)] public string? PrinterName;
        [MarshalAs(UnmanagedType.LPWStr)] public string? ServerName;
        public int Attributes;
    }

    [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool EnumPrintersW(int flags, string? name, int level,
        IntPtr printerEnum, int bufferSize, ref int needed, ref int returned);

    private static List<string> EnumerateQueues()
    {
        const int Local = 0x2;         // PRINTER_ENUM_LOCAL
        const int Connections = 0x4;   // PRINTER_ENUM_CONNECTIONS
        const int LevelInfo4 = 4;

        int needed = 0, returned = 0;
        // With no buffer this call only reports the byte size it needs in needed, so its return
        // value is ignored; a needed of zero means there is nothing to read.
        EnumPrintersW(Local | Connections, null, LevelInfo4, IntPtr.Zero, 0, ref needed, ref returned);
        if (needed == 0) return new List<string>();

        // The unmanaged buffer is released in the finally block on every path, including an early
        // return or an exception while reading.
        var buffer = Marshal.AllocHGlobal(needed);
        try
        {
            // If the filling call fails, the method returns an empty list rather than throwing.
            if (!EnumPrintersW(Local | Connections, null, LevelInfo4, buffer, needed, ref needed, ref returned))
                return new List<string>();

            var names = new List<string>();
            var size = Marshal.SizeOf<PrinterInfo4>();
            // Records sit back to back at the start of the buffer, so record i is at offset i
            // times the struct size; PtrToStructure copies the names into managed strings before
            // the buffer is freed.
            for (var i = 0; i < returned; i++)
            {
                var info = Marshal.PtrToStructure<PrinterInfo4>(buffer + i * size);
                // Records with a null or empty name are skipped.
                if (info.PrinterName is { Length: > 0 })
                    names.Add(info.PrinterName);
            }
            return names;
        }
        finally { Marshal.FreeHGlobal(buffer); }
    }
}
