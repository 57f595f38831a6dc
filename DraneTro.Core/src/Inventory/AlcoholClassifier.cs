using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

using DraneTro.Contracts.Common;

namespace DraneTro.Core.Inventory;

/// <summary>Guesses a product's alcohol class from its name. This is only a suggestion; the operator
/// always sets the final value. An alcohol-free marker gives no suggestion. A beer word gives Beer.
/// A stated percentage decides the class when it resolves to one. Otherwise the strongest kind that
/// the wine and spirits lexicons name is used.</summary>
public static class AlcoholClassifier
{
    /// <summary>A number the operator stated together with a percent sign — `Gin 40%`.</summary>
    private static readonly Regex StatedPercent = new(@"(?<!\d)(\d{1,2}(?:[.,]\d{1,2})?)\s*%", RegexOptions.Compiled);

    /// <summary>Dominant words, matched on whole tokens, each with the kind it names.</summary>
    private static readonly Dictionary<string, AlcoholCategory> Words = new()
    {
        ["wino"] = AlcoholCategory.B, ["wina"] = AlcoholCategory.B, ["win"] = AlcoholCategory.B, ["winem"] = AlcoholCategory.B,
        ["wine"] = AlcoholCategory.B, ["wein"] = AlcoholCategory.B, ["vino"] = AlcoholCategory.B, ["vin"] = AlcoholCategory.B,
        ["prosecco"] = AlcoholCategory.B, ["cava"] = AlcoholCategory.B, ["champagne"] = AlcoholCategory.B, ["szampan"] = AlcoholCategory.B, ["sekt"] = AlcoholCategory.B, ["spumante"] = AlcoholCategory.B, ["lambrusco"] = AlcoholCategory.B, ["sangria"] = AlcoholCategory.B,
        ["cydr"] = AlcoholCategory.B, ["cider"] = AlcoholCategory.B, ["cidre"] = AlcoholCategory.B, ["perry"] = AlcoholCategory.B, ["sake"] = AlcoholCategory.B,
        ["pitny"] = AlcoholCategory.B,
        ["wermut"] = AlcoholCategory.B, ["vermouth"] = AlcoholCategory.B, ["martini"] = AlcoholCategory.B, ["cinzano"] = AlcoholCategory.B, ["aperol"] = AlcoholCategory.B, ["lillet"] = AlcoholCategory.B, ["baileys"] = AlcoholCategory.B,
        ["merlot"] = AlcoholCategory.B, ["chardonnay"] = AlcoholCategory.B, ["sauvignon"] = AlcoholCategory.B, ["cabernet"] = AlcoholCategory.B, ["pinot"] = AlcoholCategory.B, ["riesling"] = AlcoholCategory.B, ["shiraz"] = AlcoholCategory.B, ["syrah"] = AlcoholCategory.B, ["malbec"] = AlcoholCategory.B, ["tempranillo"] = AlcoholCategory.B, ["rioja"] = AlcoholCategory.B, ["chianti"] = AlcoholCategory.B, ["primitivo"] = AlcoholCategory.B, ["montepulciano"] = AlcoholCategory.B, ["zinfandel"] = AlcoholCategory.B,
        ["gin"] = AlcoholCategory.C, ["ginu"] = AlcoholCategory.C, ["ginem"] = AlcoholCategory.C, ["rum"] = AlcoholCategory.C, ["rumu"] = AlcoholCategory.C, ["rumem"] = AlcoholCategory.C,
        ["vodka"] = AlcoholCategory.C, ["bourbon"] = AlcoholCategory.C,
        ["scotch"] = AlcoholCategory.C, ["tequila"] = AlcoholCategory.C, ["mezcal"] = AlcoholCategory.C,
        ["brandy"] = AlcoholCategory.C, ["cognac"] = AlcoholCategory.C, ["armagnac"] = AlcoholCategory.C, ["calvados"] = AlcoholCategory.C, ["grappa"] = AlcoholCategory.C, ["rakija"] = AlcoholCategory.C, ["ouzo"] = AlcoholCategory.C, ["sambuca"] = AlcoholCategory.C, ["limoncello"] = AlcoholCategory.C, ["absinth"] = AlcoholCategory.C, ["absinthe"] = AlcoholCategory.C, ["absynt"] = AlcoholCategory.C, ["spirytus"] = AlcoholCategory.C, ["bimber"] = AlcoholCategory.C, ["porto"] = AlcoholCategory.C, ["port"] = AlcoholCategory.C,
        ["campari"] = AlcoholCategory.C, ["amaretto"] = AlcoholCategory.C, ["kahlua"] = AlcoholCategory.C, ["malibu"] = AlcoholCategory.C, ["cointreau"] = AlcoholCategory.C, ["becherovka"] = AlcoholCategory.C, ["soplica"] = AlcoholCategory.C, ["wyborowa"] = AlcoholCategory.C, ["finlandia"] = AlcoholCategory.C, ["smirnoff"] = AlcoholCategory.C, ["absolut"] = AlcoholCategory.C, ["belvedere"] = AlcoholCategory.C, ["jameson"] = AlcoholCategory.C, ["ballantines"] = AlcoholCategory.C, ["bacardi"] = AlcoholCategory.C, ["havana"] = AlcoholCategory.C, ["captain"] = AlcoholCategory.C, ["bombay"] = AlcoholCategory.C, ["gordons"] = AlcoholCategory.C, ["beefeater"] = AlcoholCategory.C, ["hennessy"] = AlcoholCategory.C,
    };

