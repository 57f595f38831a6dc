/*
 * Formats decimal amounts as price text from a per-currency table of symbol, placement and whether
 * two decimals are shown. The ModuleService overloads take the currency from the module settings
 * and pass false for codeWhenUnmapped, so an unknown currency prints a bare number; the string
 * overload falls back to the code itself. The adjustment and modifier formatters build on
 * FormatPrice and add a leading plus sign.
 */
using DraneTro.Core.Services.Modules;

namespace DraneTro.Core.Helpers;

/// <summary>Formats amounts with the organisation's currency symbol.</summary>
public static class PriceFormatter
{
    public static string FormatPrice(decimal price, ModuleService modules)
        => FormatPrice(price, modules.Currency, false);

    public static string FormatPrice(decimal price, string currencyCode, bool codeWhenUnmapped = true)
    {
        var c = Symbol(currencyCode);
        var symbol = c.Symbol;
        // An unmapped code such as "XYZ" becomes the symbol, and since the default entry places
        // symbols after the amount, 5m prints "5.00 XYZ".
        if (symbol.Length == 0 && codeWhenUnmapped && !string.IsNullOrWhiteSpace(currencyCode))
            symbol = currencyCode;
        // JPY is the only entry without two decimals, so yen amounts are rounded to whole units.
        var amount = price.ToString(c.TwoDecimals ? "0.00" : "0");
        if (symbol.Length == 0) return amount;
        // A trailing symbol gets a space ("12.50 zł") and a leading one does not ("$12.50").
        return c.SymbolAfter ? $"{amount} {symbol}" : symbol + amount;
    }

    /// <summary>Symbol, placement, and fraction behaviour per currency code; unknown codes have no symbol.</summary>
    private static (string Symbol, bool SymbolAfter, bool TwoDecimals) Symbol(string? code) => code switch
    {
        "USD" => ("$", false, true),
        "EUR" => ("€", false, true),
        "GBP" => ("£", false, true),
        "AUD" => ("A$", false, true),
        "CAD" => ("C$", false, true),
        "UAH" => ("₴", false, true),
        "TRY" => ("₺", false, true),
        "JPY" => ("¥", false, false),
        "CNY" => ("¥", false, true),
        "PLN" => ("zł", true, true),
        "RUB" => ("₽", true, true),
        "CZK" => ("Kč", true, true),
        "HUF" => ("Ft", true, true),
        "SEK" or "NOK" or "DKK" => ("kr", true, true),
        "CHF" => ("Fr.", true, true),
        "RON" => ("lei", true, true),
        _ => ("", true, true)
    };

    /// <summary>
    /// Negative amounts already carry "-" from ToString, so only zero and positive values get "+";
    /// -3m in USD prints "$-3.00".
    /// </summary>
    public static string FormatPriceAdjustment(decimal adj, ModuleService modules)
        => (adj >= 0 ? "+" : "") + FormatPrice(adj, modules);

    public static string FormatModifierValue(decimal value, bool isPercent, ModuleService modules)
    {
        // Zero shows as a dash rather than "+0%" or a zero price.
        if (value == 0) return "—";
        // Percentages show at most two decimals, so 12.5 prints "+12.5%".
        return isPercent
            ? (value >= 0 ? "+" : "") + value.ToString("0.##") + "%"
            : FormatPriceAdjustment(value, modules);
    }
}
