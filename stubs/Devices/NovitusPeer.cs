// Stand-in for a Novitus fiscal printer on TCP (a device, which can't be had here), in the XML packets the
// agent's NovitusTcpPrinter speaks: one UTF-8 "<pakiet>...</pakiet>" document per connection, answered by a
// packet of its own, "<pakiet></pakiet>", or "<pakiet><error>message</error></pakiet>" when it refuses the
// document: one that is not well-formed, or a sale line or payment outside an open receipt. It keeps each
// packet and writes it to its output folder.
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace DraneTro.Devices;

public sealed class NovitusPeer(int port = 0, string? outputFolder = null) : TcpDevice(port, outputFolder)
{
    /// <summary>The packet of each connection, as sent.</summary>
    public BlockingCollection<string> Documents { get; } = new();

    protected override async Task ServeAsync(NetworkStream stream, CancellationToken ct)
    {
        using var reader = new StreamReader(stream, Encoding.UTF8);
        var packet = new StringBuilder();
        var chunk = new char[2048];
        try
        {
            while (!packet.ToString().Contains("</pakiet>", StringComparison.Ordinal) && await reader.ReadAsync(chunk, ct) is > 0 and var n)
                packet.Append(chunk, 0, n);
            var error = Refusal(packet.ToString());
            var reply = error is null ? "<pakiet></pakiet>" : $"<pakiet><error>{SecurityElement.Escape(error)}</error></pakiet>";
            await stream.WriteAsync(Encoding.UTF8.GetBytes(reply), ct);
        }
        finally
        {
            Save("novitus", ("xml", Encoding.UTF8.GetBytes(packet + "\n")));
            Documents.Add(packet.ToString());
        }
    }

    /// <summary>Why the printer refuses the packet, or null when it takes it.</summary>
    private static string? Refusal(string packet)
    {
        XElement root;
        try { root = XElement.Parse(packet); }
        catch (XmlException ex) { return "malformed packet: " + ex.Message; }
        if (root.Name != "pakiet") return "not a packet";

        var receiptOpen = false;
        foreach (var element in root.Elements())
        {
            var action = (string?)element.Attribute("akcja");
            switch (element.Name.LocalName)
            {
                case "paragon" when action == "poczatek":
                    receiptOpen = true;
                    break;
                case "paragon" or "pozycja" or "platnosc" when !receiptOpen:
                    return "no receipt open";
                case "paragon" when action == "zamknij":
                    receiptOpen = false;
                    break;
            }
        }
        return null;
    }
}
