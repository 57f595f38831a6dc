/*
 * Builds the ESC/POS byte stream for a non-fiscal pre-check receipt from the order data, an
 * optional organization profile and an optional footer. Format appends printer commands and
 * encoded text to one growing byte list in a fixed order: init, header, title and banner, order
 * attributes, item rows with modifiers, totals, an optional big order number, the order footer,
 * the general footer, then feed and cut. Two-column rows are built by padding between a left text
 * and a right amount up to the character width derived from paper width. Helper methods render
 * configurable text blocks, label/amount rows and two-decimal amounts.
 */
using System.Text;
using DraneTro.PrintAgent.Models;

namespace DraneTro.PrintAgent.Printers.EscPos;

/// <summary>
/// Stateless; every call builds a new buffer, so concurrent calls share nothing.
/// </summary>
public static class EscPosPreCheckFormatter
{
    public static byte[] Format(PreCheckData preCheck, OrgPrintProfile? org,
        Encoding? enc = null, PrintFooter? footer = null, int? paperWidthMm = null)
    {
        // Character count per printed line; every padding and wrap width below is computed from
        // it.
        var lineWidth = EscPosBytes.CharsPerLine(paperWidthMm);
        var buf = new List<byte>(1024);

        // Falls back to UTF-8; the local Txt helper captures enc, so it must be resolved before
        // any text is written.
        enc ??= Encoding.UTF8;
        // A missing label set is replaced by a fresh PreCheckLabels so every L.* read below has an
        // object to read from.
        var L = preCheck.Labels ?? new PreCheckLabels();

        void Raw(params byte[][] parts)
        {
            foreach (var p in parts) buf.AddRange(p);
        }

        void Txt(string s) => buf.AddRange(EscPosBytes.Text(s, enc));

        // Printer init
        Raw(EscPosBytes.Init);

        // ── Restaurant header (centered) — header blocks if configured, else legacy fields ──
        var headerBlocks = org?.HeaderBlocks;
        // Configured header blocks win over the legacy name/address fields; with no blocks and no
        // org, no header or separator is printed at all.
        if (headerBlocks is not null && headerBlocks.Count > 0)
        {
            RenderBlocks(buf, headerBlocks, enc, lineWidth);
            buf.AddRange(EscPosBytes.Separator(lineWidth));
        }
        else if (org is not null)
        {
            // Centering stays in effect past the name, so the address lines and the title below
            // are centered too until AlignLeft is sent.
            Raw(EscPosBytes.AlignCenter, EscPosBytes.BoldOn);
            Txt(org.Name);
            Raw(EscPosBytes.BoldOff);
            if (!(string.IsNullOrWhiteSpace(org.Address))) Txt(org.Address);
            if (!(string.IsNullOrWhiteSpace(org.City))) Txt(org.City);
            if (!(string.IsNullOrWhiteSpace(org.Nip))) Txt("NIP " + org.Nip);
            if (!(string.IsNullOrWhiteSpace(org.Phone))) Txt(org.Phone);
            buf.AddRange(EscPosBytes.Separator(lineWidth));
        }

        // ── Title ──
        Raw(EscPosBytes.AlignCenter, EscPosBytes.DoubleHeight);
        Txt(L.Title);
        Raw(EscPosBytes.NormalSize);

        // ── Not-fiscal warning (centered, prominent) ──
        Txt("");
        // The banner is upper-cased with the invariant culture, so casing does not depend on the
        // machine locale.
        Txt($"* {L.NotFiscal.ToUpperInvariant()} *");
        Txt("");

        // Returns to left alignment before the attribute and item rows, which do their own
        // padding.
        Raw(EscPosBytes.AlignLeft);
        buf.AddRange(EscPosBytes.Separator(lineWidth));

        // ── Waiter name on its own line
        if (!string.IsNullOrWhiteSpace(preCheck.CreatedByName))
            Txt(preCheck.CreatedByName);

        // ── Attribute row: "Nr paragonu: XXX" (left) + "HH:mm" (right), one line
        if (!string.IsNullOrWhiteSpace(preCheck.OrderNumber)) {
            // Local clock at formatting time, not a time taken from the order.
            var time = DateTime.Now.ToString("HH:mm");
            var left = $"{L.Order}: {preCheck.OrderNumber}";
            // One column is reserved between the two parts; e.g. width 32 and "14:05" give maxLeft
            // 26, so a longer left text is cut from its end.
            var maxLeft = Math.Max(0, lineWidth - time.Length - 1);
            if (left.Length > maxLeft) left = left[..maxLeft];
            // With left cut to 26 the gap is 32-26-5 = 1; Math.Max keeps at least one space if the
            // width is tiny.
            var gap = lineWidth - left.Length - time.Length;
            buf.AddRange(enc.GetBytes(left + new string(' ', Math.Max(1, gap)) + time + "\n"));
        }

        // ── Stolik ──
        if (!string.IsNullOrWhiteSpace(preCheck.TableName))
            Txt($"{L.Table}: {preCheck.TableName}");

        // ── Pager number ──
        if (preCheck.PagerNumber is { } pager)
            Txt($"{L.Pager}: {pager}");

        buf.AddRange(EscPosBytes.Separator(lineWidth));

        // ── Items table ──
        foreach (var item in preCheck.Items ?? [])
        {
            // Single unit: name fills first line(s), price on last line only
            // Multiple units: name + "2x12.50" on the last name line, total on its own line
            var name = item.Name ?? string.Empty;
            var unitPriceStr = FormatAmount(item.UnitPrice);
            var totalStr     = FormatAmount(item.Total);

            // Only a quantity of exactly 1 prints the unit price on the name line; any other
            // quantity uses the quantity-times-price form plus a total row.
            if (item.Quantity == 1)
            {
                // Reserves room for the price plus one space; e.g. width 32 and "12.50" wrap the
                // name at 26 characters.
                var wrapped  = EscPosBytes.WordWrap(name, lineWidth - unitPriceStr.Length - 1).ToList();
                for (var i = 0; i < wrapped.Count; i++)
                {
                    if (i == wrapped.Count - 1)
                    {
                        // Only the last wrapped line carries the price; Math.Max keeps one space
                        // even if a wrapped line is wider than planned.
                        var pad = lineWidth - wrapped[i].Length - unitPriceStr.Length;
                        buf.AddRange(enc.GetBytes(wrapped[i] + new string(' ', Math.Max(1, pad)) + unitPriceStr + "\n"));
                    }
                    else
                    {
                        buf.AddRange(enc.GetBytes(wrapped[i] + "\n"));
                    }
                }
            }
            else
            {
                // Line total printed right-aligned on its own line below the quantity row.
                var qtyPrice  = $"{item.Quantity}x{unitPriceStr}";
                // E.g. quantity 2 at 12.50 gives "2x12.50" (7 chars), so at width 32 the name
                // wraps at 24.
                var wrapped   = EscPosBytes.WordWrap(name, lineWidth - qtyPrice.Length - 1).ToList();
                for (var i = 0; i < wrapped.Count; i++)
                {
                    if (i == wrapped.Count - 1)
                    {
                        var pad = lineWidth - wrapped[i].Length - qtyPrice.Length;
                        buf.AddRange(enc.GetBytes(wrapped[i] + new string(' ', Math.Max(1, pad)) + qtyPrice + "\n"));
                    }
                    else
                    {
                        buf.AddRange(enc.GetBytes(wrapped[i] + "\n"));
                    }
                }
                // Right-aligns the line total on its own row: width 32 and "25.00" give 27 leading
                // spaces.
                buf.AddRange(enc.GetBytes(new string(' ', lineWidth - totalStr.Length) + totalStr + "\n"));
            }

            // Modifiers — name wraps (indented continuation), price on last line
            foreach (var mod in item.Modifiers ?? [])
            {
                // Any non-zero price, negative included, gets a price column; zero-priced
                // modifiers print only their name.
                if (mod.Price != 0m)
                {
                    var price     = FormatAmount(mod.Price);
                    // Name width leaves room for the four-character "  + " prefix, the price and
                    // one space.
                    var nameWidth = lineWidth - "  + ".Length - price.Length - 1;
                    var wrapped   = EscPosBytes.WordWrap(mod.Name, nameWidth).ToList();
                    for (var i = 0; i < wrapped.Count; i++)
                    {
                        // Continuation lines use four spaces so wrapped text lines up under the
                        // first line's text.
                        var prefix = i == 0 ? "  + " : "    ";
                        var line   = prefix + wrapped[i];
                        if (i == wrapped.Count - 1)
                        {
                            var pad = lineWidth - line.Length - price.Length;
                            buf.AddRange(enc.GetBytes(line + new string(' ', Math.Max(1, pad)) + price + "\n"));
                        }
                        else
                        {
                            buf.AddRange(enc.GetBytes(line + "\n"));
                        }
                    }
                }
                else
                {
                    // Free modifier — just indented name, wrapped if needed
                    foreach (var (fragment, i) in EscPosBytes.WordWrap(mod.Name, lineWidth - "  + ".Length).Select((l, i) => (l, i)))
                        Txt((i == 0 ? "  + " : "    ") + fragment);
                }
            }
        }

        buf.AddRange(EscPosBytes.Separator(lineWidth));

        // ── Totals ──
        // Per-rate tax breakdown when the payload carries one — each rate becomes
        // its own row; otherwise a single Tax line when tax is positive.
        if (preCheck.TaxLines is { Count: > 0 } taxLines)
        {
            // A subtotal row appears only alongside tax detail; with no tax lines and Tax not
            // above zero, neither subtotal nor tax is printed.
            PrintTotalLine(buf, L.Subtotal, preCheck.Subtotal, enc, lineWidth);
            foreach (var tl in taxLines)
                PrintTotalLine(buf, tl.Label, tl.Amount, enc, lineWidth);
        }
        else if (preCheck.Tax > 0)
        {
            PrintTotalLine(buf, L.Subtotal, preCheck.Subtotal, enc, lineWidth);
            PrintTotalLine(buf, L.Tax, preCheck.Tax, enc, lineWidth);
        }

        // The whole discount section depends on the scalar Discount being positive, so discount
        // lines alone print nothing.
        if (preCheck.Discount > 0)
        {
            // Per-row breakdown takes precedence over the single negative Discount
            // line when supplied. Each row carries its own label and a positive
            // Amount; the negative sign at print time signals a credit. Falls back
            // to the scalar Discount when DiscountLines is empty.
            if (preCheck.DiscountLines is { Count: > 0 } discountLines)
            {
                foreach (var dl in discountLines)
                    PrintTotalLine(buf, dl.Label, -dl.Amount, enc, lineWidth);
            }
            else
            {
                PrintTotalLine(buf, L.Discount, -preCheck.Discount, enc, lineWidth);
            }
        }

        Raw(EscPosBytes.BoldOn);
        // The total row is always printed, in bold with an upper-cased label.
        PrintTotalLine(buf, L.Total.ToUpperInvariant(), preCheck.Total, enc, lineWidth);
        Raw(EscPosBytes.BoldOff);

        // ── Big order number, centered below Total ──
        // Emitted only when BigOrderNumber is set and an order number is present.
        var hasOrderFooter = preCheck.BigOrderNumber && !string.IsNullOrWhiteSpace(preCheck.OrderNumber);
        if (hasOrderFooter)
        {
            buf.AddRange(EscPosBytes.Separator(lineWidth));
            Raw(EscPosBytes.AlignCenter);
            Txt($"{L.Order} {preCheck.OrderNumber}");
            Txt("");
            // OrderNumber is known to be non-blank here because hasOrderFooter checked it.
            foreach (var row in BigDigits.Render(preCheck.OrderNumber!))
                Txt(row);
            Raw(EscPosBytes.AlignLeft);
            Txt("");
            buf.AddRange(EscPosBytes.Separator(lineWidth));
        }

        // ── Order-specific footer: printed between body and general footer ──
        var orderFooterBlocks = footer?.OrderFooterBlocks;
        if (orderFooterBlocks is { Count: > 0 })
        {
            // Skips its own separator when the big-number block already ended with one.
            if (!hasOrderFooter)
                buf.AddRange(EscPosBytes.Separator(lineWidth));
            // Cleared because the order-footer blocks do not end with a separator, so the general
            // footer below must add one.
            hasOrderFooter = false;
            RenderBlocks(buf, orderFooterBlocks, enc, lineWidth);
        }

        // ── Footer ──
        var footerBlocks = footer?.FooterBlocks;
        if (footerBlocks is { Count: > 0 })
        {
            // Separator before footer unless the big order number block was printed
            // last (it already ends with its own separator).
            if (!hasOrderFooter)
                buf.AddRange(EscPosBytes.Separator(lineWidth));
            RenderBlocks(buf, footerBlocks, enc, lineWidth);
        }

        // Feeds five lines before the full cut.
        buf.AddRange(EscPosBytes.FeedLines(5));
        buf.AddRange(EscPosBytes.FullCut);

        return buf.ToArray();
    }