    /// <summary>Matched as a prefix, to cover the Polish declensions of wódka, whisky/whiskey, koniak,
    /// śliwowica, nalewka and żubrówka, as well as Jägermeister.</summary>
    private static readonly (string Stem, AlcoholCategory Kind)[] Stems =
    [
        ("wodk", AlcoholCategory.C), ("wodek", AlcoholCategory.C), ("whisk", AlcoholCategory.C), ("koniak", AlcoholCategory.C), ("sliwowic", AlcoholCategory.C), ("nalewk", AlcoholCategory.C), ("zubrowk", AlcoholCategory.C),
        ("jager", AlcoholCategory.C), ("jagermeister", AlcoholCategory.C),
    ];

    /// <summary>Words that make a product beer. A stated percentage is passed along with it.</summary>
    private static readonly HashSet<string> BeerWords =
    [
        "piwo", "piwa", "piw", "piwem", "beer", "bier", "birra", "lager", "pils", "pilsner", "ipa", "apa", "stout", "porter", "ale", "radler", "weizen", "hefeweizen", "witbier", "kozlak", "tyskie", "zywiec", "lech", "okocim", "warka", "perla", "heineken", "carlsberg", "corona", "guinness", "desperados", "budweiser", "paulaner", "erdinger", "krombacher",
    ];

    /// <summary>A drink named alcohol-free is not alcohol at all. The words are matched after
    /// normalisation, which strips the Polish diacritics.</summary>
    private static readonly HashSet<string> AlcoholFreeWords = [.. new[] { "bezalkoholowe", "bezalkoholowy", "bezalkoholowa", "bezalkoholowego", "alkoholfrei", "analcolico", "analcolica", "free", "zero" }];

    public static AlcoholSuggestion? Suggest(string name)
    {
        // An empty or blank name gives no suggestion rather than an empty token list.
        if (string.IsNullOrWhiteSpace(name)) { return null; }
        // The percentage is read from the raw name before tokenizing, because tokenizing drops the
        // `%` sign and splits `4,5` into two tokens.
        var percent = ParsePercent(name);
        // Tokens are compared against the lexicons ordinally, so every lexicon entry must already
        // be lowercase and free of diacritics to ever match.
        var tokens = Tokenize(name);
        // An alcohol-free marker, or a stated strength of at most 0.5 %, means the drink is not alcohol.
        if (tokens.Any(AlcoholFreeWords.Contains) || percent is not null and <= 0.5m) { return null; }
        // A beer word makes it beer whatever its strength; the stated percentage passes through.
        if (tokens.Any(BeerWords.Contains)) { return new(AlcoholCategory.A, percent); }
        // A stated percentage decides the class when it resolves to one; otherwise the words decide.
        if (percent is { } stated && AlcoholCategories.ForStrength(stated) is { } byPercent) { return new(byPercent, stated); }
        // Stays null until a token names a kind; a name with no lexicon word therefore yields no
        // suggestion.
        AlcoholCategory? resolved = null;
        foreach (var token in tokens)
        {
            // An exact word is checked first and the stems only on a miss; among stems the first
            // listed match is taken, so a token like `whiskey` resolves through the `whisk` stem.
            AlcoholCategory? hit = Words.TryGetValue(token, out var kind)
                ? kind
                : Stems.Where(s => token.StartsWith(s.Stem, StringComparison.Ordinal)).Select(s => (AlcoholCategory?)s.Kind).FirstOrDefault();
            // The enum order ranks the kinds, so the highest value among all tokens wins; in
            // `Aperol z gin` the Spirits hit outranks Wine, assuming Spirits is declared after
            // Wine in AlcoholCategory.
            if (hit is { } found && (resolved is null || found > resolved)) { resolved = found; }
        }
        // Words alone never give a strength, so the suggestion carries a null percentage here.
        if (resolved is not { } category) { return null; }
        return new(category, null);
    }

    /// <summary>The first `NN%` figure in the name. A figure counts only when a percent sign
    /// follows it.</summary>
    private static decimal? ParsePercent(string name)
    {
        // Only the first percent figure is read; a second one later in the name is ignored.
        var match = StatedPercent.Match(name);
        // The comma is swapped for a dot so `Gin 37,5%` parses as 37.5 under the invariant
        // culture; the regex caps the figure at two integer and two decimal digits, so `100%`
        // matches only its trailing `00` and parses as 0.
        return match.Success && decimal.TryParse(match.Groups[1].Value.Replace(',', '.'), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var percent) ? percent : null;
    }

    /// <summary>Lowercased word tokens without diacritics, so that a declension (wodka, wódka, whisky, whiskey)
    /// matches its dictionary root (wodka stays, wódka→wodka, whisky/whiskey keep their own entries).</summary>
    private static List<string> Tokenize(string name)
    {
        var builder = new StringBuilder(name.Length);
        // Ł has no decomposition, so it is mapped by hand before the diacritics are stripped.
        var decomposed = name.ToLowerInvariant().Replace('ł', 'l').Normalize(NormalizationForm.FormD);
        foreach (var c in decomposed)
        {
            // Dropping the non-spacing marks leaves the base letters, turning `żubrówka` into
            // `zubrowka`.
            if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark) { builder.Append(c); }
        }
        // Any run of characters that is neither a letter nor a digit splits tokens, so `Gin-tonic
        // 40%` gives `gin`, `tonic` and `40`; empty pieces from leading or trailing separators are
        // dropped.
        return Regex.Split(builder.ToString(), @"[^\p{L}\p{N}]+").Where(t => t.Length > 0).ToList();
    }
}
