using System.Text.Json;
using System.Text.Json.Serialization;

namespace DraneTro.Core.Services.Sync;

/// <summary>
/// A value's content fingerprint: its camelCase JSON serialization, with named enums written as
/// strings. Two values with the same fingerprint are treated as having the same content.
/// </summary>
public static class ContentFingerprint
{
    /// <summary>
    /// Web defaults give camelCase names, and the string enum converter keeps a renumbered enum
    /// from changing the fingerprint of otherwise equal content.
    /// </summary>
    static readonly JsonSerializerOptions Options =
        new(JsonSerializerDefaults.Web) { Converters = { new JsonStringEnumConverter() } };

    /// <summary>
    /// Property order follows the type's declaration, so the same type with the same content always
    /// yields the same string.
    /// </summary>
    public static string Of<T>(T value) => JsonSerializer.Serialize(value, Options);

    /// <summary>
    /// Content equality: the same reference, or the same camelCase fingerprint (see <see cref="Of"/>).
    /// </summary>
    public static bool Same<T>(T a, T b) => ReferenceEquals(a, b) || Of(a) == Of(b);
}
