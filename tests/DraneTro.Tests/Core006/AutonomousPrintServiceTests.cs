using System.Net;
using System.Net.Sockets;
using System.Text;
using DraneTro.Contracts.Printer;
using DraneTro.Core.Services.Printing;
using DraneTro.Lib.Services;
using DraneTro.Mobile.Infrastructure.Services.Printing;
using Microsoft.Extensions.Logging.Abstractions;

namespace DraneTro.Tests.Core006;

/// <summary>Kitchen tickets printed from this device to its own ESC/POS printers, a raw TCP sink on loopback standing in for one.</summary>
public sealed class AutonomousPrintServiceTests : IDisposable
{
    sealed class MemoryStorage : IStorageService
    {
        readonly Dictionary<string, string> _values = [];
        public string? GetString(string key, string? defaultValue = null) => _values.GetValueOrDefault(key, defaultValue!);
        public void SetString(string key, string value) => _values[key] = value;
        public bool GetBool(string key, bool defaultValue = false) => defaultValue;
        public void SetBool(string key, bool value) { }
        public int GetInt(string key, int defaultValue = 0) => defaultValue;
        public void SetInt(string key, int value) { }
        public bool Contains(string key) => _values.ContainsKey(key);
        public void Remove(string key) => _values.Remove(key);
    }

    readonly TcpListener _printer = new(IPAddress.Loopback, 0);
    readonly AutonomousPrintSettingsStore _settings = new(new MemoryStorage());

    public AutonomousPrintServiceTests() => _printer.Start();

    AutonomousPrintService Service() => new(_settings,
        new PrinterTransportFactory([new TcpPrinterTransport(NullLoggerFactory.Instance)], NullLogger<PrinterTransportFactory>.Instance),
        new FiscalPrinterFactory(NullLoggerFactory.Instance), null!, NullFiscalJournal.Instance, NullLogger<AutonomousPrintService>.Instance);

    void Configure(Guid? barServerConfig) => _settings.Save(new AutonomousPrintSettings(
        Enabled: true,
        EnabledDocuments: LocallyPrintedDocuments.KitchenOrder,
        Printers:
        [
            new LocalPrinterTarget("grill", "Grill printer", PrinterTransportKind.Tcp, Host: "127.0.0.1", Port: ((IPEndPoint)_printer.LocalEndpoint).Port),
            new LocalPrinterTarget("bar", "Bar printer", PrinterTransportKind.Tcp, barServerConfig, Host: "127.0.0.1", Port: 1),
        ],
        StationToPrinterId: new Dictionary<string, string> { ["Grill"] = "grill", ["Bar"] = "bar" }));

    static LocalKitchenTicket Ticket() => new(12, "T4", DateTime.UtcNow, "Anna",
    [
        new LocalKitchenTicketItem("Steak", 1, ["rare"], "grill", ""),
        new LocalKitchenTicketItem("Lemonade", 2, [], "Bar", ""),
    ]);

    async Task<string> ReceivedAsync()
    {
        using var client = await _printer.AcceptTcpClientAsync();
        using var bytes = new MemoryStream();
        await client.GetStream().CopyToAsync(bytes);
        return Encoding.ASCII.GetString(bytes.ToArray());
    }

    [Fact]
    public async Task Each_station_gets_its_ticket_and_one_whose_printer_fails_is_left_to_the_shared_agent()
    {
        Configure(barServerConfig: Guid.NewGuid());
        var received = ReceivedAsync();

        var outcome = await Service().PrintKitchenTicketsAsync(Ticket());

        Assert.Contains("Steak", await received);
        Assert.DoesNotContain("Lemonade", await received);
        Assert.Equal((LocallyPrintedDocuments.None, false), (outcome.Printed, outcome.RequiresAttention));
        Assert.Equal(["Bar"], outcome.FailedStations);
    }

    [Fact]
    public async Task A_failed_printer_paired_with_this_device_only_needs_staff_attention()
    {
        Configure(barServerConfig: null);
        _ = ReceivedAsync();

        var outcome = await Service().PrintKitchenTicketsAsync(Ticket());

        Assert.True(outcome.RequiresAttention);
    }

    public void Dispose() => _printer.Stop();
}