    /// <summary>
    /// Skips blank blocks; any alignment other than Left or Right centers. Each block sets its own
    /// size and resets to normal, and the method ends in left alignment.
    /// </summary>
    private static void RenderBlocks(List<byte> buf, List<FooterBlock> blocks, Encoding enc, int width)
    {
        void Txt(string s) => buf.AddRange(EscPosBytes.Text(s, enc));

        foreach (var block in blocks)
        {
            if (string.IsNullOrWhiteSpace(block.Text)) continue;

            buf.AddRange(block.Alignment switch
            {
                FooterBlockAlignment.Left   => EscPosBytes.AlignLeft,
                FooterBlockAlignment.Right  => EscPosBytes.AlignRight,
                _                           => EscPosBytes.AlignCenter,
            });

            switch (block.FontSize)
            {
                case FooterBlockFontSize.Normal:
                    // The Normal setting emits double height only, so the full character width
                    // still applies to wrapping.
                    buf.AddRange(EscPosBytes.DoubleHeight);
                    foreach (var line in EscPosBytes.WordWrap(block.Text, width))
                        Txt(line);
                    buf.AddRange(EscPosBytes.NormalSize);
                    break;

                case FooterBlockFontSize.Large:
                    buf.AddRange(EscPosBytes.DoubleSize);
                    // Double size also doubles character width, so text wraps at half the width,
                    // e.g. 32 becomes 16.
                    foreach (var line in EscPosBytes.WordWrap(block.Text, width / 2))
                        Txt(line);
                    buf.AddRange(EscPosBytes.NormalSize);
                    break;

                default: // Small
                    foreach (var line in EscPosBytes.WordWrap(block.Text, width))
                        Txt(line);
                    break;
            }
        }

        // Restores left alignment so content after the blocks is not affected by the last block's
        // alignment.
        buf.AddRange(EscPosBytes.AlignLeft);
    }

    /// <summary>
    /// Writes a label left and an amount right; e.g. "TOTAL" and "45.00" at width 32 get 22 spaces
    /// between them, never fewer than one.
    /// </summary>
    private static void PrintTotalLine(List<byte> buf, string label, decimal amount, Encoding enc, int width)
    {
        // A null label prints as an empty left column.
        label ??= string.Empty;
        var amountStr = FormatAmount(amount);
        var pad = width - label.Length - amountStr.Length;
        buf.AddRange(enc.GetBytes(label + new string(' ', Math.Max(1, pad)) + amountStr + "\n"));
    }

    /// <summary>
    /// "F2" always gives two decimals with the current culture's separator and sign, e.g. 12.5
    /// becomes "12.50" or "12,50".
    /// </summary>
    private static string FormatAmount(decimal amount) => amount.ToString("F2");
}
