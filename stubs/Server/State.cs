// Stand-in for the DraneTro server (see Program.cs): the state it keeps in memory, seeded from seed.json.
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Notifications;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Printer;

namespace DraneTro.ServerStandIn;

public sealed class Org
{
    public required OrganizationDto Dto;
    public string AgentKey = "";
    public string AgentName = "";
    public string VenueKey = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
    public DateTime? AgentSeenAt;
    public List<string> AgentLanAddresses = [];
    public int? AgentLanPort;
    public bool ScanRequested, DisconnectRequested;
    public string? ScanResult;
    public Dictionary<string, int> FailedPinAttempts = [];
    public List<OrderDto> Orders = [];
    public Dictionary<Guid, Guid> OrderByClientRequest = [];
    /// <summary>The alcohol category each order line carried before a recount changed it, until it is undone.</summary>
    public Dictionary<Guid, AlcoholCategory?> Recounted = [];
    /// <summary>The paid check's line that each refund line returns.</summary>
    public Dictionary<Guid, Guid> RefundedLines = [];
    public List<Job> Jobs = [];
    public List<NotificationDto> Notifications = [];

    /// <summary>The venue's time zone; UTC where it names none that this machine knows.</summary>
    public TimeZoneInfo Zone => TimeZoneInfo.TryFindSystemTimeZoneById(Dto.TimeZone ?? "", out var zone) ? zone : TimeZoneInfo.Utc;
}

public sealed class User
{
    public required UserDto Dto;
    public string? PinHash, PasswordHash;
}

public sealed class Job
{
    public required PrintJobDto Dto;
    public Guid? OrderId;
}

public sealed record Session(Org Org, User User, string AccessToken, string RefreshToken, DateTime ExpiresAt);

public sealed class State
{
    public static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web)
    {
        Converters = { new System.Text.Json.Serialization.JsonStringEnumConverter() }
    };

    public readonly Lock Gate = new();
    public readonly List<Org> Orgs = [];
    public readonly List<(Org Org, User User)> Users = [];
    public readonly Dictionary<string, Session> ByAccess = [], ByRefresh = [];
    /// <summary>The generic JSON store: organization id + path → a list (collection) or an object (document).</summary>
    public readonly Dictionary<string, JsonNode> Store = [];
    public readonly TimeSpan TokenLifetime;

    public State(TimeSpan tokenLifetime)
    {
        TokenLifetime = tokenLifetime;
        using var stream = typeof(State).Assembly.GetManifestResourceStream("seed.json")!;
        var seed = JsonNode.Parse(stream)!.AsObject();
        var org = NewOrg(seed["organization"].Deserialize<OrganizationDto>(Json)!, OrganizationOrigin.Seed, LegalDocuments.TermsVersion);
        org.AgentKey = (string)seed["agent"]!["agentKey"]!;
        org.AgentName = (string)seed["agent"]!["deviceName"]!;
        foreach (var staff in seed["staff"]!.AsArray())
            AddUser(org, staff!["user"].Deserialize<UserDto>(Json)!, (string?)staff["password"], (string?)staff["pin"]);
        foreach (var (path, node) in seed["store"]!.AsObject())
            Store[Key(org, path)] = node!.DeepClone();
    }

    /// <summary>
    /// Every organization is on the free plan, with a trial that starts when it is created; nothing here
    /// ever marks one paid.
    /// </summary>
    public Org NewOrg(OrganizationDto dto, OrganizationOrigin origin, string? termsVersion)
    {
        var now = DateTime.UtcNow;
        var org = new Org
        {
            Dto = dto with
            {
                Id = dto.Id == Guid.Empty ? Guid.NewGuid() : dto.Id, Origin = origin, IsActive = true,
                SubscriptionPlan = "free", SubscriptionExpiresAt = TrialPolicy.ExpiryFrom(now),
                CreatedAt = now, AcceptedTermsVersion = termsVersion, TermsAcceptedAt = termsVersion is null ? null : now,
                Phones = dto.Phones ?? [], WorkingHours = dto.WorkingHours ?? [],
            }
        };
        Orgs.Add(org);
        return org;
    }

    public User AddUser(Org org, UserDto dto, string? password, string? pin)
    {
        var user = new User
        {
            Dto = dto with
            {
                Id = dto.Id == Guid.Empty ? Guid.NewGuid() : dto.Id, OrganizationId = org.Dto.Id, HasPin = pin is not null,
                PermissionNames = Enum.GetValues<Permission>().Where(p => p != Permission.None && dto.Permissions.HasFlag(p)).Select(p => p.ToString()).ToList(),
                CreatedAt = DateTime.UtcNow,
            },
            PasswordHash = password is null ? null : BCrypt.Net.BCrypt.HashPassword(password),
            PinHash = pin is null ? null : BCrypt.Net.BCrypt.HashPassword(pin),
        };
        Users.Add((org, user));
        return user;
    }

    public Org? OrgBySlug(string slug) => Orgs.FirstOrDefault(o => string.Equals(o.Dto.Slug, slug, StringComparison.OrdinalIgnoreCase));

    public Session Issue(Org org, User user)
    {
        var session = new Session(org, user, NewToken(), NewToken(), DateTime.UtcNow + TokenLifetime);
        ByAccess[session.AccessToken] = session;
        ByRefresh[session.RefreshToken] = session;
        return session;
    }

    public void End(Session session)
    {
        ByAccess.Remove(session.AccessToken);
        ByRefresh.Remove(session.RefreshToken);
    }

    static string NewToken() => Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

    public static string Key(Org? org, string path) => (org?.Dto.Id ?? Guid.Empty) + path.TrimEnd('/').ToLowerInvariant();

    /// <summary>A stored collection as typed records; the items that don't read as T are skipped.</summary>
    public List<T> List<T>(Org org, string path) =>
        Store.TryGetValue(Key(org, path), out var node) && node is JsonArray items
            ? items.Select(i => { try { return i.Deserialize<T>(Json); } catch (JsonException) { return default; } }).OfType<T>().ToList()
            : [];

    /// <summary>Stores a collection, as List reads it back.</summary>
    public void Save<T>(Org? org, string path, IEnumerable<T> items) => Store[Key(org, path)] = JsonSerializer.SerializeToNode(items.ToList(), Json)!;
}
