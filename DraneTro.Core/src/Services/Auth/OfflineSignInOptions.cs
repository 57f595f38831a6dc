/*
 * Groups three values into one immutable record; LastUser may be null.
 */
using DraneTro.Contracts.Identity;

namespace DraneTro.Core.Services.Auth;

public sealed record OfflineSignInOptions(bool VenueHasAgent, AgentProbe Agent, UserDto? LastUser);
