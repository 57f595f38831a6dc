// Stand-in for the DraneTro server (see Program.cs): organization lookup, sign-up, sign-in and the staff list.
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using static DraneTro.ServerStandIn.StandIn;

namespace DraneTro.ServerStandIn;

public static class AuthRoutes
{
    public static void Map(WebApplication app, State state)
    {
        app.MapGet("/api/organizations/slug/{slug}", (string slug) =>
        {
            lock (state.Gate)
                return state.OrgBySlug(slug) is { } org ? Ok(org.Dto) : NotFound(ErrorCode.OrganizationNotFound);
        });
        app.MapGet("/api/organizations/me", (HttpContext ctx) => Ok(SessionOf(ctx).Org.Dto));
        app.MapGet("/api/auth/me", (HttpContext ctx) => Ok(SessionOf(ctx).User.Dto));
        // The organization's staff.
        app.MapGet("/api/users", (HttpContext ctx) =>
        {
            var org = SessionOf(ctx).Org;
            lock (state.Gate) return Ok(state.Users.Where(u => u.Org == org).Select(u => u.User.Dto).ToList());
        });

        app.MapPost("/api/auth/sign-up", (SignUpRequest req) =>
        {
            lock (state.Gate)
            {
                if (state.OrgBySlug(req.Slug) is not null)
                    return Fail(409, ErrorCode.Conflict, "That slug is taken.");
                var org = state.NewOrg(new OrganizationDto(Guid.Empty, req.Name, req.Slug, null, null, null, req.CountryCode ?? "PL", [],
                    req.Email, null, null, null, null, null, null, req.BusinessCategory, req.BusinessSubcategory, null, null,
                    "Europe/Warsaw", "PLN", true, OrganizationOrigin.SignUp, false, null, null, default, null, []), OrganizationOrigin.SignUp, req.AcceptedTermsVersion);
                var owner = state.AddUser(org, new UserDto(Guid.Empty, org.Dto.Id, req.Email, req.UserName, req.FirstName, req.LastName,
                    null, "Owner", 100, (Permission)(-1L), [], UserStatus.Active, default, null, false), req.Password, null);
                state.Store[State.Key(org, "/api/subscriptions/me")] = System.Text.Json.JsonSerializer.SerializeToNode(
                    new SubscriptionDto(org.Dto.Id, ModuleDefaults.NewOrganization, null, null, 0, 0, null, DateTime.UtcNow, null), State.Json)!;
                return Ok(new SignUpResponse(org.Dto, owner.Dto));
            }
        });

        // Sign-up's check: is the user name, is the e-mail, free on the whole server (an empty one counts as free).
        app.MapPost("/api/auth/check-user-unique", (CheckUserUniqueRequest req) =>
        {
            lock (state.Gate)
                return Ok(new CheckUserUniqueResponse(
                    !state.Users.Any(u => req.UserName.Length > 0 && string.Equals(u.User.Dto.UserName, req.UserName, StringComparison.OrdinalIgnoreCase)),
                    !state.Users.Any(u => req.Email.Length > 0 && string.Equals(u.User.Dto.Email, req.Email, StringComparison.OrdinalIgnoreCase))));
        });

        // Wrong credentials are a 400, not a 401: a 401 tells the client's AuthHandler to refresh the session.
        app.MapPost("/api/auth/login", (LoginRequest req) => SignIn(state, req.OrganizationSlug, req.StaffId, req.Pin, req.Login, req.Password));
        app.MapPost("/api/auth/login-pin", (PinLoginRequest req) => SignIn(state, req.OrganizationSlug, req.StaffId, req.Pin, null, null));

        app.MapPost("/api/auth/refresh", (RefreshTokenRequest req) =>
        {
            lock (state.Gate)
            {
                if (!state.ByRefresh.TryGetValue(req.RefreshToken, out var old) || !string.Equals(old.Org.Dto.Slug, req.OrganizationSlug, StringComparison.OrdinalIgnoreCase))
                    return Fail(401, ErrorCode.InvalidToken, "Unknown refresh token.");
                state.ByRefresh.Remove(old.RefreshToken);
                return Ok(Reply(state.Issue(old.Org, old.User)));
            }
        });
        app.MapPost("/api/auth/revoke", (RefreshTokenRequest req) =>
        {
            lock (state.Gate)
                if (state.ByRefresh.TryGetValue(req.RefreshToken, out var session)) state.End(session);
            return Ok(true);
        });
        app.MapPost("/api/auth/logout", (HttpContext ctx) =>
        {
            lock (state.Gate) state.End(SessionOf(ctx));
            return Ok(true);
        });
    }

    static IResult SignIn(State state, string slug, string? staffId, string? pin, string? login, string? password)
    {
        lock (state.Gate)
        {
            if (state.OrgBySlug(slug) is not { } org)
                return NotFound(ErrorCode.OrganizationNotFound);
            var user = state.Users.Where(u => u.Org == org).Select(u => u.User).FirstOrDefault(u => staffId is not null
                ? u.Dto.StaffId == staffId
                : string.Equals(u.Dto.UserName, login, StringComparison.OrdinalIgnoreCase) || string.Equals(u.Dto.Email, login, StringComparison.OrdinalIgnoreCase));
            var (secret, hash) = staffId is not null ? (pin, user?.PinHash) : (password, user?.PasswordHash);
            if (user is null || secret is null || hash is null || !BCrypt.Net.BCrypt.Verify(secret, hash))
                return Fail(400, ErrorCode.InvalidCredentials, staffId is not null ? "Wrong staff number or PIN." : "Wrong login or password.");
            if (user.Dto.Status != UserStatus.Active)
                return Fail(403, ErrorCode.UserBlocked, "The account is not active.");
            return Ok(Reply(state.Issue(org, user)));
        }
    }

    static LoginResponse Reply(Session s) => new(s.AccessToken, s.RefreshToken, s.ExpiresAt, s.User.Dto);
}
