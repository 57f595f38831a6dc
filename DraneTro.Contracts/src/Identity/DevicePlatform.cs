/*
 * Platform enum written to JSON by name through JsonStringEnumConverter.
 */
using System.Text.Json.Serialization;

namespace DraneTro.Contracts.Identity;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum DevicePlatform
{
    Android = 1,
    iOS = 2,
    Windows = 3,
    Mac = 4,
    Web = 5,
}
