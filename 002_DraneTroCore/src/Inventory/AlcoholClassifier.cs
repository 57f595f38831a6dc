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
        ["wino"] = AlcoholCategory.Wine, ["wina"] = AlcoholCategory.Wine, ["win"] = AlcoholCategory.Wine, ["winem"] = AlcoholCategory.Wine,
        ["wine"] = AlcoholCategory.Wine, ["wein"] = AlcoholCategory.Wine, ["vino"] = AlcoholCategory.Wine, ["vin"] = AlcoholCategory.Wine,
        ["prosecco"] = AlcoholCategory.Wine, ["cava"] = AlcoholCategory.Wine, ["champagne"] = AlcoholCategory.Wine, ["szampan"] = AlcoholCategory.Wine, ["sekt"] = AlcoholCategory.Wine, ["spumante"] = AlcoholCategory.Wine, ["lambrusco"] = AlcoholCategory.Wine, ["sangria"] = AlcoholCategory.Wine,
        ["cydr"] = AlcoholCategory.Wine, ["cider"] = AlcoholCategory.Wine, ["cidre"] = AlcoholCategory.Wine, ["perry"] = AlcoholCategory.Wine, ["sake"] = AlcoholCategory.Wine,
        ["pitny"] = AlcoholCategory.Wine,
        ["wermut"] = AlcoholCategory.Wine, ["vermouth"] = AlcoholCategory.Wine, ["martini"] = AlcoholCategory.Wine, ["cinzano"] = AlcoholCategory.Wine, ["aperol"] = AlcoholCategory.Wine, ["lillet"] = AlcoholCategory.Wine, ["baileys"] = AlcoholCategory.Wine,
        ["merlot"] = AlcoholCategory.Wine, ["chardonnay"] = AlcoholCategory.Wine, ["sauvignon"] = AlcoholCategory.Wine, ["cabernet"] = AlcoholCategory.Wine, ["pinot"] = AlcoholCategory.Wine, ["riesling"] = AlcoholCategory.Wine, ["shiraz"] = AlcoholCategory.Wine, ["syrah"] = AlcoholCategory.Wine, ["malbec"] = AlcoholCategory.Wine, ["tempranillo"] = AlcoholCategory.Wine, ["rioja"] = AlcoholCategory.Wine, ["chianti"] = AlcoholCategory.Wine, ["primitivo"] = AlcoholCategory.Wine, ["montepulciano"] = AlcoholCategory.Wine, ["zinfandel"] = AlcoholCategory.Wine,
        ["gin"] = AlcoholCategory.Spirits, ["ginu"] = AlcoholCategory.Spirits, ["ginem"] = AlcoholCategory.Spirits, ["rum"] = AlcoholCategory.Spirits, ["rumu"] = AlcoholCategory.Spirits, ["rumem"] = AlcoholCategory.Spirits,
        ["vodka"] = AlcoholCategory.Spirits, ["bourbon"] = AlcoholCategory.Spirits,
        ["scotch"] = AlcoholCategory.Spirits, ["tequila"] = AlcoholCategory.Spirits, ["mezcal"] = AlcoholCategory.Spirits,
        ["brandy"] = AlcoholCategory.Spirits, ["cognac"] = AlcoholCategory.Spirits, ["armagnac"] = AlcoholCategory.Spirits, ["calvados"] = AlcoholCategory.Spirits, ["grappa"] = AlcoholCategory.Spirits, ["rakija"] = AlcoholCategory.Spirits, ["ouzo"] = AlcoholCategory.Spirits, ["sambuca"] = AlcoholCategory.Spirits, ["limoncello"] = AlcoholCategory.Spirits, ["absinth"] = AlcoholCategory.Spirits, ["absinthe"] = AlcoholCategory.Spirits, ["absynt"] = AlcoholCategory.Spirits, ["spirytus"] = AlcoholCategory.Spirits, ["bimber"] = AlcoholCategory.Spirits, ["porto"] = AlcoholCategory.Spirits, ["port"] = AlcoholCategory.Spirits,
        ["campari"] = AlcoholCategory.Spirits, ["amaretto"] = AlcoholCategory.Spirits, ["kahlua"] = AlcoholCategory.Spirits, ["malibu"] = AlcoholCategory.Spirits, ["cointreau"] = AlcoholCategory.Spirits, ["becherovka"] = AlcoholCategory.Spirits, ["soplica"] = AlcoholCategory.Spirits, ["wyborowa"] = AlcoholCategory.Spirits, ["finlandia"] = AlcoholCategory.Spirits, ["smirnoff"] = AlcoholCategory.Spirits, ["absolut"] = AlcoholCategory.Spirits, ["belvedere"] = AlcoholCategory.Spirits, ["jameson"] = AlcoholCategory.Spirits, ["ballantines"] = AlcoholCategory.Spirits, ["bacardi"] = AlcoholCategory.Spirits, ["havana"] = AlcoholCategory.Spirits, ["captain"] = AlcoholCategory.Spirits, ["bombay"] = AlcoholCategory.Spirits, ["gordons"] = AlcoholCategory.Spirits, ["beefeater"] = AlcoholCategory.Spirits, ["hennessy"] = AlcoholCategory.Spirits,
    };

    /// <summary>Matched as a prefix, to cover the Polish declensions of wódka, whisky/whiskey, koniak,
    /// śliwowica, nalewka and żubrówka, as well as Jägermeister.</summary>
    private static readonly (string Stem, AlcoholCategory Kind)[] Stems =
    [
        ("wodk", AlcoholCategory.Spirits), ("wodek", AlcoholCategory.Spirits), ("whisk", AlcoholCategory.Spirits), ("koniak", AlcoholCategory.Spirits), ("sliwowic", AlcoholCategory.Spirits), ("nalewk", AlcoholCategory.Spirits), ("zubrowk", AlcoholCategory.Spirits),
        ("jager", AlcoholCategory.Spirits), ("jagermeister", AlcoholCategory.Spirits),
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
        if (tokens.Any(BeerWords.Contains)) { return new(AlcoholCategory.Beer, percent); }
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
