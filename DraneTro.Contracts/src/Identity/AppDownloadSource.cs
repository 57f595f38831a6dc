/*
 * Download source, Landing or Profile, written to JSON as names.
 */
using System.Text.Json.Serialization;

namespace DraneTro.Contracts.Identity;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum AppDownloadSource
{
    Landing = 1,
    Profile = 2,
}
