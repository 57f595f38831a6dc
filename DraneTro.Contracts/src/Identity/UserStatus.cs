/*
 * Five statuses numbered from 1, serialized as names; zero names none.
 */
using System.Text.Json.Serialization;

namespace DraneTro.Contracts.Identity;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum UserStatus
{
    Pending = 1,
    Active = 2,
    Revoke = 3,
    Block = 4,
    Request = 5,
}
