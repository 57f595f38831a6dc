using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace DraneTro.Lib.Extensions;

/// <summary>
/// Null is treated like an empty collection throughout, so callers can skip separate null checks.
/// </summary>
public static class CoreCollectionExtensions
{
    /// <summary>
    /// Determines whether the specified collection is null or contains no elements.
    /// </summary>
    /// <typeparam name="T">The type of elements in the collection.</typeparam>
    /// <param name="value">The collection to check.</param>
    /// <returns>True if the collection is null or empty; otherwise, false.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsNullOrEmpty<T>([NotNullWhen(false)] this ICollection<T> value) =>
        value == null || !(value.Count > 0);

    /// <summary>
    /// Determines whether the specified collection is not null and contains one or more elements.
    /// </summary>
    /// <typeparam name="T">The type of elements in the collection.</typeparam>
    /// <param name="value">The collection to check.</param>
    /// <returns>True if the collection is not null and has elements; otherwise, false.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsNotNullOrEmpty<T>([NotNullWhen(true)] this ICollection<T> value) =>
        value != null && value.Count > 0;

    /// <summary>
    /// Gets the number of elements in the collection. Returns 0 if the collection is null.
    /// </summary>
    /// <typeparam name="T">The type of elements in the collection.</typeparam>
    /// <param name="collection">The collection to measure.</param>
    /// <returns>The number of elements in the collection.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int GetLength<T>(this ICollection<T> collection) => collection?.Count ?? 0;
}
