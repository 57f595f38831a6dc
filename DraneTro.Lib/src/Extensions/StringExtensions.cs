using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace DraneTro.Lib.Extensions;

public static class StringExtensions
{
    /// <summary>
    /// Returns true if the value is null or empty string.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsEmpty([NotNullWhen(false)] this string? value)
        => string.IsNullOrEmpty(value);

    /// <summary>
    /// Returns true if the value is not null and not empty string.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsNotEmpty([NotNullWhen(true)] this string? value)
        => !string.IsNullOrEmpty(value);
}
