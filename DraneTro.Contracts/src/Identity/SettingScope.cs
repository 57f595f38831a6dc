/*
 * Three scopes, 0–2, written to JSON by name.
 */
using System.Text.Json.Serialization;

namespace DraneTro.Contracts.Identity;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum SettingScope
{
    Organization = 0,
    Role = 1,
    User = 2,
}
