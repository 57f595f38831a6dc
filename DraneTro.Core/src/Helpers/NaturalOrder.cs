namespace DraneTro.Core.Helpers;

/// <summary>
/// Orders strings the way a person reads names: letters compared ignoring case, digit runs by
/// magnitude. Ordinal string ordering puts every uppercase letter before any lowercase one.
/// </summary>
public static class NaturalOrder
{
    public static int Compare(string? x, string? y)
    {
        if (ReferenceEquals(x, y)) return 0;
        // Null sorts before any string.
        if (x is null) return -1;
        if (y is null) return 1;

        var i = 0;
        var j = 0;
        while (i < x.Length && j < y.Length)
        {
            if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
            {
                var a = i;
                while (i < x.Length && char.IsDigit(x[i])) i++;
                var b = j;
                while (j < y.Length && char.IsDigit(y[j])) j++;
                // Leading zeros are ignored, so "007" and "7" compare equal here and the loop
                // moves past both runs.
                var ad = x.AsSpan(a, i - a).TrimStart('0');
                var bd = y.AsSpan(b, j - b).TrimStart('0');
                // A longer run of significant digits is the larger number, so "item10" sorts after
                // "item9" with no integer overflow.
                if (ad.Length != bd.Length) return ad.Length - bd.Length;
                var c = ad.SequenceCompareTo(bd);
                if (c != 0) return c;
                continue;
            }

            var cmp = char.ToUpperInvariant(x[i]).CompareTo(char.ToUpperInvariant(y[j]));
            if (cmp != 0) return cmp;
            i++;
            j++;
        }

        // When one name is a prefix of the other, the shorter sorts first.
        return (x.Length - i) - (y.Length - j);
    }

    public static readonly IComparer<string?> Comparer = Comparer<string?>.Create(Compare);
}
