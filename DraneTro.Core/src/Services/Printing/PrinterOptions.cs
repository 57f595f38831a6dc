namespace DraneTro.Core.Services.Printing;

/// <summary>
/// A value/label pair for a "choose your printer" selector — code pages, text encodings,
/// receipt languages. A plain record so any view binds it directly as <c>Value</c>/<c>Label</c>.
/// </summary>
public sealed record PrinterOption(int Value, string Label);

/// <summary>ESC/POS character-set choices shared by the printer-setup screens.</summary>
public static class EscPosPrinterOptions
{
    /// <summary>The ESC/POS code-page range is 0..255, so the field accepts any valid byte.</summary>
    public const int MaxCodePage = 255;

    /// <summary>Common ESC/POS code pages — the value to send with the <c>ESC t</c> character-set
    /// command. Most thermal printers ship with page 0 (PC437), which has no Cyrillic, so pick the page
    /// that matches the printer's internal character ROM.</summary>
    public static IReadOnlyList<PrinterOption> CodePages { get; } =
    [
        new(0, "0 — PC437 / Default"),
        new(2, "2 — PC850 (Western Europe)"),
        new(9, "9 — PC852 / East Europe (common)"),
        new(11, "11 — WPC1252 (Windows Latin)"),
        new(12, "12 — PC866 (Cyrillic, common)"),
        new(13, "13 — PC852 Latin2 (common)"),
        new(14, "14 — PC858 (W. Europe + €)"),
        new(17, "17 — Arabic (common)"),
        new(18, "18 — WPC1251 (Cyrillic Win)"),
        new(20, "20 — WPC1257 (Baltic)"),
        new(30, "30 — PC874 (Thai)"),
    ];

    /// <summary>How the receipt's text is encoded before it is sent to the printer; 0 means UTF-8.
    /// Orthogonal to <see cref="CodePages"/> (the printer side).</summary>
    public static IReadOnlyList<PrinterOption> TextEncodings { get; } =
    [
        new(0, "0 — UTF-8 (default)"),
        new(852, "852 — CP852 (Central European, DOS)"),
        new(866, "866 — CP866 (Cyrillic, DOS)"),
        new(1250, "1250 — Windows-1250 (Central European)"),
        new(1251, "1251 — Windows-1251 (Cyrillic)"),
        new(1252, "1252 — Windows-1252 (Western European)"),
        new(28592, "28592 — ISO-8859-2 (Central European)"),
    ];
}
