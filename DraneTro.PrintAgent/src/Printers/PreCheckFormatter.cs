using DraneTro.PrintAgent.Models;

namespace DraneTro.PrintAgent.Printers;

/// <summary>
/// Builds the pure-logical content of a non-fiscal pre-check bill as a list of lines. The driver renders each line
/// with double-size flagged as needed and decides on autocut.
/// </summary>
public static class PreCheckFormatter
{
    /// <summary>
    /// 40 characters — the width of a plain non-fiscal line.
    /// </summary>
    private const int W = 40;

    public static List<(string text, int doubleSize)> BuildLines(PreCheckData p, OrgPrintProfile? org)
    {
        // The second tuple value is a double-size flag, 1 for double and 0 for normal, read by the
        // driver.
        var lines = new List<(string, int)>();
        if (org is not null)
        {
            if (!string.IsNullOrWhiteSpace(org.Name)) lines.Add((org.Name!, 1));
            if (!string.IsNullOrWhiteSpace(org.Address)) lines.Add((org.Address!, 1));
            if (!string.IsNullOrWhiteSpace(org.City)) lines.Add((org.City!, 1));
            if (!string.IsNullOrWhiteSpace(org.Nip)) lines.Add(("NIP " + org.Nip, 1));
            // The header block and its separator appear only when a profile is given; a null org
            // starts straight with the title.
            lines.Add((new string('-', W), 0));
        }

        lines.Add(("PRE-CHECK", 1));
        lines.Add(("* NIE JEST PARAGONEM FISKALNYM *", 1));
        lines.Add(("(dokument niefiskalny)", 1));
        lines.Add((new string('-', W), 0));

        if (!string.IsNullOrWhiteSpace(p.CreatedByName)) lines.Add((p.CreatedByName!, 0));
        // The time comes from the local clock at formatting time, not from the order.
        if (!string.IsNullOrWhiteSpace(p.OrderNumber)) lines.Add((Pair("Zamowienie nr: " + p.OrderNumber, DateTime.Now.ToString("HH:mm")), 0));
        if (!string.IsNullOrWhiteSpace(p.TableName)) lines.Add(("Stolik: " + p.TableName, 0));
        if (p.PagerNumber is { } pager) lines.Add(($"Pager: {pager}", 0));
        lines.Add((new string('-', W), 0));

        foreach (var it in p.Items)
        {
            var total = Amount(it.Total);
            // Single items print the name alone; otherwise "2x 12.50  Burger" shows quantity and
            // unit price before the name.
            var header = it.Quantity == 1
                ? it.Name
                : $"{it.Quantity}x {Amount(it.UnitPrice)}  {it.Name}";
            lines.Add((Pair(header, total), 0));
            foreach (var m in it.Modifiers)
            {
                // Free modifiers print without an amount, so no "0.00" column appears.
                if (m.Price != 0m) lines.Add((Pair("  + " + m.Name, Amount(m.Price)), 0));
                else lines.Add(("  + " + m.Name, 0));
            }
        }
        lines.Add((new string('-', W), 0));

        var taxLines = p.TaxLines;
        // Named tax lines take precedence; the single VAT line is used only when there are none
        // and Tax is positive.
        if (taxLines is { Count: > 0 })
        {
            lines.Add((Pair("Suma czesciowa", Amount(p.Subtotal)), 0));
            foreach (var tl in taxLines)
                lines.Add((Pair(tl.Label, Amount(tl.Amount)), 0));
        }
        else if (p.Tax > 0)
        {
            lines.Add((Pair("Suma czesciowa", Amount(p.Subtotal)), 0));
            lines.Add((Pair("VAT", Amount(p.Tax)), 0));
        }

        // Discount lines are printed only when Discount is positive, even if DiscountLines is
        // populated.
        if (p.Discount > 0)
        {
            // One line per applied discount with its own label; plain "Rabat" only when there are no named lines.
            if (p.DiscountLines is { Count: > 0 } discountLines)
            {
                foreach (var d in discountLines)
                    lines.Add((Pair(d.Label, "-" + Amount(d.Amount)), 0));
            }
            else
                lines.Add((Pair("Rabat", "-" + Amount(p.Discount)), 0));
        }
        lines.Add((Pair("RAZEM", Amount(p.Total)), 0));

        // Optional pass indicator: the order number rendered in block digits so the bartender can read it
        // across an open slot.
        if (p.BigOrderNumber && !string.IsNullOrWhiteSpace(p.OrderNumber))
        {
            lines.Add((new string('-', W), 0));
            lines.Add(("Nr zamowienia " + p.OrderNumber, 1));
            // Blank lines are a single space, not an empty string.
            lines.Add((" ", 0));
            // Each block row is flagged double size, so rows wider than the doubled line width are
            // left to the driver to wrap or clip.
            foreach (var row in BigDigits.Render(p.OrderNumber!))
                lines.Add((row, 1));
            lines.Add((" ", 0));
            lines.Add((new string('-', W), 0));
        }

        return lines;
    }

    private static string Pair(string label, string value)
    {
        // The label is cut so the value always stays whole: a 35-character value leaves a
        // 4-character label. A value of 40 or more empties the label and the line overflows.
        if (label.Length + value.Length + 1 > W) label = label[..Math.Max(0, W - value.Length - 1)];
        var gap = W - label.Length - value.Length;
        if (gap < 1) gap = 1;
        return label + new string(' ', gap) + value;
    }

    private static string Amount(decimal amount) => amount.ToString("F2");
}
